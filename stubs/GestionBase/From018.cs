// Additions for 018 to the replacement of the product's GestionBase library (not in this repository): the instructions that store and move the licence's tokens (rep_token).
using IOLicence;
using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>Instructions d'ajout.</summary>
    public static partial class Add
    {
        /// <summary>Le jeton, attaché au service NoReplicateur.</summary>
        public static Instruction Token(string NoReplicateur, OriginalToken Jeton)
        {
            return new InstructionInsert("rep_token", new Field[] { new Field("no_rep_replicateur", long.Parse(NoReplicateur)), new Field("uid", Jeton.Uid), new Field("type", (int)Jeton.Kind), new Field("xml_def", Jeton.Xml) });
        }

        /// <summary>Un jeton de la sorte Kind passe du service Origine au service Destination.</summary>
        public static Instruction TokenTransfert(string Origine, string Destination, TokenKind Kind)
        {
            return new InstructionUpdateWithCondition("rep_token", new Field[] { new Field("no_rep_replicateur", long.Parse(Destination)) },
                "uid = (SELECT uid FROM rep_token WHERE no_rep_replicateur = {0} AND type = " + (int)Kind + " LIMIT 1)", new Field[] { new Field("no_rep_replicateur", long.Parse(Origine)) }, true);
        }
    }
}
