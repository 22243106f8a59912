/*
 * Shows a product's history in a BrowseVie grid, filtered by the selected model criteria and
 * store. The first time a TabFicheStock context arrives, the form subscribes to its store selector
 * and model-info events. On every context change it rereads the store choice and, if visible,
 * rebuilds the criteria filter and reloads the grid. Store changes reload only while the form is
 * visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm.FormFlottante;
using AvTextBox;
using Listes;
using RepCommon;
using VegaControl;

namespace FicheStock
{
	internal class VieDuProduit : TabForm
	{
		private string _cacheRef = "";

		private string _baseQuery = "";

		public IModele infoModele1;

		private string _No_Magasin = "";

		private bool _AllMag;

		private string _No_CritMod = "";

		private IContainer components;

		private VPanel vPanel1;

		private VPanel vPanel2;

		private BrowseVie browse2;

		private BStyle bStyle1;

		private BStyle bStyle2;

		public VieDuProduit()
		{
			InitializeComponent();
			infoModele1 = new IModele();
			vPanel1.Visible = false;
			vPanel1.Controls.Add(infoModele1);
			// Panel height is the model-info control's height plus a 4-pixel margin.
			vPanel1.Height = infoModele1.Height + 4;
			infoModele1.Dock = DockStyle.Top;
			browse2.NomDeSauveGarde = "browse2" + base.GetType().ToString();
		}

		private void CurrentMagasin_DataChanged(object sender, EventArgs e)
		{
			// Checked means all stores, so the store number is only updated when it is unchecked.
			_AllMag = (sender as AvMagasin).Checked;
			if (!_AllMag)
			{
				_No_Magasin = (sender as AvMagasin).Choix;
			}
			if (Visible)
			{
				UpdateData();
			}
		}

		public override void ContextControlChanged(Control ContextControl, bool IsVisible)
		{
			if (ContextControl is TabFicheStock)
			{
				TabFicheStock tabFicheStock = ContextControl as TabFicheStock;
				AvMagasin currentMagasin = tabFicheStock.CurrentMagasin;
				if (_No_Magasin == "")
				{
					currentMagasin.DataChanged += CurrentMagasin_DataChanged;
					tabFicheStock.EvEventInfo += delegate(object sender, TabFicheStock.EventInfo e)
					{
						infoModele1.ModifInfo(e.InfoCurrentModele);
						browse2.Text = infoModele1.NomDuModele();
					};
				}
				_No_Magasin = "0";
				_AllMag = currentMagasin.Checked;
				if (!_AllMag)
				{
					_No_Magasin = currentMagasin.Choix;
				}
				if (IsVisible)
				{
					infoModele1.BrowseRef = tabFicheStock.BrowseCritmod;
					string noCritmods = StringSQL.GenerationIN(tabFicheStock.GetNoCritmods());
					_baseQuery = $"d.no_critmod IN({noCritmods})";
					_No_CritMod = noCritmods;
					UpdateData();
				}
			}
			base.ContextControlChanged(ContextControl, IsVisible);
		}

		private void UpdateData()
		{
			string filter = _baseQuery;
			if (!_AllMag)
			{
				filter += $" AND e.no_magasin = '{_No_Magasin}'";
			}
			if (_baseQuery != "" && _cacheRef != filter)
			{
				// With all stores the store argument is 0; otherwise the choice is parsed, e.g.
				// "12" gives 12L.
				browse2.Load(_No_CritMod, _AllMag ? 0L : Convert.ToInt64(_No_Magasin));
			}
		}

		/// <summary>
		/// Docking hides the model-info panel and floating shows it.
		/// </summary>
		private void Transfert_EventEncrage(object sender, EventArgs e)
		{
			vPanel1.Visible = false;
		}

		private void Transfert_EventFlottant(object sender, EventArgs e)
		{
			vPanel1.Visible = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The two cell styles differ only in text colour, IndianRed versus RoyalBlue.
		/// </summary>
		private void InitializeComponent()
		{
			vPanel1 = new VPanel();
			vPanel2 = new VPanel();
			browse2 = new BrowseVie();
			bStyle1 = new BStyle();
			bStyle2 = new BStyle();
			vPanel2.SuspendLayout();
			base.SuspendLayout();
			vPanel1.BackColor = SystemColors.Control;
			vPanel1.Dock = DockStyle.Top;
			vPanel1.Location = new System.Drawing.Point(0, 0);
			vPanel1.Name = "vPanel1";
			vPanel1.Size = new System.Drawing.Size(545, 25);
			vPanel1.TabIndex = 0;
			vToolTip.SetToolTip(vPanel1, "");
			vPanel2.BackColor = SystemColors.Control;
			vPanel2.Controls.Add(browse2);
			vPanel2.Dock = DockStyle.Fill;
			vPanel2.Location = new System.Drawing.Point(0, 25);
			vPanel2.Name = "vPanel2";
			vPanel2.Size = new System.Drawing.Size(545, 182);
			vPanel2.TabIndex = 2;
			vToolTip.SetToolTip(vPanel2, "");
			browse2.ActiveLecture = false;
			browse2.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
			browse2.BackColor_ligne2 = SystemColors.Window;
			browse2.BClone = null;
			browse2.BCreer = null;
			browse2.BModifier = null;
			browse2.BSelect = null;
			browse2.BSupprimer = null;
			browse2.ColorDisable = SystemColors.GrayText;
			browse2.ColorFondTotal = SystemColors.Window;
			browse2.ColorGrille = Color.LightGray;
			browse2.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
			browse2.ColorSelectContour = SystemColors.Highlight;
			browse2.ColorSelectFond = Color.FromArgb(189, 219, 248);
			browse2.ColorTotal = SystemColors.WindowText;
			browse2.ColumnMove = false;
			browse2.Dock = DockStyle.Fill;
			browse2.FenetrePop = false;
			browse2.ForeColor_ligne1 = SystemColors.WindowText;
			browse2.ForeColor_ligne2 = SystemColors.WindowText;
			browse2.HeaderCliquable = false;
			browse2.Location = new System.Drawing.Point(0, 0);
			browse2.Metro = false;
			browse2.Name = "browse2";
			browse2.SelectNiveauTree = 0;
			browse2.Size = new System.Drawing.Size(545, 182);
			browse2.StyleCase.AddRange(new BStyle[2] { bStyle1, bStyle2 });
			browse2.TabIndex = 0;
			browse2.TailleHeader = 20;
			browse2.Tailleligne = 18;
			browse2.TailleSupHeader = 20;
			vToolTip.SetToolTip(browse2, "");
			browse2.TreeColumn = null;
			browse2.TypeFormSaisie = "";
			bStyle1.BackColor = Color.White;
			bStyle1.CadreColor = Color.Black;
			bStyle1.EcritureStyleDefaut = false;
			bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			bStyle1.ForeColor = Color.IndianRed;
			bStyle1.IconPackImg = null;
			bStyle1.IconSize = 32;
			bStyle1.SelectBackColor = SystemColors.Highlight;
			bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			bStyle1.SelectForeColor = SystemColors.ControlText;
			bStyle2.BackColor = Color.White;
			bStyle2.CadreColor = Color.Black;
			bStyle2.EcritureStyleDefaut = false;
			bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			bStyle2.ForeColor = Color.RoyalBlue;
			bStyle2.IconPackImg = null;
			bStyle2.IconSize = 32;
			bStyle2.SelectBackColor = SystemColors.Highlight;
			bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			bStyle2.SelectForeColor = SystemColors.ControlText;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			base.AutoScrollMinSize = new System.Drawing.Size(200, 200);
			base.Controls.Add(vPanel2);
			base.Controls.Add(vPanel1);
			base.FormHeight = 300;
			base.FormMinimumSize = new System.Drawing.Size(624, 300);
			base.FormSize = new System.Drawing.Size(624, 300);
			base.FormWidth = 624;
			base.Name = "VieDuProduit";
			base.NomDeSauveGarde = "";
			base.Size = new System.Drawing.Size(545, 207);
			base.Titre = "Vie du produit";
			vToolTip.SetToolTip(this, "");
			base.EventEncrage += Transfert_EventEncrage;
			base.EventFlottant += Transfert_EventFlottant;
			vPanel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
