/*
 * A Windows Forms dialog for filling one parcel from a customer order, by scanning barcodes or by
 * adding and removing single units, with a list of each order detail showing its quantity in the
 * parcel and what remains to deliver. Every handler reads and replaces the single parcel held in
 * _Colis. When the dialog is opened on an existing parcel, _Colis is null until the Shown event
 * loads it. Each save goes through SaveAndDo, which checks the carrier and weight, saves in a
 * background Traitment, reloads the owning order, then refreshes the controls and runs a
 * continuation such as closing, sending or printing a transport label.
 */
using System;
using System.Drawing;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using piu_iCatalog.GestionCdes;
using Listes;
using logger;
using LoadResources;
using LienSGBDM;
using piu_iCatalog;
using Parametre;
using VegaControl;
using RepGestionBase;
using DesignProgress;
using TemplateObjet;
using LienSGBDM.Impressions;
using InfosReaders;

namespace iCatalog.UserInterface
{
	public class PrepareColis : VForm
	{
		/// <summary>
		/// Parcel being edited. It is replaced after a background load or save, so handlers must
		/// read it again rather than keep a copy. It is null between the second constructor and
		/// LoadColis, and LoadBrowse checks for that.
		/// </summary>
		private Colis _Colis = null;
		private System.ComponentModel.IContainer components = null;
		private VLabel vLabelTransporteur;
		private VLabel vLabelIDColis;
		private VTextBox vTextBoxIDColis;
		private VButton vButtonValider;
		private VButton vButtonAnnuler;
		private VLabel vLabelCB;
		private VGroupBox vGroupBoxDetailsColis;
		private VButton vButtonRetirerQte;
		private ListeAvecBouton browseDetailsColis;
		private BColumnHeader bColCodeMod;
		private BColumnHeader bColQteLivree;
		private BColumnHeader bColTaille;
		private BColumnHeader bColCritere;
		private VButton vButtonVider;
		private VButton vButtonAjouterQte;
		private VTextBox vTextBoxCB;
		private BColumnHeader bColResteALivrer;
		private BStyle bStyle1;
		private VButton vButtonBonPrepa;
		private VButton vButtonEnvoiColis;
		private AvRechFile avRechFileTransporteur;
		private VButton vButtonGetEtq;
		private VButton vButtonReBuildEtq;
		private VGroupBox vGroupBoxEtq;
		private VTextBox vTextBoxPoids;
		private VLabel vLabel1;
		private InfosMagasin _CurrentMagasin = InfosMagasin.Empty;

		public PrepareColis(CommandeClient cdeclient, InfosMagasin currentMagasin)
		{
			InitializeComponent();

			_Colis = new Colis(cdeclient);
			_CurrentMagasin = currentMagasin;

			// GeneListe calls LoadBrowse back to rebuild the rows, so every quantity change only
			// needs a GeneListe call.
			browseDetailsColis.ThreadStart = new ListeAvecBouton.ListDelegateOrder(LoadBrowse);

			bStyle1.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;

			Text = LoadPack.StringFormat("Préparation des colis de la commande n° {0}", cdeclient.CodeCdeFormated);
			avRechFileTransporteur.Choix = cdeclient.Transporteur.NoTransporteur;

			// Send is enabled only while the parcel holds at least one unit and has not been sent.
			// The same test is repeated after every quantity change.
			vButtonEnvoiColis.Enabled = (_Colis.ColisQte > 0 && !_Colis.IsSent);

			vGroupBoxEtq.Visible = false;
			vButtonVider.Enabled = false;
		}

		/// <summary>
		/// Drops the parcel built by the chained constructor and loads the given one once the
		/// window is shown. Until then _Colis is null.
		/// </summary>
		public PrepareColis(CommandeClient cdeclient, InfosMagasin currentMagasin, Colis colis) : this (cdeclient, currentMagasin)
		{
			_Colis = null;
			Shown += delegate { LoadColis(colis, cdeclient); };

		}

		/// <summary>
		/// A parcel with no number has never been saved, so it is used as passed. A numbered parcel
		/// is read again by number in the background, keeping the sender profile and the order's
		/// working profile from the objects passed in. RefreshUI runs only if that load succeeds.
		/// </summary>
		private void LoadColis( Colis origin, CommandeClient cde )
		{
			if (origin.NoColis == null || origin.NoColis == "")
			{
				_Colis = origin;
				RefreshUI();
				return;
			}

			new Traitment().OnDo(delegate(Traitment t, ProgressStats s)
			{
				
				var ctx = new ContexteFrontEnd(t);

				_Colis = Colis.CreateFromNoColis(t, ctx.Pool, ctx.UserParams, origin.NoColis);
				_Colis.ProfilExpediteur = origin.ProfilExpediteur;
				_Colis.Commande.SetProfilDeTravail(cde.CurrentProfil);
			})
			.OnNoError(delegate(Traitment s)
			{
				RefreshUI();
				
			}).BeginExecute(this);

		}

		private void RefreshUI()
		{
			avRechFileTransporteur.Choix = _Colis.Transporteur.NoTransporteur;
			vTextBoxIDColis.Text = _Colis.IdColis;
			vTextBoxPoids.Text = _Colis.Poids.ToString();

			// Emptying is allowed only while CanEditColis holds.
			vButtonVider.Enabled = CanEditColis();
			vButtonEnvoiColis.Enabled = (_Colis.ColisQte > 0 && !_Colis.IsSent);
			vButtonVider.Enabled = CanEditColis();

			EtiquetteTransport();

			browseDetailsColis.GeneListe();
		}

		/// <summary>
		/// Editing is allowed only while NoLigVte is 0. This gates the Empty, Add and Remove
		/// buttons.
		/// </summary>
		private bool CanEditColis()
		{
			return (_Colis.NoLigVte == 0);
		}

		/// <summary>
		/// The label group stays hidden unless the background support check passes. BeginInvoke
		/// moves the Visible change onto the form's thread because it is set from inside the
		/// background delegate. The Regenerate button shows only when a label already exists.
		/// </summary>
		private void EtiquetteTransport()
		{
			vGroupBoxEtq.Visible = false;
			if (_Colis.NoColis != "")
			{
				vButtonReBuildEtq.Visible = (_Colis.PossedeUneEtiquetteTransport());
				new Traitment().OnDo(delegate (Traitment t, ProgressStats s)
				{
					var ctx = new ContexteFrontEnd(t);

					if (_Colis.SupportGenerationEtiquetteTransport(ctx))
					{
						BeginInvoke(new System.Threading.ThreadStart(delegate
						{
							vGroupBoxEtq.Visible = true;
						}));
					}
				}).BeginExecute(this);
				
			}
		}
		
		/// <summary>
		/// Rebuilds all rows from the order's lines and details. Columns are model code, criterion,
		/// size, quantity in this parcel and remaining quantity.
		/// </summary>
		private void LoadBrowse(ref BListViewItem Selected, BListViewItemCollection Items)
		{
			Items.Clear();

			if (_Colis == null)
				return;

			foreach(var ligne in _Colis.Commande)
			{
				foreach(var det in ligne)
				{
					// Only details with quantity left after cancellation get a row. For example, 5
					// ordered and 5 cancelled gives 0 and no row, while 5 ordered and 2 cancelled
					// gives a row.
					if (det.Qte_cde - det.Qte_annul > 0)
					{

						var item = new BListViewItem(5);
						item.Tag = det;
						item.data[0].donnee = ligne.Produit.CodeModele;
						item.data[1].donnee = ligne.Produit.FormatCritere(CurrentUser.Params);
						item.data[2].donnee = det.Taille.Libelle;

						item.data[3].donnee = _Colis.QueryQty(det);
						item.data[4].donnee = det.Qte_restante;

						// Rows that still have quantity to deliver are drawn in bold across every
						// column.
						if (det.Qte_restante > 0)
						{
							for (int i = 0; i < browseDetailsColis.Columns.Count; i++)
							{
								item.data[i].Apparence = BItemData.BDataApparence.GRAS;
							}
						}

						Items.Add(item);

						// Restores the previous selection by matching NoDetail, since the rebuilt
						// rows are new objects.
						if (Selected != null)
						{
							if (((DetailLigneCommandeClient)Selected.Tag).NoDetail == det.NoDetail)
							{
								Selected = item;
							}
						}
					}
				}
			}
		}

		private void browseDetailsColis_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			vTextBoxCB.Focus();
		}

		/// <summary>
		/// A barcode that matches the order adds one unit of its criterion and size, then clears
		/// the box and refocuses it for the next scan. A barcode with no match keeps its text,
		/// marks the box and beeps.
		/// </summary>
		private void vTextBoxCB_Validated(object sender, EventArgs e)
		{
			if (vTextBoxCB.Text.Trim() == "")
				return;

			var result = _Colis.Commande.GetInfosBarCode(vTextBoxCB.Text.Trim());

			if (result != null)
			{
				_Colis.ChangeQty(result.Critere.NoCritmod, result.Taille.NoLibTaille, 1);
		
				browseDetailsColis.GeneListe();

				vButtonEnvoiColis.Enabled = (_Colis.ColisQte > 0 && !_Colis.IsSent);

				SystemSounds.Exclamation.Play();

				vTextBoxCB.Text = "";
				vTextBoxCB.Focus();
			}
			else
			{
				new VCtrlHotSpot(vTextBoxCB, 150995001);
				SystemSounds.Beep.Play();
			}
		}

		private void bListViewDetailsColis_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (browseDetailsColis.SelectValide())
			{
				var det = (DetailLigneCommandeClient)browseDetailsColis.Items[browseDetailsColis.Selected].Tag;

				if (_Colis.QueryQty(det) > 0)
				{
					vButtonRetirerQte.Enabled = CanEditColis();
				}
				else
				{
					vButtonRetirerQte.Enabled = false;
				}

				// Add stays enabled only while the shipped quantity is below the ordered quantity.
				// For example, with 3 ordered and 3 shipped, Add is disabled.
				if (det.Qte_exp < det.Qte_cde)
				{
					vButtonAjouterQte.Enabled = CanEditColis();
				}
				else
				{
					vButtonAjouterQte.Enabled = false;
				}
			}
			else
			{
				vButtonRetirerQte.Enabled = false;
				vButtonAjouterQte.Enabled = false;
			}
		}

		private void vButtonAjouterQte_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateQty(1);
				// Clearing the box fires vTextBoxPoids_TextChanged, which resets the parcel weight
				// to 0.
				vTextBoxPoids.Text = "";

			}
			catch (Exception ex)
			{
				logger.ULog.AppLog.Error(ex);
			}
		}
		private void vButtonRetirerQte_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateQty(-1);
			}
			catch (Exception ex)
			{
				logger.ULog.AppLog.Error(ex);
			}
		}

		/// <summary>
		/// Applies +1 or -1 to the selected detail, then rebuilds the list. Nothing happens when no
		/// row is selected.
		/// </summary>
		private void UpdateQty( int qte )
		{
			if (!browseDetailsColis.SelectValide())
				return;

			var det = (DetailLigneCommandeClient)browseDetailsColis.Items[browseDetailsColis.Selected].Tag;

			_Colis.ChangeQty(det, qte);
			browseDetailsColis.GeneListe();
			
			vButtonEnvoiColis.Enabled = (_Colis.ColisQte > 0 && !_Colis.IsSent);
		}

		private void vButtonVider_Click(object sender, EventArgs e)
		{
			// The confirmation defaults to No (Button2), so pressing Enter does not empty the
			// parcel.
			if (MessageBox.Show(LoadPack.Translate("Vous êtes sur le point de vider le colis. Souhaitez-vous continuer ?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				_Colis.Vider();
				vTextBoxPoids.Text = "";

				browseDetailsColis.GeneListe();

				vButtonEnvoiColis.Enabled = (_Colis.ColisQte > 0 && !_Colis.IsSent);
			}
		}
		
		private void vButtonBonPrepa_Click(object sender, EventArgs e)
		{
			// Prints the preparation slip for the whole order, not only this parcel.
			VReporter.LoadPrintEnvAndLaunch(this, ctx => _Colis.Commande.GetBonPrepa(ctx, null), null, null); 
		}
		
		private void vButtonEnvoiColis_Click(object sender, EventArgs e)
		{
			SaveAndDo(new ThreadStart(EnvoyerColis));
		}
		
		/// <summary>
		/// Runs as a SaveAndDo continuation, so the parcel is already saved. The form closes from
		/// the completion delegate.
		/// </summary>
		private void EnvoyerColis()
		{
			SendColis.ActionColis(this, new Colis[] { _Colis }, null, true, true, delegate { Close(); });

		}
		
		/// <summary>
		/// Stops without saving if the carrier is not a known entry. An empty weight becomes 0,
		/// "1200" becomes 1200, and "abc" marks the weight box and stops.
		/// </summary>
		private void SaveAndDo( ThreadStart continueWith )
		{
			if (!avRechFileTransporteur.CheckMustExist(true))
				return;

			int poids = 0;
			if (vTextBoxPoids.Text.Trim() != "" && !Int32.TryParse(vTextBoxPoids.Text, out poids))
			{
				new VCtrlHotSpot(vTextBoxPoids, 150994946);
				return;
			}
			
			_Colis.Poids = poids;
			_Colis.IdColis = vTextBoxIDColis.Text;
			
			try
			{
				string no_transporteur = avRechFileTransporteur.Choix;
				// The owner must be a PrepareCde. Otherwise the cast throws and the catch below
				// only logs the error.
				PrepareCde commande = (PrepareCde)Owner;

				Traitment traitment = new Traitment();
				traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
					{
						// An unsaved parcel gets the carrier, the delivery address and the working
						// profile, is added to the order, and is recorded through the owner. It is
						// then fetched again by its new number from the owner's current order, so
						// _Colis points at the saved instance.
						if (_Colis.NoColis == null || _Colis.NoColis == "")
						{
							_Colis.Transporteur = InfosTransporteur.CreateFromNo(Source, SGBDM.ListeConnexions, no_transporteur);
							_Colis.AdresseExpedition = _Colis.Commande.AdresseLivraison;
							_Colis.ProfilExpediteur = _Colis.Commande.CurrentProfil;

							_Colis.Commande.AddColis(_Colis);

							commande.RecordCommande(Source);

							string no_colis = _Colis.NoColis;
							if (no_colis != null && no_colis != "")
							{
								_Colis = commande.CurrentCde.FindColisByNo(no_colis);
							}
							else
							{
								// With no number returned, the requested action is replaced by
								// emergencyClose.
								continueWith = new ThreadStart(emergencyClose);
							}
						}
						else
						{
							_Colis.Commande.Sauvegarde(new ContexteFrontEnd(Source));
						}

						// Reloads the owner's order after both the new and the existing parcel
						// paths.
						commande.ReloadCommande(Source);
					};
				traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref Boolean ExceptionHandled)
					{
						// The continuation runs only if the background work raised no error, and
						// after RefreshUI.
						if (Error == null)
						{
							RefreshUI();

							if (continueWith != null)
								continueWith();
						}
					};
				traitment.BeginExecute(this);
			}
			catch (Exception ex)
			{
				logger.ULog.AppLog.Error(ex);
			}
		}

		private void emergencyClose()
		{
			logger.ULog.AppLog.Error("Impossible de rétribuer le numéro du colis nouvellement créé, fermeture de la fenêtre, envoi interrompu !");
			Close();
		}

		private void vButtonValider_Click(object sender, EventArgs e)
		{
			// An empty parcel cannot be validated. DialogResult is set and the window closes only
			// if the save succeeds.
			if (_Colis != null && _Colis.ColisQte <= 0)
			{
				new VCtrlHotSpot(vTextBoxCB, 150995084);
				return;
			}

			SaveAndDo(new ThreadStart(delegate { DialogResult = DialogResult.OK; Close(); }));
		}
		
		private void vButtonAnnuler_Click(object sender, EventArgs e)
		{
			Close();
		}
		

		private void vButtonReBuildEtq_Click(object sender, EventArgs e)
		{
			SaveAndDo(new ThreadStart(RegenererEtq));
		}

		private void vButtonGetEtq_Click(object sender, EventArgs e)
		{
			SaveAndDo(new ThreadStart(Etq));
		}

		/// <summary>
		/// Destroys the current transport label in the background. Only on success does it make the
		/// same ActionColis call as Etq, followed by a refresh.
		/// </summary>
		public void RegenererEtq()
		{
			new Traitment().OnDo(
				delegate (Traitment t, ProgressStats s)
				{
					_Colis.DestructionEtiquetteTransport(new ContexteFrontEnd(t));
				}).OnNoError(
				delegate (Traitment t)
				{
					SendColis.ActionColis(this, new Colis[] { _Colis }, null, false, true, delegate { RefreshUI(); });
				}).BeginExecute(this);
		}

		public void Etq()
		{
			SendColis.ActionColis(this, new Colis[] { _Colis }, null, false, true, delegate { RefreshUI(); });

		}

		/// <summary>
		/// Empty text sets the weight to 0, and a valid integer sets it to that value. Text that is
		/// not an integer leaves the weight unchanged, and SaveAndDo rejects it later.
		/// </summary>
		private void vTextBoxPoids_TextChanged(object sender, EventArgs e)
		{
			int poids = 0;
			if (vTextBoxPoids.Text.Trim() == "" || Int32.TryParse(vTextBoxPoids.Text, out poids))
				_Colis.Poids = poids;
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
		/// Enter triggers Validate through AcceptButton, and Escape triggers Cancel through
		/// CancelButton, which also returns DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.vLabelTransporteur = new VegaControl.VLabel();
			this.vLabelIDColis = new VegaControl.VLabel();
			this.vTextBoxIDColis = new VegaControl.VTextBox();
			this.vButtonValider = new VegaControl.VButton();
			this.vButtonAnnuler = new VegaControl.VButton();
			this.vLabelCB = new VegaControl.VLabel();
			this.vGroupBoxDetailsColis = new VegaControl.VGroupBox();
			this.vTextBoxPoids = new VegaControl.VTextBox();
			this.vLabel1 = new VegaControl.VLabel();
			this.vTextBoxCB = new VegaControl.VTextBox();
			this.vButtonAjouterQte = new VegaControl.VButton();
			this.vButtonVider = new VegaControl.VButton();
			this.browseDetailsColis = new Listes.ListeAvecBouton();
			this.bColCodeMod = new Listes.BColumnHeader();
			this.bColCritere = new Listes.BColumnHeader();
			this.bColTaille = new Listes.BColumnHeader();
			this.bColQteLivree = new Listes.BColumnHeader();
			this.bColResteALivrer = new Listes.BColumnHeader();
			this.bStyle1 = new Listes.BStyle();
			this.vButtonRetirerQte = new VegaControl.VButton();
			this.vButtonBonPrepa = new VegaControl.VButton();
			this.vButtonEnvoiColis = new VegaControl.VButton();
			this.avRechFileTransporteur = new AvTextBox.AvRechFile();
			this.vButtonGetEtq = new VegaControl.VButton();
			this.vButtonReBuildEtq = new VegaControl.VButton();
			this.vGroupBoxEtq = new VegaControl.VGroupBox();
			this.vGroupBoxDetailsColis.SuspendLayout();
			this.vGroupBoxEtq.SuspendLayout();
			this.SuspendLayout();
			// 
			// vLabelTransporteur
			// 
			this.vLabelTransporteur.AutoSize = true;
			this.vLabelTransporteur.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelTransporteur.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelTransporteur.Location = new System.Drawing.Point(9, 24);
			this.vLabelTransporteur.Name = "vLabelTransporteur";
			this.vLabelTransporteur.Size = new System.Drawing.Size(67, 13);
			this.vLabelTransporteur.TabIndex = 0;
			this.vLabelTransporteur.Text = "&Transporteur";
			this.vToolTip.SetToolTip(this.vLabelTransporteur, "");
			// 
			// vLabelIDColis
			// 
			this.vLabelIDColis.AutoSize = true;
			this.vLabelIDColis.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelIDColis.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelIDColis.Location = new System.Drawing.Point(191, 24);
			this.vLabelIDColis.Name = "vLabelIDColis";
			this.vLabelIDColis.Size = new System.Drawing.Size(57, 13);
			this.vLabelIDColis.TabIndex = 2;
			this.vLabelIDColis.Text = "&ID du colis";
			this.vToolTip.SetToolTip(this.vLabelIDColis, "");
			// 
			// vTextBoxIDColis
			// 
			this.vTextBoxIDColis.ForceColor = false;
			this.vTextBoxIDColis.Location = new System.Drawing.Point(194, 40);
			this.vTextBoxIDColis.Name = "vTextBoxIDColis";
			this.vTextBoxIDColis.Size = new System.Drawing.Size(124, 20);
			this.vTextBoxIDColis.SupportTransparency = false;
			this.vTextBoxIDColis.TabIndex = 3;
			this.vTextBoxIDColis.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxIDColis, "");
			// 
			// vButtonValider
			// 
			this.vButtonValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonValider.IconSize = 32;
			this.vButtonValider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonValider.ImageFromIconPack = "Ok";
			this.vButtonValider.Location = new System.Drawing.Point(338, 263);
			this.vButtonValider.MultiLineLabel = true;
			this.vButtonValider.Name = "vButtonValider";
			this.vButtonValider.Size = new System.Drawing.Size(75, 23);
			this.vButtonValider.TabIndex = 6;
			this.vButtonValider.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vButtonValider, "");
			this.vButtonValider.UseVisualStyleBackColor = true;
			this.vButtonValider.Click += new System.EventHandler(this.vButtonValider_Click);
			// 
			// vButtonAnnuler
			// 
			this.vButtonAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vButtonAnnuler.IconSize = 32;
			this.vButtonAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonAnnuler.ImageFromIconPack = "Annuler";
			this.vButtonAnnuler.Location = new System.Drawing.Point(419, 263);
			this.vButtonAnnuler.MultiLineLabel = true;
			this.vButtonAnnuler.Name = "vButtonAnnuler";
			this.vButtonAnnuler.Size = new System.Drawing.Size(75, 23);
			this.vButtonAnnuler.TabIndex = 7;
			this.vButtonAnnuler.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButtonAnnuler, "");
			this.vButtonAnnuler.UseVisualStyleBackColor = true;
			this.vButtonAnnuler.Click += new System.EventHandler(this.vButtonAnnuler_Click);
			// 
			// vLabelCB
			// 
			this.vLabelCB.AutoSize = true;
			this.vLabelCB.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCB.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCB.Location = new System.Drawing.Point(154, 22);
			this.vLabelCB.Name = "vLabelCB";
			this.vLabelCB.Size = new System.Drawing.Size(64, 13);
			this.vLabelCB.TabIndex = 0;
			this.vLabelCB.Text = "&Code barres";
			this.vToolTip.SetToolTip(this.vLabelCB, "");
			// 
			// vGroupBoxDetailsColis
			// 
			this.vGroupBoxDetailsColis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxDetailsColis.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxDetailsColis.Controls.Add(this.vTextBoxPoids);
			this.vGroupBoxDetailsColis.Controls.Add(this.vLabel1);
			this.vGroupBoxDetailsColis.Controls.Add(this.vTextBoxCB);
			this.vGroupBoxDetailsColis.Controls.Add(this.vButtonAjouterQte);
			this.vGroupBoxDetailsColis.Controls.Add(this.vButtonVider);
			this.vGroupBoxDetailsColis.Controls.Add(this.browseDetailsColis);
			this.vGroupBoxDetailsColis.Controls.Add(this.vButtonRetirerQte);
			this.vGroupBoxDetailsColis.Controls.Add(this.vLabelCB);
			this.vGroupBoxDetailsColis.Location = new System.Drawing.Point(12, 76);
			this.vGroupBoxDetailsColis.Name = "vGroupBoxDetailsColis";
			this.vGroupBoxDetailsColis.Size = new System.Drawing.Size(482, 181);
			this.vGroupBoxDetailsColis.TabIndex = 4;
			this.vGroupBoxDetailsColis.TabStop = false;
			this.vGroupBoxDetailsColis.Text = "Détails du colis";
			this.vToolTip.SetToolTip(this.vGroupBoxDetailsColis, "");
			// 
			// vTextBoxPoids
			// 
			this.vTextBoxPoids.ForceColor = false;
			this.vTextBoxPoids.Location = new System.Drawing.Point(60, 19);
			this.vTextBoxPoids.Name = "vTextBoxPoids";
			this.vTextBoxPoids.Size = new System.Drawing.Size(85, 20);
			this.vTextBoxPoids.SupportTransparency = false;
			this.vTextBoxPoids.TabIndex = 7;
			this.vTextBoxPoids.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxPoids, "");
			this.vTextBoxPoids.TextChanged += new System.EventHandler(this.vTextBoxPoids_TextChanged);
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.Location = new System.Drawing.Point(6, 22);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(48, 13);
			this.vLabel1.TabIndex = 6;
			this.vLabel1.Text = "Poids (g)";
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// vTextBoxCB
			// 
			this.vTextBoxCB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxCB.ForceColor = false;
			this.vTextBoxCB.Location = new System.Drawing.Point(225, 19);
			this.vTextBoxCB.Name = "vTextBoxCB";
			this.vTextBoxCB.Size = new System.Drawing.Size(251, 20);
			this.vTextBoxCB.SupportTransparency = false;
			this.vTextBoxCB.TabIndex = 1;
			this.vTextBoxCB.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxCB, "");
			this.vTextBoxCB.Validated += new System.EventHandler(this.vTextBoxCB_Validated);
			// 
			// vButtonAjouterQte
			// 
			this.vButtonAjouterQte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonAjouterQte.Enabled = false;
			this.vButtonAjouterQte.IconSize = 32;
			this.vButtonAjouterQte.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonAjouterQte.ImageFromIconPack = "Creer";
			this.vButtonAjouterQte.Location = new System.Drawing.Point(6, 152);
			this.vButtonAjouterQte.MultiLineLabel = true;
			this.vButtonAjouterQte.Name = "vButtonAjouterQte";
			this.vButtonAjouterQte.Size = new System.Drawing.Size(75, 23);
			this.vButtonAjouterQte.TabIndex = 3;
			this.vButtonAjouterQte.Text = "A&jouter 1";
			this.vToolTip.SetToolTip(this.vButtonAjouterQte, "");
			this.vButtonAjouterQte.UseVisualStyleBackColor = true;
			this.vButtonAjouterQte.Click += new System.EventHandler(this.vButtonAjouterQte_Click);
			// 
			// vButtonVider
			// 
			this.vButtonVider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonVider.IconSize = 32;
			this.vButtonVider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonVider.ImageFromIconPack = "Supprimer";
			this.vButtonVider.Location = new System.Drawing.Point(168, 152);
			this.vButtonVider.MultiLineLabel = true;
			this.vButtonVider.Name = "vButtonVider";
			this.vButtonVider.Size = new System.Drawing.Size(97, 23);
			this.vButtonVider.TabIndex = 5;
			this.vButtonVider.Text = "Vi&der le colis";
			this.vToolTip.SetToolTip(this.vButtonVider, "");
			this.vButtonVider.UseVisualStyleBackColor = true;
			this.vButtonVider.Click += new System.EventHandler(this.vButtonVider_Click);
			// 
			// browseDetailsColis
			// 
			this.browseDetailsColis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.browseDetailsColis.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browseDetailsColis.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browseDetailsColis.BClone = null;
			this.browseDetailsColis.BCreer = null;
			this.browseDetailsColis.BModifier = null;
			this.browseDetailsColis.BSelect = null;
			this.browseDetailsColis.BSupprimer = null;
			this.browseDetailsColis.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browseDetailsColis.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browseDetailsColis.ColorGrille = System.Drawing.Color.LightGray;
			this.browseDetailsColis.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
			this.browseDetailsColis.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browseDetailsColis.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
			this.browseDetailsColis.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browseDetailsColis.Columns.AddRange(new Listes.BColumnHeader[] {
			this.bColCodeMod,
			this.bColCritere,
			this.bColTaille,
			this.bColQteLivree,
			this.bColResteALivrer});
			this.browseDetailsColis.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browseDetailsColis.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browseDetailsColis.Location = new System.Drawing.Point(6, 45);
			this.browseDetailsColis.Metro = false;
			this.browseDetailsColis.Name = "browseDetailsColis";
			this.browseDetailsColis.SelectNiveauTree = 0;
			this.browseDetailsColis.Size = new System.Drawing.Size(470, 101);
			this.browseDetailsColis.StyleCase.AddRange(new Listes.BStyle[] {
			this.bStyle1});
			this.browseDetailsColis.TabIndex = 2;
			this.browseDetailsColis.TailleHeader = 20;
			this.browseDetailsColis.Tailleligne = 18;
			this.browseDetailsColis.TailleSupHeader = 20;
			this.browseDetailsColis.Text = "bListView1";
			this.vToolTip.SetToolTip(this.browseDetailsColis, "");
			this.browseDetailsColis.TreeColumn = null;
			this.browseDetailsColis.TypeFormSaisie = "";
			this.browseDetailsColis.ApresConstructionListe += new Listes.EventBrowse(this.browseDetailsColis_ApresConstructionListe);
			this.browseDetailsColis.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.bListViewDetailsColis_SelectedIndexChanged);
			// 
			// bColCodeMod
			// 
			this.bColCodeMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeMod.ColForeColor = System.Drawing.Color.Black;
			this.bColCodeMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeMod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCodeMod.IconPackImg = null;
			this.bColCodeMod.ListView = this.browseDetailsColis;
			this.bColCodeMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCodeMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeMod.Text = "Code modèle";
			this.bColCodeMod.Width = 120;
			// 
			// bColCritere
			// 
			this.bColCritere.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCritere.ColForeColor = System.Drawing.Color.Black;
			this.bColCritere.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCritere.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCritere.IconPackImg = null;
			this.bColCritere.ListView = this.browseDetailsColis;
			this.bColCritere.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCritere.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCritere.Text = "Critère";
			this.bColCritere.Width = 120;
			// 
			// bColTaille
			// 
			this.bColTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTaille.ColForeColor = System.Drawing.Color.Black;
			this.bColTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTaille.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTaille.FormatChamp = ((RepCommon.ColumnCasing)(2));
			this.bColTaille.IconPackImg = null;
			this.bColTaille.ListView = this.browseDetailsColis;
			this.bColTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTaille.Text = "Taille";
			this.bColTaille.Width = 40;
			// 
			// bColQteLivree
			// 
			this.bColQteLivree.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQteLivree.ColForeColor = System.Drawing.Color.Black;
			this.bColQteLivree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQteLivree.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColQteLivree.FormatChamp = ((RepCommon.ColumnCasing)(10));
			this.bColQteLivree.IconPackImg = null;
			this.bColQteLivree.ListView = this.browseDetailsColis;
			this.bColQteLivree.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColQteLivree.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQteLivree.Text = "Qté. livrée";
			this.bColQteLivree.Width = 70;
			// 
			// bColResteALivrer
			// 
			this.bColResteALivrer.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColResteALivrer.ColForeColor = System.Drawing.Color.Black;
			this.bColResteALivrer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColResteALivrer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColResteALivrer.FormatChamp = ((RepCommon.ColumnCasing)(10));
			this.bColResteALivrer.IconPackImg = null;
			this.bColResteALivrer.ListView = this.browseDetailsColis;
			this.bColResteALivrer.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColResteALivrer.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColResteALivrer.Text = "Reste à livrer";
			this.bColResteALivrer.Width = 70;
			// 
			// bStyle1
			// 
			this.bStyle1.BackColor = System.Drawing.Color.White;
			this.bStyle1.CadreColor = System.Drawing.Color.Black;
			this.bStyle1.EcritureStyleDefaut = false;
			this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyle1.IconPackImg = null;
			this.bStyle1.IconSize = 32;
			this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// vButtonRetirerQte
			// 
			this.vButtonRetirerQte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonRetirerQte.Enabled = false;
			this.vButtonRetirerQte.IconSize = 32;
			this.vButtonRetirerQte.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonRetirerQte.ImageFromIconPack = "invert";
			this.vButtonRetirerQte.Location = new System.Drawing.Point(87, 152);
			this.vButtonRetirerQte.MultiLineLabel = true;
			this.vButtonRetirerQte.Name = "vButtonRetirerQte";
			this.vButtonRetirerQte.Size = new System.Drawing.Size(75, 23);
			this.vButtonRetirerQte.TabIndex = 4;
			this.vButtonRetirerQte.Text = "&Retirer 1";
			this.vToolTip.SetToolTip(this.vButtonRetirerQte, "");
			this.vButtonRetirerQte.UseVisualStyleBackColor = true;
			this.vButtonRetirerQte.Click += new System.EventHandler(this.vButtonRetirerQte_Click);
			// 
			// vButtonBonPrepa
			// 
			this.vButtonBonPrepa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonBonPrepa.IconSize = 32;
			this.vButtonBonPrepa.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonBonPrepa.ImageFromIconPack = "imprimer";
			this.vButtonBonPrepa.Location = new System.Drawing.Point(12, 263);
			this.vButtonBonPrepa.MultiLineLabel = true;
			this.vButtonBonPrepa.Name = "vButtonBonPrepa";
			this.vButtonBonPrepa.Size = new System.Drawing.Size(124, 23);
			this.vButtonBonPrepa.TabIndex = 6;
			this.vButtonBonPrepa.Text = "Bon de préparation";
			this.vToolTip.SetToolTip(this.vButtonBonPrepa, "");
			this.vButtonBonPrepa.UseVisualStyleBackColor = true;
			this.vButtonBonPrepa.Click += new System.EventHandler(this.vButtonBonPrepa_Click);
			// 
			// vButtonEnvoiColis
			// 
			this.vButtonEnvoiColis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonEnvoiColis.IconSize = 32;
			this.vButtonEnvoiColis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonEnvoiColis.ImageFromIconPack = "export";
			this.vButtonEnvoiColis.Location = new System.Drawing.Point(257, 263);
			this.vButtonEnvoiColis.MultiLineLabel = true;
			this.vButtonEnvoiColis.Name = "vButtonEnvoiColis";
			this.vButtonEnvoiColis.Size = new System.Drawing.Size(75, 23);
			this.vButtonEnvoiColis.TabIndex = 20;
			this.vButtonEnvoiColis.Text = "&Envoyer";
			this.vToolTip.SetToolTip(this.vButtonEnvoiColis, "");
			this.vButtonEnvoiColis.UseVisualStyleBackColor = true;
			this.vButtonEnvoiColis.Click += new System.EventHandler(this.vButtonEnvoiColis_Click);
			// 
			// avRechFileTransporteur
			// 
			this.avRechFileTransporteur.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileTransporteur.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileTransporteur.IgnoreRef = "";
			this.avRechFileTransporteur.Location = new System.Drawing.Point(12, 40);
			this.avRechFileTransporteur.Name = "avRechFileTransporteur";
			this.avRechFileTransporteur.Size = new System.Drawing.Size(176, 21);
			this.avRechFileTransporteur.TabIndex = 1;
			this.avRechFileTransporteur.TableToUse = ((AvTextBox.AvRechFile.table)(47));
			this.vToolTip.SetToolTip(this.avRechFileTransporteur, "");
			// 
			// vButtonGetEtq
			// 
			this.vButtonGetEtq.IconSize = 32;
			this.vButtonGetEtq.ImageFromIconPack = null;
			this.vButtonGetEtq.Location = new System.Drawing.Point(6, 19);
			this.vButtonGetEtq.MultiLineLabel = true;
			this.vButtonGetEtq.Name = "vButtonGetEtq";
			this.vButtonGetEtq.Size = new System.Drawing.Size(75, 23);
			this.vButtonGetEtq.TabIndex = 21;
			this.vButtonGetEtq.Text = "Editer";
			this.vToolTip.SetToolTip(this.vButtonGetEtq, "");
			this.vButtonGetEtq.UseVisualStyleBackColor = true;
			this.vButtonGetEtq.Click += new System.EventHandler(this.vButtonGetEtq_Click);
			// 
			// vButtonReBuildEtq
			// 
			this.vButtonReBuildEtq.IconSize = 32;
			this.vButtonReBuildEtq.ImageFromIconPack = null;
			this.vButtonReBuildEtq.Location = new System.Drawing.Point(87, 19);
			this.vButtonReBuildEtq.MultiLineLabel = true;
			this.vButtonReBuildEtq.Name = "vButtonReBuildEtq";
			this.vButtonReBuildEtq.Size = new System.Drawing.Size(75, 23);
			this.vButtonReBuildEtq.TabIndex = 22;
			this.vButtonReBuildEtq.Text = "Regénérer";
			this.vToolTip.SetToolTip(this.vButtonReBuildEtq, "");
			this.vButtonReBuildEtq.UseVisualStyleBackColor = true;
			this.vButtonReBuildEtq.Click += new System.EventHandler(this.vButtonReBuildEtq_Click);
			// 
			// vGroupBoxEtq
			// 
			this.vGroupBoxEtq.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxEtq.Controls.Add(this.vButtonGetEtq);
			this.vGroupBoxEtq.Controls.Add(this.vButtonReBuildEtq);
			this.vGroupBoxEtq.Location = new System.Drawing.Point(324, 19);
			this.vGroupBoxEtq.Name = "vGroupBoxEtq";
			this.vGroupBoxEtq.Size = new System.Drawing.Size(170, 49);
			this.vGroupBoxEtq.TabIndex = 23;
			this.vGroupBoxEtq.TabStop = false;
			this.vGroupBoxEtq.Text = "Etiquette de transport";
			this.vToolTip.SetToolTip(this.vGroupBoxEtq, "");
			// 
			// PrepareColis
			// 
			this.AcceptButton = this.vButtonValider;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vButtonAnnuler;
			this.ClientSize = new System.Drawing.Size(506, 298);
			this.Controls.Add(this.vGroupBoxEtq);
			this.Controls.Add(this.avRechFileTransporteur);
			this.Controls.Add(this.vButtonEnvoiColis);
			this.Controls.Add(this.vButtonBonPrepa);
			this.Controls.Add(this.vGroupBoxDetailsColis);
			this.Controls.Add(this.vButtonAnnuler);
			this.Controls.Add(this.vButtonValider);
			this.Controls.Add(this.vTextBoxIDColis);
			this.Controls.Add(this.vLabelIDColis);
			this.Controls.Add(this.vLabelTransporteur);
			this.Name = "PrepareColis";
			this.Text = "Préparation de colis";
			this.vToolTip.SetToolTip(this, "");
			this.vGroupBoxDetailsColis.ResumeLayout(false);
			this.vGroupBoxDetailsColis.PerformLayout();
			this.vGroupBoxEtq.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
