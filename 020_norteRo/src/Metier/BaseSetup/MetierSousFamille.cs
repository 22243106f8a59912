/*
 * Edits one sous_famille row together with its parent famille row. The famille row is attached
 * with every column read-only except no_famille, code_rf and libelle. A sub-family is either
 * created under an existing family by CreateFromFamille, which reads the famille row and attaches
 * it through SetTable, or loaded by key through LoadFromSousFamille. The constructor is internal,
 * so code outside the assembly uses these static methods. The foreign-key getters turn a null
 * column into 0, and ListCheckData treats 0 as not set. The sub-family code is combined with the
 * family's code_rf to produce code_rfs.
 */
using System;
using System.Collections.Generic;

using logger;

using RepGestionBase;
using RepGestionBase.Replication;

using RepMetier;

using RepCommon;
using RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierSousFamille : CMetier
    {
        #region private
        private TClassTable _SousFamille;

        /// <summary>
        /// Defines sous_famille. On construction it attaches the famille child table and makes
        /// quarantaine read-only.
        /// </summary>
        private class Ref_SousFamille : TRefTable
        {
            public Ref_SousFamille()
                : base("sous_famille")
            {
                EvConstruction+=(object sender, EventArgsConstruction e) =>
                    {
                        new TClassTable(e.Parent, new Ref_Famille());
                        e.Parent.Comportement.Force(TypeRW.READONLY, new string[] { "quarantaine" } );
                    };
            }
        }
        /// <summary>
        /// Defines famille as readable. ForceAll first makes every column read-only, then Force
        /// sets no_famille, code_rf and libelle to READ, so those three are the only columns left
        /// readable.
        /// </summary>
        private class Ref_Famille : TRefTable
        {
            public Ref_Famille()
                : base("famille")
            {
                TypeRW = TypeRW.READ;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.READONLY);
                    e.Parent.Comportement.Force(TypeRW.READ, new string[] { "no_famille", "code_rf", "libelle" });
                };
            }
        }
        #endregion


        internal MetierSousFamille ( List < PluginMetier > PluginMetiers = null )
            : base ( PluginMetiers )
        {
            TransactionClient = false ;
            RepPriorities = RepPriorities.NoRead;
        }


        /// <summary>
        /// Mise en place des métiers
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _SousFamille = new TClassTable(Parent, new Ref_SousFamille(), ContexteCMetier);

            return new TClassTable[] { _SousFamille };
        }


        #region Get
        public string GetSousFamilleLibelle()
        {
            return (string)_SousFamille["libelle"];
        }
        public string GetSousFamilleHSCode()
        {
            return (string)_SousFamille["hscode"];
        }
        /// <summary>
        /// A null value means no tax group and returns 0, which ListCheckData reports as code 6.
        /// </summary>
        public long GetSousFamilleNoGroupeTaxe()
        {
            object No_Groupe_Taxe = _SousFamille["no_groupe_taxe"];
            if (No_Groupe_Taxe == null)
            {
                return 0;
            }
            else
            {
                return (long)No_Groupe_Taxe;
            }
        }
        /// <summary>
        /// A null value returns 0, which ListCheckData reports as code 5.
        /// </summary>
        public long GetSousFamilleNoSaison()
        {
            object No_Saison = _SousFamille["no_saison"];
            if (No_Saison == null)
            {
                return 0;
            }
            else
            {
                return (long)No_Saison;
            }
        }

        /// <summary>
        /// A null value returns 0, which ListCheckData reports as code 4.
        /// </summary>
        public long GetSousFamilleNoEtiquette()
        {
            object No_Etiquette = _SousFamille["no_etiquette"];
            if (No_Etiquette == null)
            {
                return 0;
            }
            else
            {
                return (long)No_Etiquette;
            }
        }
        /// <summary>
        /// Reads the no_gamme_prix column; a null value returns 0.
        /// </summary>
        public long GetSousFamilleNoGrammePrix()
        {
            object No_Gramme_Prix = _SousFamille["no_gamme_prix"];
            if (No_Gramme_Prix == null)
            {
                return 0;
            }
            else
            {
                return (long)No_Gramme_Prix;
            }
        }
        /// <summary>
        /// A null value returns 0, which ListCheckData reports as code 3.
        /// </summary>
        public long GetSousFamilleNoGrilleTaille()
        {
            object No_Grille_Taille = _SousFamille["no_grille_taille"];
            if (No_Grille_Taille == null)
            {
                return 0;
            }
            else
            {
                return (long)No_Grille_Taille;
            }
        }
        public long GetSousFamilleNoSousFamille()
        {
            // Direct cast, so this throws if no_sous_famille is null.
            return (long)_SousFamille["no_sous_famille"];
        }
        public string GetSousFamilleCodeRFS()
        {
            return (string)_SousFamille["code_rfs"];
        }
        public string GetSousFamilleCodeSousFamille()
        {
            return (string)_SousFamille["code_sous_famille"];
        }
        public long GetSousFamilleNoFamille()
        {
            return (long)_SousFamille["no_famille"];
        }

        //Famille

        public string GetFamilleCodeRF()
        {
            // Reads from the famille child table, not from the sub-family row.
            return (string)_SousFamille.GetTable("famille")["code_rf"];
        }
        public string GetFamilleLibelle()
        {
            return (string)_SousFamille.GetTable("famille")["libelle"];
        }
        public string GetSousFamilleCodeRFSConstruit()
        {
            // Joins the family code with the stored sub-family code, padding included. Example:
            // code_rf "ab" and code_sous_famille "c " give "abc ".
            return
                (string)_SousFamille.GetTable("famille")["code_rf"] +
                (string)_SousFamille["code_sous_famille"];
        }
        #endregion

        #region Set
        public void SetSousFamilleCodeSousFamille(Char Code_Sous_Famille)
        {
            // The char becomes a one-character string, so it always passes the length check.
            SetSousFamilleCodeSousFamille(Code_Sous_Famille.ToString());
        }
        public void SetSousFamilleCodeSousFamille(string Code_Sous_Famille)
        {
            // Length is checked before trimming, so " a" passes and is stored as "a ". A null
            // string throws here.
            if (Code_Sous_Famille.Length < 1 || Code_Sous_Famille.Length > 2)
            {
                throw new UEG_Exception(16777378, LoadResources.LoadPack.Translate("Le Code_Sous_Famille doit être de 1 ou 2 caractaires"));
            }
            _SousFamille["code_sous_famille"] = Code_Sous_Famille.Trim().ToLower().PadRight(2);
            // Needs the famille row to be present. Example: family code "ab" and input "C" give
            // code_sous_famille "c " and code_rfs "abc ". PadRight only pads, so a result longer
            // than 4 characters is kept whole.
            _SousFamille["code_rfs"] = (GetFamilleCodeRF() + Code_Sous_Famille.Trim().ToLower()).PadRight(4);
        }
        public void SetSousFamilleLibelle(string Libelle)
        {
            _SousFamille["libelle"] = Libelle.Trim().ToLower();
        }
        public void SetSousFamilleHSCode(string HSCode)
        {
            _SousFamille["hscode"] = HSCode.Trim().ToLower();
        }
        public void SetSousFamilleNoGroupeTaxe(long No_Groupe_Taxe)
        {
            _SousFamille["no_groupe_taxe"] = No_Groupe_Taxe;
        }
        public void SetSousFamilleNoSaison(long No_Saison)
        {
            _SousFamille["no_saison"] = No_Saison;
        }
        public void SetSousFamilleNoEtiquette(long No_Etiquette)
        {
            _SousFamille["no_etiquette"] = No_Etiquette;
        }
        /// <summary>
        /// Takes object, so null can be stored to clear the price range; the other key setters
        /// accept only long.
        /// </summary>
        public void SetSousFamilleNoGrammePrix(object No_Gramme_Prix)
        {
            _SousFamille["no_gamme_prix"] = No_Gramme_Prix;
        }
        public void SetSousFamilleNoGrilleTaille(long No_Grille_Taille)
        {
            _SousFamille["no_grille_taille"] = No_Grille_Taille;
        }
        /// <summary>
        /// Private; CreateFromFamille uses it to put the separately read famille row under the
        /// sub-family.
        /// </summary>
        private void SetTable(string Table, TClassTable ClassTable)
        {
            _SousFamille.SetTable(Table, ClassTable);
        }
        #endregion


        public static MetierSousFamille CreateFromFamille(ContexteMetier Contexte, string No_Famille, List<PluginMetier> PluginMetiers = null)
        {
            // Convert.ToInt64 throws on text that is not a number, unlike the TryParse used by
            // LoadFromSousFamille; a null string gives 0.
            return CreateFromFamille(Contexte, Convert.ToInt64(No_Famille), PluginMetiers);
        }
        public static MetierSousFamille CreateFromFamille(ContexteMetier Contexte, long No_Famille, List<PluginMetier> PluginMetiers = null)
        {
            MetierSousFamille Metier = new MetierSousFamille(PluginMetiers);

            ContexteCMetier contexteCMetier = new ContexteCMetier();
            // The family is read into its own TClassTable with a new context, then attached as the
            // famille child.
            TClassTable DataFamille = new TClassTable(new Ref_Famille(), contexteCMetier);
            // Example: No_Famille 12 gives the filter "famille.no_famille = 12".
            DataFamille.Read(Contexte,
                new ChampWhere("famille",
                    string.Format("famille.no_famille = {0}",
                    No_Famille)));

            Metier.SetTable("famille", DataFamille);

            return Metier;
        }



        public static MetierSousFamille CreateFromDelete()
        {
            // Returns a sub-family with no plugins and no row loaded.
            return new MetierSousFamille(null);
        }
        public static MetierSousFamille LoadFromSousFamille(ContexteMetier Contexte, string No_Sous_Famille, List<PluginMetier> PluginMetiers)
        {
            MetierSousFamille Metier = new MetierSousFamille(PluginMetiers);

            long NoSousFamille;
            // Text that does not parse leaves 0, so the load looks for key 0.
            long.TryParse(No_Sous_Famille, out NoSousFamille);

            Metier.Load(Contexte,
                new ChampWhere("sous_famille",
                    string.Format("sous_famille.no_sous_famille = {0}",
                    NoSousFamille)));
            return Metier;
        }





        [ErreurAttribut(
@"1 : Le libellé de la sous-famille est vide
                         2 : Code RFS n'est pas défini
                         3 : Grille de tailles non défini 
                         4 : Type d'étiquette non défini
                         5 : Saison non défini
                         6 : Groupe de TVA non défini
                         7 : Gamme de prix non défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Each failed check adds its own code, so several codes can come back together. An
            // empty list means the sub-family passed.
            List<int> lstInt = new List<int>();
            if (GetSousFamilleLibelle() == "" || GetSousFamilleLibelle() == null)
            {
                lstInt.Add(1);
            }

            // Among the setters, only SetSousFamilleCodeSousFamille writes code_rfs, so a new
            // sub-family whose code was never set gets code 2.
            if (GetSousFamilleCodeRFS() == "" || GetSousFamilleCodeRFS() == null)
            {
                lstInt.Add(2);
            }
            // The key getters return 0 for null, so both a null key and a stored 0 count as not
            // set.
            if (
                GetSousFamilleNoGrilleTaille() == 0)
            {
                lstInt.Add(3);
            }
            if (GetSousFamilleNoEtiquette() == 0 )
            {
                lstInt.Add(4);
            }
            if (GetSousFamilleNoSaison() == 0)
            {
                lstInt.Add(5);
            }
            if (GetSousFamilleNoGroupeTaxe() == 0)
            {
                lstInt.Add(6);
            }
           

            return lstInt;
        }
    }
}
