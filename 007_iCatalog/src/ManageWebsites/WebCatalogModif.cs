/*
 * Edits one web catalogue row of the si_site table inside a record form. Loading fills the name
 * and closed fields from the selected columns and parses the JSON params column into a
 * WebCatalogConfiguration. That configuration is mirrored into the checkboxes, the title box and
 * the JSON text, and a QR code of the catalogue URL is then shown. Every control change goes back
 * through SaveCfg, which merges the JSON text with the control values and redisplays the result
 * through GetCfg; the initing flag stops that redisplay from firing the handlers again. Insert and
 * update both serialize the configuration into params, and creation is refused once the licence
 * limit of catalogues is reached.
 */
namespace iCatalog.ManageWebsites
{

using System;
using AvForm;
using logger;
using LoadResources;
using LienSGBDM;
using LienSGBDM.UIs;
using GestionBase;
using DesignProgress;
using TemplateObjet;
using RepGestionBase;
using RepGestionSQL;
using RepGestionBase.Replication;
using RepClient.Utilitaires;


/// <summary>
/// Fiche de création d'un catalogue web
/// </summary>
public class WebCatalogModif : TemplateRecord.RecordSQLObject
{
	/// <summary>
	/// Smallest no_typecarte found at creation, written only by InstructionAdd to satisfy the
	/// foreign key; it stays null until the background query of OnOpeningCreation has run.
	/// </summary>
	private string no_typecarte_bidon;
	/// <summary>
	/// True while GetCfg writes into the controls, so the change handlers they raise return from
	/// SaveCfg at once.
	/// </summary>
	private bool initing;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Working configuration shared by the load, the control handlers and the SQL instructions; it
	/// is replaced rather than edited whenever the JSON text parses.
	/// </summary>
	private WebCatalogConfiguration _CatalogConfig = new WebCatalogConfiguration();


	public WebCatalogModif()
	{
		InitializeComponent();
	}


	/// <summary>
	/// On indique le nom de la table
	/// </summary>
	protected override string GetSQLTableName()
	{
		return "si_site";
	}

	protected override string GetTitleOnCreate()
	{
		return LoadPack.Translate("Création d'un site Internet");
	}

	protected override string GetTitleOnUpdate()
	{
		return LoadPack.Translate("Mise à jour d'un site Internet");
	}

	protected override void OnOpeningCreation()
	{
		base.OnOpeningCreation();
		
		//Pas besoin (à cause du type de catalogue = 4)
		this.vCheckBoxCatalog.Enabled = false;
		this.vCheckBoxOnlyCatalog.Enabled = false;

		// Captured on the UI thread because the work below runs in a Traitment and needs the form
		// in order to close it.
		System.Windows.Forms.Form parentForm = this.FindForm();

		new Traitment().OnDo((tt, pg) => {
			ContexteFrontEnd ct = new ContexteFrontEnd(tt);
			int nbWebCatalog = Convert.ToInt32(ct.SQLReader(string.Format("SELECT COUNT(*) FROM si_site WHERE site_type = {0} AND quarantaine = 0" , (int)ek_typesite.CATALOGUE)));
			int maxWebCatalogLicence = ct.IOLicence.GetOptionNb(IOLicence.IOLicenceOptions.MAX_CATALOGGEN);

			// With a limit of 2 and two non-quarantined catalogues, 2 >= 2 so creation is stopped:
			// closing the form is queued on the UI thread, then the exception ends the work before
			// no_typecarte_bidon is read.
			if(nbWebCatalog >= maxWebCatalogLicence)
			{ //Interdire la création d'un nouveau web catalogue
				parentForm.BeginInvoke(new System.Threading.ThreadStart(() => {
					parentForm.Close();
				}));
				throw new System.Exception("Votre licence ne vous permet pas de créer davantage de catalogue Web. Contactez votre commercial pour plus d'informations.");
			}

			no_typecarte_bidon = Convert.ToString(ct.SQLReader("SELECT MIN(no_typecarte) FROM typecarte")); //A cause de la clé étrangere de si_site.no_typecarte
		}).BeginExecute(parentForm);
	}

	protected override void ReceiptSQLData(string[] SqlDatas)
	{
		base.ReceiptSQLData(SqlDatas);

		// Indexes refer to the columns of SqlSelect, loaded from resources: 4 is read as the name,
		// 9 as the closed flag and 24 as the JSON params.
		this.vTextBoxNomSite.Text = SqlDatas[4];
		this.vCheckBoxClosed.Checked = Convert.ToBoolean(Convert.ToInt32(SqlDatas[9]));
		
		string cfgJSON = SqlDatas[24];
		// An empty params column, or JSON that does not parse, falls back to a default
		// configuration.
		if(cfgJSON != "")
		{
			this._CatalogConfig = cfgJSON != "" && cfgJSON != null ? WebCatalogConfiguration.LoadFromJSON(cfgJSON) : new WebCatalogConfiguration();
			if(this._CatalogConfig == null)
				this._CatalogConfig = new WebCatalogConfiguration();
		}

		else
			this._CatalogConfig = new WebCatalogConfiguration();
		
		// Pushes the loaded configuration into the controls before the QR code reads its port.
		this.GetCfg();
		this.RefreshQRCode();
	}

	protected override bool CheckData()
	{
		bool ret = true;

		// Merges the latest control values into the configuration before validating, so the
		// instruction built next sees them.
		this.SaveCfg();

		// Check le nom du site
		if (vTextBoxNomSite.Text.Trim().Length < 1)
		{
			new AvForm.VCtrlHotSpot(vTextBoxNomSite, 150994945);
			ret = false;
		}

		return (ret);
	}

	private void SaveCfg()
	{
		if(initing)
			return;

		try
		{
			// The JSON text is the base when it parses; otherwise the current configuration is kept.
			// The checkbox and title values then overwrite their matching keys.
			WebCatalogConfiguration cfg = WebCatalogConfiguration.LoadFromJSON(this.configurationTxt.Text);
			if(cfg != null)
				this._CatalogConfig = cfg;
			
			// The publish box only touches noSite for an existing record: checked sets it to this
			// record's id, unchecked clears it only when it held this id, so an id belonging to
			// another site is kept.
			if(this._Reference != null && (string)this._Reference != "")
			{
				if(this.vCheckBoxCatalog.Checked)
					this._CatalogConfig.noSite = Convert.ToInt64(this._Reference);
				else if(this._CatalogConfig.noSite == Convert.ToInt64(this._Reference))
					this._CatalogConfig.noSite = null;
			}
			
			this._CatalogConfig.restrictCatalogToSite = this.vCheckBoxOnlyCatalog.Checked;
					
			// An empty title is stored as null, which GetCfg shows again as an empty box.
			this._CatalogConfig.name = this.titreSite.Text == "" ? null : this.titreSite.Text;

			// Redisplays the merged configuration, which also reformats the JSON text.
			this.GetCfg();
		}

		catch(System.Exception ex)
		{
			ULog.AppLog.Error(ex, "erreur au décodage de la configuration du WebCatalog");
		}
	}
	
	private void _RefreshQRCode(int port)
	{
		// Starts from the address the replicator connection points to; a loopback address would
		// not be reachable by another device scanning the code.
		System.Net.IPAddress ip = SGBDM.Replicateur.RemoteEndPoint.Address;
		
		//C'est une adresse loopback. On essaie de trouver l'ip correspondant à une sortie sur internet
		if(System.Net.IPAddress.IsLoopback(ip))
		{
			ip = null;
			try
			{ //Tentative via l'interface ipv4
				// Connecting a datagram socket sends nothing; it only makes the system pick the
				// local interface that routes to a public address, which LocalEndPoint then
				// reports. IPv6 is tried only when this attempt throws.
				using(System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.IP))
				{
					socket.Connect("8.8.8.8", 65530);
					System.Net.IPEndPoint endPoint = socket.LocalEndPoint as System.Net.IPEndPoint;
					if(endPoint != null)
						ip = endPoint.Address;
				}
			}
			
			catch 
			{ //Tentative via l'interface ipv6
				try
				{
					using(System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetworkV6, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.IP))
					{
						socket.Connect("2001:4860:4860::8888", 65530);
						System.Net.IPEndPoint endPoint = socket.LocalEndPoint as System.Net.IPEndPoint;
						if(endPoint != null)
							ip = endPoint.Address;
					}
				}

				catch
				{}
			}
		}
		
		if(ip != null)
		{
			// IPv6 addresses are put in brackets so the port can follow, as URL syntax requires.
			vLabelURL.Text = string.Format("http://{0}:{1}/", ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + ip.ToString() + "]" : ip.ToString(), port);
			Zen.Barcode.CodeQrBarcodeDraw barcode = Zen.Barcode.BarcodeDrawFactory.CodeQr;
			this.pictureBoxQRCODE.Image = barcode.Draw(this.vLabelURL.Text, 60);			
		}

		else
		{
			vLabelURL.Text = "Adresse non trouvée";
			this.pictureBoxQRCODE.Image = null;
		}
	}
	
	public void RefreshQRCode()
	{
		// A port of 0 means the configuration sets none, so it is derived from the catalogue's
		// rank.
		int port = this._CatalogConfig.listenPort;
		//Le port n'est pas renseigné on le recalcule
		if(port == 0)
		{
			new Traitment()
				.OnDo((tt, pg) => {
					ContexteFrontEnd ct = new ContexteFrontEnd(tt);
					
					int listenPort = 8090;
					// Open catalogues are numbered from 8090 in id order and this record takes its
					// rank: with ids 3, 7 and 12 and reference 7, port becomes 8091. If no id
					// matches, port stays 0.
					ct.SQLReader(string.Format("SELECT no_si_site FROM si_site WHERE quarantaine = 0 AND closed = 0 AND site_type = {0} ORDER BY no_si_site ASC", (int)ek_typesite.CATALOGUE), 
								(RepGestionSQL.SQLReaderResult d) => {
					
						if(d.DataReader.GetString(0) == (this._Reference as string))
							port = listenPort;

						listenPort++;
					});
				})
				.OnNoError(tt => {
					// Runs after the query succeeds, using the port captured by the reader
					// callback.
					this._RefreshQRCode(port);
				})
				.BeginExecute(this.ParentForm);
			
			return;
		}
		
		this._RefreshQRCode(port);
	}

	/// <summary>
	/// Retourne la configuration JSON en cours
	/// </summary>
	private string GetCfg()
	{
		// Returns the compact JSON for the params column and, along the way, refreshes the
		// controls and the pretty JSON text.
		if(this._CatalogConfig == null)
			return "";

		initing = true;
		try
		{
			// For a new record with no reference the publish box is always unchecked.
			this.vCheckBoxCatalog.Checked = this._Reference != null && (string)this._Reference != "" ? this._CatalogConfig.noSite == Convert.ToInt64(this._Reference) : false;
			this.vCheckBoxOnlyCatalog.Checked = this._CatalogConfig.restrictCatalogToSite;
			this.titreSite.Text = this._CatalogConfig.name == null ? "" : this._CatalogConfig.name;
		}
		finally
		{
			initing = false;
		}

		// Written outside the initing guard; the JSON box reacts on Validated, not on text change,
		// so this does not loop back into SaveCfg.
		this.configurationTxt.Text = WebCatalogConfiguration.ToPrettyJSON(_CatalogConfig);
		return WebCatalogConfiguration.ToJSON(_CatalogConfig);
	}

	/// <summary>
	/// Instruction d'ajout
	/// </summary>
	protected override Instruction InstructionAdd()
	{
		// Only insert sets the store, the card type and the fixed domain; update leaves those
		// columns as they are.
		return new InstructionInsert("si_site", new Field[] {
			new Field("site_type", (int)ek_typesite.CATALOGUE),
			new Field("no_magasin", SGBDM.Replicateur.CurrentService.NoMagasin),
			new Field("no_typecarte", no_typecarte_bidon), //est un champs vital du catalogue, à exclure lors de l'édition
			new Field("libelle", vTextBoxNomSite.Text),
			new Field("title", vTextBoxNomSite.Text),
			new Field("closed", Convert.ToInt32(vCheckBoxClosed.Checked)),
			new Field("main_domain_name", "localhost"),
			new Field("description", ""),
			new Field("keywords", ""),
			new Field("params", this.GetCfg())
		});
	}

	/// <summary>
	/// Instruction de modification
	/// </summary>
	protected override Instruction InstructionUpdate(string reference)
	{
		// Merges pending control values before GetCfg serializes the params column.
		this.SaveCfg();
		return new InstructionUpdate("si_site", new Field[] {
			new Field("site_type", (int)ek_typesite.CATALOGUE),
			new Field("libelle", vTextBoxNomSite.Text),
			new Field("closed", Convert.ToInt32(vCheckBoxClosed.Checked)),
			new Field("title", vTextBoxNomSite.Text),
			new Field("params", this.GetCfg())
		}, reference);
	}

	/// <summary>
	/// Instruction de suppresion
	/// </summary>
	protected override Instruction InstructionDelete(string reference, string Quarantaine)
	{
		return Delete.SiteInternet(reference, Quarantaine);
	}
	
	private void configurationTxt_Validated(object sender, System.EventArgs e)
	{
		RepClient.Utilitaires.WebCatalogConfiguration cfg = WebCatalogConfiguration.LoadFromJSON(this.configurationTxt.Text);
		// Invalid JSON is only logged; the text stays as typed and the configuration keeps its
		// last parsed value.
		if(cfg == null)
		{
			ULog.AppLog.Error("La configuration JSON n'est pas correcte");
			return;
		}

		this._CatalogConfig = cfg;
		// GetCfg spreads the new values to the controls, then SaveCfg re-merges them and
		// redisplays the formatted JSON.
		this.GetCfg();
		this.SaveCfg();
	}

	private void vTextBoxNomSite_TextChanged(object sender, System.EventArgs e)
	{

	}

	private void vCheckBoxCatalog_CheckedChanged(object sender, System.EventArgs e)
	{
		this.SaveCfg();
	}

	private void vCheckBoxOnlyCatalog_CheckedChanged(object sender, System.EventArgs e)
	{
		this.SaveCfg();
	}

	private void titreSite_TextChanged(object sender, System.EventArgs e)
	{
		this.SaveCfg();
	}
	
	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null)
			components.Dispose();

		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the controls and loads SqlSelect from resources, which fixes the column order
	/// ReceiptSQLData reads by index.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebCatalogModif));
		//@TableSchema - Conservez cette ligne.
		TableSchema.Table = "si_site";
		this.vGroupBoxWebsite = new VegaControl.VGroupBox();
		this.vTabControl1 = new VegaControl.VTabControl();
		this.vTabPage1 = new VegaControl.VTabPage();
		this.vPanelInfos = new VegaControl.VPanel();
		this.vLabelTitreSite = new VegaControl.VLabel();
		this.titreSite = new VegaControl.VTextBox();
		this.vCheckBoxOnlyCatalog = new VegaControl.VCheckBox();
		this.vCheckBoxCatalog = new VegaControl.VCheckBox();
		this.vCheckBoxClosed = new VegaControl.VCheckBox();
		this.vTabPage3 = new VegaControl.VTabPage();
		this.configurationTxt = new LienSGBDM.UIs.SchemaTextBox();
		this.vTextBoxNomSite = new LienSGBDM.UIs.SchemaTextBox();
		this.vLabelNomSite = new VegaControl.VLabel();
		this.vTabPage2 = new VegaControl.VTabPage();
		this.vLabel1 = new VegaControl.VLabel();
		this.pictureBoxQRCODE = new System.Windows.Forms.PictureBox();
		this.vLabelURL = new VegaControl.VLabel();
		
		this.vGroupBoxWebsite.SuspendLayout();
		this.vTabControl1.SuspendLayout();
		this.vTabPage1.SuspendLayout();
		this.vPanelInfos.SuspendLayout();
		this.vTabPage3.SuspendLayout();
		this.vTabPage2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCODE)).BeginInit();
		this.SuspendLayout();
		// 
		// vGroupBoxWebsite
		// 
		this.vGroupBoxWebsite.BackColor = System.Drawing.SystemColors.Control;
		this.vGroupBoxWebsite.Controls.Add(this.vTabControl1);
		this.vGroupBoxWebsite.Controls.Add(this.vTextBoxNomSite);
		this.vGroupBoxWebsite.Controls.Add(this.vLabelNomSite);
		this.vGroupBoxWebsite.Dock = System.Windows.Forms.DockStyle.Fill;
		this.vGroupBoxWebsite.Location = new System.Drawing.Point(0, 0);
		this.vGroupBoxWebsite.Name = "vGroupBoxWebsite";
		this.vGroupBoxWebsite.Size = new System.Drawing.Size(432, 483);
		this.vGroupBoxWebsite.TabIndex = 0;
		this.vGroupBoxWebsite.TabStop = false;
		this.vGroupBoxWebsite.Text = "Informations du catalogue";
		// 
		// vTabControl1
		// 
		this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.vTabControl1.Controls.Add(this.vTabPage1);
		this.vTabControl1.Controls.Add(this.vTabPage3);
		this.vTabControl1.Controls.Add(this.vTabPage2);
		this.vTabControl1.Location = new System.Drawing.Point(6, 70);
		this.vTabControl1.Name = "vTabControl1";
		this.vTabControl1.SelectedIndex = 0;
		this.vTabControl1.Size = new System.Drawing.Size(423, 407);
		this.vTabControl1.TabIndex = 2;
		// 
		// vTabPage1
		// 
		this.vTabPage1.Controls.Add(this.vPanelInfos);
		this.vTabPage1.Location = new System.Drawing.Point(4, 22);
		this.vTabPage1.Name = "vTabPage1";
		this.vTabPage1.Padding = new System.Windows.Forms.Padding(3);
		this.vTabPage1.Size = new System.Drawing.Size(415, 381);
		this.vTabPage1.TabIndex = 0;
		this.vTabPage1.Text = "Paramétrage du site";
		this.vTabPage1.UseVisualStyleBackColor = true;
		// 
		// vPanelInfos
		// 
		this.vPanelInfos.AutoScroll = true;
		this.vPanelInfos.BackColor = System.Drawing.SystemColors.Control;
		this.vPanelInfos.Controls.Add(this.vLabelTitreSite);
		this.vPanelInfos.Controls.Add(this.titreSite);
		this.vPanelInfos.Controls.Add(this.vCheckBoxOnlyCatalog);
		this.vPanelInfos.Controls.Add(this.vCheckBoxCatalog);
		this.vPanelInfos.Controls.Add(this.vCheckBoxClosed);
		this.vPanelInfos.Dock = System.Windows.Forms.DockStyle.Fill;
		this.vPanelInfos.Location = new System.Drawing.Point(3, 3);
		this.vPanelInfos.Name = "vPanelInfos";
		this.vPanelInfos.Size = new System.Drawing.Size(409, 375);
		this.vPanelInfos.TabIndex = 0;
		// 
		// vLabelTitreSite
		// 
		this.vLabelTitreSite.AutoSize = true;
		this.vLabelTitreSite.Location = new System.Drawing.Point(3, 10);
		this.vLabelTitreSite.Name = "vLabelTitreSite";
		this.vLabelTitreSite.Size = new System.Drawing.Size(93, 13);
		this.vLabelTitreSite.TabIndex = 28;
		this.vLabelTitreSite.Text = "Titre du catalogue";
		// 
		// titreSite
		// 
		this.titreSite.ForceColor = false;
		this.titreSite.Location = new System.Drawing.Point(3, 29);
		this.titreSite.Name = "titreSite";
		this.titreSite.Size = new System.Drawing.Size(280, 20);
		this.titreSite.SupportTransparency = false;
		this.titreSite.TabIndex = 27;
		this.titreSite.TextInterieur = "";
		this.titreSite.TextChanged += new System.EventHandler(this.titreSite_TextChanged);
		// 
		// vCheckBoxOnlyCatalog
		// 
		this.vCheckBoxOnlyCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.vCheckBoxOnlyCatalog.AutoSize = true;
		this.vCheckBoxOnlyCatalog.BackColor = System.Drawing.SystemColors.Control;
		this.vCheckBoxOnlyCatalog.ImageFromIconPack = null;
		this.vCheckBoxOnlyCatalog.Location = new System.Drawing.Point(3, 81);
		this.vCheckBoxOnlyCatalog.Name = "vCheckBoxOnlyCatalog";
		this.vCheckBoxOnlyCatalog.Size = new System.Drawing.Size(249, 17);
		this.vCheckBoxOnlyCatalog.TabIndex = 26;
		this.vCheckBoxOnlyCatalog.Text = "N\'afficher que les produits publiés du catalogue";
		this.vCheckBoxOnlyCatalog.UseVisualStyleBackColor = true;
		this.vCheckBoxOnlyCatalog.CheckedChanged += new System.EventHandler(this.vCheckBoxOnlyCatalog_CheckedChanged);
		// 
		// vCheckBoxCatalog
		// 
		this.vCheckBoxCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.vCheckBoxCatalog.AutoSize = true;
		this.vCheckBoxCatalog.BackColor = System.Drawing.SystemColors.Control;
		this.vCheckBoxCatalog.ImageFromIconPack = null;
		this.vCheckBoxCatalog.Location = new System.Drawing.Point(3, 58);
		this.vCheckBoxCatalog.Name = "vCheckBoxCatalog";
		this.vCheckBoxCatalog.Size = new System.Drawing.Size(198, 17);
		this.vCheckBoxCatalog.TabIndex = 25;
		this.vCheckBoxCatalog.Text = "Publier les informations du catalogue";
		this.vCheckBoxCatalog.UseVisualStyleBackColor = true;
		this.vCheckBoxCatalog.CheckedChanged += new System.EventHandler(this.vCheckBoxCatalog_CheckedChanged);
		// 
		// vCheckBoxClosed
		// 
		this.vCheckBoxClosed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.vCheckBoxClosed.AutoSize = true;
		this.vCheckBoxClosed.BackColor = System.Drawing.SystemColors.Control;
		this.vCheckBoxClosed.ImageFromIconPack = null;
		this.vCheckBoxClosed.Location = new System.Drawing.Point(304, 8);
		this.vCheckBoxClosed.Name = "vCheckBoxClosed";
		this.vCheckBoxClosed.Size = new System.Drawing.Size(91, 17);
		this.vCheckBoxClosed.TabIndex = 24;
		this.vCheckBoxClosed.Text = "Service &fermé";
		this.vCheckBoxClosed.UseVisualStyleBackColor = true;
		// 
		// vTabPage3
		// 
		this.vTabPage3.Controls.Add(this.configurationTxt);
		this.vTabPage3.Location = new System.Drawing.Point(4, 22);
		this.vTabPage3.Name = "vTabPage3";
		this.vTabPage3.Size = new System.Drawing.Size(415, 381);
		this.vTabPage3.TabIndex = 2;
		this.vTabPage3.Text = "Configuration";
		// 
		// configurationTxt
		// 
		this.configurationTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.configurationTxt.ForceColor = false;
		this.configurationTxt.Location = new System.Drawing.Point(3, 3);
		this.configurationTxt.Multiline = true;
		this.configurationTxt.Name = "configurationTxt";
		this.configurationTxt.Size = new System.Drawing.Size(409, 375);
		this.configurationTxt.SupportTransparency = false;
		this.configurationTxt.TabIndex = 6;
		this.configurationTxt.TextInterieur = "";
		this.configurationTxt.Validated += new System.EventHandler(this.configurationTxt_Validated);
		// 
		// vTextBoxNomSite
		// 
		this.vTextBoxNomSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.vTextBoxNomSite.Champs = "libelle";
		this.vTextBoxNomSite.FileSchema = this.TableSchema;
		this.vTextBoxNomSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
		this.vTextBoxNomSite.ForceColor = false;
		this.vTextBoxNomSite.Location = new System.Drawing.Point(6, 36);
		this.vTextBoxNomSite.Name = "vTextBoxNomSite";
		this.vTextBoxNomSite.Size = new System.Drawing.Size(419, 20);
		this.vTextBoxNomSite.SupportTransparency = false;
		this.vTextBoxNomSite.TabIndex = 1;
		this.vTextBoxNomSite.TextInterieur = "";
		this.vTextBoxNomSite.TextChanged += new System.EventHandler(this.vTextBoxNomSite_TextChanged);
		// 
		// vLabelNomSite
		// 
		this.vLabelNomSite.AutoSize = true;
		this.vLabelNomSite.BackColor = System.Drawing.SystemColors.Control;
		this.vLabelNomSite.ForeColor = System.Drawing.SystemColors.WindowText;
		this.vLabelNomSite.Location = new System.Drawing.Point(3, 20);
		this.vLabelNomSite.Name = "vLabelNomSite";
		this.vLabelNomSite.Size = new System.Drawing.Size(129, 13);
		this.vLabelNomSite.TabIndex = 0;
		this.vLabelNomSite.Text = "Nom interne du &catalogue";
		// 
		// vTabPage2
		// 
		this.vTabPage2.Controls.Add(this.vLabelURL);
		this.vTabPage2.Controls.Add(this.pictureBoxQRCODE);
		this.vTabPage2.Controls.Add(this.vLabel1);
		this.vTabPage2.Location = new System.Drawing.Point(4, 22);
		this.vTabPage2.Name = "vTabPage2";
		this.vTabPage2.Size = new System.Drawing.Size(415, 381);
		this.vTabPage2.TabIndex = 3;
		this.vTabPage2.Text = "QR-Code";
		// 
		// vLabel1
		// 
		this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.vLabel1.Location = new System.Drawing.Point(14, 13);
		this.vLabel1.Name = "vLabel1";
		this.vLabel1.Size = new System.Drawing.Size(383, 17);
		this.vLabel1.TabIndex = 29;
		this.vLabel1.Text = "Configurez votre accès en scannant le QR-Code ci-dessous :";
		// 
		// pictureBoxQRCODE
		// 
		this.pictureBoxQRCODE.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.pictureBoxQRCODE.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
		this.pictureBoxQRCODE.Location = new System.Drawing.Point(17, 44);
		this.pictureBoxQRCODE.Name = "pictureBoxQRCODE";
		this.pictureBoxQRCODE.Size = new System.Drawing.Size(380, 289);
		this.pictureBoxQRCODE.TabIndex = 30;
		this.pictureBoxQRCODE.TabStop = false;
		// 
		// vLabelURL
		// 
		this.vLabelURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.vLabelURL.Location = new System.Drawing.Point(17, 347);
		this.vLabelURL.Name = "vLabelURL";
		this.vLabelURL.Size = new System.Drawing.Size(380, 17);
		this.vLabelURL.TabIndex = 31;
		this.vLabelURL.Text = "Configurez votre accès en scannant le QR-Code ci-dessous :";
		this.vLabelURL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//WebCatalogModif
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.vGroupBoxWebsite);
		this.IdTable = "no_si_site";
		this.Name = "WebCatalogModif";
		this.Size = new System.Drawing.Size(432, 483);
		//@SqlSelect - NE PAS EFFACER OU MODIFIER CETTE LIGNE
		this.SqlSelect = resources.GetString("$this.SqlSelect");
		this.vGroupBoxWebsite.ResumeLayout(false);
		this.vGroupBoxWebsite.PerformLayout();
		this.vTabControl1.ResumeLayout(false);
		this.vTabPage1.ResumeLayout(false);
		this.vPanelInfos.ResumeLayout(false);
		this.vPanelInfos.PerformLayout();
		this.vTabPage3.ResumeLayout(false);
		this.vTabPage3.PerformLayout();
		this.vTabPage2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCODE)).EndInit();
		this.ResumeLayout(false);
	}


	private VegaControl.VGroupBox vGroupBoxWebsite;

	private LienSGBDM.UIs.SchemaTextBox vTextBoxNomSite;
	private VegaControl.VLabel vLabelNomSite;

	private VegaControl.VPanel vPanelInfos;
	private VegaControl.VTabControl vTabControl1;
	private VegaControl.VTabPage vTabPage1;
	private VegaControl.VTabPage vTabPage3;
	private LienSGBDM.UIs.SchemaTextBox configurationTxt;
	private VegaControl.VCheckBox vCheckBoxClosed;
	private VegaControl.VCheckBox vCheckBoxOnlyCatalog;
	private VegaControl.VCheckBox vCheckBoxCatalog;
	private VegaControl.VLabel vLabelTitreSite;
	private VegaControl.VTextBox titreSite;
	private VegaControl.VTabPage vTabPage2;
	private VegaControl.VLabel vLabel1;
	private System.Windows.Forms.PictureBox pictureBoxQRCODE;
	private VegaControl.VLabel vLabelURL;



}
}
