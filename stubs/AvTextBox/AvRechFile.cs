// Replaces the product's AvTextBox library (not in this repository): a field where a record of a table (profile, store, supplier, country, tax...) is typed by its name or number, read through the service.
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
            si_modreg, SiteInternet, CompteClient, TTPROFIL, LibTaille, Critmod, PAYS, ListeSitesInternets, si_site, Transporteur = 47, profil, marque, saison, collection, etiquette, groupe_taxe, grille_taille, sous_famille, theme, categorie1, categorie2, categorie3, categorie4, niveau1, niveau2, niveau3, niveau4, Marque, Saison, Etiquette, GroupeTaxe, GrilleTaille, Grille_Taille, Sous_Famille, Theme, Categ_1, Categ_2, Categ_3, Categ_4, VNiveau1, VNiveau2, VNiveau3, VNiveau4, Devise, Soldes, MAGASIN, GROUPE_MAGASINS, REPLICATEURS, Membre, Modele, Taxes, EtiquetteArticle, SousFamille, Niveau1, Niveau2, Niveau3, Niveau4, Categorie1, Categorie2, Categorie3, Categorie4, L_banque, L_membre, grilletaille, soldeentete, parambanque,
            // 007 : sites, canevas, profils, sous-familles, pays (les noms que ses fenêtres donnent).
            WSite, Si_sitecatalogue, webECommerce, Template, Vendeur, VendeurMagasin, Profile, Magasin, TypeCarte, modele, FamilleAlphaSite, fichefrmg, fichiers,
            website, SI_Website, siteWeb, si_niveau1, si_label_sous_famille, MotsClesSite }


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
                string[] r = _Choix == "" ? null : _Lit("CAST(" + _Table().Cle + " AS text) = @p0", _Choix);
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
            string t = vSaisieText.Text.Trim();
            Definition d = _Table();
            string where = "lower(CAST(" + d.Libelle + " AS text)) = lower(@p0) OR CAST(" + d.Cle + " AS text) = @p0";
            if (TableToUse == table.FOURNISSEUR && Filtre != "")
                where = "(" + where + ") AND no_fournisseur IN (SELECT no_fournisseur FROM marque_fournisseur WHERE CAST(no_marque AS text) = @p1)";
            string[] r = t == "" ? null : where.Contains("@p1") ? _Lit(where, t, Filtre) : _Lit(where, t);
            _Choix = r == null || r[0] == IgnoreRef ? "" : r[0];
            _TexteChoix = vSaisieText.Text;
        }

        private partial struct Definition
        {
            public string Table, Cle, Libelle;
            public Definition(string Table, string Cle, string Libelle) { this.Table = Table; this.Cle = Cle; this.Libelle = Libelle; }
        }

        /// <summary>
        /// Table de TableToUse (son nom, sauf les profils, magasins, devises, grilles de tailles et alertes), sa clé no_&lt;table&gt;
        /// et la colonne affichée : Champ, sinon la première de libelle, nom, utilisateur, &lt;table&gt; qu'elle a dans le schéma.
        /// </summary>
        private Definition _Table()
        {
            string t;
            switch (TableToUse)
            {
                case table.User:
                case table.t_profil: t = "profil"; break;
                case table.MagasinEmetteur:
                case table.MagasinRecepteur: t = "magasin"; break;
                case table.Devises: t = "monnaies"; break;
                case table.t_gratai: t = "grille_taille"; break;
                case table.Clavie: t = "claviers"; break;
                // 009 AvAlertes : le choix est un no_alerte
                case table.tArticles_cpl1: t = "alerte"; break;
                case table.CompteClient: t = "membre"; break;
                case table.si_modreg: t = "reglement"; break;
                case table.SiteInternet:
                case table.ListeSitesInternets: t = "si_site"; break;
                case table.Transporteur: t = "si_transporteur"; break;
                case table.TTPROFIL: t = "profil"; break;
                case table.GroupeTaxe: t = "groupe_taxe"; break;
                case table.GrilleTaille: t = "grille_taille"; break;
                case table.Devise: t = "monnaies"; break;
                case table.Soldes: t = "soldeentete"; break;
                case table.WSite: case table.Si_sitecatalogue: case table.webECommerce: case table.website: case table.SI_Website: case table.siteWeb: case table.si_niveau1:
                case table.si_label_sous_famille: case table.MotsClesSite: t = "si_site"; break;
                case table.Template: t = "si_template"; break;
                case table.Vendeur: case table.VendeurMagasin: case table.Profile: t = "profil"; break;
                case table.FamilleAlphaSite: case table.fichefrmg: t = "sous_famille"; break;
                case table.fichiers: t = "pays"; break;
                case table.Categ_1: case table.Categ_2: case table.Categ_3: case table.Categ_4: t = "categorie" + (TableToUse - table.Categ_1 + 1); break;
                case table.VNiveau1: case table.VNiveau2: case table.VNiveau3: case table.VNiveau4: t = "niveau" + (TableToUse - table.VNiveau1 + 1); break;
                case table.REPLICATEURS: t = "rep_replicateur"; break;
                // 012
                case table.Taxes: t = "groupe_taxe"; break;
                case table.EtiquetteArticle: t = "etiquette"; break;
                case table.SousFamille: t = "sous_famille"; break;
                case table.L_banque: t = "banque"; break;
                case table.L_membre: t = "membre"; break;
                case table.grilletaille: t = "grille_taille"; break;
                case table.parambanque: t = "comptebanque"; break;
                default: t = TableToUse.ToString().ToLowerInvariant(); break;
            }
            InfoTable it = SGBDM.ListeConnexions.BaseSchema.ReturnObject(t);
            string lib = Champ;
            foreach (string c in new[] { "libelle", "nom", "utilisateur", "complete_name", t })
                if (lib == "" && it != null && it.Champs.ReturnPos(c) >= 0) lib = c;
            return new Definition(t, "no_" + t, lib == "" ? "no_" + t : lib);
        }

        /// <summary>Référence et nom du premier enregistrement (hors quarantaine) qui répond à Where (valeurs @p0, @p1...), null si aucun ou si la base n'a pas la table.</summary>
        private string[] _Lit(string Where, params object[] Valeurs)
        {
            Definition d = _Table();
            string[] r = null;
            if (SGBDM.ListeConnexions.BaseSchema.ReturnObject(d.Table) == null) return null;
            SQLDirectReader lecteur = new SQLDirectReader(SGBDM.ListeConnexions, "", new SQLQuery(0, TypeQuery.Reader, "SELECT " + d.Cle + ", " + d.Libelle + " FROM " + d.Table + " WHERE quarantaine = 0 AND (" + Where + ")" + (SqlAddWhere == "" ? "" : " AND (" + SqlAddWhere + ")") + " ORDER BY " + d.Cle + " LIMIT 1", Valeurs));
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
    /// <summary>Saisie d'une case de liste par un AvRechFile : la valeur est { nom, référence }.</summary>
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
            get { return new object[] { AvRechFile.vSaisieText.Text, AvRechFile.Choix }; }
            set
            {
                object[] v = value as object[];
                if (v == null) AvRechFile.Choix = Convert.ToString(value);
                else if (v.Length > 1 && Convert.ToString(v[1]) != "") AvRechFile.Choix = Convert.ToString(v[1]);
                else { AvRechFile.Choix = ""; AvRechFile.vSaisieText.Text = v.Length > 0 ? Convert.ToString(v[0]) : ""; }
            }
        }

        public override bool OnValidating() { return AvRechFile.ModeCreation || AvRechFile.CheckMustExist(); }
    }
}
