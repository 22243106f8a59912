// Additions for 012 to the replacement of the product's AvTextBox library (not in this repository).
namespace AvTextBox
{
    public partial class AvRechFile
    {
        /// <summary>Référence choisie en nombre, null si aucune.</summary>
        public long? NextGenChoix
        {
            get { return Choix == "" ? (long?)null : System.Convert.ToInt64(Choix); }
            set { Choix = value.HasValue ? value.Value.ToString() : ""; }
        }
    }
}

namespace AvTextBox
{
    using System;
    using System.Windows.Forms;

    /// <summary>Saisie d'un montant dans une cellule de liste : la valeur est { montant, symbole }.</summary>
    public partial class AvRControlMonetaire : Listes.ControlSaisie
    {
        public readonly NumericUpDown Saisie = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, Dock = DockStyle.Fill };
        private object _Symbole = "";
        public AvRControlMonetaire() { Controls.Add(Saisie); }
        public override object Donnee
        {
            get { return new object[] { Saisie.Value, _Symbole }; }
            set { object[] v = value as object[]; Saisie.Value = Convert.ToDecimal(v != null ? v[0] : value ?? 0); if (v != null && v.Length > 1) _Symbole = v[1]; }
        }
    }

    /// <summary>Saisie d'un pourcentage dans une cellule de liste : affiché sur 100, la valeur est la fraction (0,1 pour 10 %).</summary>
    public partial class AvRControlP100 : Listes.ControlSaisie
    {
        public readonly NumericUpDown Saisie = new NumericUpDown { Minimum = -100, Maximum = 100, DecimalPlaces = 2, Dock = DockStyle.Fill };
        public AvRControlP100() { Controls.Add(Saisie); }
        public override object Donnee { get { return Saisie.Value / 100M; } set { Saisie.Value = Convert.ToDecimal(value ?? 0) * 100M; } }
    }
}

namespace AvTextBox
{
    using System;
    using System.Windows.Forms;

    public partial class AvRechFile
    {
        /// <summary>Condition ajoutée à la recherche (SQL sur la table cherchée).</summary>
        public string SqlAddWhere { get; private set; } = "";

        public void SetSqlAddWhere(string Where) { SqlAddWhere = Where ?? ""; }

        /// <summary>Condition ajoutée sous la forme « AND condition ».</summary>
        public void SetSQLAddCondition(string Condition)
        {
            string c = (Condition ?? "").Trim();
            if (c.StartsWith("AND ", StringComparison.OrdinalIgnoreCase)) c = c.Substring(4);
            SqlAddWhere = c;
        }

        /// <summary>Réaffiche l'enregistrement choisi (la saisie en cours est abandonnée).</summary>
        public void OnDataChanged() { Choix = _Choix; }

        /// <summary>Nom et prénom (s'il y en a un) de l'enregistrement choisi, vides sans choix.</summary>
        public object[] Donnees
        {
            get
            {
                string no = Choix;
                if (no == "") return new object[] { vSaisieText.Text, "" };
                Definition d = _Table();
                bool prenom = LienSGBDM.SGBDM.ListeConnexions.BaseSchema.ReturnObject(d.Table).Champs.ReturnPos("prenom") >= 0;
                object[] r = { "", "" };
                RepGestionSQL.SQLDirectReader lecteur = new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "", new RepGestionSQL.SQLQuery(0, RepGestionSQL.TypeQuery.Reader,
                    "SELECT " + d.Libelle + ", " + (prenom ? "prenom" : "''") + " FROM " + d.Table + " WHERE CAST(" + d.Cle + " AS text) = @p0", no));
                lecteur.DatasTraitment += (R, D) => { if (D.DataReader.Read()) r = new object[] { Convert.ToString(D.DataReader.GetValue(0)), Convert.ToString(D.DataReader.GetValue(1)) }; };
                lecteur.Execute(new TemplateObjet.ProgressTraitment());
                return r;
            }
        }
    }

    public partial class AvRControlSaisie
    {
        /// <summary>Nom et prénom de l'enregistrement choisi.</summary>
        public object[] Donnees { get { return AvRechFile.Donnees; } }

        /// <summary>Place l'enregistrement No (ou, sans numéro, le texte Nom).</summary>
        public void FixeValeur(string No, string Nom)
        {
            if (string.IsNullOrEmpty(No) || No == "0") { AvRechFile.Choix = ""; AvRechFile.vSaisieText.Text = Nom ?? ""; }
            else AvRechFile.Choix = No;
        }
    }

    public partial class AvRControlNumerique
    {
        public NumericUpDown AvNumerique { get { return Saisie; } }
    }
}

namespace SelectionUniversel
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using norteRo;

    public partial class AvListeRecherCriteres
    {
        /// <summary>Taille à laquelle se limite la recherche (null : toutes).</summary>
        public string No_LibTaille { get; set; }
        /// <summary>Condition sur les modèles (alias m) des critères proposés.</summary>
        public string SQLAddWhere { get; set; } = "";
        /// <summary>Avant qu'un nouveau critère soit pris (annulable).</summary>
        public event EventHandler<CancelEventArgs> EvAvantSelectModele;
        /// <summary>La saisie passe au contrôle suivant.</summary>
        public event EventHandler EvSelectAutreControl;

        /// <summary>Impose le critère No_Critmod comme seul choix.</summary>
        public void SetForceSelection(string No_Critmod)
        {
            CancelEventArgs e = new CancelEventArgs();
            EvAvantSelectModele?.Invoke(this, e);
            if (e.Cancel) return;
            SetSelectionByNoCritmod(No_Critmod);
            EvSelectAutreControl?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Choix d'un critère (modèle et coloris) : un code barres ou un code modèle saisi (Entrée) le trouve dans le périmètre du filtre
    /// (EvRechercheTerminee), le bouton « ... » le fait choisir dans la liste du périmètre (ApresSelectionParBouton). Choix : son numéro.
    /// </summary>
    public partial class AvSelectCritere : VegaControl.VUserControl
    {
        private readonly VegaControl.VTextBox _Saisie = new VegaControl.VTextBox { Dock = DockStyle.Fill };
        private readonly VegaControl.VButton _Bouton = new VegaControl.VButton { Dock = DockStyle.Right, Width = 24, Text = "..." };
        private string _Filtre = "";
        private string _Choix = "";

        public event EventHandler<EventArgsSelect> EvRechercheTerminee;
        public event Templates.ManagingParent.SelectEventHandler ApresSelectionParBouton;

        public AvSelectCritere()
        {
            Controls.Add(_Saisie);
            Controls.Add(_Bouton);
            Size = new System.Drawing.Size(200, 21);
            _Saisie.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Rechercher(_Saisie.Text); };
            _Bouton.Click += (s, e) => _ChoixDansLaListe();
        }

        /// <summary>Numéro du critère choisi ("" sans choix).</summary>
        public string Choix { get { return _Choix; } }

        public void ResetObject() { _Choix = ""; _Saisie.Text = ""; }

        /// <summary>Limite les critères à ceux que le filtre (Filters.FilterComponent) laisse passer.</summary>
        public void SetFilterComponent(Filters.FilterComponent Filtre)
        {
            Filtre.FilterQuery(_From);
            _Filtre = Filtre.SQLFilter;
        }

        private const string _From = "FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)";

        private string _Where { get { return "c.quarantaine = 0" + (_Filtre == "" ? "" : " AND (" + _Filtre + ")"); } }

        /// <summary>Cherche le critère d'un code barres, sinon le premier critère du modèle de ce code.</summary>
        public void Rechercher(string Code)
        {
            Code = (Code ?? "").Trim();
            if (Code == "") return;
            string no = null;
            RepGestionSQL.SQLDirectReader r = new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "", new RepGestionSQL.SQLQuery(0, RepGestionSQL.TypeQuery.Reader,
                "SELECT c.no_critmod " + _From + " WHERE " + _Where + " AND (c.no_critmod IN (SELECT cc.no_critmod FROM critcode AS cc JOIN code AS cd ON (cd.no_code = cc.no_code) WHERE cd.code = @p0)"
                + " OR lower(m.code_modele) = lower(@p0)) ORDER BY c.no_critmod LIMIT 1", Code));
            r.DatasTraitment += (R, D) => { if (D.DataReader.Read()) no = Convert.ToString(D.DataReader.GetValue(0)); };
            r.Execute(new TemplateObjet.ProgressTraitment());
            if (no == null) { new AvForm.VCtrlHotSpot(this, LoadResources.LoadPack.StringFormat("« {0} » n'existe pas", Code)); return; }
            _Choix = no;
            EvRechercheTerminee?.Invoke(this, new EventArgsSelect(new QueVeuxTu.RetourArticle { No_CritMod = Convert.ToInt64(no), Code = Code }));
        }

        private void _ChoixDansLaListe()
        {
            using (Form f = new Form { Text = LoadResources.LoadPack.Translate("Choix d'un modèle"), Size = new System.Drawing.Size(460, 360), StartPosition = FormStartPosition.CenterParent })
            {
                Browse.Browse liste = new Browse.Browse { Dock = DockStyle.Fill, SqlAddTable = "critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)", SqlChampDeReference = "c.no_critmod", SqlAddWhere = _Where, SqlAddOrder = "m.code_modele, c.libelle" };
                liste.Columns.AddRange(new Listes.BColumnHeader[] { new Browse.BrowseColumnHeader { Text = "Modèle", Width = 120, ChampSQL = "m.code_modele" }, new Browse.BrowseColumnHeader { Text = "Libellé", Width = 300, ChampSQL = "m.libelle || ' ' || c.libelle" } });
                VegaControl.VButton ok = new VegaControl.VButton { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(liste);
                f.Controls.Add(ok);
                if (f.ShowDialog(FindForm()) != DialogResult.OK || !liste.SelectValide()) return;
                _Choix = Convert.ToString(liste.ChampDeReference);
                _Saisie.Text = "";
                ApresSelectionParBouton?.Invoke(this, new Listes.BrowseEventDataArgs(_Choix, new object[] { _Choix }));
            }
        }
    }
}
