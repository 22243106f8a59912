/*
 * Edits one promotion group and its list of promotion units in a split panel: group-level settings
 * on the left and the selected unit's quantity and article filter on the right. Setting PromoGroup
 * fills every control from the group, and AffectPromoGroup copies them back. Before the list
 * selection moves, or before a unit is added, _Sauve writes the quantity and filter XML into the
 * unit being left. Selecting a unit reloads both values, and _Load guards the filter toggle
 * against changes the code makes itself.
 */
using System.Windows.Forms;
using System;
using Filters;
using Filters.Extractor;
using Listes;
using static norteRo.Metier.Mouvement.MetierLotPlan;
using AvForm;
using System.Drawing;
using System.ComponentModel;
using VegaControl;
using LienSGBDM.UIs;

namespace GestionVte.Lot.GestionPromo
{
	/// <summary>
	/// Description résumée de SaisiePormo.
	/// </summary>
	public class SaisiePormo : VUserControl 
	{
		/// <summary>
		/// Backing field read by AffectPromoGroup, which needs it set before being called.
		/// </summary>
		private PromoGroup _PromoGroup;
		[Description("Promo en cours")]
		[Category("")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PromoGroup PromoGroup
		{
			// A null group only empties the unit list; name, percentage and checkboxes keep their
			// previous values.
			set
			{
				_PromoGroup = value;
				if(_PromoGroup != null)
				{
					this.browsePromoUnite1.Liste = _PromoGroup.GetPromoUnites();
					this.browsePromoUnite1.GeneListeNonThread();
					vCheckRFS.Checked = _PromoGroup.VteRFS;
					vCheckSolde.Checked = _PromoGroup.Solde;
					vIsNonLimite.Checked = _PromoGroup.IsNonLimite;
					vNom.Text = _PromoGroup.Libelle;
					vPourcentage.Value = _PromoGroup.Pourcentage;
					vIsFixe.Checked = _PromoGroup.IsFixe;
					vPvFixe.Value = _PromoGroup.PvFixe;
					vCheckDernier.Checked = _PromoGroup.IsDernier;
					vCheckRound.Checked = _PromoGroup.IsRoundEuro;
				}
				else
				{
					this.browsePromoUnite1.Liste.Clear();
				}
			}
			get
			{
				return _PromoGroup;
			}
		}
		/// <summary>
		/// Nesting counter, above zero while handlers set controls in code, so
		/// vSelectAvancer_CheckedChanged acts only on user clicks.
		/// </summary>
		private int _Load = 0;
		/// <summary>
		/// Both queries are built once in the constructor and passed to FilterQuery when switching
		/// between article-level and sub-family-level filtering.
		/// </summary>
		private readonly string _QueryArticle = "";
		private readonly string _QueryRFS = "";
		private AvForm.VCtrlHotSpot _VCtrlHotSpot = null;
		public SaisiePormo()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			this.InitializeComponent();

			SetStyle(ControlStyles.ResizeRedraw, false);

			frontEndFilterComponent1.ActifDynamique = false;
			frontEndFilterComponent1.ActiveHaving = false;

			System.Text.StringBuilder strb = new System.Text.StringBuilder();
			strb.Append("SELECT ");
			strb.Append("no_critmod ");
			strb.Append("FROM critmod AS c ");
			strb.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");

			_QueryArticle = strb.ToString();

			System.Text.StringBuilder strb1 = new System.Text.StringBuilder();
			strb1.Append("SELECT ");
			strb1.Append("no_sous_famille ");
			strb1.Append("FROM sous_famille AS sf ");

			_QueryRFS = strb1.ToString();

			// Also the value the quantity returns to when no unit is selected.
			vQte.Minimum = 1;

		}
		/// <summary>
		/// Loads the newly selected unit into the right panel; the previous unit was already saved
		/// by the before-change handler.
		/// </summary>
		private void browsePromoUnite1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(browsePromoUnite1.SelectValide())
			{
				_Load++;
				try
				{
					PromoUnite unite = (PromoUnite) browsePromoUnite1.ChampDeReference;
					vQte.Value = unite.Qte;
					frontEndFilterComponent1.IncludeId.Clear();
					frontEndFilterComponent1.FilterQuery(_QueryArticle);
					if (unite.FiltreXML != null)
					{
						this.frontEndFilterComponent1.XMLFilter = unite.FiltreXML;
					}
					else
					{
						this.frontEndFilterComponent1.XMLFilter = "";
					}
					this.vSplitContainer1.Panel2.Enabled = true;
					// Advanced mode is inferred from the stored filter: any category other than
					// RFS holding a filter turns it on. For example, a unit filtered only by RFS
					// gives false, so the filter is narrowed to RFS with the sub-family query.
					bool result = false;
					foreach(ExtractCategory category in this.frontEndFilterComponent1.GetPossiblesCategories())
					{
						if((category.ExtractInfos.Id != "RFS") && (this.frontEndFilterComponent1.GetRawFilter(category.ExtractInfos.Id) != null))
						{
							result = true;
							break;
						}
					}
					vSelectAvancer.Checked = result;
					if(result == false)
					{
						this.frontEndFilterComponent1.IncludeId.Add("RFS");
						this.frontEndFilterComponent1.FilterQuery(_QueryRFS);
					}
					frontEndFilterComponent1.Invalidate();
				}
				finally
				{
					_Load--;
				}
			}
			else
			{
				// No valid selection: reset to the minimum of 1, drop the filter and lock the
				// panel so nothing is edited without a unit.
				vQte.Value = vQte.Minimum;
				this.frontEndFilterComponent1.XMLFilter = "";
				this.vSplitContainer1.Panel2.Enabled = false;
			}
		}

		/// <summary>
		/// Checking switches to the article query with every category. Unchecking first removes all
		/// non-RFS filters, so no hidden article criteria remain, then restricts to RFS.
		/// </summary>
		private void vSelectAvancer_CheckedChanged(object sender, System.EventArgs e)
		{
			if(_Load == 0)
			{
				if(vSelectAvancer.Checked == true)
				{
					this.frontEndFilterComponent1.IncludeId.Clear();
					this.frontEndFilterComponent1.FilterQuery(_QueryArticle);
				}
				else
				{
					foreach(ExtractCategory category in this.frontEndFilterComponent1.GetPossiblesCategories())
					{
						if(category.ExtractInfos.Id != "RFS")
						{
							this.frontEndFilterComponent1.Remove(category.ExtractInfos.Id);
						}
					}
					this.frontEndFilterComponent1.IncludeId.Add("RFS");
					this.frontEndFilterComponent1.FilterQuery(_QueryRFS);
				}
				frontEndFilterComponent1.Invalidate();
			}
		}

		/// <summary>
		/// Saving here, before the index changes, keeps edits to the unit being left.
		/// </summary>
		private void browsePromoUnite1_EvAvantSelectedIndexChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_Sauve();
		}
		/// <summary>
		/// Writes the editor values back into the selected unit only; group fields are copied in
		/// AffectPromoGroup.
		/// </summary>
		private void _Sauve()
		{
			if(browsePromoUnite1.SelectValide())
			{
				_Load++;
				try
				{
					PromoUnite unite = (PromoUnite) browsePromoUnite1.ChampDeReference;
					unite.Qte = vQte.ValueInt;
					unite.FiltreXML = this.frontEndFilterComponent1.XMLFilter;
				}
				finally
				{
					_Load--;
				}
			}
		}

		/// <summary>
		/// Saves the current unit, lets the group create a new one, rebuilds the list and selects
		/// the new last row, then sets Cancel once the event is handled here.
		/// </summary>
		private void browsePromoUnite1_EventCreation(object sender, BrowseEventDataArgs e)
		{
			_Sauve();
			this.browsePromoUnite1.Liste.Add(PromoGroup.AddPromoUnite());
			this.browsePromoUnite1.GeneListeNonThread();
			this.browsePromoUnite1.Selected = this.browsePromoUnite1.Items.Count - 1;			
			e.Cancel = true;	
		}

		/// <summary>
		/// After deleting, if the old index is now past the end (3 items, delete index 2: 2 &gt;=
		/// 2), the last row is selected. Otherwise the same index now shows a different unit, so
		/// AnnounceNewSelection reloads the editor.
		/// </summary>
		private void browsePromoUnite1_EventSuppression(object sender, BrowseEventDataArgs e)
		{
			if(this.browsePromoUnite1.SelectValide())
			{
				PromoUnite U = (PromoUnite)this.browsePromoUnite1.ChampDeReference;
				U.Delete();
				this.browsePromoUnite1.GeneListeNonThread();
				if (this.browsePromoUnite1.Selected >= this.browsePromoUnite1.Items.Count)
				{
	
					this.browsePromoUnite1.Selected = this.browsePromoUnite1.Items.Count - 1;
				}
				else
				{
					this.browsePromoUnite1.AnnounceNewSelection();
				}
			}
			e.Cancel = true;
		}
		/// <summary>
		/// Returns true when at least one check fails, and marks each failing control with a hot
		/// spot. A zero percentage is accepted only with a fixed price.
		/// </summary>
		public bool CheckData()
		{
			
			if(_VCtrlHotSpot != null)
			{
				_VCtrlHotSpot.Close();
			}
			_VCtrlHotSpot = null;			
			bool result = false;
			if(vNom.Text == "")
			{
				VCtrlHotSpot hot = new VCtrlHotSpot(this.vNom, 150994945);
				result = true;
			}

			if(this.browsePromoUnite1.Items.Count == 0)
			{
				_VCtrlHotSpot = new VCtrlHotSpot(this.browsePromoUnite1, 150994945);
				result = true;
			}
			if(vPourcentage.Value == 0 && vIsFixe.Checked == false) 
			{
				VCtrlHotSpot hot = new VCtrlHotSpot(this.vPourcentage, 150994945);
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Closes the stored hot spot and raises the name box's data-changed notification.
		/// </summary>
		public void Annulation()
		{
			if(_VCtrlHotSpot != null)
			{
				_VCtrlHotSpot.Close();
			}
			_VCtrlHotSpot = null;
			this.vNom.OnDataChanged();
		}

		/// <summary>
		/// Saves the selected unit first, then copies each group setting from its control,
		/// mirroring the PromoGroup setter.
		/// </summary>
		public PromoGroup AffectPromoGroup()
		{
			_Sauve();
			_PromoGroup.VteRFS = vCheckRFS.Checked;
			_PromoGroup.Solde = vCheckSolde.Checked;
			_PromoGroup.Libelle = vNom.Text;
			_PromoGroup.Pourcentage = vPourcentage.Value;
			_PromoGroup.IsFixe = vIsFixe.Checked;
			_PromoGroup.PvFixe = vPvFixe.Value;
			_PromoGroup.IsNonLimite = vIsNonLimite.Checked;
			_PromoGroup.IsDernier = vCheckDernier.Checked;
			_PromoGroup.IsRoundEuro = vCheckRound.Checked;
			return _PromoGroup;
		}
		/// <summary>
		/// Sends focus to the name box rather than to the user control itself.
		/// </summary>
		public void Focus()
		{
			vNom.Focus();
		}

		/// <summary>
		/// Fixed price and unlimited quantity exclude each other. Checking fixed price disables the
		/// percentage and the unlimited option and unchecks it.
		/// </summary>
		private void vIsFixe_CheckedChanged(object sender, System.EventArgs e)
		{

			vPvFixe.Enabled = vIsFixe.Checked;
			vPourcentage.Enabled = !vIsFixe.Checked;
			vIsNonLimite.Enabled = !vIsFixe.Checked;
			if(vIsFixe.Checked)
			{
				vIsNonLimite.Checked = false;

			}
		}

		/// <summary>
		/// The other half of the exclusion: unlimited disables and unchecks fixed price.
		/// </summary>
		private void vIsNonLimite_CheckedChanged(object sender, System.EventArgs e)
		{
			vIsFixe.Enabled = !vIsNonLimite.Checked;
			if(vIsNonLimite.Checked)
			{
				vIsFixe.Checked = false;
			}
		}
		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vAjout = new VegaControl.Templates.VButtonTemplate();
			this.vSuppimer = new VegaControl.Templates.VButtonTemplate();
			this.filePromoGroup = new LienSGBDM.UIs.FileSchema(this.components);
			this.vNom = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabel1 = new VegaControl.VLabel();
			this.vTooltip1 = new VegaControl.VTooltip();
			this.vSplitContainer1 = new VegaControl.VSplitContainer();
			this.vCheckRound = new VegaControl.VCheckBox();
			this.vCheckDernier = new VegaControl.VCheckBox();
			this.vIsFixe = new VegaControl.VCheckBox();
			this.vLabel4 = new VegaControl.VLabel();
			this.vPvFixe = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vPourcentage = new VegaControl.VNumericUpDown();
			this.browsePromoUnite1 = new BrowsePromoUnite(this.components);
			this.bColumnHeader1 = new Listes.BColumnHeader();
			this.vCheckSolde = new VegaControl.VCheckBox();
			this.vCheckRFS = new VegaControl.VCheckBox();
			this.vLabel2 = new VegaControl.VLabel();
			this.vIsNonLimite = new VegaControl.VCheckBox();
			this.vSelectAvancer = new VegaControl.VCheckBox();
			this.filtersControl1 = new ExtractionWindow.FiltersControl();
			this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
			this.vLabel3 = new VegaControl.VLabel();
			this.vQte = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.filePromoUnite = new LienSGBDM.UIs.FileSchema(this.components);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
			this.vSplitContainer1.Panel1.SuspendLayout();
			this.vSplitContainer1.Panel2.SuspendLayout();
			this.vSplitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vAjout
			// 
			this.vAjout.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ajouter;
			this.vAjout.Location = new System.Drawing.Point(0, 281);
			this.vAjout.Name = "vAjout";
			this.vAjout.TabIndex = 3;
			this.vTooltip1.SetToolTip(this.vAjout, "Crée un nouvel enregistrement");
			this.vAjout.UseVisualStyleBackColor = true;
			// 
			// vSuppimer
			// 
			this.vSuppimer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
			this.vSuppimer.Location = new System.Drawing.Point(81, 281);
			this.vSuppimer.Name = "vSuppimer";
			this.vSuppimer.TabIndex = 11;
			this.vTooltip1.SetToolTip(this.vSuppimer, "Supprime l'enregistrement actuellement sélectionné");
			this.vSuppimer.UseVisualStyleBackColor = true;
			// 
			// filePromoGroup
			// 
			this.filePromoGroup.Table = "promogroup";
			// 
			// vNom
			// 
			this.vNom.Champs = "libelle";
			this.vNom.FileSchema = this.filePromoGroup;
			this.vNom.ForceColor = false;
			this.vNom.Location = new System.Drawing.Point(78, 5);
			this.vNom.Name = "vNom";
			this.vNom.Size = new System.Drawing.Size(190, 20);
			this.vNom.SupportTransparency = false;
			this.vNom.TabIndex = 0;
			this.vNom.TextInterieur = "";
			this.vTooltip1.SetToolTip(this.vNom, "Nom de la promotion");
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(3, 8);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(29, 13);
			this.vLabel1.TabIndex = 1;
			this.vLabel1.Text = "Nom";
			this.vTooltip1.SetToolTip(this.vLabel1, "");
			// 
			// vTooltip1
			// 
			this.vTooltip1.AutoPopDelay = 5000;
			this.vTooltip1.ToolTipTitle = "";
			this.vTooltip1.UseAnimation = true;
			// 
			// vSplitContainer1
			// 
			this.vSplitContainer1.Action = false;
			this.vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.vSplitContainer1.Name = "vSplitContainer1";
			// 
			// vSplitContainer1.Panel1
			// 
			this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel1.Controls.Add(this.vCheckRound);
			this.vSplitContainer1.Panel1.Controls.Add(this.vCheckDernier);
			this.vSplitContainer1.Panel1.Controls.Add(this.vIsFixe);
			this.vSplitContainer1.Panel1.Controls.Add(this.vLabel4);
			this.vSplitContainer1.Panel1.Controls.Add(this.vPvFixe);
			this.vSplitContainer1.Panel1.Controls.Add(this.vPourcentage);
			this.vSplitContainer1.Panel1.Controls.Add(this.vSuppimer);
			this.vSplitContainer1.Panel1.Controls.Add(this.vAjout);
			this.vSplitContainer1.Panel1.Controls.Add(this.browsePromoUnite1);
			this.vSplitContainer1.Panel1.Controls.Add(this.vCheckSolde);
			this.vSplitContainer1.Panel1.Controls.Add(this.vCheckRFS);
			this.vSplitContainer1.Panel1.Controls.Add(this.vLabel2);
			this.vSplitContainer1.Panel1.Controls.Add(this.vNom);
			this.vSplitContainer1.Panel1.Controls.Add(this.vLabel1);
			this.vTooltip1.SetToolTip(this.vSplitContainer1.Panel1, "");
			// 
			// vSplitContainer1.Panel2
			// 
			this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel2.Controls.Add(this.vIsNonLimite);
			this.vSplitContainer1.Panel2.Controls.Add(this.vSelectAvancer);
			this.vSplitContainer1.Panel2.Controls.Add(this.filtersControl1);
			this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
			this.vSplitContainer1.Panel2.Controls.Add(this.vQte);
			this.vTooltip1.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.SavOrientation = false;
			this.vSplitContainer1.Size = new System.Drawing.Size(815, 304);
			this.vSplitContainer1.SplitterDistance = 271;
			this.vSplitContainer1.TabIndex = 2;
			this.vSplitContainer1.TabStop = false;
			this.vTooltip1.SetToolTip(this.vSplitContainer1, "");
			// 
			// vCheckRound
			// 
			this.vCheckRound.AutoSize = true;
			this.vCheckRound.BackColor = System.Drawing.Color.Transparent;
			this.vCheckRound.ImageFromIconPack = null;
			this.vCheckRound.Location = new System.Drawing.Point(3, 113);
			this.vCheckRound.Name = "vCheckRound";
			this.vCheckRound.Size = new System.Drawing.Size(110, 17);
			this.vCheckRound.TabIndex = 9;
			this.vCheckRound.Text = "A l'euro supérieur ";
			this.vTooltip1.SetToolTip(this.vCheckRound, "Arrondir les remises à l'euro supérieur ");
			this.vCheckRound.UseVisualStyleBackColor = true;
			// 
			// vCheckDernier
			// 
			this.vCheckDernier.AutoSize = true;
			this.vCheckDernier.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckDernier.ImageFromIconPack = null;
			this.vCheckDernier.Location = new System.Drawing.Point(180, 35);
			this.vCheckDernier.Name = "vCheckDernier";
			this.vCheckDernier.Size = new System.Drawing.Size(78, 17);
			this.vCheckDernier.TabIndex = 16;
			this.vCheckDernier.Text = "Moins cher";
			this.vTooltip1.SetToolTip(this.vCheckDernier, "Seulement sur l'article le moins cher ");
			this.vCheckDernier.UseVisualStyleBackColor = true;
			// 
			// vIsFixe
			// 
			this.vIsFixe.AutoSize = true;
			this.vIsFixe.BackColor = System.Drawing.SystemColors.Control;
			this.vIsFixe.ImageFromIconPack = null;
			this.vIsFixe.Location = new System.Drawing.Point(180, 61);
			this.vIsFixe.Name = "vIsFixe";
			this.vIsFixe.Size = new System.Drawing.Size(62, 17);
			this.vIsFixe.TabIndex = 15;
			this.vIsFixe.Text = "PV Fixe";
			this.vTooltip1.SetToolTip(this.vIsFixe, "Utiliser un prix de vente fixe");
			this.vIsFixe.UseVisualStyleBackColor = true;
			this.vIsFixe.CheckedChanged += new System.EventHandler(this.vIsFixe_CheckedChanged);
			// 
			// vLabel4
			// 
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(3, 58);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(73, 21);
			this.vLabel4.TabIndex = 14;
			this.vLabel4.Text = "Prix Vente";
			this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vTooltip1.SetToolTip(this.vLabel4, "Prix de vente");
			// 
			// vPvFixe
			// 
			this.vPvFixe.BackColor = System.Drawing.SystemColors.Window;
			this.vPvFixe.Champs = "pvfixe";
			this.vPvFixe.DecimalPlaces = 2;
			this.vPvFixe.Enabled = false;
			this.vPvFixe.FileSchema = this.filePromoGroup;
			this.vPvFixe.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vPvFixe.Location = new System.Drawing.Point(78, 58);
			this.vPvFixe.Name = "vPvFixe";
			this.vPvFixe.Size = new System.Drawing.Size(96, 21);
			this.vPvFixe.TabIndex = 13;
			this.vTooltip1.SetToolTip(this.vPvFixe, "");
			// 
			// vPourcentage
			// 
			this.vPourcentage.BackColor = System.Drawing.SystemColors.Window;
			this.vPourcentage.DecimalPlaces = 2;
			this.vPourcentage.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vPourcentage.Location = new System.Drawing.Point(78, 31);
			this.vPourcentage.Name = "vPourcentage";
			this.vPourcentage.Size = new System.Drawing.Size(96, 21);
			this.vPourcentage.TabIndex = 12;
			this.vTooltip1.SetToolTip(this.vPourcentage, "Pourcentage du prix de vente payé par le client");
			// 
			// browsePromoUnite1
			// 
			this.browsePromoUnite1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.browsePromoUnite1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browsePromoUnite1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browsePromoUnite1.BClone = null;
			this.browsePromoUnite1.BCreer = this.vAjout;
			this.browsePromoUnite1.BModifier = null;
			this.browsePromoUnite1.BSelect = null;
			this.browsePromoUnite1.BSupprimer = this.vSuppimer;
			this.browsePromoUnite1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browsePromoUnite1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browsePromoUnite1.ColorGrille = System.Drawing.Color.LightGray;
			this.browsePromoUnite1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browsePromoUnite1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browsePromoUnite1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browsePromoUnite1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browsePromoUnite1.Columns.AddRange(new Listes.BColumnHeader[] {
				this.bColumnHeader1});
			this.browsePromoUnite1.FenetrePop = false;
			this.browsePromoUnite1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browsePromoUnite1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browsePromoUnite1.Location = new System.Drawing.Point(0, 136);
			this.browsePromoUnite1.Metro = false;
			this.browsePromoUnite1.Name = "browsePromoUnite1";
			this.browsePromoUnite1.SelectNiveauTree = 0;
			this.browsePromoUnite1.Size = new System.Drawing.Size(268, 140);
			this.browsePromoUnite1.TabIndex = 10;
			this.browsePromoUnite1.TailleHeader = 20;
			this.browsePromoUnite1.Tailleligne = 18;
			this.browsePromoUnite1.TailleSupHeader = 20;
			this.browsePromoUnite1.Text = "browsePromoUnite1";
			this.vTooltip1.SetToolTip(this.browsePromoUnite1, "");
			this.browsePromoUnite1.TreeColumn = null;
			this.browsePromoUnite1.TypeFormSaisie = "";
			this.browsePromoUnite1.EventCreation += new Listes.EventData(this.browsePromoUnite1_EventCreation);
			this.browsePromoUnite1.EventSuppression += new Listes.EventData(this.browsePromoUnite1_EventSuppression);
			this.browsePromoUnite1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browsePromoUnite1_SelectedIndexChanged);
			this.browsePromoUnite1.EvAvantSelectedIndexChanged += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.browsePromoUnite1_EvAvantSelectedIndexChanged);
			// 
			// bColumnHeader1
			// 
			this.bColumnHeader1.AutoTrie = false;
			this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader1.IconPackImg = null;
			this.bColumnHeader1.ListView = this.browsePromoUnite1;
			this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.Text = "Composants";
			this.bColumnHeader1.Width = 267;
			// 
			// vCheckSolde
			// 
			this.vCheckSolde.AutoSize = true;
			this.vCheckSolde.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckSolde.ImageFromIconPack = null;
			this.vCheckSolde.Location = new System.Drawing.Point(150, 90);
			this.vCheckSolde.Name = "vCheckSolde";
			this.vCheckSolde.Size = new System.Drawing.Size(98, 17);
			this.vCheckSolde.TabIndex = 9;
			this.vCheckSolde.Text = "Ventes au rabais";
			this.vTooltip1.SetToolTip(this.vCheckSolde, "Tenir compte des ventes au rabais pour cette promotion");
			this.vCheckSolde.UseVisualStyleBackColor = true;
			// 
			// vCheckRFS
			// 
			this.vCheckRFS.AutoSize = true;
			this.vCheckRFS.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckRFS.ImageFromIconPack = null;
			this.vCheckRFS.Location = new System.Drawing.Point(3, 90);
			this.vCheckRFS.Name = "vCheckRFS";
			this.vCheckRFS.Size = new System.Drawing.Size(116, 17);
			this.vCheckRFS.TabIndex = 8;
			this.vCheckRFS.Text = "Ventes sous-famille";
			this.vTooltip1.SetToolTip(this.vCheckRFS, "Autoriser les ventes sous-familles pour cette promotion");
			this.vCheckRFS.UseVisualStyleBackColor = true;
			// 
			// vLabel2
			// 
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(3, 31);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(73, 21);
			this.vLabel2.TabIndex = 3;
			this.vLabel2.Text = "% Remise";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vTooltip1.SetToolTip(this.vLabel2, "Pourcentage de remise sur le prix de vente unitaire");
			// 
			// vIsNonLimite
			// 
			this.vIsNonLimite.AutoSize = true;
			this.vIsNonLimite.BackColor = System.Drawing.Color.Transparent;
			this.vIsNonLimite.ImageFromIconPack = null;
			this.vIsNonLimite.Location = new System.Drawing.Point(308, 7);
			this.vIsNonLimite.Name = "vIsNonLimite";
			this.vIsNonLimite.Size = new System.Drawing.Size(232, 17);
			this.vIsNonLimite.TabIndex = 8;
			this.vIsNonLimite.Text = "Prix identique pour les quantités supérieures";
			this.vTooltip1.SetToolTip(this.vIsNonLimite, "Les autres quantités sont au même prix");
			this.vIsNonLimite.UseVisualStyleBackColor = true;
			this.vIsNonLimite.CheckedChanged += new System.EventHandler(this.vIsNonLimite_CheckedChanged);
			// 
			// vSelectAvancer
			// 
			this.vSelectAvancer.AutoSize = true;
			this.vSelectAvancer.BackColor = System.Drawing.SystemColors.Control;
			this.vSelectAvancer.ImageFromIconPack = null;
			this.vSelectAvancer.Location = new System.Drawing.Point(187, 7);
			this.vSelectAvancer.Name = "vSelectAvancer";
			this.vSelectAvancer.Size = new System.Drawing.Size(115, 17);
			this.vSelectAvancer.TabIndex = 7;
			this.vSelectAvancer.Text = "Sélection avancée";
			this.vTooltip1.SetToolTip(this.vSelectAvancer, "Permer de sélection les promotions au niveau des modèles");
			this.vSelectAvancer.UseVisualStyleBackColor = true;
			this.vSelectAvancer.CheckedChanged += new System.EventHandler(this.vSelectAvancer_CheckedChanged);
			// 
			// filtersControl1
			// 
			this.filtersControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
			this.filtersControl1.ExtractComponent = this.frontEndFilterComponent1;
			this.filtersControl1.Location = new System.Drawing.Point(3, 31);
			this.filtersControl1.MinimumSize = new System.Drawing.Size(507, 205);
			this.filtersControl1.Name = "filtersControl1";
			this.filtersControl1.QuarantaineDisabled = true;
			this.filtersControl1.Size = new System.Drawing.Size(537, 273);
			this.filtersControl1.TabIndex = 6;
			this.vTooltip1.SetToolTip(this.filtersControl1, "");
			// 
			// frontEndFilterComponent1
			// 
			this.frontEndFilterComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.Exclude;
			this.frontEndFilterComponent1.Name_OwnedFilter = "";
			this.frontEndFilterComponent1.No_OwnedFilter = "";
			this.frontEndFilterComponent1.XMLFilter = "";
			// 
			// vLabel3
			// 
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(3, 4);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(73, 21);
			this.vLabel3.TabIndex = 5;
			this.vLabel3.Text = "Quantité";
			this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vTooltip1.SetToolTip(this.vLabel3, "Quantité");
			// 
			// vQte
			// 
			this.vQte.BackColor = System.Drawing.SystemColors.Window;
			this.vQte.Champs = "qte";
			this.vQte.FileSchema = this.filePromoUnite;
			this.vQte.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vQte.Location = new System.Drawing.Point(82, 4);
			this.vQte.Name = "vQte";
			this.vQte.Size = new System.Drawing.Size(58, 21);
			this.vQte.TabIndex = 4;
			this.vTooltip1.SetToolTip(this.vQte, "");
			// 
			// filePromoUnite
			// 
			this.filePromoUnite.Table = "promounite";
			// 
			// SaisiePormo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vSplitContainer1);
			this.Name = "SaisiePormo";
			this.Size = new System.Drawing.Size(815, 304);
			this.vTooltip1.SetToolTip(this, "");
			this.vSplitContainer1.Panel1.ResumeLayout(false);
			this.vSplitContainer1.Panel1.PerformLayout();
			this.vSplitContainer1.Panel2.ResumeLayout(false);
			this.vSplitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
			this.vSplitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Container that Dispose releases, holding the FileSchema and filter components created
		/// with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		/// <summary>
		/// Schema bindings: vNom and vPvFixe map to columns of promogroup, vQte to promounite.
		/// </summary>
		private LienSGBDM.UIs.FileSchema filePromoGroup;
		private LienSGBDM.UIs.SchemaTextBox vNom;
		private VTooltip vTooltip1;
		private VLabel vLabel1;
		private VSplitContainer vSplitContainer1;
		private VLabel vLabel2;
		private VLabel vLabel3;
		private LienSGBDM.UIs.SchemaNumericUpDown vQte;
		private LienSGBDM.UIs.FileSchema filePromoUnite;
		private ExtractionWindow.FiltersControl filtersControl1;
		private VCheckBox vSelectAvancer;
		private BrowsePromoUnite browsePromoUnite1;
		private VCheckBox vCheckSolde;
		private VCheckBox vCheckRFS;
		private Listes.BColumnHeader bColumnHeader1;
		private ExtractionWindow.FrontEndFilterComponent frontEndFilterComponent1;
		private VegaControl.Templates.VButtonTemplate vAjout;
		private VegaControl.Templates.VButtonTemplate vSuppimer;
		private VNumericUpDown vPourcentage;
		private VCheckBox vIsFixe;
		private VLabel vLabel4;
		private SchemaNumericUpDown vPvFixe;
		private VCheckBox vIsNonLimite;
		private VCheckBox vCheckDernier;
		private VCheckBox vCheckRound;
	}
}
