/*
 * Shows a window listing stock-alert articles that are still in alert and not in quarantine,
 * optionally narrowed to one alert chosen in avRechFileAlerte. The user selects rows and clicks
 * the resolve button, which sends a bulk update through the replicator setting enAlerte to false
 * in alerte_article for the selected reference codes. When the replicator answers, majListe
 * rebuilds the list, so resolved rows drop out under the enAlerte=true filter. After every list
 * build, the second column is overwritten with the time elapsed since the alert date in the first
 * column.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Browse;

using logger;

using Listes;

using LoadResources;

using LienSGBDM;
using Parametre;

using RepClient;
using RepCommon.Constantes;
using RepGestionBase.Replication;

namespace StockIdeal.StockAlerte
{
    public class JournalAlertes : AvForm.VForm
    {
        private System.ComponentModel.IContainer components;
        private Browse.Browse browse1;
        private Browse.BrowseColumnHeader browseColumnHeaderDateAlerte;
        private Browse.BrowseColumnHeader browseColumnHeaderAlerteDepuis;
        private Browse.BrowseColumnHeader bModele;
        private Browse.BrowseColumnHeader bNiveau1;
        private Browse.BrowseColumnHeader bNiveau2;
        private Browse.BrowseColumnHeader bNiveau3;
        private Browse.BrowseColumnHeader bNiveau4;
        private Browse.BrowseColumnHeader bRfs;
        private Browse.BrowseColumnHeader bMarque;
        private Browse.BrowseColumnHeader bModLib;
        private Browse.BrowseColumnHeader bCritLib;
        private Browse.BrowseColumnHeader bCollect;
        private Browse.BrowseColumnHeader bSaison;
        private Browse.BrowseColumnHeader bCategorie1;
        private Browse.BrowseColumnHeader bCategorie2;
        private Browse.BrowseColumnHeader bCategorie3;
        private Browse.BrowseColumnHeader bCategorie4;
        private Browse.BrowseColumnHeader bTaille;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateClose;
        private VegaControl.VButton vButtonDone;
        private VegaControl.Templates.VExplainations vExplainations1;
        private Browse.BrowseColumnHeader bMagasin;
        private VegaControl.VButton vButtonTransfert;
        private VegaControl.VButton vButtonCommande;
        private Browse.BrowseColumnHeader browseColumnHeaderStock;
        private VegaControl.VCheckBox vCheckBoxCol;
        private VegaControl.VLabel vLabelBottom;
        private AvAlertes avRechFileAlerte;
        private Browse.BrowseColumnHeader browseColumnHeaderLib;
        private Browse.BrowseColumnHeader browseColumnHeaderLibAlerte;

        public JournalAlertes()
        {
            InitializeComponent();

            Browse.AutoFormat.ForceFormat(this.bRfs, Browse.FormatHeaderType.fhDblPave, new string[] { "sf" });
        }

        private void vButtonDone_Click(object sender, System.EventArgs e)
        {
            // Collects each selected row's reference value, which the designer sets to
            // aa.no_alerte_article.
            List<string> TabCodes = new List<string>();

            // The instruction is built and sent inside the loop with the growing list, so three
            // selected rows give three sends carrying one, two and then three codes, each followed
            // by a majListe callback.
            foreach (BListViewItem oLi in this.browse1.GetMultiSelect())
            {
                TabCodes.Add(this.browse1.GetChampDeReference(oLi).ToString());

                RepGestionBase.Replication.Fields _repfields = new RepGestionBase.Replication.Fields();
                // The new value is passed as the text "false", not as a boolean.
                _repfields.Add(new RepGestionBase.Replication.Field("enAlerte", "false"));

                InstructionUpdateMasse _repinstruction = new InstructionUpdateMasse("alerte_article", _repfields, TabCodes);

                SGBDM.SendToReplicateur(this, LoadPack.Translate("Enregistrement des modifications en cours."), new SGBDM.SendToReplicateurEndOperationHandler(majListe), JobTypes.jtUpdateBuffered, _repinstruction);
            }
        }

        void majListe(RepMessage Message)
        {
            // Any answer other than OK raises UEG_Exception with the replicator's error text, and
            // the list is not refreshed.
            if (Message.AnswerCode != AnswerMessages.OK)
            {
                throw new UEG_Exception((int)LoadPack.ErrorCodes.GENERAL_BROWSE_RESULT, Message.StrErr);
            }
            browse1.GeneListe();
        }

        private void browse1_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            foreach (BListViewItem oLi in this.browse1.Items)
            {
                // The cast requires the first cell to hold a DateTime; an alert that started 26
                // hours ago gives a span of 1 day 2 hours, which FormatDuration turns into the
                // displayed text.
                System.DateTime oDate = (System.DateTime)oLi.data[0].donnee;
                TimeSpan oDuration = System.DateTime.Now - oDate;

                oLi.data[1].donnee = LoadPack.FormatDuration(oDuration);
            }
        }

        private void vButtonTemplateClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void avRechFileAlerte_DataChanged(object sender, EventArgs e)
        {
            if (Params.DesignMode)// en mode Design, ne pas rafraichir le browse
                return;

            long noAlerte;
            // A choice of "0" or one that is not a number falls back to all alerts; only a parsed
            // long is appended to the SQL filter, so just digits reach the query. Both branches
            // keep the designer's base filter of enAlerte=true and quarantine 0.
            if (avRechFileAlerte.Choix != "0" && long.TryParse(avRechFileAlerte.Choix, out noAlerte))
            {
                browse1.SqlAddWhere = "enAlerte=true AND alerte.quarantaine=0 AND al.no_alerte = " + noAlerte;
                browse1.GeneListe();
            }
            else
            {
                browse1.SqlAddWhere = "enAlerte=true AND alerte.quarantaine=0";
                browse1.GeneListe();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of Columns.AddRange matters: browse1_ApresConstructionListe reads the date
        /// from data[0] and writes the duration to data[1], matching the first two columns added
        /// here, Date de l'alerte and En alerte depuis.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalAlertes));
            this.browse1 = new Browse.Browse();
            this.browseColumnHeaderDateAlerte = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderAlerteDepuis = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bModele = new Browse.BrowseColumnHeader();
            this.bTaille = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderStock = new Browse.BrowseColumnHeader();
            this.bModLib = new Browse.BrowseColumnHeader();
            this.bRfs = new Browse.BrowseColumnHeader();
            this.bNiveau1 = new Browse.BrowseColumnHeader();
            this.bNiveau2 = new Browse.BrowseColumnHeader();
            this.bNiveau3 = new Browse.BrowseColumnHeader();
            this.bNiveau4 = new Browse.BrowseColumnHeader();
            this.bCategorie1 = new Browse.BrowseColumnHeader();
            this.bCategorie2 = new Browse.BrowseColumnHeader();
            this.bCategorie3 = new Browse.BrowseColumnHeader();
            this.bCategorie4 = new Browse.BrowseColumnHeader();
            this.bMarque = new Browse.BrowseColumnHeader();
            this.bCritLib = new Browse.BrowseColumnHeader();
            this.bCollect = new Browse.BrowseColumnHeader();
            this.bSaison = new Browse.BrowseColumnHeader();
            this.vCheckBoxCol = new VegaControl.VCheckBox();
            this.vButtonTemplateClose = new VegaControl.Templates.VButtonTemplate();
            this.vButtonDone = new VegaControl.VButton();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vButtonTransfert = new VegaControl.VButton();
            this.vButtonCommande = new VegaControl.VButton();
            this.vLabelBottom = new VegaControl.VLabel();
            this.browseColumnHeaderLibAlerte = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderLib = new Browse.BrowseColumnHeader();
            this.avRechFileAlerte = new AvAlertes();
            this.SuspendLayout();
            // 
            // browse1
            // 
            this.browse1.AllowDrop = true;
            this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse1.BCreer = null;
            this.browse1.BLien = null;
            this.browse1.BModifier = null;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = null;
            this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Browse.BrowseColumnHeader[] {
            this.browseColumnHeaderDateAlerte,
            this.browseColumnHeaderAlerteDepuis,
            this.bMagasin,
            this.bModele,
            this.bTaille,
            this.browseColumnHeaderStock,
            this.bModLib,
            this.bRfs,
            this.bNiveau1,
            this.bNiveau2,
            this.bNiveau3,
            this.bNiveau4,
            this.bCategorie1,
            this.bCategorie2,
            this.bCategorie3,
            this.bCategorie4,
            this.bMarque,
            this.bCritLib,
            this.bCollect,
            this.bSaison});
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(12, 32);
            this.browse1.MultiSelect = true;
            this.browse1.Name = "browse1";
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(755, 246);
            this.browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");
            this.browse1.SqlAddWhere = "enAlerte=true AND alerte.quarantaine=0";
            this.browse1.SqlChampDeReference = "aa.no_alerte_article";
            this.browse1.GuidBrowse = "{31119C61-3C8F-4296-AD49-1FDADB685E94}";
            this.browse1.SQLLien = "";
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browseAlertesArt";
            this.vToolTip.SetToolTip(this.browse1, "");
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            this.browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
            // 
            // browseColumnHeaderDateAlerte
            // 
            this.browseColumnHeaderDateAlerte.ChampSQL = "aa.date_debut";
            this.browseColumnHeaderDateAlerte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderDateAlerte.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderDateAlerte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderDateAlerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderDateAlerte.FormatChamp = RepCommon.ColumnCasing.fcDateHeure;
            this.browseColumnHeaderDateAlerte.IconPackImg = null;
            this.browseColumnHeaderDateAlerte.ListView = this.browse1;
            this.browseColumnHeaderDateAlerte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderDateAlerte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderDateAlerte.Text = "Date de l\'alerte";
            this.browseColumnHeaderDateAlerte.Width = 89;
            // 
            // browseColumnHeaderAlerteDepuis
            // 
            this.browseColumnHeaderAlerteDepuis.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderAlerteDepuis.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderAlerteDepuis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderAlerteDepuis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderAlerteDepuis.FormatChamp = RepCommon.ColumnCasing.fcDuree;
            this.browseColumnHeaderAlerteDepuis.IconPackImg = null;
            this.browseColumnHeaderAlerteDepuis.ListView = this.browse1;
            this.browseColumnHeaderAlerteDepuis.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderAlerteDepuis.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderAlerteDepuis.Text = "En alerte depuis";
            this.browseColumnHeaderAlerteDepuis.Width = 100;
            // 
            // bMagasin
            // 
            this.bMagasin.ChampSQL = "mag.nom";
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this.browse1;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.Text = "Magasins";
            // 
            // bModele
            // 
            this.bModele.ChampSQL = "m.code_modele";
            this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.ColForeColor = System.Drawing.Color.Black;
            this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModele.IconPackImg = null;
            this.bModele.ImageIndex = 0;
            this.bModele.ListView = this.browse1;
            this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.Text = "Modèles";
            this.bModele.Width = 90;
            // 
            // bTaille
            // 
            this.bTaille.ChampSQL = "lt.libelle";
            this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTaille.ColForeColor = System.Drawing.Color.Black;
            this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTaille.IconPackImg = null;
            this.bTaille.ListView = this.browse1;
            this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTaille.Text = "Tailles";
            // 
            // browseColumnHeaderStock
            // 
            this.browseColumnHeaderStock.ChampSQL = "a.stock";
            this.browseColumnHeaderStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderStock.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderStock.IconPackImg = null;
            this.browseColumnHeaderStock.ListView = this.browse1;
            this.browseColumnHeaderStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderStock.Text = "Stock";
            // 
            // bModLib
            // 
            this.bModLib.ChampSQL = "m.libelle";
            this.bModLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModLib.ColForeColor = System.Drawing.Color.Black;
            this.bModLib.ColonneEdit = true;
            this.bModLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModLib.IconPackImg = null;
            this.bModLib.ListView = this.browse1;
            this.bModLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModLib.Text = "Libellés modèles";
            this.bModLib.Width = 100;
            // 
            // bRfs
            // 
            this.bRfs.ChampSQL = "sf.code_rfs";
            this.bRfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.ColForeColor = System.Drawing.Color.Black;
            this.bRfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bRfs.IconPackImg = null;
            this.bRfs.ListView = this.browse1;
            this.bRfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bRfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.Text = "Sous-Familles";
            this.bRfs.Width = 90;
            // 
            // bNiveau1
            // 
            this.bNiveau1.ChampSQL = "n1.libelle";
            this.bNiveau1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau1.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau1.IconPackImg = null;
            this.bNiveau1.ListView = this.browse1;
            this.bNiveau1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau1.Text = "Matières";
            this.bNiveau1.Width = 90;
            // 
            // bNiveau2
            // 
            this.bNiveau2.ChampSQL = "n2.libelle";
            this.bNiveau2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau2.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau2.IconPackImg = null;
            this.bNiveau2.ListView = this.browse1;
            this.bNiveau2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau2.Text = "Couleurs";
            this.bNiveau2.Width = 90;
            // 
            // bNiveau3
            // 
            this.bNiveau3.ChampSQL = "n3.libelle";
            this.bNiveau3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau3.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau3.IconPackImg = null;
            this.bNiveau3.ListView = this.browse1;
            this.bNiveau3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau3.Text = "Divers";
            this.bNiveau3.Width = 60;
            // 
            // bNiveau4
            // 
            this.bNiveau4.ChampSQL = "n4.libelle";
            this.bNiveau4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau4.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau4.IconPackImg = null;
            this.bNiveau4.ListView = this.browse1;
            this.bNiveau4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bNiveau4.Text = "Divers 2";
            this.bNiveau4.Width = 60;
            // 
            // bCategorie1
            // 
            this.bCategorie1.ChampSQL = "c1.libelle";
            this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie1.IconPackImg = null;
            this.bCategorie1.ListView = this.browse1;
            this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie1.Text = "Catégorie 1";
            this.bCategorie1.Width = 90;
            // 
            // bCategorie2
            // 
            this.bCategorie2.ChampSQL = "c2.libelle";
            this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie2.IconPackImg = null;
            this.bCategorie2.ListView = this.browse1;
            this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie2.Text = "Catégorie 2";
            this.bCategorie2.Width = 90;
            // 
            // bCategorie3
            // 
            this.bCategorie3.ChampSQL = "c3.libelle";
            this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie3.IconPackImg = null;
            this.bCategorie3.ListView = this.browse1;
            this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie3.Text = "Catégorie 3";
            this.bCategorie3.Width = 90;
            // 
            // bCategorie4
            // 
            this.bCategorie4.ChampSQL = "c4.libelle";
            this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie4.IconPackImg = null;
            this.bCategorie4.ListView = this.browse1;
            this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie4.Text = "Catégorie 4";
            this.bCategorie4.Width = 90;
            // 
            // bMarque
            // 
            this.bMarque.ChampSQL = "ma.nom";
            this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.ColForeColor = System.Drawing.Color.Black;
            this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque.IconPackImg = null;
            this.bMarque.ImageIndex = 0;
            this.bMarque.ListView = this.browse1;
            this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.Text = "Marque";
            this.bMarque.Width = 90;
            // 
            // bCritLib
            // 
            this.bCritLib.ChampSQL = "c.libelle";
            this.bCritLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCritLib.ColForeColor = System.Drawing.Color.Black;
            this.bCritLib.ColonneEdit = true;
            this.bCritLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCritLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCritLib.IconPackImg = null;
            this.bCritLib.ListView = this.browse1;
            this.bCritLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCritLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCritLib.Text = "Libellés critères";
            this.bCritLib.Width = 100;
            // 
            // bCollect
            // 
            this.bCollect.ChampSQL = "col.libelle";
            this.bCollect.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollect.ColForeColor = System.Drawing.Color.Black;
            this.bCollect.ColonneEdit = true;
            this.bCollect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCollect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCollect.IconPackImg = null;
            this.bCollect.ListView = this.browse1;
            this.bCollect.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCollect.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollect.Text = "Collection";
            this.bCollect.Width = 80;
            // 
            // bSaison
            // 
            this.bSaison.ChampSQL = "s.libelle";
            this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.ColForeColor = System.Drawing.Color.Black;
            this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSaison.IconPackImg = null;
            this.bSaison.ListView = this.browse1;
            this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.Text = "Saison";
            this.bSaison.Width = 50;
            // 
            // vCheckBoxCol
            // 
            this.vCheckBoxCol.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxCol.ImageFromIconPack = null;
            this.vCheckBoxCol.Location = new System.Drawing.Point(2, 2);
            this.vCheckBoxCol.Name = "vCheckBoxCol";
            this.vCheckBoxCol.Size = new System.Drawing.Size(17, 17);
            this.vCheckBoxCol.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vCheckBoxCol, "");
            this.vCheckBoxCol.UseVisualStyleBackColor = false;
            // 
            // vButtonTemplateClose
            // 
            this.vButtonTemplateClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.VCancel;
            this.vButtonTemplateClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateClose.IconSize = 32;
            this.vButtonTemplateClose.Image = null;
            this.vButtonTemplateClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateClose.ImageFromIconPack = "Fermer";
            this.vButtonTemplateClose.Location = new System.Drawing.Point(692, 287);
            this.vButtonTemplateClose.MultiLineLabel = true;
            this.vButtonTemplateClose.Name = "vButtonTemplateClose";
            this.vButtonTemplateClose.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateClose.TabIndex = 3;
            this.vButtonTemplateClose.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonTemplateClose, "Ferme la fenêtre");
            this.vButtonTemplateClose.UseVisualStyleBackColor = true;
            this.vButtonTemplateClose.Click += new System.EventHandler(this.vButtonTemplateClose_Click);
            // 
            // vButtonDone
            // 
            this.vButtonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonDone.IconSize = 32;
            this.vButtonDone.ImageFromIconPack = null;
            this.vButtonDone.Location = new System.Drawing.Point(161, 287);
            this.vButtonDone.MultiLineLabel = true;
            this.vButtonDone.Name = "vButtonDone";
            this.vButtonDone.Size = new System.Drawing.Size(138, 23);
            this.vButtonDone.TabIndex = 4;
            this.vButtonDone.Text = "Marquer comme résolues";
            this.vToolTip.SetToolTip(this.vButtonDone, "Marque les alertes comme résolues (le niveau de stock doit être assez haut pour q" +
                    "ue l\'alerte ne soit pas recréée)");
            this.vButtonDone.UseVisualStyleBackColor = true;
            this.vButtonDone.Click += new System.EventHandler(this.vButtonDone_Click);
            // 
            // vExplainations1
            // 
            this.vExplainations1.AutoSize = true;
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(9, 9);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(286, 13);
            this.vExplainations1.TabIndex = 6;
            this.vExplainations1.Text = "Cette fenêtre affiche les articles qui sont en alerte de stock.";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // vButtonTransfert
            // 
            this.vButtonTransfert.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.vButtonTransfert.IconSize = 32;
            this.vButtonTransfert.ImageFromIconPack = null;
            this.vButtonTransfert.Location = new System.Drawing.Point(391, 287);
            this.vButtonTransfert.MultiLineLabel = true;
            this.vButtonTransfert.Name = "vButtonTransfert";
            this.vButtonTransfert.Size = new System.Drawing.Size(134, 23);
            this.vButtonTransfert.TabIndex = 7;
            this.vButtonTransfert.Text = "Effectuer un transfert";
            this.vToolTip.SetToolTip(this.vButtonTransfert, "");
            this.vButtonTransfert.UseVisualStyleBackColor = true;
            this.vButtonTransfert.Visible = false;
            // 
            // vButtonCommande
            // 
            this.vButtonCommande.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.vButtonCommande.IconSize = 32;
            this.vButtonCommande.ImageFromIconPack = null;
            this.vButtonCommande.Location = new System.Drawing.Point(531, 287);
            this.vButtonCommande.MultiLineLabel = true;
            this.vButtonCommande.Name = "vButtonCommande";
            this.vButtonCommande.Size = new System.Drawing.Size(134, 23);
            this.vButtonCommande.TabIndex = 8;
            this.vButtonCommande.Text = "Effectuer une commande";
            this.vToolTip.SetToolTip(this.vButtonCommande, "");
            this.vButtonCommande.UseVisualStyleBackColor = true;
            this.vButtonCommande.Visible = false;
            // 
            // vLabelBottom
            // 
            this.vLabelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabelBottom.AutoSize = true;
            this.vLabelBottom.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelBottom.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelBottom.Location = new System.Drawing.Point(12, 285);
            this.vLabelBottom.MaximumSize = new System.Drawing.Size(160, 0);
            this.vLabelBottom.Name = "vLabelBottom";
            this.vLabelBottom.Size = new System.Drawing.Size(143, 26);
            this.vLabelBottom.TabIndex = 9;
            this.vLabelBottom.Text = "Effectuer des actions sur les alertes sélectionnées :";
            this.vToolTip.SetToolTip(this.vLabelBottom, "");
            // 
            // browseColumnHeaderLibAlerte
            // 
            this.browseColumnHeaderLibAlerte.ChampSQL = "libelle";
            this.browseColumnHeaderLibAlerte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderLibAlerte.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderLibAlerte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderLibAlerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderLibAlerte.IconPackImg = null;
            this.browseColumnHeaderLibAlerte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderLibAlerte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderLibAlerte.Text = "Libellé";
            this.browseColumnHeaderLibAlerte.Width = 100;
            // 
            // browseColumnHeaderLib
            // 
            this.browseColumnHeaderLib.ChampSQL = "libelle";
            this.browseColumnHeaderLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderLib.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderLib.IconPackImg = null;
            this.browseColumnHeaderLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeaderLib.Text = "Libellé";
            // 
            // avRechFileAlerte
            // 
            this.avRechFileAlerte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileAlerte.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileAlerte.Checked = true;
            this.avRechFileAlerte.Intitule = "Toutes les alertes";
            this.avRechFileAlerte.Location = new System.Drawing.Point(370, 6);
            this.avRechFileAlerte.LongueurIntitule = 110;
            this.avRechFileAlerte.MinimumSize = new System.Drawing.Size(164, 0);
            this.avRechFileAlerte.Name = "avRechFileAlerte";
            this.avRechFileAlerte.Size = new System.Drawing.Size(295, 21);
            this.avRechFileAlerte.TabIndex = 10;
            this.vToolTip.SetToolTip(this.avRechFileAlerte, "");
            this.avRechFileAlerte.DataChanged += new System.EventHandler(this.avRechFileAlerte_DataChanged);
            // 
            // JournalAlertes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateClose;
            this.ClientSize = new System.Drawing.Size(779, 322);
            this.Controls.Add(this.avRechFileAlerte);
            this.Controls.Add(this.vLabelBottom);
            this.Controls.Add(this.vButtonCommande);
            this.Controls.Add(this.vButtonTransfert);
            this.Controls.Add(this.vExplainations1);
            this.Controls.Add(this.vButtonDone);
            this.Controls.Add(this.vButtonTemplateClose);
            this.Controls.Add(this.browse1);
            this.MinimumSize = new System.Drawing.Size(787, 356);
            this.Name = "JournalAlertes";
            this.Text = "Journal des alertes";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
