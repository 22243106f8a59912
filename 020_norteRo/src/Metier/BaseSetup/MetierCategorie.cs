using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using LoadResources;
using logger;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>Metier de la classe "Categorie" </summary>
    public class MetierCategorie : CMetier
    {
        /// <summary>
        /// The category row, created in NewClass. Every getter and setter goes through it, so it is
        /// null until the base setup calls NewClass.
        /// </summary>
        TClassTable _Categorie;

        /// <summary>
        /// The level, from 1 to 4. It picks the table ("categorie" + n) and the id column
        /// ("no_categorie" + n).
        /// </summary>
        byte _NumeroCategorie;

        /// <summary>Métier "Categorie".</summary>
        /// <param name="NumeroCategorie">Le numero qui correspond 
        ///                               à la categorie (1 à 4)</param>
        public MetierCategorie(byte NumeroCategorie) : this(null, NumeroCategorie) { }

        /// <summary>Métier "Categorie".</summary>
        /// <param name="NumeroCategorie">Le numero qui correspond 
        ///                               à la categorie (1 à 4)</param>
        public MetierCategorie(List<PluginMetier> PluginMetiers, byte NumeroCategorie) : base(PluginMetiers, false)
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.RepWallpaper;
            
            // This must be stored and checked before NewMetier. NewClass reads it to build the
            // table name, and an out-of-range value would name a table such as categorie0 or
            // categorie5.
            _NumeroCategorie = NumeroCategorie;
            if (_NumeroCategorie < 1 || _NumeroCategorie > 4) throw new UEG_Exception(16777378, LoadPack.Translate("La categorie doit être comprise entre 1 et 4"));

            NewMetier();
        }

        ///<summary>Retourne le libellé de la Categorie</summary>
        public string GetCategorieLibelle() => (string)_Categorie["libelle"];

        ///<summary>Retourne le numero de groupe de taxe de la Categorie</summary>
        public object GetCategorieNoGroupeTaxe() => _Categorie["no_groupe_taxe"];

        ///<summary>Retourne le numero de saison de la Categorie</summary>
        public object GetCategorieNoSaison() => _Categorie["no_saison"];

        ///<summary>Retourne le numero de type d'étiquette Categorie</summary>
        public object GetCategorieNoEtiquette() => _Categorie["no_etiquette"];

        ///<summary>Retourne le numero de gramme de prix de la Categorie</summary>
        public object GetCategorieNoGrammePrix() => _Categorie["no_gamme_prix"];

        ///<summary>Retourne le numero de grille de taille de la Categorie</summary>
        public object GetCategorieNoGrilleTaille() => _Categorie["no_grille_taille"];

        ///<summary>Retourne le numero de categorie correspondant</summary>
        public long GetCategorieNoCategorie() => (long)_Categorie["no_categorie"+_NumeroCategorie];

        ///<summary>Redéfinit le libellé de la Categorie</summary>
        public void SetCategorieLibelle(string Libelle) => _Categorie["libelle"] = Libelle.Trim().ToLower();

        ///<summary>Redéfinit le numero de groupe de taxe de la Categorie</summary>
        public void SetCategorieNoGroupeTaxe(object No_Groupe_Taxe)
        {
            // Only a long or null is accepted. ListCheckData and the getters later cast the stored
            // value straight to long, so any other type is refused here.
            if (No_Groupe_Taxe == null || No_Groupe_Taxe is long)
                _Categorie["no_groupe_taxe"] = No_Groupe_Taxe;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de No_Groupe_Taxe ne peut être qu'un long ou null"));
        }

        ///<summary>Redéfinit le numero de saison de la Categorie</summary>
        public void SetCategorieNoSaison(object No_Saison)
        {
            // Only a long or null is accepted, because ListCheckData casts the value to long.
            if (No_Saison == null || No_Saison is long)
                _Categorie["no_saison"] = No_Saison;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de No_Saison ne peut être qu'un long ou null"));
        }

        ///<summary>Redéfinit le numero de type d'étiquette  de la Categorie</summary>
        public void SetCategorieNoEtiquette(object No_Etiquette)
        {
            // Only a long or null is accepted, because ListCheckData casts the value to long.
            if (No_Etiquette == null || No_Etiquette is long)
                _Categorie["no_etiquette"] = No_Etiquette;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de No_Etiquette ne peut être qu'un long ou null"));
        }

        ///<summary>Redéfinit le numero de gramme de prix de la Categorie</summary>
        public void SetCategorieNoGrammePrix(object No_Gramme_Prix)
        {
            // Only a long or null is accepted, because ListCheckData casts the value to long.
            if (No_Gramme_Prix == null || No_Gramme_Prix is long)
                _Categorie["no_gamme_prix"] = No_Gramme_Prix;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de No_Gramme_Prix ne peut être qu'un long ou null"));
        }

        ///<summary>Redéfinit le numero de grille de taille de la Categorie</summary>
        public void SetCategorieNoGrilleTaille(object No_Grille_Taille)
        {
            // Only a long or null is accepted, because ListCheckData casts the value to long.
            if (No_Grille_Taille == null || No_Grille_Taille is long)
                _Categorie["no_grille_taille"] = No_Grille_Taille;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de no_saison ne peut être qu'un long ou null"));
        }

        ///<summary>Retourne si le numero de groupe de taxe de la Categorie à une valeur</summary>
        public bool IsGroupeTaxe() => _Categorie["no_groupe_taxe"] != null;

        ///<summary>Retourne si le numero de saison de la Categorie à une valeur</summary>
        public bool IsSaison() => _Categorie["no_saison"] != null;

        ///<summary>Retourne si le numero de type d'étiquette de la Categorie à une valeur</summary>
        public bool IsEtiquette() => _Categorie["no_etiquette"] != null;

        ///<summary>Retourne si le numero de gramme de prix de la Categorie à une valeur</summary>
        public bool IsGrammePrix() => _Categorie["no_gamme_prix"] != null;

        ///<summary>Retourne si le numero de grille de taille d'une unité logistique Categorie à une valeur</summary>
        public bool IsGrilleTaille() => _Categorie["no_grille_taille"] != null;

        ///<summary>Charge les informations de catégorie</summary>
        ///<param name="Contexte">Contexte du métier</param>
        ///<param name="NumeroCategorie">Le numéro de catégorie (ex categorie1 => NoCategorie1)</param>
        ///<param name="No_Categorie">Le numero de la catégorie pour le select</param>
        public static MetierCategorie LoadFromCategorie(ContexteMetier Contexte, byte NumeroCategorie, string No_Categorie, List<PluginMetier> PluginMetiers)
        {
            // The constructor rejects a level outside 1 to 4 before any load is attempted.
            MetierCategorie o = new MetierCategorie(PluginMetiers, NumeroCategorie);
            // The level fills both {1} slots, and single quotes in the id are doubled so the id
            // stays inside the quoted literal. For example, level 2 with id "7" gives
            // categorie2.no_categorie2 = '7'. A null id gives an empty literal ''.
            o.Load(Contexte, new ChampWhere("categorie" + NumeroCategorie,
                                            string.Format("categorie{1}.no_categorie{1} = '{0}'",
                                                          No_Categorie?.Replace("'", "''"), NumeroCategorie)));

            return o;
        }

        ///<summary>Test les données du métier</summary>
        ///<returns>Retourne la liste des erreurs</returns>
        /// <ErreurCheckCode>
        /// 1 : Le libellé de la categorie est vide
        ///                          2 : Grille de tailles non défini 
        ///                          3 : Type d'étiquette non défini
        ///                          4 : Saison non défini
        ///                          5 : Groupe de TVA non défini
        ///                          6 : Gamme de prix non défini
        /// </ErreurCheckCode>
        [ErreurAttribut(@"1 : Le libellé de la categorie est vide
                         2 : Grille de tailles non défini 
                         3 : Type d'étiquette non défini
                         4 : Saison non défini
                         5 : Groupe de TVA non défini
                         6 : Gamme de prix non défini")]

        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Codes are collected rather than returned at the first failure, so the caller sees
            // every problem at once.
            List<int> miseEnErreur = new List<int>();

            // A null and an empty label are both reported as code 1.
            if (GetCategorieLibelle() == "" || GetCategorieLibelle() == null) miseEnErreur.Add(1);
            // Null means the field is not set, and that is accepted. Only an explicit 0 is
            // reported. The same rule applies to codes 3 to 6.
            if (GetCategorieNoGrilleTaille() != null && (long)GetCategorieNoGrilleTaille() == 0) miseEnErreur.Add(2);
            if (GetCategorieNoEtiquette() != null && (long)GetCategorieNoEtiquette() == 0) miseEnErreur.Add(3);
            if (GetCategorieNoSaison() != null && (long)GetCategorieNoSaison() == 0) miseEnErreur.Add(4);
            if (GetCategorieNoGroupeTaxe() != null && (long)GetCategorieNoGroupeTaxe() == 0) miseEnErreur.Add(5);
            if (GetCategorieNoGrammePrix() != null && (long)GetCategorieNoGrammePrix() == 0) miseEnErreur.Add(6);
            return miseEnErreur;
        }

        /// <summary>Represente la ref_table Categorie</summary>
        private class Ref_Categorie : TRefTable
        {
            /// <summary>
            /// The table name follows the level, so level 3 maps to "categorie3".
            /// </summary>
            public Ref_Categorie(byte NumeroCategorie) : base("categorie" + NumeroCategorie)
            {
                EvConstruction += (sender, e) =>
                {
                    // This is forced on every construction of the table, for all four category
                    // levels.
                    e.Parent.Comportement.Force(TypeRW.PremierCree, "quarantaine");
                };
            }
        }

        /// <summary>Represente la class table Categorie</summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // This assignment is what makes _Categorie usable by the accessors.
            _Categorie = new TClassTable(Parent, new Ref_Categorie(_NumeroCategorie), ContexteCMetier);
            return new TClassTable[] { _Categorie };
        }
    }
}
