// Replaces the product's AvTextBox library (not in this repository): a field where a record of a table (profile, store, supplier) is typed by its name or number, read through the service.
using System;
using System.Drawing;
using System.Windows.Forms;
using LienSGBDM;
using RepCommon;
using RepGestionSQL;

namespace AvTextBox
{
    public partial class AvRechFile : VegaControl.VUserControl
    {
        /// <summary>Tables où chercher.</summary>
        public enum table { User, t_profil, MagasinEmetteur, MagasinRecepteur, FOURNISSEUR, monnaies, membre, tArticles_cpl1, ETIQUETTE, SITE, SAISON, t_gratai, vendeur, claviers, Collection, Depot, etiquette_client, Devises, Pays, Plan_das, Societe, taxe, typecarte, Clavie,
            // 003 : tables des modèles (le nom de la table, sinon celui que _Table donne).
            marque, saison, collection, etiquette, groupe_taxe, grille_taille, sous_famille, theme, categorie1, categorie2, categorie3, categorie4, niveau1, niveau2, niveau3, niveau4,
            Marque, Saison, Etiquette, GroupeTaxe, GrilleTaille, Grille_Taille, Sous_Famille, Theme, Categ_1, Categ_2, Categ_3, Categ_4, VNiveau1, VNiveau2, VNiveau3, VNiveau4, Devise, Soldes }

        public readonly VegaControl.VTextBox vSaisieText = new VegaControl.VTextBox();
        public table TableToUse { get; set; }
        /// <summary>Référence refusée (l'enregistrement en cours d'édition, par exemple).</summary>
        public string IgnoreRef { get; set; } = "";
        public Size FormSize { get; set; }
        /// <summary>Restriction de la recherche : pour les fournisseurs, la marque (no_marque) dont ils doivent être.</summary>
        public string Filtre { get; set; } = "";

        private string _Choix = "";
        private string _TexteChoix = "";
        private AvForm.VCtrlHotSpot _Erreur;

        public AvRechFile()
        {
            vSaisieText.Dock = DockStyle.Fill;
            Controls.Add(vSaisieText);
            Size = new Size(176, 21);
        }

        /// <summary>Référence choisie : celle de l'enregistrement dont le nom (ou le numéro) est saisi, "" si aucun.</summary>
        public string Choix
        {
            get
            {
                if (vSaisieText.Text != _TexteChoix) _Cherche();
                return _Choix;
            }
            set
            {
                _Choix = value ?? "";
                string[] r = _Choix == "" ? null : _Lit(_Table().Cle + " = '" + StringSQL.AddSlash(_Choix) + "'");
                vSaisieText.Text = _TexteChoix = r == null ? "" : r[1];
            }
        }

        public long ChoixNo
        {
            get { string c = Choix; return c == "" ? 0 : Convert.ToInt64(c); }
        }

        /// <summary>Vrai si la saisie désigne un enregistrement ; sinon (et si AfficherErreur) le signale sous le champ.</summary>
        public bool CheckMustExist(bool AfficherErreur)
        {
            if (_Erreur != null) { _Erreur.Close(); _Erreur = null; }
            if (Choix != "") return true;
            if (AfficherErreur) _Erreur = new AvForm.VCtrlHotSpot(this, LoadResources.LoadPack.StringFormat("« {0} » n'existe pas", vSaisieText.Text));
            return false;
        }

        private void _Cherche()
        {
            string t = StringSQL.AddSlash(vSaisieText.Text.Trim());
            Definition d = _Table();
            string where = "lower(" + d.Libelle + ") = lower('" + t + "') OR CAST(" + d.Cle + " AS text) = '" + t + "'";
            if (TableToUse == table.FOURNISSEUR && Filtre != "")
                where = "(" + where + ") AND no_fournisseur IN (SELECT no_fournisseur FROM marque_fournisseur WHERE no_marque = '" + StringSQL.AddSlash(Filtre) + "')";
            string[] r = t == "" ? null : _Lit(where);
            _Choix = r == null || r[0] == IgnoreRef ? "" : r[0];
            _TexteChoix = vSaisieText.Text;
        }

        private partial struct Definition
        {
            public string Table, Cle, Libelle;
            public Definition(string Table, string Cle, string Libelle) { this.Table = Table; this.Cle = Cle; this.Libelle = Libelle; }
        }

        private Definition _Table()
        {
            switch (TableToUse)
            {
                case table.MagasinEmetteur:
                case table.MagasinRecepteur: return new Definition("magasin", "no_magasin", "nom");
                case table.FOURNISSEUR: return new Definition("fournisseur", "no_fournisseur", "nom");
                case table.monnaies: return new Definition("monnaies", "no_monnaies", "nom");
                case table.membre: return new Definition("membre", "no_membre", "nom");
                default: return new Definition("profil", "no_profil", "utilisateur");
            }
        }

        /// <summary>Référence et nom du premier enregistrement (hors quarantaine) qui répond à Where, null si aucun.</summary>
        private string[] _Lit(string Where)
        {
            Definition d = _Table();
            string[] r = null;
            SQLDirectReader lecteur = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT " + d.Cle + ", " + d.Libelle + " FROM " + d.Table + " WHERE quarantaine = 0 AND (" + Where + ") ORDER BY " + d.Cle + " LIMIT 1");
            lecteur.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                if (Result.DataReader.Read()) r = new[] { Convert.ToString(Result.DataReader.GetValue(0)), Convert.ToString(Result.DataReader.GetValue(1)) };
            };
            lecteur.Execute(new TemplateObjet.ProgressTraitment());
            return r;
        }
    }
}

namespace AvTextBox
{
    /// <summary>Saisie d'une case de liste par un AvRechFile : la valeur est { référence, nom }.</summary>
    public partial class AvRControlSaisie : Listes.ControlSaisie
    {
        public readonly AvRechFile AvRechFile;

        public AvRControlSaisie(AvRechFile AvRechFile)
        {
            this.AvRechFile = AvRechFile;
            AvRechFile.Dock = DockStyle.Fill;
            Controls.Add(AvRechFile);
        }

        public override object Donnee
        {
            get { return new object[] { AvRechFile.Choix, AvRechFile.vSaisieText.Text }; }
            set
            {
                object[] v = value as object[];
                AvRechFile.Choix = v != null && v.Length > 0 ? Convert.ToString(v[0]) : Convert.ToString(value);
            }
        }

        public override bool OnValidating() { return AvRechFile.CheckMustExist(); }
    }
}
