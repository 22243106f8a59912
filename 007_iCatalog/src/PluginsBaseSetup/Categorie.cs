/*
 * Edits a catalogue category's website information (label, description, summary, URL and photo
 * slideshow) for one chosen website, through a PMSiCategorie business plugin. The constructor
 * builds the plugin from NumeroCategorie, which the Categorie1 to Categorie4 subclasses override.
 * On form Load and after the plugin's EvApresLoad, SiteDefault selects the user's default website
 * and gets a record handle from AddSiCategorie. RefreshUI then copies that record into the
 * controls. Each edit handler writes one field back, but only while a handle is held.
 */
using RepGestionBase.Replication;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static Templates.ManagingParent;

namespace iCatalog.PluginsBaseSetup
{
    using AvForm.FormFlottante;
    using Listes;
    using LienSGBDM.UIs;
    using piu_iCatalog.PluginMetier.PluginTable;
    using RepMetier;
    using static RepMetier.CMetier;
    using System.Collections.Generic;
    using VegaControl;
    using VegaControl.Templates;
    public partial class Categorie : AvForm.FormFlottante.TabForm, RepMetier.IPluginMetier
    {
        /// <summary>
        /// Null until a website is chosen. RefreshUI disables the group box while it is null, and
        /// every write handler skips.
        /// </summary>
        private MagicNumber _MagicSiCategorie;        //identifiant de la fiche actuelle
        private PMSiCategorie _PMSiCategorie;

        /// <summary>
        /// Read by the base constructor, so the subclass overrides run before their own
        /// constructors. This works only because they return constants and touch no instance state.
        /// </summary>
        protected virtual byte NumeroCategorie
        {
            get { return 0; }
        }

        public Categorie()
        {
            InitializeComponent();

            _PMSiCategorie = new PMSiCategorie(NumeroCategorie);

            // BeginInvoke needs a window handle, so the event is ignored before the handle exists.
            // In that case the Load handler below runs SiteDefault instead.
            _PMSiCategorie.EvApresLoad += (sender, e) =>
            {
                if (IsHandleCreated)
                    BeginInvoke(new System.Threading.ThreadStart(SiteDefault));
            };

            Load += (sender, e) => 
            {
                SiteDefault();
            };
        }

        private void SiteDefault()
        {
            // With no default website configured, the current handle is left unchanged and the
            // controls are only refreshed.
            if (Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut != "")
            {
                avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
                _MagicSiCategorie = _PMSiCategorie.AddSiCategorie(avRechFileSite.ChoixNo);
            }

            RefreshUI();
        }

        #region gestion des évènements

        /// <summary>
        /// Setting the Text properties raises the TextChanged handlers. With a handle held, they
        /// write the just-read values straight back into the plugin. In the null branch they skip,
        /// because the handle is null.
        /// </summary>
        private void RefreshUI()
        {
            if (_MagicSiCategorie == null)
            {
                diaporama.NoDiaporama = 0;
                schemaTextBoxLibelle.Text = "";
                vTextBoxDescription.Text = "";
                vTextBox1.Text = "";
                vGroupBoxSI.Enabled = false;
                vTBSmartURL.Text = "";
            }
            else
            {
                vGroupBoxSI.Enabled = true;
                diaporama.NoDiaporama = _PMSiCategorie.GetSiCategorieNoSequencePhoto(_MagicSiCategorie);
                schemaTextBoxLibelle.Text = _PMSiCategorie.GetSiCategorieLibelle(_MagicSiCategorie);
                vTextBoxDescription.Lines = _PMSiCategorie.GetSiCategorieDescription(_MagicSiCategorie);
                vTextBox1.Text = _PMSiCategorie.GetSiCategorieSummary(_MagicSiCategorie);
                vTBSmartURL.Text = _PMSiCategorie.GetSiCategorieSmartURL(_MagicSiCategorie);
            }
        }

        /// <summary>
        /// Selecting a website by typing and validating, or by the browse button below, takes the
        /// same path: get the record for that website, then reload the controls.
        /// </summary>
        private void avRechFileSite_AvValidated(object sender, System.EventArgs e)
        {
            _MagicSiCategorie = _PMSiCategorie.AddSiCategorie(avRechFileSite.ChoixNo);
            RefreshUI();
        }

        private void avRechFileSite_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            _MagicSiCategorie = _PMSiCategorie.AddSiCategorie(avRechFileSite.ChoixNo);
            RefreshUI();
        }

        private void schemaTextBoxLibelle_TextChanged(object sender, System.EventArgs e)
        {
            if (_MagicSiCategorie != null)
                _PMSiCategorie.SetSiCategorieLibelle(_MagicSiCategorie, schemaTextBoxLibelle.Text);
        }

        private void vTextBoxDescription_TextChanged(object sender, System.EventArgs e)
        {
            if (_MagicSiCategorie != null)
                _PMSiCategorie.SetSiCategorieDescription(_MagicSiCategorie, vTextBoxDescription.Text);
        }

        /// <summary>
        /// Stores the slideshow's number on the record once the Diaporama reports it is bound.
        /// </summary>
        private void diaporama_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
        {
            if (_MagicSiCategorie != null)
                _PMSiCategorie.SetSiCategorieNoSequencePhoto(_MagicSiCategorie, diaporama.NoDiaporama);
        }

        #endregion

        #region Implémentation de IPluginMetier

        /// <summary>
        /// Liste des plugins métier gérés par le plugin graphique
        /// </summary>
        public List<RepMetier.PluginMetier> PluginMetiers
        {
            get
            {
                // Returns a new one-element list on each call, holding this form's only business
                // plugin.
                return new List<RepMetier.PluginMetier>(new[]{
					_PMSiCategorie,
				});
            }
        }
        #endregion

        private void vTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (_MagicSiCategorie != null)
                _PMSiCategorie.SetSiCategorieSummary(_MagicSiCategorie, vTextBox1.Text);
        }

        /// <summary>
        /// The URL is written on validation rather than on every keystroke. If the value read back
        /// from the plugin differs from the typed text, the box is reset to the stored value.
        /// </summary>
        private void vTBSmartURL_Validated(object sender, EventArgs e)
        {
            if (_MagicSiCategorie != null)
            {
                _PMSiCategorie.SetSiCategorieSmartURL(_MagicSiCategorie, this.vTBSmartURL.Text);
                if (this.vTBSmartURL.Text != _PMSiCategorie.GetSiCategorieSmartURL(_MagicSiCategorie))
                    this.vTBSmartURL.Text = _PMSiCategorie.GetSiCategorieSmartURL(_MagicSiCategorie);
            }
        }
    }

    /// <summary>
    /// Plugin graphique de la sous form sandwich sur les catégories
    /// </summary>
    public class Categorie1 : Categorie
    {
        /// <summary>
        /// Categorie1 to Categorie4 differ from the base only in the category number passed to
        /// PMSiCategorie; here it is 1.
        /// </summary>
        protected override byte NumeroCategorie
        {
            get { return 1; }
        }
        public Categorie1()
            : base()
        {

        }
    }

    /// <summary>
    /// Plugin graphique de la sous form sandwich sur les catégories
    /// </summary>
    public class Categorie2 : Categorie
    {
        /// <summary>
        /// Category number 2.
        /// </summary>
        protected override byte NumeroCategorie
        {
            get { return 2; }
        }
        public Categorie2()
            : base()
        {

        }
    }

    /// <summary>
    /// Plugin graphique de la sous form sandwich sur les catégories
    /// </summary>
    public class Categorie3 : Categorie
    {
        /// <summary>
        /// Category number 3.
        /// </summary>
        protected override byte NumeroCategorie
        {
            get { return 3; }
        }
        public Categorie3()
            : base()
        {

        }
    }

    /// <summary>
    /// Plugin graphique de la sous form sandwich sur les catégories
    /// </summary>
    public class Categorie4 : Categorie
    {
        /// <summary>
        /// Category number 4.
        /// </summary>
        protected override byte NumeroCategorie
        {
            get { return 4; }
        }
        public Categorie4()
            : base()
        {

        }
    }
}
