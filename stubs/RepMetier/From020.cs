// Additions for 020_norteRo (models, barcodes) to the replacement of the product's RepMetier library (not in this repository).
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace RepMetier
{
    public partial class TClassTable
    {
        /// <summary>Lecture/écriture de toutes les colonnes de la ligne.</summary>
        public void LectureON(TypeRW TypeRW) { Comportement.ForceAll(TypeRW); }

        /// <summary>La ligne sera créée à la sauvegarde, avec un nouveau numéro.</summary>
        public void SetCreation()
        {
            _Creation = true;
            _Values.Remove(Comportement.NomNo_Interne);
        }

        /// <summary>Rétablit la ligne de ce numéro magique (elle-même ou une ligne de la liste).</summary>
        public void Restore(MagicNumber Magic) { (Magic.Magic == MagicNumber.Magic ? this : this[Magic]).Restore(); }

        /// <summary>Remplace la ligne référencée (catégorie, niveau) de cet alias.</summary>
        public void SetTableCategorie(string Alias, TClassTable Table) { SetTable(Alias, Table); }

        /// <summary>La colonne reçoit le numéro de la ligne Table (son numéro magique tant qu'elle n'est pas créée).</summary>
        public void SetPointeurMemoire(TClassTable Table, string Colonne) { SetChampDonnee(Colonne, Table.GetMagicField(Colonne)); }
    }

    public abstract partial class MetierData
    {
        /// <summary>Ligne qui porte celle de la donnée (ligne parente d'une ligne liée ou d'une ligne de liste).</summary>
        protected TClassTable ParentClassTable { get { return _ClassTable.Parent; } }
    }

    public partial class TClassTables
    {
        /// <summary>Retire toutes les lignes de la liste.</summary>
        public void RemoveAll() { foreach (TClassTable L in _Lignes) L.Delete(); }
    }

    public abstract partial class CMetier
    {
        /// <summary>Contexte de la sauvegarde en cours.</summary>
        private ContexteMetier _ContexteSauvegarde;

        public RepCommon.Constantes.RepPriorities GetRepPriorities() { return RepPriorities; }

        /// <summary>Envoie, dans le contexte de la sauvegarde en cours, les instructions par blocs de Taille.</summary>
        protected void SauvegardeParBlock(int Taille, Instructions Instructions)
        {
            for (int i = 0; i < Instructions.Count; i += Taille)
            {
                Instructions Bloc = new Instructions();
                for (int j = i; j < i + Taille && j < Instructions.Count; j++) Bloc.Add(Instructions[j]);
                _ContexteSauvegarde.SendToReplicateur(Bloc, RepPriorities, JobTypes);
            }
        }
    }
}
