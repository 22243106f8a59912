/*
 * Edits one touch-screen keyboard record: its name, a column count and an ordered list of button
 * definitions, saved as XML in a SQL table through the record base class. Loading from the
 * database or from an imported XML file fills _ToucheTactiles and _Taille, binds that list to
 * ListeBouton and rebuilds it. Selecting a row copies the button into the editor controls, and the
 * controls' change events write edits back to the selected button through modification. The
 * _NotModif flag stops that write-back while controls are filled by code. Before add or update,
 * ImplantationXML reads the column count and encodes images, then the list is serialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GestionVte.Tactile
{
	internal sealed class ParamsTactile : TemplateRecord.RecordSQLObject
	{
		/// <summary>
		/// ListeBouton.Liste, PreVue.ToucheTactiles and the saved XML all use this one list
		/// instance. Code that replaces it must rebind those references, as ReceiptSQLData and the
		/// import handler do.
		/// </summary>
		private ToucheTactiles _ToucheTactiles = new ToucheTactiles();
		/// <summary>
		/// Column count, default 4. The vNBBouton DataChanged handler keeps it in step with the
		/// spinner, and it is read again before saving.
		/// </summary>
		private int _Taille = 4;


		/// <summary>
		/// While this is true, modification() returns at once. Filling controls from code therefore
		/// cannot overwrite the selected button with half-loaded values.
		/// </summary>
		bool _NotModif = false;
		/// <summary>
		/// Created with the control. vPreVue_Click replaces it if it has been disposed, for example
		/// after its window was closed.
		/// </summary>
		PreVue PreVue = new PreVue();

		public ParamsTactile()
		{
			InitializeComponent();
			ListeBouton.Liste = _ToucheTactiles;
			vNBBouton.ValueInt = 4;

			// The help text is translated as a single string and then split on '\n' because Lines
			// takes an array. Tabs inside each line are kept.
			vTextAide.Lines = LoadResources.LoadPack
				.Translate("Taper la séquence de clavier\n" +
					"\t+ pour SHIFT\n" +
					"\t% pour Alt\n" +
					"\t^ pour Ctrl\n" +
					"\t{tab} pour tabulation\n" +
					"\t~ pour Enter\n" +
					"\tExemple\n" +
					"\t\tES{Tab}\t\t(Règlement espèces)\n" +
					"\t\t*G+ù:10{Tab}\t(remise de 10%)\n" +
					"\t\t*GRE:10{Tab}\t(remise de 10 euros)\n" +
					"\t\t%a\t\t(Alt + a)\n" +
					"\t\t^c\t\t(Ctrl  c)\n" +
					"\t\t+(abc)\t\t(ABC)\n" +
					"\t\t{F2}\t\t(F2)\n" +
					"\t\t%{F3}\t\t(Alt + F3)\n" +
					"\t\t*S10\t\t(Solde de 10%)\n" +
					"\t\t*P10\t\t(Promotion de 10%)\n" +
					"\t\t*-1\t\t(Retour d'une pièce)").Split('\n');
		}
		#region SQL
		protected override string GetTitleOnCreate()
		{
			return LoadResources.LoadPack.Translate("Création d'un clavier tactile");
		}
		protected override string GetTitleOnUpdate()
		{
			return LoadResources.LoadPack.Translate("Mise à jour d'un clavier tactile");
		}

		protected override string GetSQLTableName()
		{
			return "ClaviersTactile";
		}

		/// <summary>
		/// SqlData follows the SqlSelect column order: index 0 is libelle (the keyboard name) and
		/// index 1 is donnees (the XML).
		/// </summary>
		protected override void ReceiptSQLData(string[] SqlData)
		{
			base.ReceiptSQLData(SqlData);

			vNomclaviers.Text = SqlData[0];
			//Les Touche
			ToucheTactilesXML Dans = null;
			// Any deserialization error is swallowed. Dans stays null and becomes an empty
			// ToucheTactilesXML, so an empty or unreadable record opens as a blank keyboard.
			try { Dans = TemplateObjet.SerializableXml<ToucheTactilesXML>.LoadFromXML(SqlData[1]); } catch { }
			if (Dans == null)
			{
				Dans = new ToucheTactilesXML();
			}
			_ToucheTactiles = Dans.GetToucheTactiles();
			_Taille = Dans.Taille;
			vNBBouton.ValueInt = _Taille;

			ListeBouton.Liste = _ToucheTactiles;
			ListeBouton.GeneListe();

		}
		protected override void PrepareData()
		{
			base.PrepareData();
		}

		protected override RepGestionBase.Replication.Instruction InstructionAdd()
		{
			ImplantationXML();
			// ImplantationXML must run before ToXml so that images are base64-encoded and _Taille
			// matches the spinner.
			return GestionBase.Add.ClaviersTactile(vNomclaviers.Text, (new ToucheTactilesXML(_ToucheTactiles,_Taille)).ToXml());
		}

		protected override RepGestionBase.Replication.Instruction InstructionUpdate(string reference)
		{
			ImplantationXML();
			return GestionBase.Update.ClaviersTactile(reference, vNomclaviers.Text, (new ToucheTactilesXML(_ToucheTactiles, _Taille)).ToXml());
		}

		protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference, string Quarantaine)
		{
			return GestionBase.Delete.ClaviersTactile(reference, Quarantaine);
		}
		#endregion
		/// <summary>
		/// Builds a button from the current style controls: image and text alignment, size, colour
		/// and font. Name, text, image and command keep their defaults. _NotModif is set while the
		/// new button is shown, so the editors' change events do not write back into it during
		/// display.
		/// </summary>
		private void vCreer_Click(object sender, EventArgs e)
		{
			var TT = new ToucheTactile();
			
			TT.AlignementImage = (Alignement)avAligneImage.SelectedItem;
			TT.Taille = (TailleBouton)avTaille.SelectedItem;
			TT.AlignementText = (Alignement)avAligneText.SelectedItem;
			TT.Color = avCouleurs1.Color;
			TT.Font = avFont1.SelectFont;
			
			_ToucheTactiles.Add(TT);
			_NotModif = true;
			Modifaffichage(TT);
			ListeBouton.GeneListe(TT);
			vNom.Focus();
			_NotModif = false;
		}



		private void ListeBouton_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Editors are enabled or disabled to match the selection before any values are loaded
			// into them.
			controlmodification();
			_NotModif = true;
			if (ListeBouton.Items.Count>0 && ListeBouton.SelectValide())
			{
				ToucheTactile TT = (ToucheTactile)ListeBouton.ChampDeReference;
				Modifaffichage(TT);
			}
			else
			{
				// With no valid selection, only name, text and image are cleared. The combo boxes,
				// colour, font and command box keep their previous values.
				vNom.Text = "";
				vText.Text = "";
				vPanelImage.Picture = null;
			}
			_NotModif = false;
		}


		private void Modifaffichage(ToucheTactile ToucheTactile)
		{
			vNom.Text = ToucheTactile.Nom;
			avTaille.SelectedItem = ToucheTactile.Taille;
			vText.Text = ToucheTactile.TextBouton;
			avAligneText.SelectedItem = ToucheTactile.AlignementText;
			avAligneImage.SelectedItem = ToucheTactile.AlignementImage;
			avCouleurs1.Color = ToucheTactile.Color;
			avFont1.SelectFont = ToucheTactile.Font;
			vPanelImage.Picture = ToucheTactile.Image;
			vCommandKey.Text = ToucheTactile.CommandeKey;
			// When no text command is stored, the command box shows the button's stored key codes
			// instead, each converted through ControleTactile.ConvertKeys and joined.
			if (ToucheTactile.CommandeKey == "")
			{
				string SequenceClavier = "";
				foreach (int V in ToucheTactile.SequenceTouchess)
				{
					SequenceClavier += ControleTactile.ConvertKeys((Keys)V);
				}
				vCommandKey.Text = SequenceClavier;
			}

		}

		/// <summary>
		/// All editor change handlers route to modification. The text boxes commit on Leave rather
		/// than on each keystroke, while vCommandKey commits on every TextChanged.
		/// </summary>
		private void avAligneText_DataChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void avAligneImage_DataChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void avTaille_DataChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void vNom_Leave(object sender, EventArgs e)
		{
			modification();
		}

		private void vText_Leave(object sender, EventArgs e)
		{
			modification();
		}

		private void ListeBouton_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			// After the list is rebuilt, editor enablement and the preview are updated to match
			// its new content.
			controlmodification();
			ModifPrevis();
		}
		/// <summary>
		/// Contrôle les module a activer ou désactiver quand il n'y a rien a modifier
		/// </summary>
		private void controlmodification()
		{
			if (ListeBouton.Items.Count>0 && ListeBouton.SelectValide())
			{
				vNom.Enabled = true;
				avTaille.Enabled = true;
				vText.Enabled = true;
				avAligneText.Enabled = true;
				avAligneImage.Enabled = true;
				vChoixImage.Enabled = true;
				vPanelImage.Enabled = true;
				Swap.Enabled = true;
				avCouleurs1.Enabled = true;
			}
			else
			{
				vNom.Enabled = false;
				avTaille.Enabled = false;
				vText.Enabled = false;
				avAligneText.Enabled = false;
				avAligneImage.Enabled = false;
				vChoixImage.Enabled = false;
				vPanelImage.Enabled = false;
				Swap.Enabled = false;
				avCouleurs1.Enabled = false;
			}
		}

		private void ParamsTactile_Load(object sender, EventArgs e)
		{
			// Shown belongs to the host window, so it is subscribed here in Load, when GetWindow
			// is available. The list is first generated once that window is shown.
			GetWindow().Shown += ParamsTactile_Shown;
		}

		private void ParamsTactile_Shown(object sender, EventArgs e)
		{
			ListeBouton.GeneListe();
			vNomclaviers.Focus();
		}

		private void vPreVue_Click(object sender, EventArgs e)
		{
			if(PreVue.IsDisposed)
			{
				PreVue = new PreVue();
			}
			// An already visible preview is left alone. It shares the same list instance, so later
			// edits reach it through ModifPrevis.
			if(!PreVue.Visible)
			{
				PreVue.ToucheTactiles = _ToucheTactiles;
				PreVue.Taille = _Taille;
				PreVue.Show(GetWindow());
			}
			
		}

		private void vNBBouton_DataChanged(object sender, EventArgs e)
		{
			_Taille = vNBBouton.ValueInt;
			// _Taille changes the preview layout immediately. For saving, it is taken from the
			// spinner again in ImplantationXML.
			ModifPrevis();
		}

		private void Swap_EvAvantSwap(object sender, Listes.DragDroppers.SwapEventArgs e)
		{
			try
			{
				// The row's data array holds the ToucheTactile one slot past the visible columns,
				// at index Columns.Count. Both Swap and DraglisteBouton raise this handler.
				ToucheTactile TT = (ToucheTactile)e.Item.data[ListeBouton.Columns.Count].donnee;
				_ToucheTactiles.Remove(TT);
				// The index is checked after the item is removed. Example: with 3 buttons and
				// e.Index 2, Count becomes 2 after removal, so 2 < 2 fails and Add appends the
				// button at the end.
				if(e.Index>= 0 && e.Index<_ToucheTactiles.Count)
				{
					_ToucheTactiles.Insert(e.Index, TT);
				}
				else
				{
					_ToucheTactiles.Add(TT);
				}
				ModifPrevis();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the spinner value into _Taille and calls ImageToBase64 on each button so the
		/// serialized XML carries the images.
		/// </summary>
		private void ImplantationXML()
		{
			_Taille = vNBBouton.ValueInt;
			foreach(ToucheTactile TT in _ToucheTactiles)
			{
				TT.ImageToBase64();
			}
		}


		private void ModifPrevis()
		{
			// Refreshes only a preview that exists and is on screen. A closed or never-opened
			// preview is skipped.
			if(!PreVue.IsDisposed && PreVue.Visible)
			{
				PreVue.Refrech();
			}
		}

		private void modification()
		{
			// Write-back needs a valid selection and is suppressed while _NotModif is set.
			if (ListeBouton.Items.Count>0 && ListeBouton.SelectValide() && !_NotModif)
			{
				lock(ListeBouton)
				{
					ToucheTactile TT = (ToucheTactile)ListeBouton.ChampDeReference;
					TT.Nom = vNom.Text;
					TT.Taille = (TailleBouton)avTaille.SelectedItem;
					TT.TextBouton = vText.Text;
					TT.AlignementText = (Alignement)avAligneText.SelectedItem;
					TT.AlignementImage = (Alignement)avAligneImage.SelectedItem;
					TT.CommandeKey = vCommandKey.Text;
					TT.Image = vPanelImage.Picture;
					TT.Color = avCouleurs1.Color;
					TT.Font = avFont1.SelectFont;
					// Clearing the stored key codes means that, after any edit, the button is
					// described only by its CommandeKey text.
					TT.SequenceTouchess.Clear();
					// Redraws the selected row from the updated button so the list columns show
					// the new values.
					ListeBouton.pligne(ListeBouton.Liste, TT, ListeBouton.Items[ListeBouton.Selected]);
					ListeBouton.Invalidate();
					ModifPrevis();
				}
			}
		}

		private void ListeBouton_EventSuppression(object sender, Listes.BrowseEventDataArgs e)
		{
			// Deletions from the browse list are applied to _ToucheTactiles, the list that gets
			// saved.
			e.BrowseContext = _ToucheTactiles;
		}

		private void ImageDialoge_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			vPanelImage.LectureFile(ImageDialoge.FileName);
		}

		private void vChoixImage_Click(object sender, EventArgs e)
		{

			ImageDialoge.ShowDialog(FindForm());
		}

		private void vPanelImage_DataChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void ParamsTactile_AfterEnregistrement(object sender, EventArgs e)
		{
			// After a successful save, the sales parameters are told that a keyboard changed.
			piu_ChangePrices.ParamVente.OnChangementDeClavier();
		}

		private void vImport_Click(object sender, EventArgs e)
		{
			openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			openFileDialog1.ShowDialog(this);
		}

		private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!e.Cancel)
			{
				// The reader is closed in finally. If the XML cannot be parsed, a blank keyboard
				// replaces the one being edited.
				System.IO.TextReader TR = new System.IO.StreamReader(openFileDialog1.FileName);
				try
				{
					_NotModif = true;
					ToucheTactilesXML Dans = null;
					try { Dans = TemplateObjet.SerializableXml<ToucheTactilesXML>.LoadFromXML(TR); } catch { }
					if (Dans == null)
					{
						Dans = new ToucheTactilesXML();
					}
					_ToucheTactiles = Dans.GetToucheTactiles();
					_Taille = Dans.Taille;
					vNBBouton.ValueInt = _Taille;

					ListeBouton.Liste = _ToucheTactiles;
					ListeBouton.GeneListe();
					// The preview is given the new list instance, because the old one it held is
					// no longer edited.
					PreVue.ToucheTactiles = _ToucheTactiles;
					PreVue.Taille = _Taille;
					ModifPrevis();
					_NotModif = false;
				}
				finally
				{
					TR.Close();
				}

			}
		}
	
		private void vCommandKey_TextChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void vButton1_Click(object sender, EventArgs e)
		{
			// The helper buttons append the modifier and key codes described in the help text to
			// the command box. Each append raises TextChanged and so saves the change.
			vCommandKey.Text += "{tab}";
		}

		private void vButton2_Click(object sender, EventArgs e)
		{
			vCommandKey.Text += "%";
		}

		private void vButton3_Click(object sender, EventArgs e)
		{
			vCommandKey.Text += "+";
		}

		private void vButton4_Click(object sender, EventArgs e)
		{
			vCommandKey.Text += "^";
		}

		private void vButton5_Click(object sender, EventArgs e)
		{
			// Appends the same two characters used in the help text's percentage-discount example.
			vCommandKey.Text += "+ù";
		}

		private void avCouleurs1_DataChanged(object sender, EventArgs e)
		{
			modification();
		}

		private void avFont1_DataChanged(object sender, EventArgs e)
		{
			modification();
		}
		#region Designer
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the PreVue window is not.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private VegaControl.VTextBox vNomclaviers;
		private VegaControl.VLabel vLabel1;
		private VegaControl.VNumericUpDown vNBBouton;
		private VegaControl.VLabel vLabel2;
		/// <summary>
		/// Each row carries its ToucheTactile as the reference object, read through
		/// ChampDeReference.
		/// </summary>
		private BrowseTactile ListeBouton;
		private VegaControl.VTextBox vNom;
		private VegaControl.VLabel vLabel3;
		private VegaControl.AvComboBoxEnum avTaille;
		private VegaControl.VLabel vLabel4;
		private VegaControl.VButton vChoixImage;
		private Listes.BColumnHeader bColumnHeader1;
		private Listes.BColumnHeader bColumnHeader2;
		private VegaControl.VSeparator vSeparator1;
		private VegaControl.VSeparator vSeparator2;
		private VegaControl.VLabel vLabel5;
		private VegaControl.VLabel vLabel6;
		private VegaControl.VTextBox vText;
		private VegaControl.VLabel vLabel7;
		private VegaControl.AvComboBoxEnum avAligneText;
		private VegaControl.VLabel vLabel8;
		private VegaControl.AvComboBoxEnum avAligneImage;
		private VegaControl.Templates.VButtonTemplate vSupprimer;
		private VegaControl.Templates.VButtonTemplate vCreer;
		private PanelImage vPanelImage;
		private VegaControl.VButton vPreVue;
		private Listes.BColumnHeader bColumnHeader3;
		private Listes.BColumnHeader bColumnHeader4;
		private Listes.BColumnHeader bColumnHeader5;
		private Listes.BColumnHeader bColumnHeader6;
		private Listes.DragDroppers.ListDragDropper DraglisteBouton;
		/// <summary>
		/// Swap and DraglisteBouton both route reordering through Swap_EvAvantSwap.
		/// </summary>
		private Listes.DragDroppers.BoutonSwap Swap;
		private System.Windows.Forms.OpenFileDialog ImageDialoge;
		private VegaControl.VPanel vPanel1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private VegaControl.VButton vImport;
		private VegaControl.VLabel vLabel9;
		/// <summary>
		/// The command sequence typed by hand or built with vButton1 to vButton5, using the syntax
		/// from vTextAide.
		/// </summary>
		private VegaControl.VTextBox vCommandKey;
		private VegaControl.VButton vButton1;
		private VegaControl.VButton vButton2;
		private VegaControl.VButton vButton3;
		private VegaControl.VButton vButton4;
		private VegaControl.VButton vButton5;
		private VegaControl.VTextBox vTextAide;
		private VegaControl.VLabel vLabel10;
		private AvTextBox.AvCouleurs avCouleurs1;
		private VegaControl.VLabel vLabel11;
		private AvTextBox.AvFont avFont1;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.vNomclaviers = new VegaControl.VTextBox();
			this.vLabel1 = new VegaControl.VLabel();
			this.vNBBouton = new VegaControl.VNumericUpDown();
			this.vLabel2 = new VegaControl.VLabel();
			this.vSupprimer = new VegaControl.Templates.VButtonTemplate();
			this.vNom = new VegaControl.VTextBox();
			this.vLabel3 = new VegaControl.VLabel();
			this.vLabel4 = new VegaControl.VLabel();
			this.vChoixImage = new VegaControl.VButton();
			this.vSeparator1 = new VegaControl.VSeparator();
			this.vSeparator2 = new VegaControl.VSeparator();
			this.vLabel5 = new VegaControl.VLabel();
			this.vLabel6 = new VegaControl.VLabel();
			this.vText = new VegaControl.VTextBox();
			this.vLabel7 = new VegaControl.VLabel();
			this.vLabel8 = new VegaControl.VLabel();
			this.vCreer = new VegaControl.Templates.VButtonTemplate();
			this.vPreVue = new VegaControl.VButton();
			this.ImageDialoge = new System.Windows.Forms.OpenFileDialog();
			this.vPanel1 = new VegaControl.VPanel();
			this.vPanelImage = new PanelImage();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.vImport = new VegaControl.VButton();
			this.bColumnHeader3 = new Listes.BColumnHeader();
			this.vLabel9 = new VegaControl.VLabel();
			this.vCommandKey = new VegaControl.VTextBox();
			this.vButton1 = new VegaControl.VButton();
			this.vButton2 = new VegaControl.VButton();
			this.vButton3 = new VegaControl.VButton();
			this.vButton4 = new VegaControl.VButton();
			this.vButton5 = new VegaControl.VButton();
			this.vTextAide = new VegaControl.VTextBox();
			this.vLabel10 = new VegaControl.VLabel();
			this.avCouleurs1 = new AvTextBox.AvCouleurs();
			this.vLabel11 = new VegaControl.VLabel();
			this.avFont1 = new AvTextBox.AvFont();
			this.Swap = new Listes.DragDroppers.BoutonSwap();
			this.ListeBouton = new GestionVte.Tactile.BrowseTactile();
			this.bColumnHeader1 = new Listes.BColumnHeader();
			this.bColumnHeader2 = new Listes.BColumnHeader();
			this.bColumnHeader4 = new Listes.BColumnHeader();
			this.bColumnHeader5 = new Listes.BColumnHeader();
			this.bColumnHeader6 = new Listes.BColumnHeader();
			this.avAligneImage = new VegaControl.AvComboBoxEnum();
			this.avAligneText = new VegaControl.AvComboBoxEnum();
			this.avTaille = new VegaControl.AvComboBoxEnum();
			this.DraglisteBouton = new Listes.DragDroppers.ListDragDropper();
			this.vPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vPanelImage)).BeginInit();
			this.SuspendLayout();
			// 
			// vNomclaviers
			// 
			this.vNomclaviers.ForceColor = false;
			this.vNomclaviers.Location = new System.Drawing.Point(150, 0);
			this.vNomclaviers.Name = "vNomclaviers";
			this.vNomclaviers.Size = new System.Drawing.Size(145, 20);
			this.vNomclaviers.SupportTransparency = false;
			this.vNomclaviers.TabIndex = 1;
			this.vNomclaviers.TextInterieur = "";
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(-2, 3);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(78, 13);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "Nom du clavier";
			// 
			// vNBBouton
			// 
			this.vNBBouton.BackColor = System.Drawing.SystemColors.Window;
			this.vNBBouton.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNBBouton.Location = new System.Drawing.Point(514, 0);
			this.vNBBouton.Name = "vNBBouton";
			this.vNBBouton.Size = new System.Drawing.Size(145, 21);
			this.vNBBouton.TabIndex = 3;
			this.vNBBouton.DataChanged += new System.EventHandler(this.vNBBouton_DataChanged);
			// 
			// vLabel2
			// 
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(307, 0);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(185, 21);
			this.vLabel2.TabIndex = 2;
			this.vLabel2.Text = "Nombre de colonnes";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vSupprimer
			// 
			this.vSupprimer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Minus;
			this.vSupprimer.Location = new System.Drawing.Point(81, 189);
			this.vSupprimer.Name = "vSupprimer";
			this.vSupprimer.TabIndex = 6;
			this.vSupprimer.UseVisualStyleBackColor = true;
			// 
			// vNom
			// 
			this.vNom.ForceColor = false;
			this.vNom.Location = new System.Drawing.Point(149, 233);
			this.vNom.Name = "vNom";
			this.vNom.Size = new System.Drawing.Size(145, 20);
			this.vNom.SupportTransparency = false;
			this.vNom.TabIndex = 9;
			this.vNom.TextInterieur = "";
			this.vNom.Leave += new System.EventHandler(this.vNom_Leave);
			// 
			// vLabel3
			// 
			this.vLabel3.AutoSize = true;
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(3, 236);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(80, 13);
			this.vLabel3.TabIndex = 8;
			this.vLabel3.Text = "Nom du bouton";
			// 
			// vLabel4
			// 
			this.vLabel4.AutoSize = true;
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(3, 262);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(83, 13);
			this.vLabel4.TabIndex = 10;
			this.vLabel4.Text = "Taille du bouton";
			// 
			// vChoixImage
			// 
			this.vChoixImage.IconSize = 32;
			this.vChoixImage.ImageFromIconPack = null;
			this.vChoixImage.Location = new System.Drawing.Point(118, 432);
			this.vChoixImage.MultiLineLabel = true;
			this.vChoixImage.Name = "vChoixImage";
			this.vChoixImage.Size = new System.Drawing.Size(21, 20);
			this.vChoixImage.TabIndex = 19;
			this.vChoixImage.Text = "?";
			this.vToolTip.SetToolTip(this.vChoixImage, "Choisir un fichier image a inclure comme icone");
			this.vChoixImage.UseVisualStyleBackColor = true;
			this.vChoixImage.Click += new System.EventHandler(this.vChoixImage_Click);
			// 
			// vSeparator1
			// 
			this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator1.Location = new System.Drawing.Point(3, 27);
			this.vSeparator1.Name = "vSeparator1";
			this.vSeparator1.Size = new System.Drawing.Size(659, 10);
			this.vSeparator1.TabIndex = 23;
			this.vSeparator1.TabStop = false;
			// 
			// vSeparator2
			// 
			this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator2.Location = new System.Drawing.Point(0, 217);
			this.vSeparator2.Name = "vSeparator2";
			this.vSeparator2.Size = new System.Drawing.Size(659, 10);
			this.vSeparator2.TabIndex = 24;
			this.vSeparator2.TabStop = false;
			// 
			// vLabel5
			// 
			this.vLabel5.AutoSize = true;
			this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel5.Location = new System.Drawing.Point(3, 435);
			this.vLabel5.Name = "vLabel5";
			this.vLabel5.Size = new System.Drawing.Size(109, 13);
			this.vLabel5.TabIndex = 18;
			this.vLabel5.Text = "Image dans le bouton";
			// 
			// vLabel6
			// 
			this.vLabel6.AutoSize = true;
			this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel6.Location = new System.Drawing.Point(3, 289);
			this.vLabel6.Name = "vLabel6";
			this.vLabel6.Size = new System.Drawing.Size(107, 13);
			this.vLabel6.TabIndex = 12;
			this.vLabel6.Text = "Texte dans le bouton";
			// 
			// vText
			// 
			this.vText.ForceColor = false;
			this.vText.Location = new System.Drawing.Point(149, 286);
			this.vText.Name = "vText";
			this.vText.Size = new System.Drawing.Size(145, 20);
			this.vText.SupportTransparency = false;
			this.vText.TabIndex = 13;
			this.vText.TextInterieur = "";
			this.vText.Leave += new System.EventHandler(this.vText_Leave);
			// 
			// vLabel7
			// 
			this.vLabel7.AutoSize = true;
			this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel7.Location = new System.Drawing.Point(3, 315);
			this.vLabel7.Name = "vLabel7";
			this.vLabel7.Size = new System.Drawing.Size(100, 13);
			this.vLabel7.TabIndex = 14;
			this.vLabel7.Text = "Alignement du texte";
			// 
			// vLabel8
			// 
			this.vLabel8.AutoSize = true;
			this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel8.Location = new System.Drawing.Point(3, 344);
			this.vLabel8.Name = "vLabel8";
			this.vLabel8.Size = new System.Drawing.Size(109, 13);
			this.vLabel8.TabIndex = 16;
			this.vLabel8.Text = "Alignement de l\'image";
			// 
			// vCreer
			// 
			this.vCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Plus;
			this.vCreer.Location = new System.Drawing.Point(0, 189);
			this.vCreer.Name = "vCreer";
			this.vCreer.TabIndex = 5;
			this.vCreer.UseVisualStyleBackColor = true;
			this.vCreer.Click += new System.EventHandler(this.vCreer_Click);
			// 
			// vPreVue
			// 
			this.vPreVue.IconSize = 32;
			this.vPreVue.ImageFromIconPack = null;
			this.vPreVue.Location = new System.Drawing.Point(514, 188);
			this.vPreVue.MultiLineLabel = true;
			this.vPreVue.Name = "vPreVue";
			this.vPreVue.Size = new System.Drawing.Size(120, 23);
			this.vPreVue.TabIndex = 7;
			this.vPreVue.Text = "Prévisualisation";
			this.vPreVue.UseVisualStyleBackColor = true;
			this.vPreVue.Click += new System.EventHandler(this.vPreVue_Click);
			// 
			// ImageDialoge
			// 
			this.ImageDialoge.Filter = "Fichier Image|*.jpg;*.gif;*.bmp;*.png|Tous fichiers|*.*";
			this.ImageDialoge.RestoreDirectory = true;
			this.ImageDialoge.Title = "Quelle image pour votre bouton";
			this.ImageDialoge.FileOk += new System.ComponentModel.CancelEventHandler(this.ImageDialoge_FileOk);
			// 
			// vPanel1
			// 
			this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel1.Controls.Add(this.vPanelImage);
			this.vPanel1.ExStyle = VegaControl.PanelExStyle.Double;
			this.vPanel1.Location = new System.Drawing.Point(149, 430);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Padding = new System.Windows.Forms.Padding(1);
			this.vPanel1.Size = new System.Drawing.Size(145, 77);
			this.vPanel1.TabIndex = 25;
			// 
			// vPanelImage
			// 
			this.vPanelImage.AllowDrop = true;
			this.vPanelImage.BackColor = System.Drawing.SystemColors.Control;
			this.vPanelImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vPanelImage.ImageFromIconPack = null;
			this.vPanelImage.Location = new System.Drawing.Point(1, 1);
			this.vPanelImage.Name = "vPanelImage";
			this.vPanelImage.Picture = null;
			this.vPanelImage.Size = new System.Drawing.Size(143, 75);
			this.vPanelImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.vPanelImage.TabIndex = 21;
			this.vPanelImage.TabStop = false;
			this.vPanelImage.DataChanged += new System.EventHandler(this.vPanelImage_DataChanged);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "Xml";
			this.openFileDialog1.Filter = "Fichier Xml|*.Xml";
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// vImport
			// 
			this.vImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vImport.IconSize = 32;
			this.vImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vImport.ImageFromIconPack = "import";
			this.vImport.Location = new System.Drawing.Point(413, 188);
			this.vImport.MultiLineLabel = true;
			this.vImport.Name = "vImport";
			this.vImport.Size = new System.Drawing.Size(95, 23);
			this.vImport.TabIndex = 26;
			this.vImport.Text = "&Importation";
			this.vImport.UseVisualStyleBackColor = true;
			this.vImport.Click += new System.EventHandler(this.vImport_Click);
			// 
			// bColumnHeader3
			// 
			this.bColumnHeader3.AutoTrie = false;
			this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader3.FormatChamp = RepCommon.ColumnCasing.Normal;
			this.bColumnHeader3.IconPackImg = null;
			this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.Width = 226;
			// 
			// vLabel9
			// 
			this.vLabel9.AutoSize = true;
			this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel9.Location = new System.Drawing.Point(300, 461);
			this.vLabel9.Name = "vLabel9";
			this.vLabel9.Size = new System.Drawing.Size(112, 13);
			this.vLabel9.TabIndex = 27;
			this.vLabel9.Text = "Séquence de touches";
			// 
			// vCommandKey
			// 
			this.vCommandKey.ForceColor = false;
			this.vCommandKey.Location = new System.Drawing.Point(435, 458);
			this.vCommandKey.Name = "vCommandKey";
			this.vCommandKey.Size = new System.Drawing.Size(221, 20);
			this.vCommandKey.SupportTransparency = false;
			this.vCommandKey.TabIndex = 28;
			this.vCommandKey.TextInterieur = "";
			this.vCommandKey.TextChanged += new System.EventHandler(this.vCommandKey_TextChanged);
			// 
			// vButton1
			// 
			this.vButton1.IconSize = 32;
			this.vButton1.ImageFromIconPack = null;
			this.vButton1.Location = new System.Drawing.Point(302, 484);
			this.vButton1.MultiLineLabel = true;
			this.vButton1.Name = "vButton1";
			this.vButton1.Size = new System.Drawing.Size(51, 23);
			this.vButton1.TabIndex = 30;
			this.vButton1.Text = "{Tab}";
			this.vButton1.UseVisualStyleBackColor = true;
			this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
			// 
			// vButton2
			// 
			this.vButton2.IconSize = 32;
			this.vButton2.ImageFromIconPack = null;
			this.vButton2.Location = new System.Drawing.Point(359, 484);
			this.vButton2.MultiLineLabel = true;
			this.vButton2.Name = "vButton2";
			this.vButton2.Size = new System.Drawing.Size(51, 23);
			this.vButton2.TabIndex = 31;
			this.vButton2.Text = "{Alt}";
			this.vButton2.UseVisualStyleBackColor = true;
			this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
			// 
			// vButton3
			// 
			this.vButton3.IconSize = 32;
			this.vButton3.ImageFromIconPack = null;
			this.vButton3.Location = new System.Drawing.Point(416, 484);
			this.vButton3.MultiLineLabel = true;
			this.vButton3.Name = "vButton3";
			this.vButton3.Size = new System.Drawing.Size(51, 23);
			this.vButton3.TabIndex = 32;
			this.vButton3.Text = "{Shift}";
			this.vButton3.UseVisualStyleBackColor = true;
			this.vButton3.Click += new System.EventHandler(this.vButton3_Click);
			// 
			// vButton4
			// 
			this.vButton4.IconSize = 32;
			this.vButton4.ImageFromIconPack = null;
			this.vButton4.Location = new System.Drawing.Point(473, 484);
			this.vButton4.MultiLineLabel = true;
			this.vButton4.Name = "vButton4";
			this.vButton4.Size = new System.Drawing.Size(51, 23);
			this.vButton4.TabIndex = 33;
			this.vButton4.Text = "{Ctrl}";
			this.vButton4.UseVisualStyleBackColor = true;
			this.vButton4.Click += new System.EventHandler(this.vButton4_Click);
			// 
			// vButton5
			// 
			this.vButton5.IconSize = 32;
			this.vButton5.ImageFromIconPack = null;
			this.vButton5.Location = new System.Drawing.Point(530, 484);
			this.vButton5.MultiLineLabel = true;
			this.vButton5.Name = "vButton5";
			this.vButton5.Size = new System.Drawing.Size(51, 23);
			this.vButton5.TabIndex = 34;
			this.vButton5.Text = "%";
			this.vButton5.UseVisualStyleBackColor = true;
			this.vButton5.Click += new System.EventHandler(this.vButton5_Click);
			// 
			// vTextAide
			// 
			this.vTextAide.ForceColor = false;
			this.vTextAide.Location = new System.Drawing.Point(303, 233);
			this.vTextAide.Multiline = true;
			this.vTextAide.Name = "vTextAide";
			this.vTextAide.ReadOnly = true;
			this.vTextAide.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.vTextAide.Size = new System.Drawing.Size(353, 219);
			this.vTextAide.SupportTransparency = false;
			this.vTextAide.TabIndex = 35;
			this.vTextAide.TextInterieur = "";
			// 
			// vLabel10
			// 
			this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel10.Location = new System.Drawing.Point(3, 368);
			this.vLabel10.Name = "vLabel10";
			this.vLabel10.Size = new System.Drawing.Size(90, 25);
			this.vLabel10.TabIndex = 36;
			this.vLabel10.Text = "Couleur";
			this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// avCouleurs1
			// 
			this.avCouleurs1.BackColor = System.Drawing.SystemColors.Control;
			this.avCouleurs1.Color = System.Drawing.Color.White;
			this.avCouleurs1.DefaultColor = System.Drawing.Color.Empty;
			this.avCouleurs1.Location = new System.Drawing.Point(99, 368);
			this.avCouleurs1.Name = "avCouleurs1";
			this.avCouleurs1.Size = new System.Drawing.Size(195, 25);
			this.avCouleurs1.TabIndex = 37;
			this.avCouleurs1.DataChanged += new System.EventHandler(this.avCouleurs1_DataChanged);
			// 
			// vLabel11
			// 
			this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel11.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel11.Location = new System.Drawing.Point(3, 399);
			this.vLabel11.Name = "vLabel11";
			this.vLabel11.Size = new System.Drawing.Size(90, 25);
			this.vLabel11.TabIndex = 38;
			this.vLabel11.Text = "Police";
			this.vLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// avFont1
			// 
			this.avFont1.BackColor = System.Drawing.SystemColors.Control;
			this.avFont1.DefaultSelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.avFont1.Location = new System.Drawing.Point(149, 399);
			this.avFont1.Name = "avFont1";
			this.avFont1.SelectFont = null;
			this.avFont1.Size = new System.Drawing.Size(144, 25);
			this.avFont1.TabIndex = 39;
			this.avFont1.DataChanged += new System.EventHandler(this.avFont1_DataChanged);
			// 
			// Swap
			// 
			this.Swap.BackColor = System.Drawing.SystemColors.Control;
			this.Swap.Liste = this.ListeBouton;
			this.Swap.Location = new System.Drawing.Point(640, 43);
			this.Swap.Name = "Swap";
			this.Swap.Size = new System.Drawing.Size(20, 140);
			this.Swap.TabIndex = 24;
			this.Swap.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.Swap_EvAvantSwap);
			// 
			// ListeBouton
			// 
			this.ListeBouton.ActiveLecture = false;
			this.ListeBouton.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.ListeBouton.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.ListeBouton.BClone = null;
			this.ListeBouton.BCreer = null;
			this.ListeBouton.BModifier = null;
			this.ListeBouton.BSelect = null;
			this.ListeBouton.BSupprimer = this.vSupprimer;
			this.ListeBouton.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.ListeBouton.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.ListeBouton.ColorGrille = System.Drawing.Color.LightGray;
			this.ListeBouton.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.ListeBouton.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.ListeBouton.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.ListeBouton.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.ListeBouton.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader4,
            this.bColumnHeader5,
            this.bColumnHeader6});
			this.ListeBouton.FenetrePop = false;
			this.ListeBouton.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.ListeBouton.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.ListeBouton.Location = new System.Drawing.Point(0, 43);
			this.ListeBouton.Metro = false;
			this.ListeBouton.Name = "ListeBouton";
			this.ListeBouton.SelectNiveauTree = 0;
			this.ListeBouton.Size = new System.Drawing.Size(634, 140);
			this.ListeBouton.TabIndex = 4;
			this.ListeBouton.TailleHeader = 20;
			this.ListeBouton.Tailleligne = 18;
			this.ListeBouton.TailleSupHeader = 20;
			this.ListeBouton.Text = "bListView1";
			this.ListeBouton.TreeColumn = null;
			this.ListeBouton.TypeFormSaisie = "GestionVte.Tactile.ModifBouton, GestionVte";
			this.ListeBouton.EventSuppression += new Listes.EventData(this.ListeBouton_EventSuppression);
			this.ListeBouton.ApresConstructionListe += new Listes.EventBrowse(this.ListeBouton_ApresConstructionListe);
			this.ListeBouton.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.ListeBouton_SelectedIndexChanged);
			// 
			// bColumnHeader1
			// 
			this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader1.IconPackImg = null;
			this.bColumnHeader1.ListView = this.ListeBouton;
			this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.Text = "Nom";
			this.bColumnHeader1.Width = 90;
			// 
			// bColumnHeader2
			// 
			this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader2.IconPackImg = null;
			this.bColumnHeader2.ListView = this.ListeBouton;
			this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.Text = "Taille";
			this.bColumnHeader2.Width = 70;
			// 
			// bColumnHeader4
			// 
			this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader4.IconPackImg = null;
			this.bColumnHeader4.ListView = this.ListeBouton;
			this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.Text = "Texte du bouton";
			this.bColumnHeader4.Width = 90;
			// 
			// bColumnHeader5
			// 
			this.bColumnHeader5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader5.IconPackImg = null;
			this.bColumnHeader5.ListView = this.ListeBouton;
			this.bColumnHeader5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.Text = "Alignement du texte";
			this.bColumnHeader5.Width = 94;
			// 
			// bColumnHeader6
			// 
			this.bColumnHeader6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader6.IconPackImg = null;
			this.bColumnHeader6.ListView = this.ListeBouton;
			this.bColumnHeader6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader6.Text = "Alignement de l\'image";
			this.bColumnHeader6.Width = 123;
			// 
			// avAligneImage
			// 
			this.avAligneImage.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avAligneImage.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avAligneImage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avAligneImage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avAligneImage.DropDownWidth = 148;
			this.avAligneImage.Enumeration = "GestionVte.Tactile.Alignement";
			this.avAligneImage.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avAligneImage.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avAligneImage.FormattingEnabled = true;
			this.avAligneImage.Location = new System.Drawing.Point(149, 341);
			this.avAligneImage.Name = "avAligneImage";
			this.avAligneImage.Size = new System.Drawing.Size(145, 21);
			this.avAligneImage.TabIndex = 17;
			this.avAligneImage.DataChanged += new System.EventHandler(this.avAligneImage_DataChanged);
			// 
			// avAligneText
			// 
			this.avAligneText.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avAligneText.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avAligneText.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avAligneText.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avAligneText.DropDownWidth = 148;
			this.avAligneText.Enumeration = "GestionVte.Tactile.Alignement";
			this.avAligneText.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avAligneText.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avAligneText.FormattingEnabled = true;
			this.avAligneText.Location = new System.Drawing.Point(149, 312);
			this.avAligneText.Name = "avAligneText";
			this.avAligneText.Size = new System.Drawing.Size(145, 21);
			this.avAligneText.TabIndex = 15;
			this.avAligneText.DataChanged += new System.EventHandler(this.avAligneText_DataChanged);
			// 
			// avTaille
			// 
			this.avTaille.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.avTaille.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avTaille.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avTaille.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avTaille.DropDownWidth = 92;
			this.avTaille.Enumeration = "GestionVte.Tactile.TailleBouton";
			this.avTaille.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avTaille.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avTaille.FormattingEnabled = true;
			this.avTaille.Location = new System.Drawing.Point(149, 259);
			this.avTaille.Name = "avTaille";
			this.avTaille.Size = new System.Drawing.Size(145, 21);
			this.avTaille.SortMode = VegaControl.TypeTriEnum.UpDown;
			this.avTaille.TabIndex = 11;
			this.avTaille.DataChanged += new System.EventHandler(this.avTaille_DataChanged);
			// 
			// DraglisteBouton
			// 
			this.DraglisteBouton.ParentListView = this.ListeBouton;
			this.DraglisteBouton.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.AutoScroll;
			this.DraglisteBouton.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.Swap_EvAvantSwap);
			// 
			// ParamsTactile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.avFont1);
			this.Controls.Add(this.vLabel11);
			this.Controls.Add(this.avCouleurs1);
			this.Controls.Add(this.vLabel10);
			this.Controls.Add(this.vTextAide);
			this.Controls.Add(this.vButton5);
			this.Controls.Add(this.vButton4);
			this.Controls.Add(this.vButton3);
			this.Controls.Add(this.vButton2);
			this.Controls.Add(this.vButton1);
			this.Controls.Add(this.vCommandKey);
			this.Controls.Add(this.vLabel9);
			this.Controls.Add(this.vImport);
			this.Controls.Add(this.vPanel1);
			this.Controls.Add(this.Swap);
			this.Controls.Add(this.vPreVue);
			this.Controls.Add(this.vCreer);
			this.Controls.Add(this.vSupprimer);
			this.Controls.Add(this.avAligneImage);
			this.Controls.Add(this.vLabel8);
			this.Controls.Add(this.avAligneText);
			this.Controls.Add(this.vLabel7);
			this.Controls.Add(this.vText);
			this.Controls.Add(this.vLabel6);
			this.Controls.Add(this.vLabel5);
			this.Controls.Add(this.vSeparator2);
			this.Controls.Add(this.vSeparator1);
			this.Controls.Add(this.vChoixImage);
			this.Controls.Add(this.vLabel4);
			this.Controls.Add(this.avTaille);
			this.Controls.Add(this.vLabel3);
			this.Controls.Add(this.vNom);
			this.Controls.Add(this.ListeBouton);
			this.Controls.Add(this.vLabel2);
			this.Controls.Add(this.vNBBouton);
			this.Controls.Add(this.vLabel1);
			this.Controls.Add(this.vNomclaviers);
			this.IdTable = "no_clavierstactile";
			this.Name = "ParamsTactile";
			this.Size = new System.Drawing.Size(659, 510);
			this.SqlSelect = "libelle,donnees FROM clavierstactile";
			this.AfterEnregistrement += new System.EventHandler(this.ParamsTactile_AfterEnregistrement);
			this.Load += new System.EventHandler(this.ParamsTactile_Load);
			this.vPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vPanelImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
