using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DesignProgress;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;
using Parametre;
using TemplateObjet;
using TemplateObjet.API;
using Listes;

namespace StockIdeal
{
	/// <summary>
	/// Contrôle utilisateur AvAlertes comprenant un checkbox, un button Précédent, un button Suivant et une
	/// zone de recherche.
	/// </summary>
	public class AvAlertes : VegaControl.VUserControl, VegaControl.IHotModifiableCtrl
	{
		#region Structure interne
		/// <summary>
		/// Stock les informations d'une alerte
		/// </summary>
		public class Alerte
		{
			/// <summary>
			/// Numéro d'alerte
			/// </summary>
			public string no_alerte = "";
			/// <summary>
			/// Libellé
			/// </summary>
			public string libelle = "";

			/// <summary>
			/// Constructeur
			/// </summary>
			/// <param name="no_alerte">Indique le numéro de l'alerte</param>
			/// <param name="lib">Indique le libellé de l'alerte</param>
			public Alerte(string no_alerte, string lib)
			{
				this.no_alerte = no_alerte;
				this.libelle = lib;
			}
		}
		#endregion

		#region Variable de classe
		private System.ComponentModel.Container components = null;
		private VegaControl.VCheckBox vCheckBox1;
		private VegaControl.VButton vPrecedent;
		private VegaControl.VButton vSuivant;
		private AvTextBox.AvRechFile avSimpleMag1;

		/// <summary>
		/// Permet de connaître la liste des alertes
		/// </summary>
		private List<Alerte> _Alertes = new List<Alerte>();
		// Alerte actuellement sélectionnée
		private Alerte _SelectedAlerte = null;
		// Intitulé affiché lorsque toutes les alertes sont sélectionnées
		private string _DefaultValue = LoadPack.Translate("T&outes les alertes");
		private Browse.BrowseColumnHeader browseColumnHeaderLibAlerte;
		private bool _bHideCheckBox = false;
		private bool _Test = false;
		#endregion

		#region Evénements
		/// <summary>
		/// Evénement produit lors du changement de la sélection
		/// </summary>
		[Description("Evénement produit lors du changement de la sélection")]
		[Category("Rensaren Event")]
		[Browsable(true)]
		public event EventHandler DataChanged;
		/// <summary>
		/// Evénement produit avant le changement de la sélection
		/// </summary>
		[Description("Evénement produit avant le changement de la sélection")]
		[Category("Rensaren Event")]
		[Browsable(true)]
		public event EventHandler AvantDataChanged;
		#endregion

		#region Propriétés
		/// <summary>
		/// Retourne ou définit si tous les alertes sont sélectionnées
		/// </summary>
		[Description("Retourne ou définit si tous les alertes sont sélectionnées")]
		[Category("Base")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool Checked
		{
			set
			{
				if (vCheckBox1.Checked != value)
				{
					vCheckBox1.Checked = value;
					// Setting the underlying checkbox does not run the handler by itself here, so
					// it is called directly; the equality test above keeps the events from firing
					// when nothing changes.
					vCheckBox1_CheckedChanged(vCheckBox1, EventArgs.Empty);
				}
			}
			get => vCheckBox1.Checked;
		}
		/// <summary>
		/// Retourne ou définit si le checkbox de sélection de toutes les alertes doit être caché
		/// </summary>
		[Description("Retourne ou définit si le checkbox de sélection de toutes les alertes doit être caché")]
		[Category("Base")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool HideCheckBox
		{
			set
			{
				_bHideCheckBox = value;
				if (_bHideCheckBox)
				{
					vCheckBox1.Visible = false;
					vCheckBox1.TabStop = false;
					ResizeFromCheckBox(0);
				}
				else
				{
					vCheckBox1.Visible = true;
					vCheckBox1.TabStop = true;
					ResizeFromCheckBox(vCheckBox1.Width);
				}
				_UpdateUI();
				Invalidate();
			}
			get => _bHideCheckBox;
		}
		/// <summary>
		/// Retourne ou définit l'intitulé du checkbox
		/// </summary>
		[Description("Retourne ou définit l'intitulé du checkbox")]
		[Category("Base")]
		[Browsable(true)]
		[DefaultValue("Tous les Alertes")]
		public string Intitule
		{
			set
			{
				// An empty label is replaced by the translated default, so the checkbox always has
				// text.
				_DefaultValue = value == "" ? LoadPack.Translate("T&outes les alertes") : value;
				vCheckBox1.Text = _DefaultValue;
				if (vCheckBox1.Checked)
					avSimpleMag1.Text = FormatString.FiltreEtCommercial(_DefaultValue);
			}
			get => vCheckBox1.Text;
		}
		/// <summary>
		/// Retourne ou définit la longueur de l'intitulé du checkbox (en px)
		/// </summary>
		[Description("Retourne ou définit la longueur de l'intitulé du checkbox (en px)")]
		[Category("Base")]
		[Browsable(true)]
		[DefaultValue(124)]
		public int LongueurIntitule
		{
			set
			{
				vCheckBox1.Width = value;
				ResizeFromCheckBox(value);
			}
			get => vCheckBox1.Width;
		}
		/// <summary>
		/// Retourne ou définit l'alerte sélectionnée - Lié uniquement à la valeur
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Choix
		{ get => _SelectedAlerte is null ? "0" : _SelectedAlerte.no_alerte; }
		/// <summary>
		/// Retourne ou définit l'alerte sélectionnée - Lié uniquement au label
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Libelle { get => avSimpleMag1.Text; }
		#endregion

		#region Constructeur
		/// <summary>
		/// Constructeur
		/// </summary>
		public AvAlertes()
		{
			InitializeComponent();
			SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
			SetStyle(ControlStyles.ContainerControl, true);
			avSimpleMag1.SetChamp("libelle");
			// Starts in "all alerts" mode; the buttons and the field stay disabled until the box
			// is unchecked.
			vCheckBox1.Checked = true;
		}
		#endregion

		#region Méthode interne
		/// <summary>
		/// Redimenssionne en fonction de la longueur du checkbox
		/// </summary>
		/// <param name="larg">Largeur du checkbox</param>
		private void ResizeFromCheckBox(int larg)
		{
			int newDim;
			// A width of 0 means the checkbox is hidden, so the search field starts at x = 0 and
			// fills everything left of the two buttons, less 2 px.
			if (larg == 0)
			{
				newDim = Width;
				newDim -= vSuivant.Width;
				vSuivant.Location = new Point(newDim, vSuivant.Location.Y);
				newDim -= vPrecedent.Width;
				vPrecedent.Location = new Point(newDim, vPrecedent.Location.Y);
				newDim -= 2;
				avSimpleMag1.Location = new Point(0, avSimpleMag1.Location.Y);
				avSimpleMag1.Width = newDim;
			}
			else
			{
				// Keeps room for a 10 px gap, the checkbox, both buttons and 2 px; with the
				// default 124 px label and 21 px buttons this gives 10 + 124 + 21 + 21 + 2 = 178
				// px as the minimum width.
				int minHeight = 10 + larg + vPrecedent.Width + vSuivant.Width + 2;
				int testWidth = Width - minHeight;
				MinimumSize = new Size(minHeight, MinimumSize.Height);
				vCheckBox1.Width = larg;
				newDim = Width;
				newDim -= vSuivant.Width;
				vSuivant.Location = new Point(newDim, vSuivant.Location.Y);
				newDim -= vPrecedent.Width;
				vPrecedent.Location = new Point(newDim, vPrecedent.Location.Y);
				newDim -= 2;
				avSimpleMag1.Location = new Point(larg, avSimpleMag1.Location.Y);
				// The search field's width is the space left after the minimum, plus 10, not
				// newDim, so it can differ from the gap left before the buttons.
				avSimpleMag1.Width = testWidth + 10;
			}
		}

		/// <summary>
		/// Modifie l'interface en fonction des données courantes
		/// </summary>
		private void _UpdateUI()
		{
			try
			{
				SuspendLayout();
				// A hidden checkbox means "all" can never be chosen, so the field and buttons stay
				// enabled whatever its state.
				bool NonChecked = _bHideCheckBox || !vCheckBox1.Checked;
				avSimpleMag1.Enabled = NonChecked;
				vPrecedent.Enabled = NonChecked;
				vSuivant.Enabled = NonChecked;
			}
			finally
			{
				ResumeLayout();
			}
		}
		#endregion

		#region Méthode de la classe Component
		/// Clean up any resources being used.
		/// <summary>
		/// Libération des ressources utilisées
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Code généré par le Concepteur de composants
		private void InitializeComponent()
		{
			this.vCheckBox1 = new VegaControl.VCheckBox();
			this.vPrecedent = new VegaControl.VButton();
			this.vSuivant = new VegaControl.VButton();
			this.avSimpleMag1 = new AvTextBox.AvRechFile();
			this.browseColumnHeaderLibAlerte = new Browse.BrowseColumnHeader();
			this.SuspendLayout();
			// 
			// vCheckBox1
			// 
			this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox1.ImageFromIconPack = null;
			this.vCheckBox1.Location = new System.Drawing.Point(0, 0);
			this.vCheckBox1.Name = "vCheckBox1";
			this.vCheckBox1.Size = new System.Drawing.Size(110, 21);
			this.vCheckBox1.TabIndex = 0;
			this.vCheckBox1.Text = "Toutes les alertes";
			this.vCheckBox1.UseVisualStyleBackColor = false;
			this.vCheckBox1.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
			// 
			// vPrecedent
			// 
			this.vPrecedent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vPrecedent.IconSize = 32;
			this.vPrecedent.ImageFromIconPack = "sqlpc_slow";
			this.vPrecedent.Location = new System.Drawing.Point(231, 0);
			this.vPrecedent.MultiLineLabel = true;
			this.vPrecedent.Name = "vPrecedent";
			this.vPrecedent.Size = new System.Drawing.Size(21, 21);
			this.vPrecedent.TabIndex = 2;
			this.vPrecedent.TabStop = false;
			this.vPrecedent.Click += new System.EventHandler(this.vPrecedent_Click);
			// 
			// vSuivant
			// 
			this.vSuivant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vSuivant.IconSize = 32;
			this.vSuivant.ImageFromIconPack = "sqlpc_fast";
			this.vSuivant.Location = new System.Drawing.Point(252, 0);
			this.vSuivant.MultiLineLabel = true;
			this.vSuivant.Name = "vSuivant";
			this.vSuivant.Size = new System.Drawing.Size(21, 21);
			this.vSuivant.TabIndex = 3;
			this.vSuivant.TabStop = false;
			this.vSuivant.Click += new System.EventHandler(this.vSuivant_Click);
			// 
			// avSimpleMag1
			// 
			this.avSimpleMag1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.avSimpleMag1.BackColor = System.Drawing.SystemColors.Control;
			this.avSimpleMag1.FormSize = new System.Drawing.Size(0, 0);
            this.avSimpleMag1.IgnoreRef = "";
            this.avSimpleMag1.Location = new System.Drawing.Point(108, 0);
            this.avSimpleMag1.Name = "avSimpleMag1";
            this.avSimpleMag1.Size = new System.Drawing.Size(121, 21);
            this.avSimpleMag1.TabIndex = 1;
            this.avSimpleMag1.TableToUse = AvTextBox.AvRechFile.table.tArticles_cpl1;
			this.avSimpleMag1.EvFinRecherche += new System.EventHandler(this.avSimpleMag1_ValideSelection);
			this.avSimpleMag1.DataValidated += new System.EventHandler(this.avSimpleMag1_ValideSelection);
			// 
			// browseColumnHeaderLibAlerte
			// 
			this.browseColumnHeaderLibAlerte.ChampSQL = "libelle";
			this.browseColumnHeaderLibAlerte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLibAlerte.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderLibAlerte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLibAlerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderLibAlerte.IconPackImg = null;
			this.browseColumnHeaderLibAlerte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderLibAlerte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLibAlerte.Text = "Libellé";
			// 
			// AvAlertes
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.avSimpleMag1);
			this.Controls.Add(this.vSuivant);
			this.Controls.Add(this.vPrecedent);
			this.Controls.Add(this.vCheckBox1);
			this.Name = "AvAlertes";
			this.Size = new System.Drawing.Size(273, 21);
			this.Load += new System.EventHandler(this.AvAlertes_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Gestion des interactions clavier/souris
		/// <summary>
		/// Gère le changement d'état du checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
		{
			vPrecedent.Enabled = !vCheckBox1.Checked;
			vSuivant.Enabled = !vCheckBox1.Checked;
			avSimpleMag1.Enabled = !vCheckBox1.Checked;
			if(AvantDataChanged != null)
				AvantDataChanged(this, EventArgs.Empty);
			if (!vCheckBox1.Checked)
			{
				// When unchecking, DataChanged is raised only if an alert was already chosen (or
				// in design mode), so listeners never see a switch to "one alert" with no alert.
				if (Params.DesignMode || !(_SelectedAlerte is null))
					if (DataChanged != null)
						DataChanged(this, EventArgs.Empty);
			}
			else
			{
				// Checking the box drops the single selection, so Choix falls back to "0" and the
				// field shows the "all" label.
				_SelectedAlerte = null;
				avSimpleMag1.Text = FormatString.FiltreEtCommercial(_DefaultValue);				
				if(DataChanged != null)
					DataChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Méthode générant l'évenement lorsque l'on sélectionne une alerte sur la zone de recherche
		/// </summary>
		private void avSimpleMag1_ValideSelection(object sender, EventArgs e)
		{
			// Guards against re-entry: raising DataChanged can cause the search field to validate
			// again, which would run this handler recursively.
			if (_Test) return;
			_Test = true;
			// Only a number found in the loaded list replaces the selection; an unknown number
			// leaves the previous alert selected, but DataChanged is still raised.
			foreach(Alerte pAlerte in _Alertes)
				if (pAlerte.no_alerte == avSimpleMag1.Choix)
				{
					_SelectedAlerte = pAlerte;
					break;
				}
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
			_Test = false;
		}

		/// <summary>
		/// Permet de sélectionner l'alerte précédente
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vPrecedent_Click(object sender, EventArgs e)
		{
			if (!(_SelectedAlerte is null))
			{
				// The selection must still be an element of the list, because IndexOf compares by
				// reference.
				if (_Alertes.Contains(_SelectedAlerte))
				{
					int i = _Alertes.IndexOf(_SelectedAlerte);
					// Stops at the first alert; there is no wrap-around.
					if (i > 0)
					{
						_SelectedAlerte = _Alertes[i - 1];
						avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
					}
				}
			}
			else if (_Alertes.Count > 0)
			{
				_SelectedAlerte = _Alertes[0];
				avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
			}
		}
		/// <summary>
		/// Permet de sélectionner l'alerte suivante
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vSuivant_Click(object sender, EventArgs e)
		{
			if (!(_SelectedAlerte is null))
			{
				if (_Alertes.Contains(_SelectedAlerte))
				{
					int i = _Alertes.IndexOf(_SelectedAlerte);
					// Stops at the last alert; there is no wrap-around.
					if (i >= 0 && i < _Alertes.Count - 1)
					{
						_SelectedAlerte = _Alertes[i + 1];
						avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
					}
				}
			}
			else if (_Alertes.Count > 0)
			{
				_SelectedAlerte = _Alertes[0];
				avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
			}
		}
		/// <summary>
		/// Effectuer quelques réglages au démarrage
		/// </summary>
		private void InitialisationDemarrage()
		{
			_UpdateUI();
			if (!vCheckBox1.Checked)
				avSimpleMag1.SelectAll();
			else
				avSimpleMag1.Text = FormatString.FiltreEtCommercial(_DefaultValue);
		}
		/// <summary>
		/// Message interceptor to handle cursor pad in the UserControl
		/// </summary>
		///<Value>msg, keyData</value>
		///<return>Boolean</return>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				// Home and End select the first or last alert through the search field, like the
				// buttons, and do nothing while the field is disabled.
				case Keys.Home:
					if (avSimpleMag1.Enabled && _Alertes.Count > 0)
					{
						_SelectedAlerte = _Alertes[0];
						avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
					}
					return (true);
				case Keys.End:
					if (avSimpleMag1.Enabled && _Alertes.Count > 0)
					{
						_SelectedAlerte = _Alertes[_Alertes.Count - 1];
						avSimpleMag1.Choix = _SelectedAlerte.no_alerte;
					}
					return (true);
				// PageUp moves to the next alert and PageDown to the previous one, the reverse of
				// list order.
				case Keys.PageUp:
					vSuivant.PerformClick();
					return (true);
				case Keys.PageDown:
					vPrecedent.PerformClick();
					return (true);
			}
			return (base.ProcessCmdKey(ref msg, keyData));
		}
		#endregion

		#region Implémentation de l'interface IAvSimpleMagnetoscope
		/// <summary>
		/// Sélectionne la zone de saisie pour corriger
		/// </summary>
		public void SelectToCorrect()
		{
			avSimpleMag1.SelectToCorrect();
		}
		/// <summary>
		/// Provoque l'exécution de l'événement DataChanged
		/// </summary>
		public void OnDataChanged()
		{
			if (DataChanged != null)
				DataChanged.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Valide l'existence du Magnétoscope à partir du libellé
		/// </summary>
		/// <returns></returns>
		public bool CheckMustExist(bool bAlert)
		{
			return avSimpleMag1.CheckMustExist(bAlert);
		}
		/// <summary>
		/// Réinitialise l'objet (la liste des informations)
		/// </summary>
		public void ResetObject()
		{
			avSimpleMag1.ResetObject();
		}
		#endregion

		/// <summary>
		/// Charge la liste des alertes depuis la base de données
		/// </summary>
		private void AvAlertes_Load(object sender, EventArgs e)
		{
			// In the designer there is no database, so nothing is loaded and the list stays empty.
			if (Params.DesignMode) return;
			Traitment t = new Traitment();
			List<Alerte> loaded = new List<Alerte>();
			t.TraitmentProc += new Traitment.TraitmentEventHandler(
				delegate (Traitment Source, ProgressStats Stats)
				{
					// Rows come back in whatever order the database returns, since the query has
					// no ORDER BY; that order is the one Previous and Next walk.
					SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_alerte, libelle FROM alerte");
					r.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
						delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							while (SqlDataResult.DataReader.Read())
							{
								// GetString fails on a NULL column, so both no_alerte and libelle
								// are expected to be non-null.
								Alerte pAlerte = new Alerte(SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1));
								// The rows are gathered apart and added to the list once loading
								// completes, so navigation before completion sees an empty list.
								loaded.Add(pAlerte);
							}
						});
					r.Execute(Source);
				});
			t.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(
				delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					_Alertes.AddRange(loaded);
					// The controls are only set up once loading succeeds; after an error they keep
					// their constructor state.
					if (Error is null)
						InitialisationDemarrage();
				});
			// Runs in the background, tied to the parent form, so Load returns at once.
			t.BeginExecute(FindForm());
		}
	}
}
