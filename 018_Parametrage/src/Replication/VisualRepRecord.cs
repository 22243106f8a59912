/*
 * Edits one replication-server row of the rep_replicateur table inside a record form.
 * ReceiptSQLData fills the controls from a selected row. CheckData validates the controls and
 * serializes the options into an XML RepRemoteConfig. FillFields turns the controls, the
 * certificate and that XML into the field list used by the insert and update instructions. The
 * certificate is held in _LoadedCertif and can come from the stored row, a file, a store chooser
 * or a live connection to the service; each of these paths ends in PublishCertificate. Publish
 * copies _LoadedConfig into the option controls and CheckData reads them back, so FillFields
 * writes whatever XML CheckData last produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VegaControl;
using AvForm;
using RepGestionBase;
using RepGestionBase.Replication;
using Listes.basics;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Xml.Serialization;
using logger;
using DesignProgress;
using TemplateObjet;
using RepClient;
using NetworkLayer.Utilitaires;

namespace Parametrage.Replication
{
	/// <summary>
	/// Record form whose SQL target is rep_replicateur; the base class calls the overrides below to
	/// load, check and build insert, update and delete instructions.
	/// </summary>
	public class VisualRepRecord : TemplateRecord.RecordSQLObject
	{
		/// <summary>
		/// Certificate identifying the service; null means none loaded or the stored value could
		/// not be read, which CheckData refuses.
		/// </summary>
		private X509Certificate2 _LoadedCertif = null;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Options shown on the Options tab; starts as a default config and is replaced when a row
		/// is loaded.
		/// </summary>
		private RepClient.Utilitaires.RepRemoteConfig _LoadedConfig = new RepClient.Utilitaires.RepRemoteConfig();
		/// <summary>
		/// XML of the config built by the last CheckData call, written by FillFields into the
		/// repconf column.
		/// </summary>
		private string _WantToSaveConfig = "";
		private AvForm.FormFlottante.ConteneurTabForm conteneurTabForm;
		private VegaControl.VTabPage tabPage1;
		private VegaControl.VTabPage tabPage2;
		private VegaControl.VGroupBox vGroupBox1;
		private VegaControl.VLabel vLabelCertif;
		private VegaControl.VButton vButton1;
		private VegaControl.VButton vButton3;
		private VegaControl.Templates.VExplainations vExplainations1;
		private VegaControl.VLabel vLabel1;
		private VegaControl.VGroupBox vGroupBox2;
		private VegaControl.VTextBox vTextBox2;
		private VegaControl.VTextBox vTextBox1;
		private VegaControl.VLabel vLabel2;
		private VegaControl.VGroupBox vGroupBox3;
		private AvTextBox.AvRechFile avRechFile1;
		private VegaControl.VLabel vLabel10;
		private VegaControl.VLabel vLabel9;
		private VegaControl.VLabel vLabel6;
		private VegaControl.VLabel vLabel4;
		private VegaControl.VCheckBox vCheckBox3;
		private VegaControl.VTextBox vTextBox3;
		private VegaControl.VCheckBox vCheckBox4;
		private VegaControl.VTextBox vTextBox6;
		private VegaControl.VTextBox vTextBox5;
		private VegaControl.VTextBox vTextBox4;
		private VegaControl.VLabel vLabel12;
		private VegaControl.VLabel vLabel8;
		private VegaControl.VLabel vLabel7;
		private VegaControl.VCheckBox vCheckBox5;
		private VegaControl.VCheckBox vCheckBox6;
		private VegaControl.VLabel vLabel13;
		private VegaControl.VTextBox vTextBox11;
		private VegaControl.VTextBox vTextBox10;
		private VegaControl.VTextBox vTextBox9;
		private VegaControl.VTextBox vTextBox8;
		private VegaControl.VContextMenu vContextMenu1;
		private VegaControl.VMenuItem vMenuItem1;
		private VegaControl.VMenuItem vMenuItem2;
		private VegaControl.VTextBox vTextBox12;
		private VegaControl.VLabel vLabel5;
		private AvTextBox.AvRechFile avRechFileRep;
		private VegaControl.VLabel vLabel14;
		private VegaControl.VTextBox vTextBox13;
		private VegaControl.VRetractGroup2 vRetractGroup21;
		private VegaControl.VRetractGroup2 vRetractGroup22;
		private VegaControl.VRetractGroup2 vRetractGroup23;
		private VegaControl.VRetractGroup2 vRetractGroup24;
		private VegaControl.VLabel vLabel15;
		private VegaControl.VLabel vLabel16;
		private VegaControl.VTextBox vTextBoxSmtpHost;
		private VegaControl.VTextBox vTextBoxSmtpPort;
		private VegaControl.VCheckBox vCheckBox7;
		private VegaControl.VMenuItem menuItem1;
		private VegaControl.VMenuItem menuItemDepuisStore;
		private VegaControl.VButton vButtonDelock;
		private VegaControl.VCheckBox vCheckBoxProxy;
		private VegaControl.VLabel vLabel17;
		private VegaControl.VTextBox vTextBoxSmtpPassword;
		private VegaControl.VLabel vLabel11;
		private VegaControl.VTextBox vTextBoxSmtpUser;
		private VegaControl.VCheckBox vCheckBoxSmtpSSL;
		private VegaControl.VTextBox vTextBoxNbConcTransfert;
		private VegaControl.VLabel vLabel18;
		private VegaControl.VCheckBox vCheckBoxProxyLan;
		private VegaControl.VLabel vLabel19;
		private VegaControl.VTextBox vTextBoxNbSQL;
		private VegaControl.VLabel vLabel20;
		private VegaControl.VTextBox vTextBoxRepCharge;
		private VegaControl.VGroupBox vGroupBox4;
		private VegaControl.VCheckBox vCheckBoxDeAct;
		private AvTextBox.AvRechFile avRechFileGroupeMagasins;
		private LienSGBDM.UIs.FileSchema fileSchemaGroupeMagasins;
		private VegaControl.VCheckBox vCheckPartielle;
		private VegaControl.VLabel vLabel21;
		private VegaControl.VTextBox vTextBoxOPCCD;
		private VegaControl.VTabPage vTabPageFRep;
		private VegaControl.Templates.VExplainations vExplainations2;
		private VegaControl.Templates.VExplainations vExplainations3;
		private VegaControl.VGroupBox vGroupBox6;
		private VegaControl.VCheckBox vCheckBoxRF_Inv;
		private VegaControl.VGroupBox vGroupBox5;
		private VegaControl.VCheckBox vCheckBoxRF_O;
		private VegaControl.Templates.VExplainations vExplainations4;
		private VegaControl.VLabel vLabel22;
		private VegaControl.VLabel vLabel3;
		private AvTextBox.AvRechFile avRechFileGroupeMagasinsCli;

		public VisualRepRecord()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();

			// Host and port start locked, as for an existing record; GetTitleOnCreate unlocks them
			// for a new one, and vButtonDelock unlocks them after a confirmation.
			vTextBox1.Enabled = false;
			vTextBox2.Enabled = false;

			// Swaps the publisher name written in the designer text for the one supplied by the
			// resource pack.
			menuItemDepuisStore.Text = menuItemDepuisStore.Text.Replace("Exemplum Logiciels", LoadResources.LoadPack.PublisherName);

			// Replaces the designer defaults with the values of a fresh RepRemoteConfig, and shows
			// the no-certificate message since none is loaded yet.
			Publish();
		}

		protected override string GetSQLTableName()
		{
			return "rep_replicateur";
		}

		protected override RepCommon.Constantes.RepPriorities GetOpPriority()
		{
			return RepCommon.Constantes.RepPriorities.PRIORITY_NORMAL;
		}

		protected override string GetTitleOnCreate()
		{
			// A new record needs an editable host and port, so the unlock button has nothing to do
			// and is disabled.
			vTextBox1.Enabled = true;
			vTextBox2.Enabled = true;
			vButtonDelock.Enabled = false;

			return LoadResources.LoadPack.Translate("Ajout d'un serveur de réplication");
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadResources.LoadPack.Translate("Configuration d'un serveur de réplication");
		}

		#region fabrique de champs SQL

		protected RepGestionBase.Replication.Fields FillFields(bool create)
		{
			// Stays empty when no certificate is loaded; CheckData already fails in that case.
			string b64Cert = "";
			if (_LoadedCertif != null)
			{
				// Mono's certificates are immutable (no PrivateKey setter): the key is left out by a copy of the certificate alone.
				if (_LoadedCertif.HasPrivateKey) _LoadedCertif = new X509Certificate2(_LoadedCertif.Export(X509ContentType.Cert));
				// Only the public certificate in DER form is base64-encoded, whatever format it
				// was loaded from.
				b64Cert = Convert.ToBase64String(_LoadedCertif.Export(X509ContentType.Cert));
			}

			Fields flds = new Fields();

			// The alias goes to complete_name trimmed and lowercased, e.g. " Depot Nord " becomes
			// "depot nord".
			flds.Add(new Field("complete_name", vTextBox13.Text.Trim().ToLower()));
			flds.Add(new Field("url", vTextBox1.Text.ToLower().Trim().ToLower()));
			// Convert.ToInt32 throws on text that is not an integer; CheckData flags an empty or
			// non-numeric port on the same control.
			flds.Add(new Field("port", Convert.ToInt32(vTextBox2.Text.Trim())));
			flds.Add(new Field("no_magasin", avRechFile1.Choix));
			flds.Add(new Field("pem_certificate", b64Cert));
			// Holds the XML set by CheckData, or an empty string if CheckData has not run or was
			// reset.
			flds.Add(new Field("repconf", _WantToSaveConfig));

			// uniquement pour la mise à jour et pas pour l'ajout
			if (!create)
			{
				// Only updates carry an action field; the operator and value are then chosen from
				// the deactivation checkbox.
				UField f_action = new UField("action", 1, "+", "");
				if (vCheckBoxDeAct.Checked)
					f_action.Action = "|";
				else
				{
					f_action.Action = "&";
					f_action.Value = "~1";
				}

				flds.Add(f_action);
			}

			// An empty group choice is sent as the "%nil%" value instead of an empty string.
			if (avRechFileGroupeMagasins.Choix == "")
				flds.Add(new Field("no_groupe_magasins", "%nil%"));
			else
				flds.Add(new Field("no_groupe_magasins", avRechFileGroupeMagasins.Choix));

			if (avRechFileGroupeMagasinsCli.Choix == "")
				flds.Add(new Field("no_groupe_magasins_cli", "%nil%"));
			else
				flds.Add(new Field("no_groupe_magasins_cli", avRechFileGroupeMagasinsCli.Choix));
						

			// Without a chosen parent no no_replicateur_maitre field is added, so an update leaves
			// that column out of its field list.
			if (avRechFileRep.Choix != "")
				flds.Add(new Field("no_replicateur_maitre", avRechFileRep.Choix));

			return flds;
		}

		#endregion

		protected override Instruction InstructionAdd()
		{
			// The insert carries any cron-task instructions for the current user's profile as
			// child instructions; nothing is added when the helper returns null.
			Instruction i = new InstructionInsert("rep_replicateur", FillFields(true));
			Instructions creator = piu_Systeme.Utilitaire.CronTache.CreateCronTaskForNewRep(LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil, LienSGBDM.SGBDM.Replicateur.CurrentUser.Name, false);
			if (creator != null) i.Instructions.Add(creator);

			return i;
		}

		protected override Instruction InstructionUpdate(string reference)
		{
			// The row to update is identified by the record's _Reference converted to a string.
			return new InstructionUpdate("rep_replicateur", FillFields(false), Convert.ToString(_Reference));
		}

		protected override Instruction InstructionDelete(string reference, string Quarantaine)
		{
			// Only the exact value "1" quarantines the row with the monthly type; any other value,
			// null included, deletes it.
			if (Quarantaine == "1")
				return new InstructionQuarantaine("rep_replicateur", reference, RepCommon.TypeQuarantaine.QUARANTAINE_MENSUELLE);
			else
				return new InstructionDelete("rep_replicateur", reference);
		}

		public void PublishCertificate()
		{
			// Without a certificate the viewer button is disabled and the label shows a translated
			// message instead of the details.
			if (_LoadedCertif == null)
			{
				vButton3.Enabled = false;
				vLabelCertif.Text = LoadResources.LoadPack.Translate("Certificat inexistant ou illisible!"); ;
				return;
			}
			vButton3.Enabled = true;

			// The label lists issuer, owner host, expiry date and thumbprint, formatted through
			// the resource pack.
			vLabelCertif.Text = LoadResources.LoadPack.StringFormat("Certificat d'authentification délivré par {0} pour {1} valide jusqu'au {2}.\nEmprunte : {3}",
							X509Utils.GetCertIssuerName(_LoadedCertif),
							X509Utils.GetCertOwnerHost(_LoadedCertif),
							_LoadedCertif.GetExpirationDateString(),
							_LoadedCertif.Thumbprint
							);
		}

		public void Publish()
		{
			vCheckBox3.Checked = _LoadedConfig.AutoUpdate;
			vCheckBox4.Checked = _LoadedConfig.EnableZipping;
			vCheckBox5.Checked = _LoadedConfig.DoSQLSanitize;
			vCheckBox6.Checked = _LoadedConfig.CryptOutLAN;
			vCheckBox7.Checked = _LoadedConfig.CryptInLAN;

			
			vTextBoxRepCharge.Text = Convert.ToString(_LoadedConfig.ChargeReplication);
			vTextBox3.Text = Convert.ToString(_LoadedConfig.LogKeepInDays);
			vTextBox4.Text = Convert.ToString(_LoadedConfig.SyncReconnectWait);
			vTextBox5.Text = Convert.ToString(_LoadedConfig.PacketZipSize);
			vTextBox6.Text = Convert.ToString(_LoadedConfig.OperationTimeout);
			vTextBox8.Text = Convert.ToString(_LoadedConfig.LoginTimeOut);
			vTextBox9.Text = Convert.ToString(_LoadedConfig.BadPasswordDelay);
			vTextBox10.Text = Convert.ToString(_LoadedConfig.BadPasswordAccepted);
			vTextBox11.Text = Convert.ToString(_LoadedConfig.IdleTimeOut);
			vTextBox12.Text = Convert.ToString(_LoadedConfig.RepSyncPool);
			vTextBox13.Text = Convert.ToString(_LoadedConfig.RepAlias);
			vTextBoxOPCCD.Text = Convert.ToString(_LoadedConfig.MaxConcurrentOperationsDispatch);
			vTextBoxNbConcTransfert.Text = Convert.ToString(_LoadedConfig.MaxConcurrentTransfert);
			vTextBoxNbSQL.Text = Convert.ToString(_LoadedConfig.MaxSqlConnections);

			vCheckBoxSmtpSSL.Checked = _LoadedConfig.SmtpSSL;
			vTextBoxSmtpUser.Text = _LoadedConfig.SmtpUser;
			vTextBoxSmtpPassword.Text = _LoadedConfig.SmtpPassword;
			vTextBoxSmtpHost.Text = _LoadedConfig.SmtpHost;
			vTextBoxSmtpPort.Text = Convert.ToString(_LoadedConfig.SmtpPort);

			vCheckBoxProxy.Checked = _LoadedConfig.UseFTPProxy;
			// The checkbox is the inverse of DisableFTPProxyOnLAN; CheckData inverts it again when
			// saving.
			vCheckBoxProxyLan.Checked = !_LoadedConfig.DisableFTPProxyOnLAN;

			vCheckPartielle.Checked = _LoadedConfig.RepFiltreMagasin;


			// TJOB_RIEN checks both boxes; otherwise each box follows its own bit, e.g.
			// TJOB_OPERATIONS alone checks only vCheckBoxRF_O.
			vCheckBoxRF_O.Checked = (_LoadedConfig.JobType == RepCommon.Constantes.JobTypes.TJOB_RIEN || (_LoadedConfig.JobType & RepCommon.Constantes.JobTypes.TJOB_OPERATIONS) > 0);
			vCheckBoxRF_Inv.Checked = (_LoadedConfig.JobType == RepCommon.Constantes.JobTypes.TJOB_RIEN || (_LoadedConfig.JobType & RepCommon.Constantes.JobTypes.TJOB_INVENTAIRES) > 0);

			// Called last so the certificate label also refreshes whenever the options are
			// republished.
			PublishCertificate();
		}

		/// <summary>
		/// Parses the text into Champ and returns true; when Convert throws, the control is flagged
		/// with a hotspot, false is returned and Champ keeps its previous value.
		/// </summary>
		private bool CheckAndAffectInt(VTextBox Control, ref int Champ)
		{
			try
			{
				Champ = Convert.ToInt32(Control.Text);
				return true;
			}
			catch
			{
				new AvForm.VCtrlHotSpot(Control, 150994946);
				return false;
			}
		}

		protected override bool CheckData()
		{
			// Starts from the base result and only ANDs failures into it, so every check runs and
			// each faulty control gets its own hotspot.
			bool ret = base.CheckData();

			// Cleared first so that, if serialization throws, XML from an earlier call is not
			// reused.
			_WantToSaveConfig = "";

			// A new config is filled from the controls; _LoadedConfig itself is not modified here.
			RepClient.Utilitaires.RepRemoteConfig config = new RepClient.Utilitaires.RepRemoteConfig();


			// sélection du magasin de suivi
			if (!avRechFile1.CheckMustExist(true))
				ret = false;
			else
				config.NoMagasin = avRechFile1.Choix;

			// sélection du serveur parent s'il a été renseigné !
			if (avRechFileRep.Text != "")
				// controle
				if (!avRechFileRep.CheckMustExist(true))
					ret = false;
						

			// si le groupe de magasins est vide, alors on a pas de filtrage possible
			if (avRechFileGroupeMagasins.Text == "")
				avRechFileGroupeMagasins.Choix = "";

			config.AutoUpdate = vCheckBox3.Checked;
			config.EnableZipping = vCheckBox4.Checked;
			config.DoSQLSanitize = vCheckBox5.Checked;
			config.CryptOutLAN = vCheckBox6.Checked;
			config.CryptInLAN = vCheckBox7.Checked;

			// Both boxes checked gives OPERATIONS|INVENTAIRES, which is stored as TJOB_RIEN;
			// Publish reads TJOB_RIEN back as both boxes checked. With neither box checked the
			// value also stays TJOB_RIEN.
			config.JobType = RepCommon.Constantes.JobTypes.TJOB_RIEN;
			if (vCheckBoxRF_O.Checked)
				config.JobType |= RepCommon.Constantes.JobTypes.TJOB_OPERATIONS;
			if (vCheckBoxRF_Inv.Checked)
				config.JobType |= RepCommon.Constantes.JobTypes.TJOB_INVENTAIRES;
			if (config.JobType == (RepCommon.Constantes.JobTypes.TJOB_INVENTAIRES | RepCommon.Constantes.JobTypes.TJOB_OPERATIONS))
				config.JobType = RepCommon.Constantes.JobTypes.TJOB_RIEN;
			
	
			

			// An empty or blank host fails the check, with a hotspot on the host field.
			if (vTextBox1.Text.Trim().Length == 0)
			{
				ret = false;
				new AvForm.VCtrlHotSpot(vTextBox1, 150994945);
			}

			// Only applies while the parent picker is enabled; after ReceiptSQLData loads a row
			// the picker is disabled and this check is skipped.
			if (avRechFileRep.Enabled && avRechFileRep.Choix=="")
			{
				ret = false;
				new AvForm.VCtrlHotSpot(avRechFileRep, 150994945);
			}

			config.RepAlias = vTextBox13.Text.Trim();



			// An empty port and a non-integer port are flagged with two different message codes.
			if (vTextBox2.Text.Trim().Length == 0)
			{
				ret = false;
				new AvForm.VCtrlHotSpot(vTextBox2, 150994945);
			}
			else
			{
				try
				{
					Convert.ToInt32(vTextBox2.Text);
				}
				catch
				{
					ret = false;
					new AvForm.VCtrlHotSpot(vTextBox2, 150994946);
				}
			}

			// The SMTP host is lowercased and trimmed, and an empty result fails the check.
			config.SmtpHost = vTextBoxSmtpHost.Text.ToLower().Trim();

			if (config.SmtpHost == "")
			{
				new AvForm.VCtrlHotSpot(vTextBoxSmtpHost, 150994945);
				ret = false;
			}

			config.UseFTPProxy = vCheckBoxProxy.Checked;
			// Stored inverted from the checkbox, matching the inversion in Publish.
			config.DisableFTPProxyOnLAN = !vCheckBoxProxyLan.Checked;
			config.SmtpSSL = vCheckBoxSmtpSSL.Checked;
			config.SmtpUser = vTextBoxSmtpUser.Text;
			config.SmtpPassword = vTextBoxSmtpPassword.Text;
						
			// Each following call ANDs its parse result into ret, so one bad field fails the whole
			// check without stopping the others.
			ret &= CheckAndAffectInt(vTextBoxRepCharge, ref config.ChargeReplication);

			// Clamped to 10–100 after parsing: the designer default 4 becomes 10 and 250 becomes
			// 100. This also applies when parsing failed and the default value was kept.
			if (config.ChargeReplication < 10) config.ChargeReplication = 10;
			if (config.ChargeReplication > 100) config.ChargeReplication = 100;

			ret &= CheckAndAffectInt(vTextBoxSmtpPort, ref config.SmtpPort);
			ret &= CheckAndAffectInt(vTextBox3, ref config.LogKeepInDays);
			ret &= CheckAndAffectInt(vTextBox4, ref config.SyncReconnectWait);
			ret &= CheckAndAffectInt(vTextBox5, ref config.PacketZipSize);
			ret &= CheckAndAffectInt(vTextBox6, ref config.OperationTimeout);
			ret &= CheckAndAffectInt(vTextBox8, ref config.LoginTimeOut);
			ret &= CheckAndAffectInt(vTextBox9, ref config.BadPasswordDelay);
			ret &= CheckAndAffectInt(vTextBox10, ref config.BadPasswordAccepted);
			ret &= CheckAndAffectInt(vTextBox11, ref config.IdleTimeOut);
			ret &= CheckAndAffectInt(vTextBox12, ref config.RepSyncPool);
			ret &= CheckAndAffectInt(vTextBoxNbConcTransfert, ref config.MaxConcurrentTransfert);
			ret &= CheckAndAffectInt(vTextBoxOPCCD, ref config.MaxConcurrentOperationsDispatch);
			// Zero or a negative value becomes 1, e.g. -3 is saved as 1.
			if (config.MaxConcurrentOperationsDispatch <= 0) config.MaxConcurrentOperationsDispatch = 1;
			ret &= CheckAndAffectInt(vTextBoxNbSQL, ref config.MaxSqlConnections);
			config.RepAlias = vTextBox13.Text;

			config.RepFiltreMagasin = vCheckPartielle.Checked;

			// A row cannot be saved without a certificate; the hotspot is placed on the
			// certificate label.
			if (_LoadedCertif == null)
			{
				new AvForm.VCtrlHotSpot(vLabelCertif, 150994945);
				ret = false;
			}
			
			// The config is serialized with XmlSerializer into _WantToSaveConfig even when ret is
			// false; the writer is closed in the finally block whether or not serialization
			// throws.
			StringWriter sw = new StringWriter();
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(RepClient.Utilitaires.RepRemoteConfig));
				xs.Serialize(sw, config);
				_WantToSaveConfig = sw.GetStringBuilder().ToString();
			}
			finally
			{
				sw.Close();
			}

			return ret;
		}

		protected override void ReceiptSQLData(string[] SqlDatas)
		{
			base.ReceiptSQLData(SqlDatas);

			// Values are read by position from the row returned by SqlSelect: 0 reference, 1
			// store, 2 parent, 3 host, 4 port, 5 deactivation flag, 6 certificate, 7 config XML, 9
			// and 10 store groups.
			vTextBox1.Text   = SqlDatas[3];
			vTextBox2.Text   = SqlDatas[4];
			avRechFile1.Choix = SqlDatas[1];

			avRechFileGroupeMagasins.Choix = SqlDatas[9];
			avRechFileGroupeMagasinsCli.Choix = SqlDatas[10];

			// récupération du certificat
			try
			{
				// Mono's certificates are immutable (no Import): built from the bytes.
				_LoadedCertif = new X509Certificate2(Convert.FromBase64String(SqlDatas[6]));
			}
			catch
			{
				// Bad or empty base64, or bytes that do not form a certificate, leave no
				// certificate, so the label shows the error and saving is refused until one is
				// loaded.
				_LoadedCertif = null;
			}

			// récupération de la configuration
			try
			{
				_LoadedConfig =  SerializableXml<RepClient.Utilitaires.RepRemoteConfig>.LoadFromXML(SqlDatas[7]);
			}
			catch
			{
				// Config XML that cannot be read falls back to default options instead of stopping
				// the load.
				_LoadedConfig = new RepClient.Utilitaires.RepRemoteConfig();
			}

			// The parent picker is enabled while it is filled, then disabled again below, so the
			// parent cannot be changed after loading.
			avRechFileRep.Enabled = true;
			// Gets this row's own reference as IgnoreRef.
			avRechFileRep.IgnoreRef = SqlDatas[0];
			avRechFileRep.Choix = SqlDatas[2];

			// Store filtering, and the deactivation group box with it, is enabled only when the
			// row has a parent.
			vCheckPartielle.Enabled = (avRechFileRep.Choix != "");
			vGroupBox4.Enabled = vCheckPartielle.Enabled;

			avRechFileRep.Enabled = false;

			// Any nonzero value checks the box; zero leaves it in its current state.
			if (Convert.ToInt32(SqlDatas[5]) != 0)
				vCheckBoxDeAct.Checked = true;

			// si aucun parent
			if (SqlDatas[2] == "" || SqlDatas[2] == null)
				conteneurTabForm.TabPages.Remove(vTabPageFRep);
			

			// Runs last so the option controls and the certificate label show what was just
			// loaded; it also overwrites the alias box with RepAlias from the config.
			Publish();
		}


		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base class handles the rest.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisualRepRecord));
			this.conteneurTabForm = new AvForm.FormFlottante.ConteneurTabForm();
			this.tabPage1 = new VegaControl.VTabPage();
			this.vGroupBox4 = new VegaControl.VGroupBox();
			this.vExplainations2 = new VegaControl.Templates.VExplainations();
			this.vCheckBoxDeAct = new VegaControl.VCheckBox();
			this.vGroupBox3 = new VegaControl.VGroupBox();
			this.avRechFileRep = new AvTextBox.AvRechFile();
			this.vGroupBox2 = new VegaControl.VGroupBox();
			this.vButtonDelock = new VegaControl.VButton();
			this.vLabel14 = new VegaControl.VLabel();
			this.vTextBox13 = new VegaControl.VTextBox();
			this.avRechFile1 = new AvTextBox.AvRechFile();
			this.vTextBox2 = new VegaControl.VTextBox();
			this.vTextBox1 = new VegaControl.VTextBox();
			this.vLabel1 = new VegaControl.VLabel();
			this.vLabel2 = new VegaControl.VLabel();
			this.vGroupBox1 = new VegaControl.VGroupBox();
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vLabelCertif = new VegaControl.VLabel();
			this.vButton1 = new VegaControl.VButton();
			this.vButton3 = new VegaControl.VButton();
			this.vTabPageFRep = new VegaControl.VTabPage();
			this.vExplainations3 = new VegaControl.Templates.VExplainations();
			this.vGroupBox6 = new VegaControl.VGroupBox();
			this.vCheckBoxRF_O = new VegaControl.VCheckBox();
			this.vExplainations4 = new VegaControl.Templates.VExplainations();
			this.vCheckBoxRF_Inv = new VegaControl.VCheckBox();
			this.vGroupBox5 = new VegaControl.VGroupBox();
			this.vCheckPartielle = new VegaControl.VCheckBox();
			this.avRechFileGroupeMagasins = new AvTextBox.AvRechFile();
			this.tabPage2 = new VegaControl.VTabPage();
			this.vRetractGroup24 = new VegaControl.VRetractGroup2();
			this.vLabel17 = new VegaControl.VLabel();
			this.vTextBoxSmtpPassword = new VegaControl.VTextBox();
			this.vLabel11 = new VegaControl.VLabel();
			this.vTextBoxSmtpUser = new VegaControl.VTextBox();
			this.vCheckBoxSmtpSSL = new VegaControl.VCheckBox();
			this.vLabel15 = new VegaControl.VLabel();
			this.vLabel16 = new VegaControl.VLabel();
			this.vTextBoxSmtpHost = new VegaControl.VTextBox();
			this.vTextBoxSmtpPort = new VegaControl.VTextBox();
			this.vRetractGroup23 = new VegaControl.VRetractGroup2();
			this.vCheckBox7 = new VegaControl.VCheckBox();
			this.vCheckBox5 = new VegaControl.VCheckBox();
			this.vTextBox11 = new VegaControl.VTextBox();
			this.vLabel12 = new VegaControl.VLabel();
			this.vLabel7 = new VegaControl.VLabel();
			this.vCheckBox6 = new VegaControl.VCheckBox();
			this.vTextBox10 = new VegaControl.VTextBox();
			this.vLabel13 = new VegaControl.VLabel();
			this.vLabel8 = new VegaControl.VLabel();
			this.vTextBox8 = new VegaControl.VTextBox();
			this.vTextBox9 = new VegaControl.VTextBox();
			this.vRetractGroup22 = new VegaControl.VRetractGroup2();
			this.vLabel21 = new VegaControl.VLabel();
			this.vTextBoxOPCCD = new VegaControl.VTextBox();
			this.vLabel20 = new VegaControl.VLabel();
			this.vTextBoxRepCharge = new VegaControl.VTextBox();
			this.vLabel19 = new VegaControl.VLabel();
			this.vTextBoxNbSQL = new VegaControl.VTextBox();
			this.vCheckBoxProxyLan = new VegaControl.VCheckBox();
			this.vTextBoxNbConcTransfert = new VegaControl.VTextBox();
			this.vLabel18 = new VegaControl.VLabel();
			this.vCheckBoxProxy = new VegaControl.VCheckBox();
			this.vTextBox12 = new VegaControl.VTextBox();
			this.vLabel5 = new VegaControl.VLabel();
			this.vCheckBox3 = new VegaControl.VCheckBox();
			this.vCheckBox4 = new VegaControl.VCheckBox();
			this.vLabel6 = new VegaControl.VLabel();
			this.vTextBox6 = new VegaControl.VTextBox();
			this.vLabel9 = new VegaControl.VLabel();
			this.vTextBox5 = new VegaControl.VTextBox();
			this.vLabel10 = new VegaControl.VLabel();
			this.vTextBox4 = new VegaControl.VTextBox();
			this.vRetractGroup21 = new VegaControl.VRetractGroup2();
			this.vTextBox3 = new VegaControl.VTextBox();
			this.vLabel4 = new VegaControl.VLabel();
			this.fileSchemaGroupeMagasins = new LienSGBDM.UIs.FileSchema(this.components);
			this.vContextMenu1 = new VegaControl.VContextMenu();
			this.vMenuItem1 = new VegaControl.VMenuItem();
			this.vMenuItem2 = new VegaControl.VMenuItem();
			this.menuItem1 = new VegaControl.VMenuItem();
			this.menuItemDepuisStore = new VegaControl.VMenuItem();
			this.avRechFileGroupeMagasinsCli = new AvTextBox.AvRechFile();
			this.vLabel3 = new VegaControl.VLabel();
			this.vLabel22 = new VegaControl.VLabel();
			this.conteneurTabForm.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.vGroupBox4.SuspendLayout();
			this.vGroupBox3.SuspendLayout();
			this.vGroupBox2.SuspendLayout();
			this.vGroupBox1.SuspendLayout();
			this.vTabPageFRep.SuspendLayout();
			this.vGroupBox6.SuspendLayout();
			this.vGroupBox5.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.vRetractGroup24.vPanelContainer.SuspendLayout();
			this.vRetractGroup24.SuspendLayout();
			this.vRetractGroup23.vPanelContainer.SuspendLayout();
			this.vRetractGroup23.SuspendLayout();
			this.vRetractGroup22.vPanelContainer.SuspendLayout();
			this.vRetractGroup22.SuspendLayout();
			this.vRetractGroup21.vPanelContainer.SuspendLayout();
			this.vRetractGroup21.SuspendLayout();
			this.SuspendLayout();
			// 
			// conteneurTabForm
			// 
			this.conteneurTabForm.Controls.Add(this.tabPage1);
			this.conteneurTabForm.Controls.Add(this.vTabPageFRep);
			this.conteneurTabForm.Controls.Add(this.tabPage2);
			this.conteneurTabForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conteneurTabForm.Location = new System.Drawing.Point(0, 0);
			this.conteneurTabForm.MinimumSize = new System.Drawing.Size(475, 382);
			this.conteneurTabForm.Name = "conteneurTabForm";
			this.conteneurTabForm.SelectedIndex = 0;
			this.conteneurTabForm.Size = new System.Drawing.Size(607, 457);
			this.conteneurTabForm.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.vGroupBox4);
			this.tabPage1.Controls.Add(this.vGroupBox3);
			this.tabPage1.Controls.Add(this.vGroupBox2);
			this.tabPage1.Controls.Add(this.vGroupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(599, 430);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Identification";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// vGroupBox4
			// 
			this.vGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox4.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox4.Controls.Add(this.vExplainations2);
			this.vGroupBox4.Controls.Add(this.vCheckBoxDeAct);
			this.vGroupBox4.Location = new System.Drawing.Point(8, 306);
			this.vGroupBox4.Name = "vGroupBox4";
			this.vGroupBox4.Size = new System.Drawing.Size(585, 104);
			this.vGroupBox4.TabIndex = 4;
			this.vGroupBox4.TabStop = false;
			this.vGroupBox4.Text = "Désactivation";
			// 
			// vExplainations2
			// 
			this.vExplainations2.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations2.ColorFix = true;
			this.vExplainations2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations2.Image = null;
			this.vExplainations2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations2.Location = new System.Drawing.Point(9, 16);
			this.vExplainations2.Name = "vExplainations2";
			this.vExplainations2.Size = new System.Drawing.Size(559, 51);
			this.vExplainations2.TabIndex = 1;
			this.vExplainations2.Text = resources.GetString("vExplainations2.Text");
			this.vExplainations2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vCheckBoxDeAct
			// 
			this.vCheckBoxDeAct.AutoSize = true;
			this.vCheckBoxDeAct.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxDeAct.ImageFromIconPack = null;
			this.vCheckBoxDeAct.Location = new System.Drawing.Point(371, 81);
			this.vCheckBoxDeAct.Name = "vCheckBoxDeAct";
			this.vCheckBoxDeAct.Size = new System.Drawing.Size(208, 17);
			this.vCheckBoxDeAct.TabIndex = 0;
			this.vCheckBoxDeAct.Text = "Ce service de réplication est désactivé";
			this.vToolTip.SetToolTip(this.vCheckBoxDeAct, "Lorsque cochée, désactive l\'accès à ce service temporairement.");
			this.vCheckBoxDeAct.UseVisualStyleBackColor = true;
			// 
			// vGroupBox3
			// 
			this.vGroupBox3.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox3.Controls.Add(this.avRechFileRep);
			this.vGroupBox3.Location = new System.Drawing.Point(277, 114);
			this.vGroupBox3.Name = "vGroupBox3";
			this.vGroupBox3.Size = new System.Drawing.Size(314, 44);
			this.vGroupBox3.TabIndex = 1;
			this.vGroupBox3.TabStop = false;
			this.vGroupBox3.Text = "Réplicateur parent (NON MODIFIABLE)";
			// 
			// avRechFileRep
			// 
			this.avRechFileRep.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileRep.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileRep.IgnoreRef = "";
			this.avRechFileRep.Location = new System.Drawing.Point(6, 19);
			this.avRechFileRep.Name = "avRechFileRep";
			this.avRechFileRep.Size = new System.Drawing.Size(300, 21);
			this.avRechFileRep.TabIndex = 0;
			this.avRechFileRep.TableToUse = AvTextBox.AvRechFile.table.REPLICATEURS;
			this.avRechFileRep.DataValidated += new System.EventHandler(this.avRechFileRep_DataValidated);
			// 
			// vGroupBox2
			// 
			this.vGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox2.Controls.Add(this.vButtonDelock);
			this.vGroupBox2.Controls.Add(this.vLabel14);
			this.vGroupBox2.Controls.Add(this.vTextBox13);
			this.vGroupBox2.Controls.Add(this.avRechFile1);
			this.vGroupBox2.Controls.Add(this.vTextBox2);
			this.vGroupBox2.Controls.Add(this.vTextBox1);
			this.vGroupBox2.Controls.Add(this.vLabel1);
			this.vGroupBox2.Controls.Add(this.vLabel2);
			this.vGroupBox2.Location = new System.Drawing.Point(6, 6);
			this.vGroupBox2.Name = "vGroupBox2";
			this.vGroupBox2.Size = new System.Drawing.Size(587, 102);
			this.vGroupBox2.TabIndex = 0;
			this.vGroupBox2.TabStop = false;
			this.vGroupBox2.Text = "Connexion";
			// 
			// vButtonDelock
			// 
			this.vButtonDelock.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.vButtonDelock.IconSize = 32;
			this.vButtonDelock.ImageFromIconPack = "paramSysteme";
			this.vButtonDelock.Location = new System.Drawing.Point(528, 14);
			this.vButtonDelock.MultiLineLabel = true;
			this.vButtonDelock.Name = "vButtonDelock";
			this.vButtonDelock.Size = new System.Drawing.Size(24, 20);
			this.vButtonDelock.TabIndex = 7;
			this.vButtonDelock.UseVisualStyleBackColor = true;
			this.vButtonDelock.Click += new System.EventHandler(this.vButtonDelock_Click);
			// 
			// vLabel14
			// 
			this.vLabel14.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel14.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel14.Location = new System.Drawing.Point(28, 43);
			this.vLabel14.Name = "vLabel14";
			this.vLabel14.Size = new System.Drawing.Size(137, 15);
			this.vLabel14.TabIndex = 6;
			this.vLabel14.Text = "&Libellé du service :";
			// 
			// vTextBox13
			// 
			this.vTextBox13.ForceColor = false;
			this.vTextBox13.Location = new System.Drawing.Point(171, 40);
			this.vTextBox13.Name = "vTextBox13";
			this.vTextBox13.Size = new System.Drawing.Size(249, 20);
			this.vTextBox13.SupportTransparency = false;
			this.vTextBox13.TabIndex = 2;
			this.vTextBox13.TextInterieur = "";
			// 
			// avRechFile1
			// 
			this.avRechFile1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFile1.IgnoreRef = "";
			this.avRechFile1.Location = new System.Drawing.Point(237, 65);
			this.avRechFile1.Name = "avRechFile1";
			this.avRechFile1.Size = new System.Drawing.Size(315, 21);
			this.avRechFile1.TabIndex = 5;
			this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.MAGASIN;
			// 
			// vTextBox2
			// 
			this.vTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vTextBox2.ForceColor = true;
			this.vTextBox2.ForeColor = System.Drawing.Color.Crimson;
			this.vTextBox2.Location = new System.Drawing.Point(171, 66);
			this.vTextBox2.Name = "vTextBox2";
			this.vTextBox2.Size = new System.Drawing.Size(60, 20);
			this.vTextBox2.SupportTransparency = false;
			this.vTextBox2.TabIndex = 4;
			this.vTextBox2.Text = "3000";
			this.vTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.vTextBox2.TextInterieur = "";
			// 
			// vTextBox1
			// 
			this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vTextBox1.ForceColor = true;
			this.vTextBox1.ForeColor = System.Drawing.Color.Crimson;
			this.vTextBox1.Location = new System.Drawing.Point(171, 14);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new System.Drawing.Size(351, 20);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 1;
			this.vTextBox1.Text = "localhost";
			this.vTextBox1.TextInterieur = "";
			// 
			// vLabel1
			// 
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(28, 17);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(137, 15);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "&Nom d\'hôte du service :";
			// 
			// vLabel2
			// 
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(28, 69);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(137, 15);
			this.vLabel2.TabIndex = 3;
			this.vLabel2.Text = "&Port et mag. du service :";
			// 
			// vGroupBox1
			// 
			this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox1.Controls.Add(this.vExplainations1);
			this.vGroupBox1.Controls.Add(this.vLabelCertif);
			this.vGroupBox1.Controls.Add(this.vButton1);
			this.vGroupBox1.Controls.Add(this.vButton3);
			this.vGroupBox1.Location = new System.Drawing.Point(6, 166);
			this.vGroupBox1.Name = "vGroupBox1";
			this.vGroupBox1.Size = new System.Drawing.Size(587, 136);
			this.vGroupBox1.TabIndex = 3;
			this.vGroupBox1.TabStop = false;
			this.vGroupBox1.Text = "Certificat de sécurité";
			// 
			// vExplainations1
			// 
			this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations1.ColorFix = true;
			this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations1.Image = null;
			this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations1.Location = new System.Drawing.Point(6, 16);
			this.vExplainations1.Name = "vExplainations1";
			this.vExplainations1.Size = new System.Drawing.Size(443, 40);
			this.vExplainations1.TabIndex = 4;
			this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
			this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vLabelCertif
			// 
			this.vLabelCertif.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vLabelCertif.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCertif.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCertif.Location = new System.Drawing.Point(25, 62);
			this.vLabelCertif.Name = "vLabelCertif";
			this.vLabelCertif.Size = new System.Drawing.Size(556, 42);
			this.vLabelCertif.TabIndex = 3;
			this.vLabelCertif.Text = "-";
			// 
			// vButton1
			// 
			this.vButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButton1.IconSize = 32;
			this.vButton1.ImageFromIconPack = null;
			this.vButton1.Location = new System.Drawing.Point(510, 107);
			this.vButton1.MultiLineLabel = true;
			this.vButton1.Name = "vButton1";
			this.vButton1.Size = new System.Drawing.Size(71, 23);
			this.vButton1.TabIndex = 1;
			this.vButton1.Text = "&Changer...";
			this.vToolTip.SetToolTip(this.vButton1, "Importe un nouveau certificat pour identifier ce service");
			this.vButton1.UseVisualStyleBackColor = true;
			this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
			// 
			// vButton3
			// 
			this.vButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButton3.IconSize = 32;
			this.vButton3.ImageFromIconPack = null;
			this.vButton3.Location = new System.Drawing.Point(6, 107);
			this.vButton3.MultiLineLabel = true;
			this.vButton3.Name = "vButton3";
			this.vButton3.Size = new System.Drawing.Size(101, 23);
			this.vButton3.TabIndex = 0;
			this.vButton3.Text = "&Voir le certificat";
			this.vButton3.UseVisualStyleBackColor = true;
			this.vButton3.Click += new System.EventHandler(this.vButton3_Click);
			// 
			// vTabPageFRep
			// 
			this.vTabPageFRep.Controls.Add(this.vExplainations3);
			this.vTabPageFRep.Controls.Add(this.vGroupBox6);
			this.vTabPageFRep.Controls.Add(this.vGroupBox5);
			this.vTabPageFRep.Location = new System.Drawing.Point(4, 23);
			this.vTabPageFRep.Name = "vTabPageFRep";
			this.vTabPageFRep.Size = new System.Drawing.Size(599, 430);
			this.vTabPageFRep.TabIndex = 2;
			this.vTabPageFRep.Text = "Filtrage de la réplication";
			// 
			// vExplainations3
			// 
			this.vExplainations3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vExplainations3.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations3.ColorFix = true;
			this.vExplainations3.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations3.Image = null;
			this.vExplainations3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations3.Location = new System.Drawing.Point(8, 9);
			this.vExplainations3.Name = "vExplainations3";
			this.vExplainations3.Size = new System.Drawing.Size(578, 24);
			this.vExplainations3.TabIndex = 22;
			this.vExplainations3.Text = "Le filtrage de la réplication vous permet de décider quelles informations sont ré" +
				"pliquées sur ce service de réplication.";
			this.vExplainations3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vGroupBox6
			// 
			this.vGroupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox6.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox6.Controls.Add(this.vCheckBoxRF_O);
			this.vGroupBox6.Controls.Add(this.vExplainations4);
			this.vGroupBox6.Controls.Add(this.vCheckBoxRF_Inv);
			this.vGroupBox6.Location = new System.Drawing.Point(11, 127);
			this.vGroupBox6.Name = "vGroupBox6";
			this.vGroupBox6.Size = new System.Drawing.Size(575, 100);
			this.vGroupBox6.TabIndex = 21;
			this.vGroupBox6.TabStop = false;
			this.vGroupBox6.Text = "Filtrer par type de service :";
			// 
			// vCheckBoxRF_O
			// 
			this.vCheckBoxRF_O.AutoSize = true;
			this.vCheckBoxRF_O.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxRF_O.ImageFromIconPack = null;
			this.vCheckBoxRF_O.Location = new System.Drawing.Point(215, 43);
			this.vCheckBoxRF_O.Name = "vCheckBoxRF_O";
			this.vCheckBoxRF_O.Size = new System.Drawing.Size(107, 17);
			this.vCheckBoxRF_O.TabIndex = 24;
			this.vCheckBoxRF_O.Text = "Toutes les autres";
			this.vCheckBoxRF_O.UseVisualStyleBackColor = true;
			// 
			// vExplainations4
			// 
			this.vExplainations4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vExplainations4.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations4.ColorFix = true;
			this.vExplainations4.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations4.Image = null;
			this.vExplainations4.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations4.Location = new System.Drawing.Point(8, 16);
			this.vExplainations4.Name = "vExplainations4";
			this.vExplainations4.Size = new System.Drawing.Size(491, 24);
			this.vExplainations4.TabIndex = 23;
			this.vExplainations4.Text = "Ce service prend en charge les opérations suivantes :";
			this.vExplainations4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vCheckBoxRF_Inv
			// 
			this.vCheckBoxRF_Inv.AutoSize = true;
			this.vCheckBoxRF_Inv.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxRF_Inv.ImageFromIconPack = null;
			this.vCheckBoxRF_Inv.Location = new System.Drawing.Point(36, 43);
			this.vCheckBoxRF_Inv.Name = "vCheckBoxRF_Inv";
			this.vCheckBoxRF_Inv.Size = new System.Drawing.Size(78, 17);
			this.vCheckBoxRF_Inv.TabIndex = 0;
			this.vCheckBoxRF_Inv.Text = "Inventaires";
			this.vCheckBoxRF_Inv.UseVisualStyleBackColor = true;
			// 
			// vGroupBox5
			// 
			this.vGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox5.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox5.Controls.Add(this.vLabel22);
			this.vGroupBox5.Controls.Add(this.vLabel3);
			this.vGroupBox5.Controls.Add(this.avRechFileGroupeMagasinsCli);
			this.vGroupBox5.Controls.Add(this.vCheckPartielle);
			this.vGroupBox5.Controls.Add(this.avRechFileGroupeMagasins);
			this.vGroupBox5.Location = new System.Drawing.Point(11, 45);
			this.vGroupBox5.Name = "vGroupBox5";
			this.vGroupBox5.Size = new System.Drawing.Size(575, 76);
			this.vGroupBox5.TabIndex = 20;
			this.vGroupBox5.TabStop = false;
			this.vGroupBox5.Text = "Filtrage par magasins";
			// 
			// vCheckPartielle
			// 
			this.vCheckPartielle.AutoSize = true;
			this.vCheckPartielle.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckPartielle.Enabled = false;
			this.vCheckPartielle.ImageFromIconPack = null;
			this.vCheckPartielle.Location = new System.Drawing.Point(11, 22);
			this.vCheckPartielle.Name = "vCheckPartielle";
			this.vCheckPartielle.Size = new System.Drawing.Size(282, 17);
			this.vCheckPartielle.TabIndex = 0;
			this.vCheckPartielle.Text = "Filtrer la réplication sur le groupe de magasins suivant :";
			this.vToolTip.SetToolTip(this.vCheckPartielle, "Reduit le champ de réplication au magasin seul pour certaines opérations");
			this.vCheckPartielle.UseVisualStyleBackColor = true;
			this.vCheckPartielle.CheckStateChanged += new System.EventHandler(this.vCheckPartielle_CheckStateChanged);
			// 
			// avRechFileGroupeMagasins
			// 
			this.avRechFileGroupeMagasins.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileGroupeMagasins.Enabled = false;
			this.avRechFileGroupeMagasins.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileGroupeMagasins.IgnoreRef = "";
			this.avRechFileGroupeMagasins.Location = new System.Drawing.Point(122, 47);
			this.avRechFileGroupeMagasins.Name = "avRechFileGroupeMagasins";
			this.avRechFileGroupeMagasins.Size = new System.Drawing.Size(167, 21);
			this.avRechFileGroupeMagasins.TabIndex = 2;
			this.avRechFileGroupeMagasins.TableToUse = AvTextBox.AvRechFile.table.GROUPE_MAGASINS;
			// 
			// tabPage2
			// 
			this.tabPage2.AutoScroll = true;
			this.tabPage2.Controls.Add(this.vRetractGroup24);
			this.tabPage2.Controls.Add(this.vRetractGroup23);
			this.tabPage2.Controls.Add(this.vRetractGroup22);
			this.tabPage2.Controls.Add(this.vRetractGroup21);
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(599, 430);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Options";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// vRetractGroup24
			// 
			this.vRetractGroup24.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.vRetractGroup24.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup24.Dock = System.Windows.Forms.DockStyle.Top;
			this.vRetractGroup24.Location = new System.Drawing.Point(3, 636);
			this.vRetractGroup24.MinimumSize = new System.Drawing.Size(1, 1);
			this.vRetractGroup24.Name = "vRetractGroup24";
			// 
			// vRetractGroup24.vPanelContainer
			// 
			this.vRetractGroup24.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vLabel17);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vTextBoxSmtpPassword);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vLabel11);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vTextBoxSmtpUser);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vCheckBoxSmtpSSL);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vLabel15);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vLabel16);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vTextBoxSmtpHost);
			this.vRetractGroup24.vPanelContainer.Controls.Add(this.vTextBoxSmtpPort);
			this.vRetractGroup24.vPanelContainer.Location = new System.Drawing.Point(18, 21);
			this.vRetractGroup24.vPanelContainer.Name = "_vPanelContainer";
			this.vRetractGroup24.vPanelContainer.Size = new System.Drawing.Size(558, 132);
			this.vRetractGroup24.vPanelContainer.TabIndex = 2;
			this.vRetractGroup24.Size = new System.Drawing.Size(576, 153);
			this.vRetractGroup24.TabIndex = 3;
			this.vRetractGroup24.Title = "Configuration de la messagerie Internet";
			// 
			// vLabel17
			// 
			this.vLabel17.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel17.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel17.Location = new System.Drawing.Point(117, 95);
			this.vLabel17.Name = "vLabel17";
			this.vLabel17.Size = new System.Drawing.Size(145, 13);
			this.vLabel17.TabIndex = 14;
			this.vLabel17.Text = "Mot de passe (si requis) :";
			this.vLabel17.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// vTextBoxSmtpPassword
			// 
			this.vTextBoxSmtpPassword.ForceColor = false;
			this.vTextBoxSmtpPassword.Location = new System.Drawing.Point(286, 92);
			this.vTextBoxSmtpPassword.Name = "vTextBoxSmtpPassword";
			this.vTextBoxSmtpPassword.PasswordChar = '*';
			this.vTextBoxSmtpPassword.Size = new System.Drawing.Size(114, 20);
			this.vTextBoxSmtpPassword.SupportTransparency = false;
			this.vTextBoxSmtpPassword.TabIndex = 15;
			this.vTextBoxSmtpPassword.TextInterieur = "";
			// 
			// vLabel11
			// 
			this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel11.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel11.Location = new System.Drawing.Point(117, 69);
			this.vLabel11.Name = "vLabel11";
			this.vLabel11.Size = new System.Drawing.Size(148, 13);
			this.vLabel11.TabIndex = 12;
			this.vLabel11.Text = "Nom d\'utilisateur (si requis) :";
			this.vLabel11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// vTextBoxSmtpUser
			// 
			this.vTextBoxSmtpUser.ForceColor = false;
			this.vTextBoxSmtpUser.Location = new System.Drawing.Point(286, 66);
			this.vTextBoxSmtpUser.Name = "vTextBoxSmtpUser";
			this.vTextBoxSmtpUser.Size = new System.Drawing.Size(114, 20);
			this.vTextBoxSmtpUser.SupportTransparency = false;
			this.vTextBoxSmtpUser.TabIndex = 13;
			this.vTextBoxSmtpUser.TextInterieur = "";
			// 
			// vCheckBoxSmtpSSL
			// 
			this.vCheckBoxSmtpSSL.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxSmtpSSL.ImageFromIconPack = null;
			this.vCheckBoxSmtpSSL.Location = new System.Drawing.Point(53, 42);
			this.vCheckBoxSmtpSSL.Name = "vCheckBoxSmtpSSL";
			this.vCheckBoxSmtpSSL.Size = new System.Drawing.Size(105, 16);
			this.vCheckBoxSmtpSSL.TabIndex = 11;
			this.vCheckBoxSmtpSSL.Text = "Utiliser SSL";
			this.vCheckBoxSmtpSSL.UseVisualStyleBackColor = true;
			// 
			// vLabel15
			// 
			this.vLabel15.AutoSize = true;
			this.vLabel15.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel15.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel15.Location = new System.Drawing.Point(164, 43);
			this.vLabel15.Name = "vLabel15";
			this.vLabel15.Size = new System.Drawing.Size(174, 13);
			this.vLabel15.TabIndex = 2;
			this.vLabel15.Text = "Port du &service d\'envoi de courrier :";
			// 
			// vLabel16
			// 
			this.vLabel16.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel16.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel16.Location = new System.Drawing.Point(1, 15);
			this.vLabel16.Name = "vLabel16";
			this.vLabel16.Size = new System.Drawing.Size(189, 13);
			this.vLabel16.TabIndex = 0;
			this.vLabel16.Text = "&Hôte utilisé pour envoyer du courrier :";
			// 
			// vTextBoxSmtpHost
			// 
			this.vTextBoxSmtpHost.ForceColor = false;
			this.vTextBoxSmtpHost.Location = new System.Drawing.Point(196, 12);
			this.vTextBoxSmtpHost.Name = "vTextBoxSmtpHost";
			this.vTextBoxSmtpHost.Size = new System.Drawing.Size(204, 20);
			this.vTextBoxSmtpHost.SupportTransparency = false;
			this.vTextBoxSmtpHost.TabIndex = 1;
			this.vTextBoxSmtpHost.TextInterieur = "";
			// 
			// vTextBoxSmtpPort
			// 
			this.vTextBoxSmtpPort.ForceColor = false;
			this.vTextBoxSmtpPort.Location = new System.Drawing.Point(348, 40);
			this.vTextBoxSmtpPort.Name = "vTextBoxSmtpPort";
			this.vTextBoxSmtpPort.Size = new System.Drawing.Size(52, 20);
			this.vTextBoxSmtpPort.SupportTransparency = false;
			this.vTextBoxSmtpPort.TabIndex = 3;
			this.vTextBoxSmtpPort.Text = "25";
			this.vTextBoxSmtpPort.TextInterieur = "";
			// 
			// vRetractGroup23
			// 
			this.vRetractGroup23.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.vRetractGroup23.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup23.Dock = System.Windows.Forms.DockStyle.Top;
			this.vRetractGroup23.Location = new System.Drawing.Point(3, 433);
			this.vRetractGroup23.MinimumSize = new System.Drawing.Size(1, 1);
			this.vRetractGroup23.Name = "vRetractGroup23";
			// 
			// vRetractGroup23.vPanelContainer
			// 
			this.vRetractGroup23.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vCheckBox7);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vCheckBox5);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vTextBox11);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vLabel12);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vLabel7);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vCheckBox6);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vTextBox10);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vLabel13);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vLabel8);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vTextBox8);
			this.vRetractGroup23.vPanelContainer.Controls.Add(this.vTextBox9);
			this.vRetractGroup23.vPanelContainer.Location = new System.Drawing.Point(18, 21);
			this.vRetractGroup23.vPanelContainer.Name = "_vPanelContainer";
			this.vRetractGroup23.vPanelContainer.Size = new System.Drawing.Size(558, 182);
			this.vRetractGroup23.vPanelContainer.TabIndex = 2;
			this.vRetractGroup23.Size = new System.Drawing.Size(576, 203);
			this.vRetractGroup23.TabIndex = 2;
			this.vRetractGroup23.Title = "Options de sécurité";
			// 
			// vCheckBox7
			// 
			this.vCheckBox7.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox7.ImageFromIconPack = null;
			this.vCheckBox7.Location = new System.Drawing.Point(19, 52);
			this.vCheckBox7.Name = "vCheckBox7";
			this.vCheckBox7.Size = new System.Drawing.Size(381, 16);
			this.vCheckBox7.TabIndex = 2;
			this.vCheckBox7.Text = "Utiliser des co&mmunications sécurisées, même sur le réseau local";
			this.vCheckBox7.UseVisualStyleBackColor = true;
			// 
			// vCheckBox5
			// 
			this.vCheckBox5.AutoSize = true;
			this.vCheckBox5.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox5.Checked = true;
			this.vCheckBox5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vCheckBox5.ImageFromIconPack = null;
			this.vCheckBox5.Location = new System.Drawing.Point(19, 6);
			this.vCheckBox5.Name = "vCheckBox5";
			this.vCheckBox5.Size = new System.Drawing.Size(199, 17);
			this.vCheckBox5.TabIndex = 0;
			this.vCheckBox5.Text = "Activer le su&pport anti-injections SQL";
			this.vCheckBox5.UseVisualStyleBackColor = true;
			// 
			// vTextBox11
			// 
			this.vTextBox11.ForceColor = false;
			this.vTextBox11.Location = new System.Drawing.Point(365, 154);
			this.vTextBox11.Name = "vTextBox11";
			this.vTextBox11.Size = new System.Drawing.Size(52, 20);
			this.vTextBox11.SupportTransparency = false;
			this.vTextBox11.TabIndex = 10;
			this.vTextBox11.Text = "30";
			this.vTextBox11.TextInterieur = "";
			// 
			// vLabel12
			// 
			this.vLabel12.AutoSize = true;
			this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel12.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel12.Location = new System.Drawing.Point(18, 105);
			this.vLabel12.Name = "vLabel12";
			this.vLabel12.Size = new System.Drawing.Size(315, 13);
			this.vLabel12.TabIndex = 5;
			this.vLabel12.Text = "Attente (en ms.) pour chq mot de passe e&rroné (anti-BruteForce) : ";
			// 
			// vLabel7
			// 
			this.vLabel7.AutoSize = true;
			this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel7.Location = new System.Drawing.Point(18, 157);
			this.vLabel7.Name = "vLabel7";
			this.vLabel7.Size = new System.Drawing.Size(293, 13);
			this.vLabel7.TabIndex = 9;
			this.vLabel7.Text = "Déla&i (en minutes) d\'inactivité maximum avant déconnexion : ";
			// 
			// vCheckBox6
			// 
			this.vCheckBox6.AutoSize = true;
			this.vCheckBox6.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox6.Checked = true;
			this.vCheckBox6.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vCheckBox6.ImageFromIconPack = null;
			this.vCheckBox6.Location = new System.Drawing.Point(19, 29);
			this.vCheckBox6.Name = "vCheckBox6";
			this.vCheckBox6.Size = new System.Drawing.Size(334, 17);
			this.vCheckBox6.TabIndex = 1;
			this.vCheckBox6.Text = "&Utiliser des communications sécurisées en dehors du réseau local";
			this.vCheckBox6.UseVisualStyleBackColor = true;
			// 
			// vTextBox10
			// 
			this.vTextBox10.ForceColor = false;
			this.vTextBox10.Location = new System.Drawing.Point(365, 128);
			this.vTextBox10.Name = "vTextBox10";
			this.vTextBox10.Size = new System.Drawing.Size(52, 20);
			this.vTextBox10.SupportTransparency = false;
			this.vTextBox10.TabIndex = 8;
			this.vTextBox10.Text = "3";
			this.vTextBox10.TextInterieur = "";
			// 
			// vLabel13
			// 
			this.vLabel13.AutoSize = true;
			this.vLabel13.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel13.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel13.Location = new System.Drawing.Point(18, 131);
			this.vLabel13.Name = "vLabel13";
			this.vLabel13.Size = new System.Drawing.Size(320, 13);
			this.vLabel13.TabIndex = 7;
			this.vLabel13.Text = "Nb de tentatives maximales de mot de pa&sse avant déconnexion : ";
			// 
			// vLabel8
			// 
			this.vLabel8.AutoSize = true;
			this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel8.Location = new System.Drawing.Point(18, 79);
			this.vLabel8.Name = "vLabel8";
			this.vLabel8.Size = new System.Drawing.Size(310, 13);
			this.vLabel8.TabIndex = 3;
			this.vLabel8.Text = "Temps ma&x. (en secondes) de la procédure de login (anti-DoS) : ";
			// 
			// vTextBox8
			// 
			this.vTextBox8.ForceColor = false;
			this.vTextBox8.Location = new System.Drawing.Point(365, 76);
			this.vTextBox8.Name = "vTextBox8";
			this.vTextBox8.Size = new System.Drawing.Size(52, 20);
			this.vTextBox8.SupportTransparency = false;
			this.vTextBox8.TabIndex = 4;
			this.vTextBox8.Text = "30";
			this.vTextBox8.TextInterieur = "";
			// 
			// vTextBox9
			// 
			this.vTextBox9.ForceColor = false;
			this.vTextBox9.Location = new System.Drawing.Point(365, 102);
			this.vTextBox9.Name = "vTextBox9";
			this.vTextBox9.Size = new System.Drawing.Size(52, 20);
			this.vTextBox9.SupportTransparency = false;
			this.vTextBox9.TabIndex = 6;
			this.vTextBox9.Text = "1000";
			this.vTextBox9.TextInterieur = "";
			// 
			// vRetractGroup22
			// 
			this.vRetractGroup22.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.vRetractGroup22.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup22.Dock = System.Windows.Forms.DockStyle.Top;
			this.vRetractGroup22.Location = new System.Drawing.Point(3, 86);
			this.vRetractGroup22.MinimumSize = new System.Drawing.Size(1, 1);
			this.vRetractGroup22.Name = "vRetractGroup22";
			// 
			// vRetractGroup22.vPanelContainer
			// 
			this.vRetractGroup22.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel21);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBoxOPCCD);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel20);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBoxRepCharge);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel19);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBoxNbSQL);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vCheckBoxProxyLan);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBoxNbConcTransfert);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel18);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vCheckBoxProxy);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBox12);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel5);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vCheckBox3);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vCheckBox4);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel6);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBox6);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel9);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBox5);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vLabel10);
			this.vRetractGroup22.vPanelContainer.Controls.Add(this.vTextBox4);
			this.vRetractGroup22.vPanelContainer.Location = new System.Drawing.Point(18, 21);
			this.vRetractGroup22.vPanelContainer.Name = "_vPanelContainer";
			this.vRetractGroup22.vPanelContainer.Size = new System.Drawing.Size(558, 326);
			this.vRetractGroup22.vPanelContainer.TabIndex = 2;
			this.vRetractGroup22.Size = new System.Drawing.Size(576, 347);
			this.vRetractGroup22.TabIndex = 1;
			this.vRetractGroup22.Title = "Options du support réseau";
			// 
			// vLabel21
			// 
			this.vLabel21.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel21.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel21.Location = new System.Drawing.Point(16, 300);
			this.vLabel21.Name = "vLabel21";
			this.vLabel21.Size = new System.Drawing.Size(332, 17);
			this.vLabel21.TabIndex = 19;
			this.vLabel21.Text = "Nombre maximum de distributions concurrentes aux enfants :";
			// 
			// vTextBoxOPCCD
			// 
			this.vTextBoxOPCCD.ForceColor = false;
			this.vTextBoxOPCCD.Location = new System.Drawing.Point(365, 297);
			this.vTextBoxOPCCD.Name = "vTextBoxOPCCD";
			this.vTextBoxOPCCD.Size = new System.Drawing.Size(52, 20);
			this.vTextBoxOPCCD.SupportTransparency = false;
			this.vTextBoxOPCCD.TabIndex = 18;
			this.vTextBoxOPCCD.Text = "4";
			this.vTextBoxOPCCD.TextInterieur = "";
			// 
			// vLabel20
			// 
			this.vLabel20.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel20.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel20.Location = new System.Drawing.Point(16, 274);
			this.vLabel20.Name = "vLabel20";
			this.vLabel20.Size = new System.Drawing.Size(332, 17);
			this.vLabel20.TabIndex = 17;
			this.vLabel20.Text = "Ressources allouées à la réplication (en pourcentage) :";
			// 
			// vTextBoxRepCharge
			// 
			this.vTextBoxRepCharge.ForceColor = false;
			this.vTextBoxRepCharge.Location = new System.Drawing.Point(365, 271);
			this.vTextBoxRepCharge.Name = "vTextBoxRepCharge";
			this.vTextBoxRepCharge.Size = new System.Drawing.Size(52, 20);
			this.vTextBoxRepCharge.SupportTransparency = false;
			this.vTextBoxRepCharge.TabIndex = 16;
			this.vTextBoxRepCharge.Text = "4";
			this.vTextBoxRepCharge.TextInterieur = "";
			// 
			// vLabel19
			// 
			this.vLabel19.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel19.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel19.Location = new System.Drawing.Point(16, 248);
			this.vLabel19.Name = "vLabel19";
			this.vLabel19.Size = new System.Drawing.Size(332, 17);
			this.vLabel19.TabIndex = 15;
			this.vLabel19.Text = "Nombre de connexions SQL simultannées : ";
			// 
			// vTextBoxNbSQL
			// 
			this.vTextBoxNbSQL.ForceColor = false;
			this.vTextBoxNbSQL.Location = new System.Drawing.Point(365, 245);
			this.vTextBoxNbSQL.Name = "vTextBoxNbSQL";
			this.vTextBoxNbSQL.Size = new System.Drawing.Size(52, 20);
			this.vTextBoxNbSQL.SupportTransparency = false;
			this.vTextBoxNbSQL.TabIndex = 14;
			this.vTextBoxNbSQL.Text = "4";
			this.vTextBoxNbSQL.TextInterieur = "";
			// 
			// vCheckBoxProxyLan
			// 
			this.vCheckBoxProxyLan.AutoSize = true;
			this.vCheckBoxProxyLan.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxProxyLan.ImageFromIconPack = null;
			this.vCheckBoxProxyLan.Location = new System.Drawing.Point(22, 76);
			this.vCheckBoxProxyLan.Name = "vCheckBoxProxyLan";
			this.vCheckBoxProxyLan.Size = new System.Drawing.Size(367, 17);
			this.vCheckBoxProxyLan.TabIndex = 13;
			this.vCheckBoxProxyLan.Text = "Utiliser le proxy même pour les connexions locales quand il est disponible";
			this.vCheckBoxProxyLan.UseVisualStyleBackColor = true;
			// 
			// vTextBoxNbConcTransfert
			// 
			this.vTextBoxNbConcTransfert.ForceColor = false;
			this.vTextBoxNbConcTransfert.Location = new System.Drawing.Point(365, 219);
			this.vTextBoxNbConcTransfert.Name = "vTextBoxNbConcTransfert";
			this.vTextBoxNbConcTransfert.Size = new System.Drawing.Size(52, 20);
			this.vTextBoxNbConcTransfert.SupportTransparency = false;
			this.vTextBoxNbConcTransfert.TabIndex = 12;
			this.vTextBoxNbConcTransfert.Text = "2";
			this.vTextBoxNbConcTransfert.TextInterieur = "";
			// 
			// vLabel18
			// 
			this.vLabel18.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel18.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel18.Location = new System.Drawing.Point(15, 222);
			this.vLabel18.Name = "vLabel18";
			this.vLabel18.Size = new System.Drawing.Size(332, 17);
			this.vLabel18.TabIndex = 11;
			this.vLabel18.Text = "Nombre de transferts sortants simultannés autorisés : ";
			// 
			// vCheckBoxProxy
			// 
			this.vCheckBoxProxy.AutoSize = true;
			this.vCheckBoxProxy.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxProxy.ImageFromIconPack = null;
			this.vCheckBoxProxy.Location = new System.Drawing.Point(22, 53);
			this.vCheckBoxProxy.Name = "vCheckBoxProxy";
			this.vCheckBoxProxy.Size = new System.Drawing.Size(377, 17);
			this.vCheckBoxProxy.TabIndex = 10;
			this.vCheckBoxProxy.Text = "Ac&tiver les synchronisations via Proxy (si vous avez souscrit à cette option)";
			this.vCheckBoxProxy.UseVisualStyleBackColor = true;
			// 
			// vTextBox12
			// 
			this.vTextBox12.ForceColor = false;
			this.vTextBox12.Location = new System.Drawing.Point(365, 193);
			this.vTextBox12.Name = "vTextBox12";
			this.vTextBox12.Size = new System.Drawing.Size(52, 20);
			this.vTextBox12.SupportTransparency = false;
			this.vTextBox12.TabIndex = 1;
			this.vTextBox12.Text = "5";
			this.vTextBox12.TextInterieur = "";
			// 
			// vLabel5
			// 
			this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel5.Location = new System.Drawing.Point(15, 196);
			this.vLabel5.Name = "vLabel5";
			this.vLabel5.Size = new System.Drawing.Size(332, 17);
			this.vLabel5.TabIndex = 0;
			this.vLabel5.Text = "Délai (en secondes) de s&ynchronisation descendante :";
			// 
			// vCheckBox3
			// 
			this.vCheckBox3.AutoSize = true;
			this.vCheckBox3.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox3.Checked = true;
			this.vCheckBox3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vCheckBox3.ImageFromIconPack = null;
			this.vCheckBox3.Location = new System.Drawing.Point(21, 7);
			this.vCheckBox3.Name = "vCheckBox3";
			this.vCheckBox3.Size = new System.Drawing.Size(329, 17);
			this.vCheckBox3.TabIndex = 0;
			this.vCheckBox3.Text = "&Mise à jour automatique depuis le serveur de Exemplum Logiciels";
			this.vCheckBox3.UseVisualStyleBackColor = true;
			// 
			// vCheckBox4
			// 
			this.vCheckBox4.AutoSize = true;
			this.vCheckBox4.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox4.Checked = true;
			this.vCheckBox4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vCheckBox4.ImageFromIconPack = null;
			this.vCheckBox4.Location = new System.Drawing.Point(22, 30);
			this.vCheckBox4.Name = "vCheckBox4";
			this.vCheckBox4.Size = new System.Drawing.Size(197, 17);
			this.vCheckBox4.TabIndex = 5;
			this.vCheckBox4.Text = "Ac&tiver le support de décompression";
			this.vCheckBox4.UseVisualStyleBackColor = true;
			// 
			// vLabel6
			// 
			this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel6.Location = new System.Drawing.Point(16, 117);
			this.vLabel6.Name = "vLabel6";
			this.vLabel6.Size = new System.Drawing.Size(339, 17);
			this.vLabel6.TabIndex = 3;
			this.vLabel6.Text = "&Attente (en seconde) de reconnexion de réplication :";
			// 
			// vTextBox6
			// 
			this.vTextBox6.ForceColor = false;
			this.vTextBox6.Location = new System.Drawing.Point(365, 140);
			this.vTextBox6.Name = "vTextBox6";
			this.vTextBox6.Size = new System.Drawing.Size(52, 20);
			this.vTextBox6.SupportTransparency = false;
			this.vTextBox6.TabIndex = 7;
			this.vTextBox6.Text = "120";
			this.vTextBox6.TextInterieur = "";
			// 
			// vLabel9
			// 
			this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel9.Location = new System.Drawing.Point(16, 143);
			this.vLabel9.Name = "vLabel9";
			this.vLabel9.Size = new System.Drawing.Size(339, 17);
			this.vLabel9.TabIndex = 6;
			this.vLabel9.Text = "Délai d\'att&ente des réponses du réplicateur parent (en secondes) :";
			// 
			// vTextBox5
			// 
			this.vTextBox5.ForceColor = false;
			this.vTextBox5.Location = new System.Drawing.Point(365, 166);
			this.vTextBox5.Name = "vTextBox5";
			this.vTextBox5.Size = new System.Drawing.Size(52, 20);
			this.vTextBox5.SupportTransparency = false;
			this.vTextBox5.TabIndex = 9;
			this.vTextBox5.Text = "0";
			this.vTextBox5.TextInterieur = "";
			// 
			// vLabel10
			// 
			this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel10.Location = new System.Drawing.Point(16, 169);
			this.vLabel10.Name = "vLabel10";
			this.vLabel10.Size = new System.Drawing.Size(332, 17);
			this.vLabel10.TabIndex = 8;
			this.vLabel10.Text = "&Seuil (en octets) de la compression des paquets réseaux :";
			// 
			// vTextBox4
			// 
			this.vTextBox4.ForceColor = false;
			this.vTextBox4.Location = new System.Drawing.Point(365, 114);
			this.vTextBox4.Name = "vTextBox4";
			this.vTextBox4.Size = new System.Drawing.Size(52, 20);
			this.vTextBox4.SupportTransparency = false;
			this.vTextBox4.TabIndex = 4;
			this.vTextBox4.Text = "300";
			this.vTextBox4.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox4, "IMPORTANT : Ne jamais prévoir un délai de reconnexion inférieur à 120secondes !");
			// 
			// vRetractGroup21
			// 
			this.vRetractGroup21.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.vRetractGroup21.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup21.Dock = System.Windows.Forms.DockStyle.Top;
			this.vRetractGroup21.Location = new System.Drawing.Point(3, 3);
			this.vRetractGroup21.MinimumSize = new System.Drawing.Size(1, 1);
			this.vRetractGroup21.Name = "vRetractGroup21";
			// 
			// vRetractGroup21.vPanelContainer
			// 
			this.vRetractGroup21.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vTextBox3);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vLabel4);
			this.vRetractGroup21.vPanelContainer.Location = new System.Drawing.Point(18, 21);
			this.vRetractGroup21.vPanelContainer.Name = "_vPanelContainer";
			this.vRetractGroup21.vPanelContainer.Size = new System.Drawing.Size(558, 59);
			this.vRetractGroup21.vPanelContainer.TabIndex = 2;
			this.vRetractGroup21.Size = new System.Drawing.Size(576, 83);
			this.vRetractGroup21.TabIndex = 0;
			this.vRetractGroup21.Title = "Options du journal";
			// 
			// vTextBox3
			// 
			this.vTextBox3.ForceColor = false;
			this.vTextBox3.Location = new System.Drawing.Point(365, 6);
			this.vTextBox3.Name = "vTextBox3";
			this.vTextBox3.Size = new System.Drawing.Size(52, 20);
			this.vTextBox3.SupportTransparency = false;
			this.vTextBox3.TabIndex = 2;
			this.vTextBox3.Text = "7";
			this.vTextBox3.TextInterieur = "";
			// 
			// vLabel4
			// 
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(16, 9);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(335, 16);
			this.vLabel4.TabIndex = 1;
			this.vLabel4.Text = "Nombre de jours de journaux système que le service doit conserver :";
			// 
			// fileSchemaGroupeMagasins
			// 
			this.fileSchemaGroupeMagasins.Table = "groupe_magasins";
			// 
			// vContextMenu1
			// 
			this.vContextMenu1.ColorBar = System.Drawing.SystemColors.Highlight;
			this.vContextMenu1.IconMenu = null;
			this.vContextMenu1.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMenuItem1,
            this.vMenuItem2,
            this.menuItem1,
            this.menuItemDepuisStore});
			// 
			// vMenuItem1
			// 
			this.vMenuItem1.Image = null;
			this.vMenuItem1.ImageFromIconPack = null;
			this.vMenuItem1.Index = 0;
			this.vMenuItem1.OwnerDraw = true;
			this.vMenuItem1.Text = "Importer depuis un fichier...";
			this.vMenuItem1.Click += new System.EventHandler(this.vMenuItem1_Click);
			// 
			// vMenuItem2
			// 
			this.vMenuItem2.Image = null;
			this.vMenuItem2.ImageFromIconPack = null;
			this.vMenuItem2.Index = 1;
			this.vMenuItem2.OwnerDraw = true;
			this.vMenuItem2.Text = "Importer directement depuis le service...";
			this.vMenuItem2.Click += new System.EventHandler(this.vMenuItem2_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Image = null;
			this.menuItem1.ImageFromIconPack = null;
			this.menuItem1.Index = 2;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.Text = "-";
			// 
			// menuItemDepuisStore
			// 
			this.menuItemDepuisStore.Image = null;
			this.menuItemDepuisStore.ImageFromIconPack = null;
			this.menuItemDepuisStore.Index = 3;
			this.menuItemDepuisStore.OwnerDraw = true;
			this.menuItemDepuisStore.Text = "Depuis le magasin de certificats publiques de Exemplum Logiciels ...";
			this.menuItemDepuisStore.Click += new System.EventHandler(this.menuItemDepuisStore_Click);
			// 
			// avRechFileGroupeMagasinsCli
			// 
			this.avRechFileGroupeMagasinsCli.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileGroupeMagasinsCli.Enabled = false;
			this.avRechFileGroupeMagasinsCli.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileGroupeMagasinsCli.IgnoreRef = "";
			this.avRechFileGroupeMagasinsCli.Location = new System.Drawing.Point(382, 47);
			this.avRechFileGroupeMagasinsCli.Name = "avRechFileGroupeMagasinsCli";
			this.avRechFileGroupeMagasinsCli.Size = new System.Drawing.Size(167, 21);
			this.avRechFileGroupeMagasinsCli.TabIndex = 4;
			this.avRechFileGroupeMagasinsCli.TableToUse = AvTextBox.AvRechFile.table.GROUPE_MAGASINS;
			// 
			// vLabel3
			// 
			this.vLabel3.AutoSize = true;
			this.vLabel3.Location = new System.Drawing.Point(310, 50);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(66, 13);
			this.vLabel3.TabIndex = 3;
			this.vLabel3.Text = "Fichier client";
			// 
			// vLabel22
			// 
			this.vLabel22.AutoSize = true;
			this.vLabel22.Location = new System.Drawing.Point(33, 50);
			this.vLabel22.Name = "vLabel22";
			this.vLabel22.Size = new System.Drawing.Size(83, 13);
			this.vLabel22.TabIndex = 1;
			this.vLabel22.Text = "Stock && Gestion";
			// 
			// VisualRepRecord
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.conteneurTabForm);
			this.IdTable = "r.no_rep_replicateur";
			this.Name = "VisualRepRecord";
			this.Size = new System.Drawing.Size(607, 457);
			this.SqlSelect = resources.GetString("$this.SqlSelect");
			this.conteneurTabForm.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.vGroupBox4.ResumeLayout(false);
			this.vGroupBox4.PerformLayout();
			this.vGroupBox3.ResumeLayout(false);
			this.vGroupBox2.ResumeLayout(false);
			this.vGroupBox2.PerformLayout();
			this.vGroupBox1.ResumeLayout(false);
			this.vTabPageFRep.ResumeLayout(false);
			this.vGroupBox6.ResumeLayout(false);
			this.vGroupBox6.PerformLayout();
			this.vGroupBox5.ResumeLayout(false);
			this.vGroupBox5.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.vRetractGroup24.vPanelContainer.ResumeLayout(false);
			this.vRetractGroup24.vPanelContainer.PerformLayout();
			this.vRetractGroup24.ResumeLayout(false);
			this.vRetractGroup24.PerformLayout();
			this.vRetractGroup23.vPanelContainer.ResumeLayout(false);
			this.vRetractGroup23.vPanelContainer.PerformLayout();
			this.vRetractGroup23.ResumeLayout(false);
			this.vRetractGroup23.PerformLayout();
			this.vRetractGroup22.vPanelContainer.ResumeLayout(false);
			this.vRetractGroup22.vPanelContainer.PerformLayout();
			this.vRetractGroup22.ResumeLayout(false);
			this.vRetractGroup22.PerformLayout();
			this.vRetractGroup21.vPanelContainer.ResumeLayout(false);
			this.vRetractGroup21.vPanelContainer.PerformLayout();
			this.vRetractGroup21.ResumeLayout(false);
			this.vRetractGroup21.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void vButton3_Click(object sender, System.EventArgs e)
		{
            // Does nothing when no certificate is loaded; the button is also disabled in that
            // case.
            if(_LoadedCertif != null) X509Certificate2UI.DisplayCertificate(_LoadedCertif);
		}

		private void vMenuItem2_Click(object sender, System.EventArgs e)
		{
			// Warns first, because the certificate fetched this way comes from a connection that
			// does not check it.
			MessageBox.Show(FindForm(),
				LoadResources.LoadPack.Translate("Vous avez souhaité importer le certificat de ce service de réplication directement depuis ce dernier.") + "\n" +
				LoadResources.LoadPack.Translate("Nous vous conseillons de grandement étudier la cohérence des données importées, telle que l'emprunte numérique du certificat ou son émetteur."),
				LoadResources.LoadPack.Translate("Importation de certificat"), MessageBoxButtons.OK);

			Traitment traitment = new Traitment();
			traitment.Title = LoadResources.LoadPack.Translate("Importation du certificat");
			traitment.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Connexion au service"), LoadResources.LoadPack.Translate("Le programme se connecte au service afin de lui demander son certificat..."), false));


			traitment.TraitmentProc += new Traitment.TraitmentEventHandler(ImportCertifFromService_TraitmentProc);
			traitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(ImportCertifFromService_TraitmentComplete);
				

			
			// Host and port are passed as raw text; the background procedure converts the port, so
			// a non-numeric port makes it throw.
			traitment.ContextData = new object[] {vTextBox1.Text, vTextBox2.Text };
			traitment.BeginExecute(FindForm());

		}

		private void ImportCertifFromService_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
                // The certificate is taken only when the background work ended without error; the
                // result may still be null, and PublishCertificate then shows the missing message.
                this._LoadedCertif = (X509Certificate2)Source.ContextReturnData;

				PublishCertificate();
			}
		}

		private void ImportCertifFromService_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			// Progress for the single step runs out of 100: 25 before connecting, then 50 more
			// once the certificate is read.
			Stats.ChangeToStep(0, 100);
			Stats.CurrentNbMade += 25;

			X509Certificate2 cert = null;
			// RepStream récupère le certificat du service lors de sa connexion.
			RepStream comm = new RepStream();
			try
			{
				OpenConfig config = new OpenConfig();
				// Certificate checking is turned off so the connection can open even though no
				// certificate is trusted yet.
				config.ignore_certificate = true;
				config.LogInEmergencyMode = true;

				comm.Open(Source, ((object[])Source.ContextData)[0].ToString(), "", "", config, Convert.ToInt32(((object[])Source.ContextData)[1]));
                cert = comm.ServiceCertificate;
				Stats.CurrentNbMade += 50;
			}
			finally
			{
				comm.Close();
				// The connection is closed and the result stored even when Open throws; the result
				// is then null and the completion handler ignores it because Error is set.
				Source.ContextReturnData = cert;
			}
			
		}

		private void vButton1_Click(object sender, System.EventArgs e)
		{
			// on affiche le menu contextuel !
			vContextMenu1.Show((Control)sender, new Point(0,0));
		}

		private void vMenuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog dlg = new OpenFileDialog();
				
				// The default extension is .p12; the filter offers PEM, CRT, CER and PKCS#12
				// files.
				dlg.DefaultExt = "*.p12";
				dlg.CheckFileExists = true;
				dlg.CheckPathExists = true;
				dlg.Filter = LoadResources.LoadPack.Translate("Certificat au format PEM") + "|*.pem|" + LoadResources.LoadPack.Translate("Certificat au format CRT") + "|*.crt|" + LoadResources.LoadPack.Translate("Certificat au format CER") + "|*.cer|" + LoadResources.LoadPack.Translate("Certificat au format PKCS#12") + "|*.p12";
				dlg.Multiselect = false;
				dlg.RestoreDirectory = true;
				dlg.Title = LoadResources.LoadPack.Translate("Choisissez le certificat de ce service...");
				
				if (dlg.ShowDialog() == DialogResult.OK)
				{
                    X509Certificate2 cert = null;
					// Only names ending in lowercase ".p12" ask for a password, with a
					// case-sensitive comparison; ".P12" goes to the plain constructor below.
					if (dlg.FileName.EndsWith(".p12"))
					{
						CertPassword getpw = new CertPassword();
						if (getpw.ShowDialog() == DialogResult.OK)
						{
							// An empty password uses the constructor without a password;
							// cancelling the password dialog leaves the current certificate
							// unchanged.
							if (getpw.PasswordSet != "")
								cert = new X509Certificate2(dlg.FileName, getpw.PasswordSet);
							else
								cert = new X509Certificate2(dlg.FileName);
						}
						else
							return;
					}
					else
						cert = new X509Certificate2(dlg.FileName);


					this._LoadedCertif = cert;
					
					PublishCertificate();
				}
			}
			catch(Exception exc)
			{
				// Any load error is only logged, and the previous certificate and label stay as
				// they were.
				ULog.AppLog.Error(exc);
			}

		}

		private void menuItemDepuisStore_Click(object sender, System.EventArgs e)
		{
			StoreCertificatesChooser cc = new StoreCertificatesChooser();
			// The choice is read when the chooser gives control back to its owner form, not when
			// ShowOwned returns.
			cc.ApresParentReactive += new System.EventHandler(storecert_chooser_ApresParentReactive);
			cc.ShowOwned(this.FindForm());
		}

		private void storecert_chooser_ApresParentReactive(object sender, System.EventArgs e)
		{
			StoreCertificatesChooser cc = (StoreCertificatesChooser)sender;
            // A closed chooser with no selection leaves the current certificate unchanged.
            if (cc.ChoosedCertificate!=null)
			{
                _LoadedCertif = cc.ChoosedCertificate;
				PublishCertificate();

			}
		}

		private void vButtonDelock_Click(object sender, System.EventArgs e)
		{
			// Only a Yes answer unlocks host and port; the button is then disabled because there
			// is nothing left to unlock.
			if (MessageBox.Show(LoadResources.LoadPack.Translate("Attention, merci de confirmer que vous souhaitez modifier le nom de la machine qui héberge ce service de réplication. Un mauvais paramétrage peut entraîner l'arrêt du fonctionnement du système de réplication.") + " " +
				LoadResources.LoadPack.Translate("Ne faîtes rien si vous n'êtes pas sûr et certain de savoir précisemment ce que vous êtes en train de faire. ") + "\n" +
				LoadResources.LoadPack.Translate("Souhaitez-vous confirmer votre action ?"), LoadResources.LoadPack.Translate("Attention!"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				vTextBox1.Enabled = true;
				vTextBox2.Enabled = true;
				vButtonDelock.Enabled = false;
			}
		}

		private void vCheckPartielle_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Both store-group pickers follow the partial-filtering box; CheckData and FillFields
			// still read their Choix values whatever their enabled state.
			avRechFileGroupeMagasins.Enabled = vCheckPartielle.Checked;
			avRechFileGroupeMagasinsCli.Enabled = vCheckPartielle.Checked;
		}

		private void avRechFileRep_DataValidated(object sender, System.EventArgs e)
		{
			if (avRechFileRep.Choix!="")
			{
				vCheckPartielle.Enabled = true;
			}
			else
			{
				// Clearing the parent also unchecks partial filtering, which through
				// CheckStateChanged disables both store-group pickers.
				vCheckPartielle.Enabled = false;
				vCheckPartielle.Checked = false;
			}
		}


    
	}
}
