/*
 * Shows a form that collects restocking options in the embedded Reappro panel and, on validation,
 * has the replication service run them as a one-shot scheduled task. The options travel as one
 * string from SaveToString: it is the task payload, and it is also kept per user, loaded after the
 * form's XML is read and saved before it is written. The submission runs inside a Traitment with a
 * single progress step, and the form closes only when that run ends without error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Browse;
using DesignProgress;
using LoadResources;
using LienSGBDM;
using Parametre;
using PlugIns;
using norteRo.StockMini;
using RepGestionBase;
using RepClient;
using TemplateObjet;
using VegaControl;

namespace StockIdeal
{
    public class SaisieReappro : AvForm.VForm
    {
        private IContainer components = null;

        private BrowseColumnHeader bColModCodeModele;
        private BrowseColumnHeader bColModNiv1;
        private BrowseColumnHeader bColModNiv2;               
        private BrowseColumnHeader bColModNiv3;               
        private BrowseColumnHeader bColModRFS;

        private BrowseColumnHeader bColModMarque;
        private BrowseColumnHeader bColModLibModele;
        private BrowseColumnHeader bColModLibCritere;

        private BrowseColumnHeader bColModNiv4;
        private BrowseColumnHeader bColModCollection;
        private BrowseColumnHeader bColModSaison;
        private BrowseColumnHeader bColModDerDateLiv;
        private BrowseColumnHeader bColModCat1;
        private BrowseColumnHeader bColModCat2;
        private BrowseColumnHeader bColModCat3;
        private BrowseColumnHeader bColModCat4;
        private VegaControl.Templates.VButtonTemplate vButtonValider;        
        private VegaControl.Templates.VButtonTemplate vButtonAnnuler;

        /// <summary>
        /// Panel that owns every option; the form only checks, serializes, restores and submits
        /// them through it.
        /// </summary>
        private Reappro reappro1;
        
        /// <summary>
        /// Constructeur
        /// </summary>
        public SaisieReappro()
        {
            InitializeComponent();
        }

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            // Nothing is submitted unless the panel's own option check passes.
            if (reappro1.CheckOptions())
            {
                Traitment t = new Traitment();
                t.Title = LoadPack.Translate("Réapprovisionnement sur stocks d'alerte");
                t.Stats.AddStep(new ProgressStep(LoadPack.Translate("Calcul du réapprovisionnement"), LoadPack.Translate("Le programme commande l'éxécution du réapprovisionnement par stocks d'alerte sur votre service de réplication..."), false));
                t.ThrowErrors = true;

                // Serialized before the procedure is attached and started, so the task receives
                // the options as they stood at click time.
                String conserv = reappro1.SaveToString();

                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    // Priorities are saved through the running Traitment before the task is sent.
                    reappro1.SavePriorities(Source);

                    // Index 0 is the only step added above.
                    Stats.ChangeToStep(0, 1);
                    Stats.CurrentNbMade++;

                    // Builds run-once launch arguments for the task type TacheCronReappro,
                    // carrying the serialized options and the current username, and sends the
                    // resulting query through the replicator.
                    RepMessage ans = LienSGBDM.SGBDM.Replicateur.Send(Source, 
                        new piu_Systeme.Utilitaire.CronTacheLaunchArgs(
                        LoadPack.Translate("Réapprovisionnement sur stocks d'alerte"),
                        new norteRo.PluginGestionStock().PluginName, 
                        typeof(TacheCronReappro).FullName,
                        piu_Systeme.Utilitaire.CronTabOptions.CronTabDefault_RunOnce,
                        conserv,
                        Parametre.CurrentUser.Params.Username).GetQuery ());

                    // Any answer code other than 250 is turned into an exception, so the
                    // completion handler receives it as Error.
                    if ((int)ans.AnswerCode != 250)
                        throw new RepException(ans);
                };

                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // On failure the form stays open with its options intact.
                    if (Error == null)
                        this.Close();
                };

                t.BeginExecute(this);
            }
        }

        private void vButtonAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SaisieReappro_ApresLectureXml(object sender, System.EventArgs e)
        {
            // Restores the options saved under this form's save name, with an empty string when
            // none exist.
            this.reappro1.LoadFromString((String)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "OptionsReappro", ""));
        }

        private void SaisieReappro_AvantSauvegardXml(object sender, System.EventArgs e)
        {
            // Skipped in design mode so that designing the form does not overwrite the user's
            // stored options.
            if (!Parametre.Params.DesignMode)
            {
                Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "OptionsReappro", reappro1.SaveToString ());
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Dispose ou non ?</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.bColModCodeModele = new BrowseColumnHeader();
            this.bColModLibModele = new BrowseColumnHeader();
            this.bColModNiv1 = new BrowseColumnHeader();
            this.bColModNiv2 = new BrowseColumnHeader();
            this.bColModNiv3 = new BrowseColumnHeader();
            this.bColModNiv4 = new BrowseColumnHeader();
            this.bColModRFS = new BrowseColumnHeader();
            this.bColModCat1 = new BrowseColumnHeader();
            this.bColModCat2 = new BrowseColumnHeader();
            this.bColModCat3 = new BrowseColumnHeader();
            this.bColModCat4 = new BrowseColumnHeader();
            this.bColModMarque = new BrowseColumnHeader();
            this.bColModLibCritere = new BrowseColumnHeader();
            this.bColModCollection = new BrowseColumnHeader();
            this.bColModSaison = new BrowseColumnHeader();
            this.bColModDerDateLiv = new BrowseColumnHeader();
            this.vButtonValider = new VegaControl.Templates.VButtonTemplate();
            this.vButtonAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.reappro1 = new Reappro();
            this.SuspendLayout();
            // 
            // bColModCodeModele
            // 
            this.bColModCodeModele.ChampSQL = "m.code_modele";
            this.bColModCodeModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCodeModele.ColForeColor = System.Drawing.Color.Black;
            this.bColModCodeModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCodeModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCodeModele.IconPackImg = null;
            this.bColModCodeModele.ImageIndex = 0;
            this.bColModCodeModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCodeModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCodeModele.Text = "Code modèle";
            this.bColModCodeModele.Width = 90;
            // 
            // bColModLibModele
            // 
            this.bColModLibModele.ChampSQL = "m.libelle";
            this.bColModLibModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibModele.ColForeColor = System.Drawing.Color.Black;
            this.bColModLibModele.ColonneEdit = true;
            this.bColModLibModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModLibModele.IconPackImg = null;
            this.bColModLibModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModLibModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibModele.Text = "Libellé";
            this.bColModLibModele.Width = 100;
            // 
            // bColModNiv1
            // 
            this.bColModNiv1.ChampSQL = "n1.libelle";
            this.bColModNiv1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv1.ColForeColor = System.Drawing.Color.Black;
            this.bColModNiv1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModNiv1.IconPackImg = null;
            this.bColModNiv1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModNiv1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv1.Text = "Niveau 1";
            this.bColModNiv1.Width = 60;
            // 
            // bColModNiv2
            // 
            this.bColModNiv2.ChampSQL = "n2.libelle";
            this.bColModNiv2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv2.ColForeColor = System.Drawing.Color.Black;
            this.bColModNiv2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModNiv2.IconPackImg = null;
            this.bColModNiv2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModNiv2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv2.Text = "Niveau 2";
            this.bColModNiv2.Width = 60;
            // 
            // bColModNiv3
            // 
            this.bColModNiv3.ChampSQL = "n3.libelle";
            this.bColModNiv3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv3.ColForeColor = System.Drawing.Color.Black;
            this.bColModNiv3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModNiv3.IconPackImg = null;
            this.bColModNiv3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModNiv3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv3.Text = "Niveau 3";
            this.bColModNiv3.Width = 60;
            // 
            // bColModNiv4
            // 
            this.bColModNiv4.ChampSQL = "n4.libelle";
            this.bColModNiv4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv4.ColForeColor = System.Drawing.Color.Black;
            this.bColModNiv4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModNiv4.IconPackImg = null;
            this.bColModNiv4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModNiv4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModNiv4.Text = "Niveau 4";
            this.bColModNiv4.Width = 60;
            // 
            // bColModRFS
            // 
            this.bColModRFS.ChampSQL = "rfs.libelle";
            this.bColModRFS.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModRFS.ColForeColor = System.Drawing.Color.Black;
            this.bColModRFS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModRFS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModRFS.IconPackImg = null;
            this.bColModRFS.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModRFS.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModRFS.Text = "Sous famille";
            this.bColModRFS.Width = 75;
            // 
            // bColModCat1
            // 
            this.bColModCat1.ChampSQL = "c1.libelle";
            this.bColModCat1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat1.ColForeColor = System.Drawing.Color.Black;
            this.bColModCat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCat1.IconPackImg = null;
            this.bColModCat1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCat1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat1.Text = "Catégorie 1";
            this.bColModCat1.Width = 60;
            // 
            // bColModCat2
            // 
            this.bColModCat2.ChampSQL = "c2.libelle";
            this.bColModCat2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat2.ColForeColor = System.Drawing.Color.Black;
            this.bColModCat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCat2.IconPackImg = null;
            this.bColModCat2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCat2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat2.Text = "Catégorie 2";
            this.bColModCat2.Width = 60;
            // 
            // bColModCat3
            // 
            this.bColModCat3.ChampSQL = "c3.libelle";
            this.bColModCat3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat3.ColForeColor = System.Drawing.Color.Black;
            this.bColModCat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCat3.IconPackImg = null;
            this.bColModCat3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCat3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat3.Text = "Catégorie 3";
            this.bColModCat3.Width = 60;
            // 
            // bColModCat4
            // 
            this.bColModCat4.ChampSQL = "c4.libelle";
            this.bColModCat4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat4.ColForeColor = System.Drawing.Color.Black;
            this.bColModCat4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCat4.IconPackImg = null;
            this.bColModCat4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCat4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCat4.Text = "Catégorie 4";
            this.bColModCat4.Width = 60;
            // 
            // bColModMarque
            // 
            this.bColModMarque.ChampSQL = "mf.nom";
            this.bColModMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModMarque.ColForeColor = System.Drawing.Color.Black;
            this.bColModMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModMarque.IconPackImg = null;
            this.bColModMarque.ImageIndex = 0;
            this.bColModMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModMarque.Text = "Marque";
            this.bColModMarque.Width = 75;
            // 
            // bColModLibCritere
            // 
            this.bColModLibCritere.ChampSQL = "c.libelle";
            this.bColModLibCritere.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibCritere.ColForeColor = System.Drawing.Color.Black;
            this.bColModLibCritere.ColonneEdit = true;
            this.bColModLibCritere.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibCritere.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModLibCritere.IconPackImg = null;
            this.bColModLibCritere.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModLibCritere.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModLibCritere.Text = "Critère";
            this.bColModLibCritere.Width = 100;
            // 
            // bColModCollection
            // 
            this.bColModCollection.ChampSQL = "col.libelle";
            this.bColModCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCollection.ColForeColor = System.Drawing.Color.Black;
            this.bColModCollection.ColonneEdit = true;
            this.bColModCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCollection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModCollection.IconPackImg = null;
            this.bColModCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModCollection.Text = "Collection";
            this.bColModCollection.Width = 60;
            // 
            // bColModSaison
            // 
            this.bColModSaison.ChampSQL = "s.libelle";
            this.bColModSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModSaison.ColForeColor = System.Drawing.Color.Black;
            this.bColModSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModSaison.IconPackImg = null;
            this.bColModSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModSaison.Text = "Saison";
            this.bColModSaison.Width = 50;
            // 
            // bColModDerDateLiv
            // 
            this.bColModDerDateLiv.ChampSQL = "c.Derniere_Date_Liv";
            this.bColModDerDateLiv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColModDerDateLiv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModDerDateLiv.ColForeColor = System.Drawing.Color.Black;
            this.bColModDerDateLiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModDerDateLiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColModDerDateLiv.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bColModDerDateLiv.IconPackImg = null;
            this.bColModDerDateLiv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColModDerDateLiv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColModDerDateLiv.Text = "Date de dernière livraison";
            this.bColModDerDateLiv.Width = 90;
            // 
            // vButtonValider
            // 
            this.vButtonValider.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.vButtonValider.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonValider.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonValider.IconSize = 32;
            this.vButtonValider.Image = null;
            this.vButtonValider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonValider.ImageFromIconPack = "Ok";
            this.vButtonValider.Location = new System.Drawing.Point(392, 643);
            this.vButtonValider.MultiLineLabel = true;
            this.vButtonValider.Name = "vButtonValider";
            this.vButtonValider.Size = new System.Drawing.Size(75, 23);
            this.vButtonValider.TabIndex = 18;
            this.vButtonValider.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonValider, "Valide les modifications et ferme la fenêtre");
            this.vButtonValider.UseVisualStyleBackColor = true;
            this.vButtonValider.Click += new System.EventHandler(this.vButtonValider_Click);
            // 
            // vButtonAnnuler
            // 
            this.vButtonAnnuler.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.vButtonAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Normal;
            this.vButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonAnnuler.IconSize = 32;
            this.vButtonAnnuler.Image = null;
            this.vButtonAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonAnnuler.ImageFromIconPack = "Annuler";
            this.vButtonAnnuler.Location = new System.Drawing.Point(473, 643);
            this.vButtonAnnuler.MultiLineLabel = true;
            this.vButtonAnnuler.Name = "vButtonAnnuler";
            this.vButtonAnnuler.Size = new System.Drawing.Size(75, 23);
            this.vButtonAnnuler.TabIndex = 17;
            this.vButtonAnnuler.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonAnnuler.UseVisualStyleBackColor = true;
            this.vButtonAnnuler.Click += new System.EventHandler(this.vButtonAnnuler_Click);
            // 
            // reappro1
            // 
            this.reappro1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reappro1.AutoScroll = true;
            this.reappro1.BackColor = System.Drawing.SystemColors.Control;
            this.reappro1.Location = new System.Drawing.Point(0, 3);
            this.reappro1.MinimumSize = new System.Drawing.Size(501, 630);
            this.reappro1.Name = "reappro1";
            this.reappro1.Size = new System.Drawing.Size(557, 630);
            this.reappro1.TabIndex = 19;
            this.vToolTip.SetToolTip(this.reappro1, "");
            // 
            // SaisieReappro
            // 
            this.AcceptButton = this.vButtonValider;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonAnnuler;
            this.ClientSize = new System.Drawing.Size(560, 678);
            this.Controls.Add(this.reappro1);
            this.Controls.Add(this.vButtonValider);
            this.Controls.Add(this.vButtonAnnuler);
            this.MinimumSize = new System.Drawing.Size(576, 717);
            this.Name = "SaisieReappro";
            this.Text = "Réapprovisionnement";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.SaisieReappro_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.SaisieReappro_AvantSauvegardXml);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
