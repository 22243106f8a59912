using System;
using System.Collections.Generic;
using logger;
using RepGestionBase;
using RepGestionBase.Replication;

namespace norteRo.Metier.Mouvement
{
    /// <summary>Mise à jour des fichiers de codes barres des terminaux (MAJBar) : entêtes, lignes et codes.</summary>
    public partial class MetierEntrer
    {
        /// <summary>Sorte d'un fichier de réception (colonne flag de son entête) : réception fournisseur, ou mouvement entre magasins.</summary>
        public enum OpRec { Fournisseur = 0, MvtInter = 1 }

        /// <summary>Codes barres « filet » relevés par fournisseur sur l'entête.</summary>
        private readonly Dictionary<long, string> _CodesFilet = new Dictionary<long, string>();

        /// <summary>Entête d'entrée d'un fichier de terminal, sans fournisseur.</summary>
        static private MetierEntrer addenteteMAJBar(string Type, ContexteMetier ContexteMetier, long NoEntBar)
        {
            return addenteteMAJBar(Type, ContexteMetier, NoEntBar, null);
        }

        public void SetCodeFilet(long No_Fournisseur, string Code) { _CodesFilet[No_Fournisseur] = Code; }

        /// <summary>Désignation de l'article d'une ligne pour les messages.</summary>
        public string GetEtiquette(Ligne Ligne)
        {
            return Ligne.CritMod != null ? Ligne.CritMod.Libelle : Convert.ToString(Ligne.No_CritMod);
        }

        public void RemoveLigne(Ligne Ligne) { Ligne.Delete(); }

        /// <summary>Code d'une ligne : modèle (critmod) et taille, qui choisit les lignes du fichier portant un de ses codes barres.</summary>
        public partial class LigneCode
        {
            public readonly long? No_CritMod;
            public readonly long? No_LibTaille;
            internal LigneCode(long? No_CritMod, long? No_LibTaille) { this.No_CritMod = No_CritMod; this.No_LibTaille = No_LibTaille; }

            /// <summary>Test des lignes du fichier dont le code est un code de ce modèle (de cette taille si ParTaille), ou d'un des codes Avec.</summary>
            public InstructionCondition.Test GetCond(IEnumerable<LigneCode> Avec, bool ParTaille)
            {
                List<object> Valeurs = new List<object>();
                List<string> L = new List<string> { _Cond(ParTaille, Valeurs) };
                if (Avec != null) foreach (LigneCode C in Avec) if (C != this) L.Add(C._Cond(ParTaille, Valeurs));
                return new InstructionCondition.Test(string.Join(" OR ", L), Valeurs.ToArray());
            }

            /// <summary>Test d'un code : ses valeurs ajoutées à Valeurs, leurs places {n} selon leur rang.</summary>
            private string _Cond(bool ParTaille, List<object> Valeurs)
            {
                string Sql = "code IN (SELECT c.code FROM code AS c JOIN critcode AS cc ON (cc.no_code = c.no_code) WHERE cc.no_critmod = {" + Valeurs.Count + "}";
                Valeurs.Add(No_CritMod);
                if (ParTaille)
                {
                    Sql += " AND cc.no_libtaille = {" + Valeurs.Count + "}";
                    Valeurs.Add(No_LibTaille);
                }
                return Sql + ")";
            }
        }

        public partial class Ligne
        {
            private readonly List<LigneCode> _Codes = new List<LigneCode>();
            public LigneCode AddCode(long? No_CritMod, long? No_LibTaille)
            {
                LigneCode C = new LigneCode(No_CritMod, No_LibTaille);
                _Codes.Add(C);
                return C;
            }
            /// <summary>Codes ajoutés à la ligne.</summary>
            public List<LigneCode> AddCodes() { return _Codes; }

            /// <summary>Détail d'un article avec son prix catalogue et son prix d'achat moyen pondéré (PA2).</summary>
            public Detail AddDetail(ContexteMetier ContexteMetier, long? No_Article, decimal? PCF, decimal? PA2)
            {
                Detail D = AddDetail(ContexteMetier, No_Article, PCF: PCF);
                if (D != null && PA2 != null) D.PA2 = PA2.Value;
                return D;
            }
        }

        /// <summary>Traitement des lignes d'un fichier de terminal (TraitementLigne.TraiterLigne) : son état.</summary>
        private sealed partial class TraitementLigne
        {
            /// <summary>Lignes du fichier déjà traitées.</summary>
            private readonly HashSet<long> hcode = new HashSet<long>();
            private readonly EtatFichier etat;
        }

        /// <summary>Etat de la mise à jour d'un fichier : entrées par fournisseur, ligne en cours, codes marqués.</summary>
        private sealed class EtatFichier
        {
            internal EtatJournal journal;
            internal HashSet<long> diccode = new HashSet<long>();
            internal Instructions ins = new Instructions();
            internal long? old_no_critmod;
            internal bool bEt;
            internal MetierEntrer metierentrer;
            internal Dictionary<long, MetierEntrer> dicFournisseur = new Dictionary<long, MetierEntrer>();
            internal List<Ligne> lines;
        }

        private sealed class EtatJournal
        {
            internal ULog ulog;
            internal ParamsFichier parametres;
            internal MetierRecCde metierreccde;
        }

        /// <summary>Paramètres de MAJBar.</summary>
        private sealed class ParamsFichier
        {
            internal string Type;
            internal string fileblock;
            internal ContexteReplicateur ContexteMetier;
            internal long NoEntBar;
            internal bool ForceMaj;
            internal Dictionary<string, string> ListNo_Fournisseurs;
        }
    }
}
