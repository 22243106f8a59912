// Additions for 003 to the replacement of the product's Browse library (not in this repository): the column formats of the stock card (the field read for each table alias, the title, the cell format).
using System;
using System.Drawing;
using LoadResources;
using RepCommon;

namespace Browse
{
    public partial class BrowseColumnHeader
    {
        /// <summary>Sorte de lien de la colonne (document ouvert par un clic : facture, bon, date de plan...) ; 0 : aucun.</summary>
        public int Lieur;
    }

    public static partial class AutoFormat
    {
        /// <summary>Format du type, la colonne lue sur la table d'alias Alias (puis Autres pour les types à plusieurs tables).</summary>
        public static void ForceFormat(BrowseColumnHeader Colonne, FormatHeaderType Type, string Alias, params string[] Autres)
        {
            string[] a = new string[1 + Autres.Length];
            a[0] = Alias;
            Autres.CopyTo(a, 1);
            ForceFormat(Colonne, Type, a);
        }

        private static string _Categorie(int Niveau, bool Niveaux)
        {
            TemplateObjet.ParamsControl.ParamsComportement c = ((TemplateObjet.ParamsControl.ParamsValues)global::Parametre.CurrentUser.Params).Comportement;
            string nom = Niveaux ? (Niveau == 1 ? c.Niveau1 : Niveau == 2 ? c.Niveau2 : Niveau == 3 ? c.Niveau3 : c.Niveau4)
                : (Niveau == 1 ? c.Categorie1 : Niveau == 2 ? c.Categorie2 : Niveau == 3 ? c.Categorie3 : c.Categorie4);
            return string.IsNullOrEmpty(nom) ? LoadPack.StringFormat(Niveaux ? "Niveau {0}" : "Catégorie {0}", Niveau) : nom;
        }

        /// <summary>Champs d'une colonne : ceux des tables d'alias données (un champ par alias pour les types à plusieurs tables).</summary>
        private static void _Champ(BrowseColumnHeader Colonne, string[] Alias, string Format)
        {
            if (Alias.Length == 0 || string.IsNullOrEmpty(Alias[0])) return;
            string[] f = Format.Split('|');
            string[] champs = new string[Math.Min(f.Length, Alias.Length)];
            for (int i = 0; i < champs.Length; i++) champs[i] = Alias[i] + "." + f[i];
            Colonne.ChampSQL = string.Join(", ", champs);
        }

        private static void _Titre(BrowseColumnHeader Colonne, string Titre)
        {
            if (string.IsNullOrEmpty(Colonne.Text)) Colonne.Text = Titre;
        }

        /// <summary>Valeurs non vides d'une cellule à plusieurs champs, séparées d'un espace.</summary>
        private static string _Joint(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, object[] Reader)
        {
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
            foreach (object o in Reader) if (o != null && !(o is DBNull) && Convert.ToString(o) != "") l.Add(Convert.ToString(o));
            return string.Join(" ", l);
        }

        private static void _Format003(BrowseColumnHeader Colonne, FormatHeaderType Type, string[] Alias)
        {
            switch (Type)
            {
                case FormatHeaderType.Magasin:
                case FormatHeaderType.Mag:
                case FormatHeaderType.LibelleMagasin:
                case FormatHeaderType.ColonneMainFixe:
                    _Champ(Colonne, Alias, "code_magasin");
                    if (Alias.Length > 0 && !string.IsNullOrEmpty(Alias[0])) Colonne.ChampSQL += ", " + Alias[0] + ".nom";
                    Colonne.procStyle = ProcedureFormatage.PMagasin;
                    _Titre(Colonne, LoadPack.Translate("Magasin"));
                    break;
                case FormatHeaderType.CodeMagasin:
                    _Champ(Colonne, Alias, "code_magasin");
                    _Titre(Colonne, LoadPack.Translate("Code"));
                    break;
                case FormatHeaderType.Critmod4:
                    _Champ(Colonne, Alias, "libelle|libelle|libelle|libelle");
                    Colonne.procStyle = _Joint;
                    _Titre(Colonne, LoadPack.Translate("Critère"));
                    break;
                case FormatHeaderType.Rfs:
                case FormatHeaderType.SousFamille:
                    _Champ(Colonne, Alias, "libelle");
                    _Titre(Colonne, LoadPack.Translate("Sous-famille"));
                    break;
                case FormatHeaderType.Saison: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, LoadPack.Translate("Saison")); break;
                case FormatHeaderType.Collection: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, LoadPack.Translate("Collection")); break;
                case FormatHeaderType.Marque: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, LoadPack.Translate("Marque")); break;
                case FormatHeaderType.Lib1: case FormatHeaderType.Categorie1: case FormatHeaderType.Cat1: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(1, false)); break;
                case FormatHeaderType.Lib2: case FormatHeaderType.Categorie2: case FormatHeaderType.Cat2: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(2, false)); break;
                case FormatHeaderType.Lib3: case FormatHeaderType.Categorie3: case FormatHeaderType.Cat3: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(3, false)); break;
                case FormatHeaderType.Lib4: case FormatHeaderType.Categorie4: case FormatHeaderType.Cat4: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(4, false)); break;
                case FormatHeaderType.VNiveau1: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(1, true)); break;
                case FormatHeaderType.VNiveau2: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(2, true)); break;
                case FormatHeaderType.VNiveau3: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(3, true)); break;
                case FormatHeaderType.VNiveau4: _Champ(Colonne, Alias, "libelle"); _Titre(Colonne, _Categorie(4, true)); break;
                case FormatHeaderType.ModLib:
                case FormatHeaderType.ModLibelle:
                case FormatHeaderType.LibelleMod:
                    _Champ(Colonne, Alias, "libelle");
                    _Titre(Colonne, LoadPack.Translate("Libellé du modèle"));
                    break;
                case FormatHeaderType.MotClefCritere:
                case FormatHeaderType.CrititereLibelle:
                case FormatHeaderType.LibelleCritere:
                case FormatHeaderType.VLibelleCritMod:
                    _Champ(Colonne, Alias, "libelle");
                    _Titre(Colonne, LoadPack.Translate("Critère"));
                    break;
                case FormatHeaderType.CodeModele:
                case FormatHeaderType.CodeModeleSeul:
                case FormatHeaderType.ModeleAvecNomenclature:
                    _Champ(Colonne, Alias, "code_modele");
                    _Titre(Colonne, LoadPack.Translate("Modèle"));
                    break;
                case FormatHeaderType.CodeModeleEtColoris:
                case FormatHeaderType.Code:
                case FormatHeaderType.CodeStyle:
                    _Champ(Colonne, Alias, "code_modele|libelle");
                    Colonne.procStyle = _Joint;
                    _Titre(Colonne, LoadPack.Translate("Code"));
                    break;
                case FormatHeaderType.ListeTaille:
                    _Champ(Colonne, Alias, "libelle");
                    _Titre(Colonne, LoadPack.Translate("Taille"));
                    break;
                case FormatHeaderType.PA:
                case FormatHeaderType.PrixAchat:
                case FormatHeaderType.PurchasePrice:
                case FormatHeaderType.pv:
                case FormatHeaderType.pvAchat:
                case FormatHeaderType.pvB:
                case FormatHeaderType.pvC:
                case FormatHeaderType.pvD:
                case FormatHeaderType.pvE:
                case FormatHeaderType.pvF:
                case FormatHeaderType.SalePriceTable:
                case FormatHeaderType.PVPlusTaxe:
                case FormatHeaderType.DynamiqueP:
                case FormatHeaderType.TVA:
                    // Prix : le champ de la colonne reste le sien, montré en montant aligné à droite.
                    Colonne.FormatChamp = ColumnCasing.Prix;
                    Colonne.ColAlign = ContentAlignment.MiddleRight;
                    break;
                case FormatHeaderType.tailleenvteDD:
                case FormatHeaderType.QTE:
                    Colonne.ColAlign = ContentAlignment.MiddleRight;
                    break;
                default:
                    // En-têtes de bons et de factures, statuts, vendeur : le champ de la colonne reste le sien.
                    break;
            }
        }
    }
}
