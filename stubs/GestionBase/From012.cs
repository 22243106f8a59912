// Additions for 012 to the replacement of the product's GestionBase library: the instructions that write touch keyboards (clavierstactile), bank
// deposits (entremisebanque) and models' colours (critmod), and the bank deposit record.
using System;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace GestionBase
{
    public static partial class Add
    {
        public static Instruction ClaviersTactile(string Libelle, string Donnees)
        {
            return new InstructionInsert("clavierstactile", new[] { new Field("libelle", Libelle), new Field("donnees", Donnees) });
        }
    }

    public static partial class Update
    {
        public static Instruction ClaviersTactile(string Reference, string Libelle, string Donnees)
        {
            return new InstructionUpdate("clavierstactile", new[] { new Field("libelle", Libelle), new Field("donnees", Donnees) }, Reference);
        }
    }

    public static partial class Delete
    {
        private static Instruction _Supprime(string Table, string Reference, string Quarantaine)
        {
            if (Quarantaine == "1") return new InstructionQuarantaine(Table, Reference, RepCommon.TypeQuarantaine.Quarantaine);
            return new InstructionDelete(Table, Reference);
        }

        public static Instruction ClaviersTactile(string Reference, string Quarantaine) { return _Supprime("clavierstactile", Reference, Quarantaine); }
        public static Instruction EntRemiseBanque(string Reference, string Quarantaine) { return _Supprime("entremisebanque", Reference, Quarantaine); }
        public static Instruction Critmod(string Reference, string Quarantaine) { return _Supprime("critmod", Reference, Quarantaine); }
    }

    public partial class ClassWrite
    {
        /// <summary>Une remise en banque (entremisebanque) : libellé, code, date et compte.</summary>
        public partial class TEntRemiseBanque : TClassWrite
        {
            public string Libelle = "";
            public string Code_Remise = "";
            public DateTime Date = DateTime.Today;
            /// <summary>Compte en banque (comptebanque), "" si aucun.</summary>
            public string No_CompteBanque = "";

            /// <summary>La remise Reference, lue par la connexion de Lecteur.</summary>
            public static TEntRemiseBanque CreateEntRemiseBanque(string Reference, SQLDirectReader Lecteur)
            {
                TEntRemiseBanque r = new TEntRemiseBanque();
                SQLDirectReader l = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "", new SQLQuery(0, TypeQuery.Reader,
                    "SELECT libelle, code_remise, date, no_comptebanque FROM entremisebanque WHERE no_entremisebanque = CAST(@p0 AS bigint)", Reference));
                l.DatasTraitment += (R, D) =>
                {
                    if (!D.DataReader.Read()) return;
                    r.Libelle = D.DataReader.GetString(0) ?? "";
                    r.Code_Remise = D.DataReader.GetString(1) ?? "";
                    r.Date = D.DataReader.IsDBNull(2) ? DateTime.Today : D.DataReader.GetDateTime(2);
                    r.No_CompteBanque = D.DataReader.GetString(3) ?? "";
                };
                l.Execute(Lecteur);
                return r;
            }

            public override Instructions GetInstructions(string Reference)
            {
                Field[] champs = { new Field("libelle", Libelle), new Field("code_remise", Code_Remise), new Field("date", Date.Date), new Field("no_comptebanque", No_CompteBanque == "" ? "%nil%" : No_CompteBanque) };
                Instructions l = new Instructions();
                l.Add(Reference == null ? (Instruction)new InstructionInsert("entremisebanque", champs) : new InstructionUpdate("entremisebanque", champs, Reference));
                return l;
            }
        }
    }
}
