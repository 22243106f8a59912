/*
 * Lists sale plans that have at least one shop attached, with buttons to print labels for a plan
 * and to print a report of the selected plans. A launch context is packed into _Data by
 * SetEventData, SetCritmod or the plug-in event before the form loads. The Load handler reads that
 * context, and the browse create and modify events hand it to the record form. With context type
 * 1, the list hides itself and opens the given plan directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using AvForm;
using LanveTo;
using Browse;
using VegaControl ;
using RepCommon ;
using System.Collections.Generic;
using Templates;

namespace GestionVte.Solde
{
	public sealed class ListeSolde : Templates.ManagingWindow
	{
        public string Filename
        {
            get
            {
                return _Filename;
            }
            set
            {
                _Filename = value;
            }
        }
		private	string		 _Filename		= "";
        /// <summary>
        /// Holds { Type, Data[] } as built by SetEventData, or null when no context was given.
        /// </summary>
        private object _Data;
		
		public ListeSolde()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // Formats the shops column. Only the first aggregated array is used: it is cast to
            // int[], sorted ascending and joined, so { 12, 3, 7 } shows as "3, 7, 12".
            this.bMagasins.procStyle = delegate(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
            {
                System.Text.StringBuilder r = new System.Text.StringBuilder();
                int[] noms = (int[])Reader[0];
                string[] villes = (string[])Reader[1];
                string[] magasins = (string[])Reader[2];
                string[] tswellcom = (string[])Reader[3];
                List<int> lstShort = new List<int>();
                lstShort.AddRange(noms);
                lstShort.Sort();
                for (int i = 0; i < lstShort.Count; i++)
                {
                    if (i > 0)
                        r.Append(", ");
                    r.Append(lstShort[i]);
                }
                return r.ToString();
            };
            this.EvPlugIn += new EventHandler(delegate(object sender, EventArgs e)
            {
                // Only a plug-in parameter whose first element is SelectValue sets a context (type
                // 0, with the second element as the single data item); any other parameter leaves
                // _Data as it was.
                if (this.ParamPlug != null)
                {
                    object[] mbParam = (object[])this.ParamPlug;
                    if ((PlugIns.PluginSelectList.TypeParam)mbParam[0] != PlugIns.PluginSelectList.TypeParam.SelectValue)
                        return;
                    this.SetEventData(0, mbParam[1]);
                }
            });
		}
		
		public ListeSolde(string libelle, string filename) : this()
		{
            // The translated prefix is followed by the caller's label in the window title.
            this.Text = LoadResources.LoadPack.Translate("Choisir un plan de solde pour la saisie : ") + libelle;
			this._Filename = filename;
		}
		
		private void browse_SelectedIndexChanged(object sender, EventArgs e)
		{
            // The labels button needs a valid selection and the MagasinEtiquettesSolde right; the
            // print button needs only the selection.
            bool bLienPickup = false;
            if (browse.SelectValide())
            {
                vButtonEditionPlan.Enabled = true;
                    if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.MagasinEtiquettesSolde))
                        bLienPickup = true;
            }
            else
            {
                vButtonEditionPlan.Enabled = false;
            }
            vButtonEtq.Enabled = bLienPickup;
		}
        private void vButtonEtq_Click(object sender, System.EventArgs e)
        {

            // Labels open only when the row's custom data at index -1 is 0; the plan's reference
            // field is passed as a string.
            if (browse.SelectValide() && (int)browse.GetCustomData(-1) == 0)
            {
                new EtiquettesSolde(browse.GetChampDeReference(browse.Selected).ToString()).ShowOwned(this);
            }
        }

        private void browse_Event(object sender, BrowseEventDataArgs e)
        {
            e.BrowseContext = _Data;
        }
        /// <summary>
        /// Because Data is a params array, SetCritmod(No_Plan, No_Critmod) stores { 1, { No_Plan,
        /// No_Critmod } }, and a string[] passed to it becomes Data itself.
        /// </summary>
        internal void SetEventData(int Type, params object[] Data)
        {
            _Data = new object[] { Type, Data };
        }
        public void SetCritmod(string[] No_Critmods)
        {
            this.SetEventData(2, No_Critmods);
        }
        public void SetCritmod(string No_Plan, string No_Critmod)
        {
            this.SetEventData(1, new object[] { No_Plan, No_Critmod });
        }
		#region Code généré par le Concepteur Windows Form
		private System.ComponentModel.IContainer components;
		#region Déclaration variables mbar
        private Browse.BrowseColumnHeader bLibelle;
        private Browse.BrowseColumnHeader bDate1;
        private Browse.BrowseColumnHeader bDateFin;
        private VegaControl.VButton vButtonEtq;
        private BrowseColumnHeader bDemarque;
        private BrowseColumnHeader bPromo;
        private BrowseColumnHeader bInternet;
        private BrowseColumnHeader bMagasin;
        /// <summary>
        /// Its SQL field yields four aggregated arrays per plan, which procStyle reads as Reader[0]
        /// to Reader[3].
        /// </summary>
        private BrowseColumnHeader bMagasins;
        private VButton vButtonEditionPlan;

		#endregion
        private void ListeSolde_Load(object sender, EventArgs e)
        {
            object[] p = _Data as object[];
            if (p != null && p.Length > 1)
            {
                // Types 0 and 2 do nothing here; their context only reaches the record form
                // through browse_Event.
                switch ((int)p[0])
                {
                    case 0:
                        break;
                    case 1:
                        // Type 1 skips showing the list. It opens the record form for the plan in
                        // ((object[])p[1])[0] and closes the list once that form reactivates its
                        // parent.
                        this.AutoVisible = false;
                        IBrowseRecordFormTemplate iRecord = Activator.CreateInstance(Type.GetType(browse.TypeFormSaisie)) as IBrowseRecordFormTemplate;
                        VForm F = iRecord.CreateRecordWindow(this.FindForm());
                        F.Owner = this.FindForm();
                        F.ApresParentReactive += delegate(object send, EventArgs ev)
                        {
                            this.Close();
                        };
                        // The record form gets the same context before LoadData, so it sees the
                        // plan and criterion that were passed in.
                        iRecord.SetBrowseContext(_Data);
                        iRecord.SetAgainFlag(true);
                        iRecord.LoadData((string)((object[])p[1])[0], false, string.Empty);
                        break;
                    case 2:
                        break;
                }
            }
        }

        private void vButtonEditionPlan_Click(object sender, EventArgs e)
        {
            ExtractionWindow.FrontEndFilterComponent extraction = new ExtractionWindow.FrontEndFilterComponent();
            extraction.FilterQuery("FROM soldeentete");

            Filters.Extractor.Filter filter = extraction.RAWFilter.GetOrCreateFilter("soldeentete");
            // Everything is excluded first, so only the selected plans' internal numbers, included
            // below, reach the report.
            filter.ExcludeAll();

            string[] strCheck = this.browse.GetSelectedNoInterne();
            List<string> titles = new List<string>();
            // Each multi-selected row's first custom data value becomes one extra title line,
            // added after the report first loads.
            foreach (Listes.BListViewItem item in browse.GetMultiSelect())
            {
                titles.Add(this.browse.GetCustomData(item, 0).ToString());
            }
            foreach (string s in strCheck)
            {
                filter.Datas[s] = Filters.Extractor.Filter.FilterMode.Include;
            }
            extraction.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.Excluded;

            extraction.Invalidate();

            MReportDesigner.UI.Manager.ReportBuilder br = new MReportDesigner.UI.Manager.ReportBuilder("{ca228f3d-5f46-41e2-a953-7585e09eca45}", extraction.XMLFilter, true);
            br.AfterFirstReportLoad += delegate(MReportDesigner.UI.Manager.ReportBuilder.AfterFirstReportLoadEventArgs s)
            {
                foreach (string t in titles)
                {
                    s.Report.Parametres.Title.Append("\n" + t);
                }
            };
            br.ShowOwned(this);
        }

		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.bLibelle = new Browse.BrowseColumnHeader();
            this.bDate1 = new Browse.BrowseColumnHeader();
            this.bDateFin = new Browse.BrowseColumnHeader();
            this.vButtonEtq = new VegaControl.VButton();
            this.bDemarque = new Browse.BrowseColumnHeader();
            this.bPromo = new Browse.BrowseColumnHeader();
            this.bInternet = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bMagasins = new Browse.BrowseColumnHeader();
            this.vButtonEditionPlan = new VegaControl.VButton();
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).BeginInit();
            this.vTabControl.SuspendLayout();
            this.vTabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // vSeparator1
            // 
            this.vSeparator1.Size = new System.Drawing.Size(601, 16);
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vSeparator2
            // 
            this.vSeparator2.Size = new System.Drawing.Size(657, 16);
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            // 
            // vLabelTxt
            // 
            this.vLabelTxt.Size = new System.Drawing.Size(593, 40);
            this.vLabelTxt.Text = "Gérez ici vos plans de soldes ";
            this.vToolTip.SetToolTip(this.vLabelTxt, "");
            // 
            // vButtonClose
            // 
            this.vButtonClose.Location = new System.Drawing.Point(590, 249);
            this.vButtonClose.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vButtonClose, "Ferme la fenêtre");
            // 
            // vButtonSelect
            // 
            this.vButtonSelect.Location = new System.Drawing.Point(493, 249);
            this.vButtonSelect.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vButtonSelect, "Sélectionne l\'élément");
            // 
            // vButtonCreate
            // 
            this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
            // 
            // vButtonModify
            // 
            this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné");
            // 
            // vButtonDelete
            // 
            this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné");
            // 
            // vPictureBox
            // 
            this.vPictureBox.ImageFromIconPack = "paramGroupeTaxe";
            this.vToolTip.SetToolTip(this.vPictureBox, "");
            // 
            // vTabControl
            // 
            this.vTabControl.Size = new System.Drawing.Size(657, 177);
            this.vToolTip.SetToolTip(this.vTabControl, "");
            // 
            // vTabPageMain
            // 
            this.vTabPageMain.Size = new System.Drawing.Size(649, 151);
            this.vToolTip.SetToolTip(this.vTabPageMain, "");
            // 
            // browse
            // 
            this.browse.ActiveGroupeBy = true;
            this.browse.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bLibelle,
            this.bDate1,
            this.bDateFin,
            this.bDemarque,
            this.bPromo,
            this.bInternet,
            this.bMagasin,
            this.bMagasins});
            this.browse.Size = new System.Drawing.Size(649, 151);
            this.browse.SqlAddColSelect = "e.libelle";
            this.browse.SqlAddTable = "soldeentete AS e LEFT JOIN soldeMagasin AS sm ON(e.no_soldeentete = sm.no_soldeent" +
                "ete) LEFT JOIN magasin AS M ON(m.no_magasin = sm.no_magasin)";
            this.browse.SqlAddWhere = "sm.no_magasin is not null";
            this.browse.SqlChampDeReference = "e.no_soldeentete";
            this.browse.GuidBrowse = "{A7F81A49-36C6-41AC-AE63-8722C479B6B1}";
            this.browse.TailleHeader = 20;
            this.browse.Tailleligne = 18;
            this.browse.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.browse, "");
            this.browse.TypeFormSaisie = "GestionVte.Solde.PlanSolde,GestionVte";
            this.browse.EventCreation += new Listes.EventData(this.browse_Event);
            this.browse.EventModification += new Listes.EventData(this.browse_Event);
            this.browse.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse_SelectedIndexChanged);
            // 
            // bLibelle
            // 
            this.bLibelle.ChampSQL = "e.libelle";
            this.bLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelle.ColForeColor = System.Drawing.Color.Black;
            this.bLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelle.IconPackImg = null;
            this.bLibelle.ImageIndex = 0;
            this.bLibelle.ListView = this.browse;
            this.bLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelle.Text = "Libellé";
            this.bLibelle.Width = 120;
            // 
            // bDate1
            // 
            this.bDate1.ChampSQL = "min(sm.date1)";
            this.bDate1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate1.ColForeColor = System.Drawing.Color.Black;
            this.bDate1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDate1.FormatChamp = RepCommon.ColumnCasing.Datetime;
            this.bDate1.IconPackImg = null;
            this.bDate1.ListView = this.browse;
            this.bDate1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDate1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDate1.Text = "Date de début";
            this.bDate1.Width = 90;
            // 
            // bDateFin
            // 
            this.bDateFin.ChampSQL = "max(sm.date_fin)";
            this.bDateFin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateFin.ColForeColor = System.Drawing.Color.Black;
            this.bDateFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateFin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateFin.FormatChamp = RepCommon.ColumnCasing.Datetime;
            this.bDateFin.IconPackImg = null;
            this.bDateFin.ListView = this.browse;
            this.bDateFin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateFin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDateFin.Text = "Date de fin";
            this.bDateFin.Width = 90;
            // 
            // vButtonEtq
            // 
            this.vButtonEtq.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.vButtonEtq.IconSize = 16;
            this.vButtonEtq.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEtq.ImageFromIconPack = "etiquettes";
            this.vButtonEtq.Location = new System.Drawing.Point(257, 249);
            this.vButtonEtq.MultiLineLabel = true;
            this.vButtonEtq.Name = "vButtonEtq";
            this.vButtonEtq.Size = new System.Drawing.Size(82, 23);
            this.vButtonEtq.TabIndex = 6010;
            this.vButtonEtq.Text = "&Etiquettes";
            this.vToolTip.SetToolTip(this.vButtonEtq, "Edite les étiquettes de soldes");
            this.vButtonEtq.UseVisualStyleBackColor = true;
            this.vButtonEtq.Click += new System.EventHandler(this.vButtonEtq_Click);
            // 
            // bDemarque
            // 
            this.bDemarque.ChampSQL = "e.ndemarque";
            this.bDemarque.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bDemarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDemarque.ColForeColor = System.Drawing.Color.Black;
            this.bDemarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDemarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDemarque.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bDemarque.IconPackImg = null;
            this.bDemarque.ListView = this.browse;
            this.bDemarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDemarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bDemarque.Text = "Nombre de démarque";
            this.bDemarque.Width = 60;
            // 
            // bPromo
            // 
            this.bPromo.ChampSQL = "e.promotion";
            this.bPromo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPromo.ColForeColor = System.Drawing.Color.Black;
            this.bPromo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPromo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPromo.FormatChamp = RepCommon.ColumnCasing.Booleen;
            this.bPromo.IconPackImg = null;
            this.bPromo.ListView = this.browse;
            this.bPromo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPromo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPromo.Text = "Promotion";
            this.bPromo.Width = 60;
            // 
            // bInternet
            // 
            this.bInternet.ChampSQL = "e.internet";
            this.bInternet.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bInternet.ColForeColor = System.Drawing.Color.Black;
            this.bInternet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bInternet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bInternet.FormatChamp = RepCommon.ColumnCasing.Booleen;
            this.bInternet.IconPackImg = null;
            this.bInternet.InfoToolTip = "Solde ou promotion disponible sur les magasins internet";
            this.bInternet.ListView = this.browse;
            this.bInternet.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bInternet.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bInternet.Text = "Internet";
            this.bInternet.Width = 60;
            // 
            // bMagasin
            // 
            this.bMagasin.ChampSQL = "e.magasin";
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.FormatChamp = RepCommon.ColumnCasing.Booleen;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.InfoToolTip = "Solde ou promotion disponible sur les magasins physiques";
            this.bMagasin.ListView = this.browse;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.Text = "Boutique";
            this.bMagasin.Width = 60;
            // 
            // bMagasins
            // 
            this.bMagasins.AutoTrie = false;
            this.bMagasins.ChampSQL = "array_accum(m.code_magasin), array_accum(m.nom), array_accum(m.ville), array_accum" +
                "(m.t_nomsociete)";
            this.bMagasins.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasins.ColForeColor = System.Drawing.Color.Black;
            this.bMagasins.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasins.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasins.FormatChamp = RepCommon.ColumnCasing.Variable;
            this.bMagasins.IconPackImg = null;
            this.bMagasins.InfoToolTip = "Liste des magasins du plan";
            this.bMagasins.ListView = this.browse;
            this.bMagasins.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasins.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasins.Text = "Magasins";
            this.bMagasins.Width = 90;
            // 
            // vButtonEditionPlan
            // 
            this.vButtonEditionPlan.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.vButtonEditionPlan.Enabled = false;
            this.vButtonEditionPlan.IconSize = 16;
            this.vButtonEditionPlan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonEditionPlan.ImageFromIconPack = "imprimer";
            this.vButtonEditionPlan.Location = new System.Drawing.Point(345, 249);
            this.vButtonEditionPlan.MultiLineLabel = true;
            this.vButtonEditionPlan.Name = "vButtonEditionPlan";
            this.vButtonEditionPlan.Size = new System.Drawing.Size(82, 23);
            this.vButtonEditionPlan.TabIndex = 6011;
            this.vButtonEditionPlan.Text = "E&dition";
            this.vToolTip.SetToolTip(this.vButtonEditionPlan, "Edite les plans de soldes ou de promotion");
            this.vButtonEditionPlan.UseVisualStyleBackColor = true;
            this.vButtonEditionPlan.Click += new System.EventHandler(this.vButtonEditionPlan_Click);
            // 
            // ListeSolde
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(681, 286);
            this.Controls.Add(this.vButtonEditionPlan);
            this.Controls.Add(this.vButtonEtq);
            this.Intro = "Gérez ici vos plans de soldes ";
            this.MinimumSize = new System.Drawing.Size(618, 320);
            this.Name = "ListeSolde";
            this.Picture = "paramGroupeTaxe";
            this.Rights = IOLicence.CSTRights.MagasinGestionSolde;
            this.Text = "Plans de soldes";
            this.vToolTip.SetToolTip(this, "");
            this.Load += new System.EventHandler(this.ListeSolde_Load);
            this.Controls.SetChildIndex(this.vButtonEtq, 0);
            this.Controls.SetChildIndex(this.vSeparator2, 0);
            this.Controls.SetChildIndex(this.vButtonClose, 0);
            this.Controls.SetChildIndex(this.vButtonSelect, 0);
            this.Controls.SetChildIndex(this.vButtonCreate, 0);
            this.Controls.SetChildIndex(this.vButtonModify, 0);
            this.Controls.SetChildIndex(this.vButtonDelete, 0);
            this.Controls.SetChildIndex(this.vLabelTxt, 0);
            this.Controls.SetChildIndex(this.vPictureBox, 0);
            this.Controls.SetChildIndex(this.vSeparator1, 0);
            this.Controls.SetChildIndex(this.vTabControl, 0);
            this.Controls.SetChildIndex(this.vButtonEditionPlan, 0);
            ((System.ComponentModel.ISupportInitialize)(this.vPictureBox)).EndInit();
            this.vTabControl.ResumeLayout(false);
            this.vTabPageMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
    }
}
