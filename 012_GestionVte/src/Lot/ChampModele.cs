/*
 * A user control that groups the entry fields for a model. The model code and label are bound to
 * the "modele" table and the criterion label to "critmod". Lookup boxes cover sub-family, brand,
 * categories, levels, season, collection, labels and taxes. UpdateIU adapts the control to the
 * current user's behaviour settings: it renames the category and level captions and shows or hides
 * some panels. ResetObject empties every field, and Annulation calls OnDataChanged on every field.
 */
namespace GestionVte.Lot
{
    using System;
    using System.Windows.Forms;
    using VegaControl;
    using AvTextBox;
    using Filters;
    using TemplateObjet.API;
    using TelleLio;

    /// <summary>
    /// Cette classe contient l'IHM de saisie du modèle
    /// </summary>
    public partial class ChampModele : VegaControl.VUserControl
    {
        /// <summary>
        /// Constructeur par défaut. Il initialise les composants de l'IHM
        /// </summary>
        public ChampModele()
            : base()
        {
            //Initialisation des contrôles de la forme
            InitializeComponent();
        }

        /// <summary>
        /// Cette méthode met à jour l'IHM suivant le user utilisé
        /// </summary>
        /// <param name="UserConfort"></param>
        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            // In design mode everything is skipped, including base.UpdateIU, so the designer keeps
            // the static captions and shows every panel.
            if (Parametre.Params.DesignMode)
                return;

            base.UpdateIU(UserConfort);

            // Category captions come from the current user's behaviour settings, formatted by
            // FormatString.Style, and replace designer defaults such as "Catégorie 1".
            vLabCat1.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Categorie1);
            vLabCat2.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Categorie2);
            vLabCat3.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Categorie3);
            vLabCat4.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Categorie4);

            // Level captions follow the same rule as the category captions.
            vLabN1.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau1);
            vLabN2.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau2);
            vLabN3.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau3);
            vLabN4.Text = FormatString.Style(Parametre.CurrentUser.Params.Comportement.Niveau4);

            // Only these seven panels depend on a user index here; the model, label, brand, level,
            // label-printing and taxes panels keep their designer visibility.
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.USous_Famille, vPanelRFS);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.UCategorie1, vPanelCat1);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.UCategorie2, vPanelCat2);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.UCategorie3, vPanelCat3);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.UCategorie4, vPanelCat4);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.UCollection, vPanelCol);
            _AffichageSaisie(Parametre.CurrentUser.Params.Comportement.USaison, vPanelSaison);
        }

        /// <summary>
        /// Affiche ou masque un contrôle de saisie suivant l'index paramétré
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Control"></param>
        private void _AffichageSaisie(Int32 Index, System.Windows.Forms.Control Control)
        {
            // -1 is the only value that hides the panel; any other index, 0 included, shows it
            // again. For example, UCollection = -1 hides vPanelCol, and a later UCollection = 0
            // makes it visible again.
            if (Index == -1)
            {
                Control.Visible = false;
            }
            else
            {
                Control.Visible = true;
            }
        }

        /// <summary>
        /// Cette méthode permet de remettre à zéro tous les champs de l'IHM
        /// </summary>
        public void ResetObject()
        {
            // Lookup boxes are cleared through their own ResetObject, while the three schema-bound
            // text boxes below are cleared by emptying Text.
            this.avCat1.ResetObject();
            this.avCat2.ResetObject();
            this.avCat3.ResetObject();
            this.avCat4.ResetObject();
            this.avNiveau1.ResetObject();
            this.avNiveau2.ResetObject();
            this.avNiveau3.ResetObject();
            this.avNiveau4.ResetObject();
            // The model code and both labels are bound through FileSchema to code_modele and
            // libelle of "modele" and to libelle of "critmod".
            this.avModele.Text = "";
            this.vLibelleCritere.Text = "";
            this.vLibelleModele.Text = "";
            this.avEtiquette.ResetObject();
            this.avMarque.ResetObject();
            this.avSaison.ResetObject();
            this.avSousFamille.ResetObject();
            this.avTaxes.ResetObject();
            this.avCollection.ResetObject();
        }

        /// <summary>
        /// Cette méthode permet de rafraichira l'IHM. Cela a un effet d'annulation.
        /// </summary>
        public void Annulation()
        {
            // Every field, whether lookup or schema-bound, gets OnDataChanged. A field added to
            // the control must also be added here and in ResetObject to keep both lists in step.
            this.avCat1.OnDataChanged();
            this.avCat2.OnDataChanged();
            this.avCat3.OnDataChanged();
            this.avCat4.OnDataChanged();
            this.avCollection.OnDataChanged();
            this.avEtiquette.OnDataChanged();
            this.avMarque.OnDataChanged();
            this.avModele.OnDataChanged();
            this.avNiveau1.OnDataChanged();
            this.avNiveau2.OnDataChanged();
            this.avNiveau3.OnDataChanged();
            this.avNiveau4.OnDataChanged();
            this.avSaison.OnDataChanged();
            this.avSousFamille.OnDataChanged();
            this.avTaxes.OnDataChanged();
            this.vLibelleCritere.OnDataChanged();
            this.vLibelleModele.OnDataChanged();
        }
    }
}
