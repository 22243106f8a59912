/*
 * Shows the replication services in repBrowseMem1 and lets the user create, delete, control,
 * export and import them. The constructor enables buttons according to the current rights and
 * profile. Acquisition starts in Shown and stops in OnClosed. Export runs a series of
 * SQLDirectReader queries into local collections and assembles them into an ExportSchema, which is
 * saved as XML on a background Traitment. Import loads such a file, applies the options chosen in
 * ConfigImportSchemaRep and sends it as an "importschrep" query. The control buttons go through
 * ChangeActions, which builds rep_replicateur updates of the action bitmask, sends them and
 * refreshes the list when the answer is a success.
 */
using AvForm;
using LienSGBDM;
using Listes;
using LoadResources;
using NetworkLayer.Comm;
using RepClient;
using RepGestionBase.Replication;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using logger;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using System.Linq;
using Parametrage.Replication;
using IOLicence;
using System.Xml.Serialization;
using RepClient.Utilitaires;
using static RepClient.Utilitaires.ExpSchema;
using RepCommon.Constantes;
using RepGestionBase;
using DesignProgress;
using System.IO;
using TemplateObjet.API;
using TemplateObjet.Data.Enums;
using System.Collections;

namespace Rensaren.Configuration
{
	public partial class VisualRepConf : VForm
	{
        #region Déclarations

        #endregion

        #region Constructeur / Destructeur
        /// <summary>
        /// Usage générique des fonctions
        /// </summary>
        public VisualRepConf()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Without MANAGEREPLICATION only the token planner is disabled. The check below can
            // disable it again, so it ends up enabled only when both rights are held.
            if ( !SGBDM.Replicateur.CurrentRights.ContainsAll( CSTRights.MANAGEREPLICATION ) )
            {
                vButtonTokenPlanner.Enabled = false;
            }
    
            // Without CONFIGREPLICATION the form becomes read-only. The create, modify and delete
            // buttons, token management and export are all turned off.
            if ( !SGBDM.Replicateur.CurrentRights.ContainsAll( CSTRights.CONFIGREPLICATION ) )
			{
				//pas de bouton de création sur la liste des réseaux
				vButtonCreate.Enabled = false;
				// vButtonTemplate6 is the delete button and vButtonTemplate5 the modify button, as
				// InitializeComponent sets them up.
				vButtonTemplate6.Enabled = false;
				vButtonTemplate5.Enabled = false;
                vButtonTokenPlanner.Enabled = false;

                //Supprime les possibilités de création et de suppression
                repBrowseMem1.BModifier = null;
				// InitializeComponent links the three buttons to the list through BCreer,
				// BModifier and BSupprimer. Setting these to null unlinks them, so the list no
				// longer has those buttons to drive. Disabling the buttons alone would leave that
				// link in place.
				repBrowseMem1.BSupprimer = null;
				repBrowseMem1.BCreer = null;

                // Export is disabled along with the other configuration actions, so a user without
                // CONFIGREPLICATION cannot write the schema to a file.
                vButtonExport.Enabled = false;

            }

            // Import stays enabled only when the current user's No_Profil string equals "16384"
            // and the current service is the master. If either test fails, the button is disabled.
            // This test does not depend on the rights checked above.
            if ( Parametre.CurrentUser.Params.No_Profil != "16384" || !SGBDM.Replicateur.CurrentService.IsMasterRep )
            {
                vButtonImport.Enabled = false;
            }

            // The progress bar inside vGroupBoxControl is given to the list, which uses it to show
            // its acquisition cycles. This must happen before Shown calls OnStart.
            repBrowseMem1.SetProgressBar( this.vProgressBar1 );
        }
		#endregion

		#region Méthodes protégées
		/// <summary>
		/// La méthode OnClosed est appelée lorsque la fenêtre est fermée.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
            // The finally block makes sure repBrowseMem1.OnClose runs even if base.OnClosed
            // throws, so acquisition started in Shown is always stopped.
            try
            {
			    base.OnClosed ( e );
            }
            finally
            {
                repBrowseMem1.OnClose ();
            }
		}
		#endregion

		/// <summary>
		/// Wired to vClose, which is also the form's CancelButton, so pressing Escape ends here as
		/// well.
		/// </summary>
		private void vButtonTemplate1_Click(object sender, System.EventArgs e)
		{
			Close();	
		}

		#region Méthodes événementielles
		/// <summary>
		/// Raised by the list before it creates a record. The licence's replicator count is
		/// compared with the number of rows already listed. For example, with 3 licensed and 3
		/// rows, 3 &lt;= 3 sets Cancel and shows the message; with 4 licensed, creation goes on.
		/// </summary>
		private void repBrowseMem1_EventCreation(object sender, Listes.BrowseEventDataArgs e)
		{
			int NbLicReplicateurs = SGBDM.Replicateur.CurrentLicence.Replicateurs;
			if ( NbLicReplicateurs <= repBrowseMem1.Items.Count )
			{
				e.Cancel = true;
				// The licence count is inserted into the message with StringFormat, and the title
				// is translated.
				MessageBox.Show ( this ,
								   "Votre licence ne vous autorise pas d\'avoir plus de {0} services de réplication. Vous ne pouvez donc pas en configurer de nouveaux.".StringFormat( NbLicReplicateurs ),
								   "Impossible de créer de nouvelles configurations".Translate() ,
								   MessageBoxButtons.OK );
			}
		}

		/// <summary>
		/// Raised by the list before it deletes a record. The checks apply only when a row is
		/// validly selected and the first quarantine entry converts to "0", meaning a direct
		/// deletion. Any other value leaves e.Cancel untouched.
		/// </summary>
		private void browse1_EventSuppression(object sender, Listes.BrowseEventDataArgs e)
		{
            if (repBrowseMem1.SelectValide())
            {
                RepBrowseMemData data = (RepBrowseMemData)repBrowseMem1.SelectedItem.Tag;

                // Convert.ToString is used so the entry is compared as text, whatever type it
                // holds.
                if (Convert.ToString(e.Quarantaines[0]) == "0")
                {   // on ne gère pas les quarantaines, on supprime !!!
                    // The checks run in order: no parent (supervisor), then children, then tokens.
                    // Only the first match cancels and logs its error; later conditions are not
                    // reported.
                    if ( data.Parent == null )
                    {
                        e.Cancel = true;
                        ULog.AppLog.Error("Vous ne pouvez pas supprimer un service de réplication identifié comme superviseur");
                    }
                    else if ( data.Childs.Length > 0 )
                    {
                        e.Cancel = true;
                        ULog.AppLog.Error("Vous ne pouvez pas supprimer un service de réplication qui possède des fils. Supprimez ces derniers d'abord !");
                    }
                    else if ( data.NbTokens > 0 )
                    {
                        e.Cancel = true;
                        // The token count fills the {0} placeholder in the logged message.
                        ULog.AppLog.Error("Il existe {0} jetons sur ce service de réplication, vous ne pouvez pas supprimer les services s'ils sont utilisés. Rapatrier d'abord tous les jetons, ou invalidez les.", data.NbTokens );
                    }
                    // The irreversible-deletion warning is shown only if no check cancelled. Any
                    // answer other than Yes cancels as well.
                    if ( !e.Cancel && MessageBox.Show(
                        "Les services de réplication ne permettent pas la mise en quarantaine !".Translate() + "\n" +
                        "Le service de réplication sera purement et simplement DETRUIT.".Translate() + "\n\n" +
                        "Cette opération est irréversible et entraînera la perte définitive des tâches automatisées qui lui sont assignées. Etes-vous sûr de vouloir continuer ?".Translate(),
                        "!! ATTENTION !!".Translate(),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                }
            }
		}

		/// <summary>
		/// Handles a replication answer. On success the list is regenerated; otherwise the message
		/// is wrapped in a RepException and logged.
		/// </summary>
		private void SendedTrMsg(RepMessage Msg)
		{
			if(Msg.AnswerCode == (uint)RepAnswerCode.Success)
			{
				repBrowseMem1.GeneListe();
			}
			else
			{
				ULog.AppLog.Error(new RepException(Msg));
			}
		}

		/// <summary>
		/// A double-click on a valid selection acts as if the modify button had been clicked,
		/// reusing that button's handling.
		/// </summary>
		private void avRepView1_DoubleClick(object sender, System.EventArgs e)
		{
            if (repBrowseMem1.SelectValide())
            {
                vButtonTemplate5.PerformClick();
            }
		}

        /// <summary>
        /// The planner is shown as an owned window. When control returns to this form
        /// (ApresParentReactive), the list is regenerated so token counts and statuses reflect any
        /// changes.
        /// </summary>
        private void vButtonTokenPlanner_Click(object sender, EventArgs e)
        {
            TokenPlanner tokenPlanner = new TokenPlanner();
            tokenPlanner.ApresParentReactive += (Sender, ea) =>
            {
                repBrowseMem1.GeneListe();
            };
            tokenPlanner.ShowOwned(this);
        }

        #endregion

        #region Export
        /// <summary>
        /// Runs each query in turn with the same progress object. Each reader's DatasTraitment
        /// handler is registered before Execute and fills a collection captured from this method.
        /// Service rows are kept in a dictionary keyed by no_rep_replicateur so that later crontab
        /// and token queries can attach to them. Every other table goes into a list, and all of
        /// them are copied into exportSchema at the end.
        /// </summary>
        public ExportSchema CalculExport ( ProgressTraitment CalculTraitment)
        {
            ExportSchema exportSchema = new ExportSchema();

            // Keyed by service id. Dictionary.Add throws if a query ever returned the same id
            // twice.
            Dictionary<string, ExpSchemaRep> servicesReplication = new Dictionary<string, ExpSchemaRep>();

            // rep_replicateur is joined to itself as rp to fetch the master's url and port. Only
            // rows whose service, store and company all have quarantaine = 0 are kept. Columns are
            // read by position, so their order must match the GetXxx indexes below.
            string sql = "SELECT r.no_rep_replicateur, r.no_magasin, r.no_replicateur_maitre, r.url, r.port, r.complete_name, r.pem_certificate, ";
            sql += "r.repconf, r.extraconf, m.code_magasin, rp.url, rp.port, r.no_groupe_magasins, r.action FROM rep_replicateur AS r LEFT JOIN magasin AS m USING(no_magasin) LEFT JOIN societe USING(no_societe) ";
            sql += "LEFT JOIN rep_replicateur AS rp ON (rp.no_rep_replicateur = r.no_replicateur_maitre) WHERE r.quarantaine = 0 and m.quarantaine = 0 and societe.quarantaine = 0";

            SQLDirectReader sqlReader = new SQLDirectReader(SGBDM.ListeConnexions, sql );
            sqlReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while ( SqlDataResult.DataReader.Read() )
                {
                    ExpSchemaRep rep = new ExpSchemaRep();
                    // Column 0 serves both as the dictionary key and as the service's own id.
                    string idKey = SqlDataResult.DataReader.GetString ( 0 );
                    rep.No_Rep_Replicateur = idKey;
                    rep.No_Magasin = SqlDataResult.DataReader.GetString ( 1 );
                    rep.No_Replicateur_Maitre = SqlDataResult.DataReader.GetString ( 2 );
                    rep.URL = SqlDataResult.DataReader.GetString ( 3 );
                    rep.Port = SqlDataResult.DataReader.GetInt32 ( 4 );
                    rep.CompleteName = SqlDataResult.DataReader.GetString ( 5 );
                    rep.PEMCertificate = SqlDataResult.DataReader.GetString ( 6 );
                    rep.RepConf = SqlDataResult.DataReader.GetString ( 7 );
                    rep.ExtraConf = SqlDataResult.DataReader.GetString ( 8 );
                    rep.CodeMagasin = SqlDataResult.DataReader.GetInt32 ( 9 );
                    // Columns 10 and 11 come from rp, the master service, not from the row itself.
                    rep.ParentServiceURL = SqlDataResult.DataReader.GetString ( 10 );
                    rep.ParentServicePort = SqlDataResult.DataReader.GetInt32 ( 11 );
                    rep.No_Groupe_Magasins = SqlDataResult.DataReader.GetString ( 12 );
                    rep.Action = SqlDataResult.DataReader.GetInt32 ( 13 );
                    servicesReplication.Add ( idKey, rep );
                }
            };
            // The crontab and token steps look up entries in the dictionary filled here, so this
            // query has to run first.
            sqlReader.Execute(CalculTraitment);

            // les cron tabs
            SQLDirectReader sqlReader1 = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_rep_replicateur, libelle, p.utilisateur, minutes, heures, jom, mois, annee, jos, operation, args, options, lastexecution, nextexecution FROM crontab LEFT JOIN profil p USING(no_profil) JOIN magasin AS m USING(no_magasin) LEFT JOIN societe USING(no_societe) LEFT JOIN rep_replicateur AS r USING(no_rep_replicateur)  WHERE p.quarantaine = 0 and m.quarantaine = 0 and societe.quarantaine = 0 and r.quarantaine = 0" );
            // Crontab rows are joined to profile, store, company and service, keeping only those
            // with quarantaine = 0 on each.
            sqlReader1.DatasTraitment += ( SQLDirectReader Reader, SQLReaderResult SqlDataResult ) =>
            {
                while ( SqlDataResult.DataReader.Read() )
                {
                    string idKey = SqlDataResult.DataReader.GetString ( 0 );
                    ExpSchemaCronTab expSchemaCronTab = new ExpSchemaCronTab();
                    expSchemaCronTab.Libelle = SqlDataResult.DataReader.GetString ( 1 ).Style();
                    expSchemaCronTab.User = SqlDataResult.DataReader.GetString ( 2 );
                    expSchemaCronTab.Minutes = SqlDataResult.DataReader.GetString ( 3 );
                    expSchemaCronTab.Heures = SqlDataResult.DataReader.GetString ( 4 );
                    expSchemaCronTab.Jom = SqlDataResult.DataReader.GetString ( 5 );
                    expSchemaCronTab.Mois = SqlDataResult.DataReader.GetString ( 6 );
                    expSchemaCronTab.Annee = SqlDataResult.DataReader.GetString ( 7 );
                    expSchemaCronTab.Jos = SqlDataResult.DataReader.GetString ( 8 );
                    expSchemaCronTab.Operation = SqlDataResult.DataReader.GetString ( 9 );
                    expSchemaCronTab.Args = SqlDataResult.DataReader.GetString ( 10 );
                    expSchemaCronTab.Options = SqlDataResult.DataReader.GetString ( 11 );
                    expSchemaCronTab.Lastexecution = SqlDataResult.DataReader.GetDateTime ( 12 );
                    expSchemaCronTab.Nextexecution = SqlDataResult.DataReader.GetDateTime ( 13 );
                    // A crontab whose service is not in the dictionary is dropped without notice,
                    // so only crontabs of exported services appear in the file.
                    if ( servicesReplication.ContainsKey ( idKey ) )
                    {
                        servicesReplication [ idKey ].ListesCronTab.Add ( expSchemaCronTab );
                    }
                }
            };
            sqlReader1.Execute ( CalculTraitment );
            
            // jetons hors service de replication
            SQLDirectReader sqlReader2 = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_rep_replicateur, COUNT(type), type FROM rep_token JOIN rep_replicateur AS r USING(no_rep_replicateur) JOIN magasin AS m USING(no_magasin) LEFT JOIN societe USING(no_societe) WHERE m.quarantaine = 0 and societe.quarantaine = 0 and r.quarantaine = 0 GROUP BY type, no_rep_replicateur" );
            // Tokens are counted per service and per type. The count is read as a string and
            // converted with int.Parse, and the type is cast to TokenKind.
            sqlReader2.DatasTraitment += ( SQLDirectReader Reader, SQLReaderResult SqlDataResult ) =>
            {
                while ( SqlDataResult.DataReader.Read() )
                {
                    string idKey = SqlDataResult.DataReader.GetString ( 0 );
                    String count = SqlDataResult.DataReader.GetString ( 1 );
                    IOLicence.TokenKind kind = ( IOLicence.TokenKind )SqlDataResult.DataReader.GetInt32 ( 2 );

                    // Because the query groups by type and service, each pair usually appears
                    // once. Assigning to an existing key keeps the last value rather than
                    // throwing.
                    if ( servicesReplication [ idKey ].NbJetons.ContainsKey ( kind ) )
                        servicesReplication [ idKey ].NbJetons [ kind ] = int.Parse ( count );
                    else
                        servicesReplication [ idKey ].NbJetons.Add ( kind, int.Parse ( count ) );
                }
            };
            sqlReader2.Execute ( CalculTraitment );

            // The remaining tables are gathered into independent lists with no lookup between
            // them. Each list is turned into an array of the schema at the end.
            List<ExpSchemaMagasin > magasins = new List<ExpSchemaMagasin>();
            List<ExpSchemaParamBase > paramsBase = new List<ExpSchemaParamBase>();
            List<ExpSchemaParamMagasin > paramsMagasin = new List<ExpSchemaParamMagasin>();
            List<ExpSchemaParamMagasinProfil > paramsMagasinProfil= new List<ExpSchemaParamMagasinProfil>();
            List<ExpSchemaParamProfil > paramsProfil = new List<ExpSchemaParamProfil>();
            List<ExpSchemaProfil > profils = new List<ExpSchemaProfil>();
            List<ExpSchemaGroupeProfils> groupeprofils = new List<ExpSchemaGroupeProfils>();
            List<ExpSchemaGroupeProfilsComposition> groupeprofilscompositions = new List<ExpSchemaGroupeProfilsComposition>();
            List<ExpSchemaSociete > societes = new List<ExpSchemaSociete>();
            List<ExpSchemaSequencePhoto> sequencesPhoto = new List<ExpSchemaSequencePhoto>();
            List<ExpSchemaMonnaie > monnaies = new List<ExpSchemaMonnaie>();
            List<ExpSchemaGroupeMagasins> GroupesMagasins = new List<ExpSchemaGroupeMagasins>();

            // les societes
            sql = "SELECT no_societe, no_pays, no_sequencephoto, nom, adresse1, adresse2, adresse3, code_postal, ville, tel1, fax, date_exercice, siret, ordrecheque, mail1, web1 FROM societe WHERE quarantaine = 0";

            SQLDirectReader sqlReader3 = new SQLDirectReader(SGBDM.ListeConnexions,sql);
            sqlReader3.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while ( SqlDataResult.DataReader.Read() )
                {
                    ExpSchemaSociete societe = new ExpSchemaSociete();

                    societe.No_societe = SqlDataResult.DataReader.GetString ( 0 );
                    societe.No_pays = SqlDataResult.DataReader.GetString ( 1 );
                    societe.No_sequencephoto = SqlDataResult.DataReader.GetString ( 2 );
                    societe.Nom = SqlDataResult.DataReader.GetString ( 3 );
                    societe.Adresse1 = SqlDataResult.DataReader.GetString ( 4 );
                    societe.Adresse2 = SqlDataResult.DataReader.GetString ( 5 );
                    societe.Adresse3 = SqlDataResult.DataReader.GetString ( 6 );
                    societe.Code_postal = SqlDataResult.DataReader.GetString ( 7 );
                    societe.Ville = SqlDataResult.DataReader.GetString ( 8 );
                    societe.Tel = SqlDataResult.DataReader.GetString ( 9 );
                    societe.Fax = SqlDataResult.DataReader.GetString ( 10 );
                    societe.Date_exercice = SqlDataResult.DataReader.GetDateTime ( 11 );
                    societe.Siret = SqlDataResult.DataReader.GetString ( 12 );
                    societe.Ordrecheque = SqlDataResult.DataReader.GetString ( 13 );
                    societe.Mail = SqlDataResult.DataReader.GetString ( 14 );
                    societe.Web = SqlDataResult.DataReader.GetString ( 15 );

                    societes.Add ( societe );
                }
            };
            sqlReader3.Execute(CalculTraitment);
            {
                // Rows are ordered by group id, so all stores of a group are contiguous. A change
                // of id closes the current group. For example, rows (A,1),(A,2),(B,5) add group A
                // with [1,2] when B is read, and group B with [5] after the loop.
                SQLDirectReader sqlReader4 = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT gm.no_groupe_magasins, gm.libelle, mag.code_magasin FROM groupe_magasins AS gm LEFT JOIN magasin_groupe AS mg USING(no_groupe_magasins) LEFT JOIN magasin AS mag USING (no_magasin) LEFT JOIN societe USING(no_societe) WHERE gm.quarantaine = 0 AND mag.quarantaine = 0 and societe.quarantaine = 0 ORDER BY gm.no_groupe_magasins" );
                sqlReader4.DatasTraitment += ( SQLDirectReader Reader, SQLReaderResult SqlDataResult ) =>
                {
                    // An empty string means no group has been read yet, so the first row never
                    // triggers a flush.
                    string lastGroupId = "";
                    ExpSchemaGroupeMagasins groupeMagasins = new ExpSchemaGroupeMagasins ();
                    while ( SqlDataResult.DataReader.Read() )
                    {
                        String idGroup = SqlDataResult.DataReader.GetString ( 0 );
                        if ( lastGroupId != "" && lastGroupId != idGroup )
                        {
                            GroupesMagasins.Add ( groupeMagasins );
                            groupeMagasins = new ExpSchemaGroupeMagasins ();
                        }
                        groupeMagasins.No_Groupe_Magasins = idGroup;
                        groupeMagasins.Libelle = SqlDataResult.DataReader.GetString ( 1 );
                        // Libelle is overwritten on each row of the same group; only the store
                        // codes accumulate.
                        groupeMagasins.Magasins.Add ( SqlDataResult.DataReader.GetInt32 ( 2 ) );
                        lastGroupId = idGroup;
                    }
                    // Flushes the last group after the loop. With no rows, the empty initial
                    // object has no stores and is not added.
                    if ( groupeMagasins.Magasins.Count > 0 )
                        GroupesMagasins.Add ( groupeMagasins );
                };
                sqlReader4.Execute ( CalculTraitment );
            }

            // les magasins
            sql = "SELECT m.no_magasin, m.code_magasin, m.no_societe, m.no_pays, m.no_monnaies, m.no_double_monnaie, m.nom, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, m.tel1, m.tel2, m.tel3, m.fax, m.mail1, m.web1, m.flag, m.code_depot, m.jourouverture FROM magasin as m LEFT JOIN societe USING(no_societe) WHERE m.quarantaine = 0 and societe.quarantaine = 0";

            // Stores are exported with their company, country, currency and address fields. Only
            // stores whose company is also out of quarantine are kept.
            SQLDirectReader sqlReader5 = new SQLDirectReader(SGBDM.ListeConnexions,sql);
            sqlReader5.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaMagasin magasin = new ExpSchemaMagasin();

                    magasin.No_magasin = SqlDataResult.DataReader.GetString(0);
                    magasin.Code_Magasin = SqlDataResult.DataReader.GetString(1);
                    magasin.No_societe = SqlDataResult.DataReader.GetString(2);
                    magasin.No_pays = SqlDataResult.DataReader.GetString(3);
                    magasin.No_monnaies = SqlDataResult.DataReader.GetString(4);
                    if (magasin.No_double_monnaie != "")
                        magasin.No_double_monnaie = SqlDataResult.DataReader.GetString(5);
                    magasin.Nom = SqlDataResult.DataReader.GetString(6);
                    magasin.Adresse1 = SqlDataResult.DataReader.GetString(7);
                    magasin.Adresse2 = SqlDataResult.DataReader.GetString(8);
                    magasin.Adresse3 = SqlDataResult.DataReader.GetString(9);
                    magasin.Code_postal = SqlDataResult.DataReader.GetString(10);
                    magasin.Ville = SqlDataResult.DataReader.GetString(11);
                    magasin.Tel1 = SqlDataResult.DataReader.GetString(12);
                    magasin.Tel2 = SqlDataResult.DataReader.GetString(13);
                    magasin.Tel3 = SqlDataResult.DataReader.GetString(14);
                    magasin.Fax = SqlDataResult.DataReader.GetString(15);
                    magasin.Mail = SqlDataResult.DataReader.GetString(16);
                    magasin.Web = SqlDataResult.DataReader.GetString(17);
                    // Flag is read as an integer; most other columns here are read as strings.
                    magasin.Flag = SqlDataResult.DataReader.GetInt32(18);
                    magasin.Code_depot = SqlDataResult.DataReader.GetString(19);
                    magasin.JourOuverture = SqlDataResult.DataReader.GetString(20);

                    magasins.Add(magasin);
                }
            };
            sqlReader5.Execute(CalculTraitment);

            // les profils
            sql = "SELECT p.no_profil, p.no_sequencephoto, p.no_magasin, p.utilisateur, p.password, p.type_prog, p.sqlpoint, p.rights, p.startprog, p.icon, p.flag, p.datafilters, p.tel, p.poste, p.email, p.work, p.workhourstart, p.workhourend, p.workstrdays, p.workstrmonths, p.outside_allowed FROM profil as p LEFT JOIN magasin AS mag USING (no_magasin) LEFT JOIN societe USING(no_societe) WHERE p.quarantaine = 0 AND mag.quarantaine = 0 and societe.quarantaine = 0";

            // Profiles are exported with their stored password and rights columns as read, along
            // with their working-hours fields.
            SQLDirectReader sqlReader6 = new SQLDirectReader(SGBDM.ListeConnexions,sql);
            sqlReader6.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaProfil profil = new ExpSchemaProfil();

                    profil.No_profil = SqlDataResult.DataReader.GetString(0);
                    profil.No_sequencephoto = SqlDataResult.DataReader.GetString(1);
                    profil.No_magasin = SqlDataResult.DataReader.GetString(2);
                    profil.Utilisateur = SqlDataResult.DataReader.GetString(3);
                    profil.Password = SqlDataResult.DataReader.GetString(4);
                    profil.Type_prog = SqlDataResult.DataReader.GetString(5);
                    profil.Sqlpoint = SqlDataResult.DataReader.GetString(6);
                    profil.Rights = SqlDataResult.DataReader.GetString(7);
                    profil.Startprog = SqlDataResult.DataReader.GetString(8);
                    profil.Icon = SqlDataResult.DataReader.GetString(9);
                    profil.Flag = SqlDataResult.DataReader.GetInt32(10);
                    profil.Datafilters = SqlDataResult.DataReader.GetString(11);
                    profil.Tel = SqlDataResult.DataReader.GetString(12);
                    profil.Poste = SqlDataResult.DataReader.GetString(13);
                    profil.Mail = SqlDataResult.DataReader.GetString(14);
                    profil.Work = SqlDataResult.DataReader.GetInt32(15);
                    // Work hours are read as DateTime values; days and months are kept as strings.
                    profil.Workhourstart = SqlDataResult.DataReader.GetDateTime(16);
                    profil.Workhourend = SqlDataResult.DataReader.GetDateTime(17);
                    profil.Workstrdays = SqlDataResult.DataReader.GetString(18);
                    profil.Workstrmonths = SqlDataResult.DataReader.GetString(19); 
                    profil.Outsideallowed = SqlDataResult.DataReader.GetInt32(20);


                    profils.Add(profil);
                    
                }

            };
            sqlReader6.Execute(CalculTraitment);

            // les groupes profils
            sql = "SELECT p.no_groupe_profils, p.groupname, p.rights FROM groupe_profils as p WHERE p.quarantaine = 0 ";

            // Profile groups are read with their name and rights only; membership comes from the
            // next query.
            SQLDirectReader sqlReader10 = new SQLDirectReader(SGBDM.ListeConnexions, sql);
            sqlReader10.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaGroupeProfils groupeprofil = new ExpSchemaGroupeProfils();

                    groupeprofil.no_groupe_profils = SqlDataResult.DataReader.GetString(0);
                    groupeprofil.groupname = SqlDataResult.DataReader.GetString(1);
                    groupeprofil.rights = SqlDataResult.DataReader.GetString(2);
    
                    groupeprofils.Add(groupeprofil);
                }

            };
            sqlReader10.Execute(CalculTraitment);

            // les groupes profils compositions
            sql = "SELECT p.groupname, pp.utilisateur, gp.actif FROM groupe_profils_composition as gp LEFT JOIN groupe_profils as p USING(no_groupe_profils) LEFT JOIN profil AS pp USING(no_profil) WHERE p.quarantaine = 0 and pp.quarantaine = 0  ";

            // Compositions store the group name and user name rather than their ids, so the link
            // survives in the file without the numeric keys. actif is read as a boolean.
            SQLDirectReader sqlReader11 = new SQLDirectReader(SGBDM.ListeConnexions, sql);
            sqlReader11.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaGroupeProfilsComposition groupeprofilscomposition = new ExpSchemaGroupeProfilsComposition();

                    groupeprofilscomposition.groupname = SqlDataResult.DataReader.GetString(0);
                    groupeprofilscomposition.profils = SqlDataResult.DataReader.GetString(1);
                    groupeprofilscomposition.actif = SqlDataResult.DataReader.GetBoolean(2);

                    groupeprofilscompositions.Add(groupeprofilscomposition);
                }

            };
            sqlReader11.Execute(CalculTraitment);

            // les paramsbase
            SQLDirectReader sqlReader7 = new SQLDirectReader(SGBDM.ListeConnexions,"SELECT no_params_base, params_key, params_value, flag FROM params_base WHERE quarantaine = 0");
            // Base parameters have no store or profile link, so only their own quarantaine is
            // checked.
            sqlReader7.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaParamBase paramBase = new ExpSchemaParamBase();
                    paramBase.No_ParamsBase = SqlDataResult.DataReader.GetString(0);
                    paramBase.Params_key = SqlDataResult.DataReader.GetString(1);
                    paramBase.Params_value = SqlDataResult.DataReader.GetString(2);
                    paramBase.Flag = SqlDataResult.DataReader.GetInt32(3);

                    paramsBase.Add(paramBase);
                }

            };
            sqlReader7.Execute(CalculTraitment);

            // les paramsmagasins
            sql = "SELECT pm.no_params_magasin, pm.no_magasin, pm.params_key, pm.params_value, pm.flag FROM params_magasin as pm LEFT JOIN magasin AS mag USING (no_magasin) LEFT JOIN societe USING(no_societe) WHERE pm.quarantaine = 0 and mag.quarantaine = 0 and societe.quarantaine = 0";
            // Store parameters are kept only when the store and its company are out of quarantine
            // too.
            SQLDirectReader sqlReader8 = new SQLDirectReader(SGBDM.ListeConnexions, sql);
            sqlReader8.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaParamMagasin t_paramMagasin = new ExpSchemaParamMagasin();
                    t_paramMagasin.No_params_magasin = SqlDataResult.DataReader.GetString(0);
                    t_paramMagasin.No_magasin = SqlDataResult.DataReader.GetString(1);
                    t_paramMagasin.Params_key = SqlDataResult.DataReader.GetString(2);
                    t_paramMagasin.Params_value = SqlDataResult.DataReader.GetString(3);
                    t_paramMagasin.Flag = SqlDataResult.DataReader.GetInt32(4);

                    paramsMagasin.Add(t_paramMagasin);
                }

            };
            sqlReader8.Execute(CalculTraitment);

            // les paramsmagasinprofil
            sql = "SELECT pm.no_params_magasin_profil, pm.no_magasin, pm.no_profil, pm.params_key, pm.params_value, pm.flag FROM params_magasin_profil as pm LEFT JOIN magasin USING(no_magasin) LEFT JOIN societe USING(no_societe) LEFT JOIN profil USING(no_profil) WHERE pm.quarantaine = 0 and magasin.quarantaine = 0 and profil.quarantaine = 0  and societe.quarantaine = 0";
            // Store-profile parameters require the parameter, store, profile and company all to
            // have quarantaine = 0.
            SQLDirectReader sqlReader9 = new SQLDirectReader(SGBDM.ListeConnexions,sql);
            sqlReader9.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaParamMagasinProfil paramMagasinProfil = new ExpSchemaParamMagasinProfil();
                    paramMagasinProfil.No_params_magasin_profil = SqlDataResult.DataReader.GetString(0);
                    paramMagasinProfil.No_magasin = SqlDataResult.DataReader.GetString(1);
                    paramMagasinProfil.No_profil = SqlDataResult.DataReader.GetString(2);
                    paramMagasinProfil.Params_key = SqlDataResult.DataReader.GetString(3);
                    paramMagasinProfil.Params_value = SqlDataResult.DataReader.GetString(4);
                    paramMagasinProfil.Flag = SqlDataResult.DataReader.GetInt32(5);

                    paramsMagasinProfil.Add(paramMagasinProfil);
                }

            };
            sqlReader9.Execute(CalculTraitment);

            // les paramsprofil 
            SQLDirectReader sqlReader13 = new SQLDirectReader(SGBDM.ListeConnexions,"SELECT pm.no_params_profil, pm.no_profil, pm.params_key, pm.params_value, pm.flag FROM params_profil as pm LEFT JOIN profil USING(no_profil) LEFT JOIN magasin USING(no_magasin) LEFT JOIN societe USING(no_societe) WHERE pm.quarantaine = 0 and profil.quarantaine = 0 and magasin.quarantaine = 0 and societe.quarantaine = 0");
            sqlReader13.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaParamProfil paramProfil = new ExpSchemaParamProfil();
                    paramProfil.No_params_profil = SqlDataResult.DataReader.GetString(0);
                    paramProfil.No_profil = SqlDataResult.DataReader.GetString(1);
                    paramProfil.Params_key = SqlDataResult.DataReader.GetString(2);
                    paramProfil.Params_value = SqlDataResult.DataReader.GetString(3);
                    paramProfil.Flag = SqlDataResult.DataReader.GetInt32(4);

                    paramsProfil.Add(paramProfil);
                }

            };
            sqlReader13.Execute(CalculTraitment);

            // les monnaies
            SQLDirectReader sqlReader12 = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_monnaies, nom, symbole, code_int, flag FROM monnaies WHERE quarantaine = 0");
            // For currencies, flag is read as a string, unlike the integer Flag of the other
            // tables.
            sqlReader12.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ExpSchemaMonnaie monnaie = new ExpSchemaMonnaie();

                    monnaie.no_monnaie = SqlDataResult.DataReader.GetString(0);
                    monnaie.nom = SqlDataResult.DataReader.GetString(1);
                    monnaie.symbole = SqlDataResult.DataReader.GetString(2);
                    monnaie.code_int = SqlDataResult.DataReader.GetString(3);
                    monnaie.flag = SqlDataResult.DataReader.GetString(4);

                    monnaies.Add(monnaie);
                }
            };

            sqlReader12.Execute(CalculTraitment);

            // The array is sized from the dictionary and filled in its enumeration order; idx ends
            // equal to Count.
            exportSchema.Services = new ExpSchemaRep [ servicesReplication.Count ];
            int idx = 0;
            foreach ( ExpSchemaRep esr in servicesReplication.Values )
                exportSchema.Services [ idx++ ] = esr;

            // The lists become arrays in the same order their rows were read.
            exportSchema.Magasins = magasins.ToArray();
            exportSchema.ParamsBase = paramsBase.ToArray();
            exportSchema.ParamsMagasin = paramsMagasin.ToArray();
            exportSchema.ParamsMagasinProfil = paramsMagasinProfil.ToArray();
            exportSchema.ParamsProfil = paramsProfil.ToArray();
            exportSchema.Profils = profils.ToArray();
            exportSchema.GroupeProfil = groupeprofils.ToArray();
            exportSchema.GroupeProfilsCompositions = groupeprofilscompositions.ToArray();
            exportSchema.Societes = societes.ToArray();
            exportSchema.SequencesPhoto = sequencesPhoto.ToArray();
            exportSchema.Monnaies = monnaies.ToArray();
            exportSchema.GroupesMagasins = GroupesMagasins.ToArray();

            return exportSchema;
        }

        /// <summary>
        /// Asks for an XML file, then runs CalculExport inside a Traitment. Source serves both as
        /// the progress of every query and as the owner of the work, and the result is written to
        /// the chosen file. Cancelling the dialog does nothing.
        /// </summary>
        private void vButtonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveas = new SaveFileDialog();
            saveas.Title = "Exporter le schéma de réplication".Translate();
            // AddExtension with the single XML filter makes a name typed without an extension get
            // ".xml".
            saveas.AddExtension = true;
            saveas.Filter = "Fichier XML|*.xml";
            saveas.RestoreDirectory = true;

            if (saveas.ShowDialog(this) == DialogResult.OK)
            {
                DesignProgress.Traitment progressTraitment = new DesignProgress.Traitment ( "Exportation en cours".Translate() );
                progressTraitment.TraitmentProc += ( Traitment Source, ProgressStats Stats ) =>
                {
                    // synthese des datas
                    ExportSchema exportSchema = CalculExport ( Source );
                    exportSchema.SaveToXmlFile ( saveas.FileName );
                };

                // BeginExecute starts the work with this form as owner; the click handler returns
                // without waiting for the export to finish.
                progressTraitment.BeginExecute ( this );
            }
        }

        #endregion


        #region Import
        /// <summary>
        /// Two confirmations guard the import: the options dialog must return OK and the warning
        /// must be answered Yes. Only then does the block below run.
        /// </summary>
        private void vButtonImport_Click(object sender, EventArgs e)
        {
            ConfigImportSchemaRep configImport = new ConfigImportSchemaRep();
            if ( configImport.ShowDialog(this) == DialogResult.OK )
                if ( MessageBox.Show("L'importation de ce fichier modifiera profondément le schéma de réplication actuel. Etes-vous sûr de vouloir continuer ?".Translate(), "Confirmation d'importation".Translate(), MessageBoxButtons.YesNo) == DialogResult.Yes )

            { 
                // The added step tells the user about the courtesy wait the service takes before
                // importing and that they will be disconnected.
                DesignProgress.Traitment progressTraitment = new DesignProgress.Traitment("Importation en cours".Translate());

                progressTraitment.Stats.AddStep(new ProgressStep("Attente de courtoisie".Translate(), "Le service de réplication donne quelques secondes aux terminaux actuellement connectés pour finir leur opération en cours puis procèdera à l'importation du schéma. Vous serez alors déconnecté...".Translate(), false));

                progressTraitment.TraitmentProc += ( Traitment Source, ProgressStats Stats ) =>
                {
                    try
                    {
                        // LoadFromXmlFile returning null is turned into an exception, so an
                        // unreadable file goes through the same logging path as a failed send.
                        ExportSchema expSchema = ExportSchema.LoadFromXmlFile(configImport.Path);

                        if (expSchema == null)
                        {
                            throw new Exception("Importation du fichier XML impossible : le fichier est probablement invalide !");
                        }

                        // on fixe les options d'importations via les flags contenues dans le schéma pour etre sur de transmettre les choix  de l'utilisateur
                        expSchema.traiterMagasins = configImport.ImporterMagasins;
                        expSchema.traiterProfils = configImport.ImporterProfils;
                        expSchema.traiterServices = configImport.ImporterServices;
                        // The deletion options are copied along with the import options, so the
                        // service receives every choice made in ConfigImportSchemaRep.
                        expSchema.DelProfils = configImport.SupprimerProfils;
                        expSchema.DelServices = configImport.SupprimerServices;
                        
                        // envoi des instructions
                        RepMessage instructionsResult = SGBDM.Replicateur.Send(Source, VNWPacket.BuildQuery("importschrep", expSchema.ToXml()));

                        // A non-success answer becomes a RepException. On success nothing more is
                        // done here; no list refresh follows.
                        if (instructionsResult.AnswerCode != (uint)RepAnswerCode.Success)
                        {
                            throw new RepException(instructionsResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure, whether loading, sending or the answer, is logged here
                        // and not rethrown, so the Traitment body itself always ends normally.
                        ULog.AppLog.Error(ex);
                    }
                };

                progressTraitment.BeginExecute ( this );
            }
        }
        #endregion

        #region Actions sur les réplications profondes

        /// <summary>
        /// The group box follows SelectValide. Each button is enabled if at least one selected
        /// service allows it. Resync needs a parent; Authorize needs the Stop bit; Block needs a
        /// parent and no Stop bit. For example, a root without Stop plus a child with Stop enables
        /// Authorize and Resync but not Block.
        /// </summary>
        private void repBrowseMem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            bool cond = true;
            vGroupBoxControl.Enabled = repBrowseMem1.SelectValide();
            bool enableBlock = false;
            bool enableAutorize = false;
            bool enableResynch = false;
            foreach (BListViewItem it in repBrowseMem1.GetMultiSelect())
            {
                RepBrowseMemData data = (RepBrowseMemData) it.Tag;
                if ( data.Parent != null )
                {
                    enableResynch |= cond;
                }

                // Stop being set makes a service a candidate for Authorize. Otherwise, if it has a
                // parent, it is a candidate for Block; a root is never blocked.
                if ((data.Actions & RepActions.Stop) == RepActions.Stop) enableAutorize |= cond;
                else
                {
                    if ( data.Parent != null )
                        enableBlock |= cond;
                }
            }

            vButtonAuthorize.Enabled = enableAutorize;
            vButtonBlock.Enabled = enableBlock;
            vButtonResync.Enabled = enableResynch;
        }

        /// <summary>
        /// Turns list items into their RepBrowseMemData tags and delegates to the overload that
        /// builds the instructions.
        /// </summary>
        private void ChangeActions ( RepActions Actions, bool Add, bool IgnoreIfPresent, IEnumerable<BListViewItem> Rep, DateTime? resyncDate = null)
        {
            List<RepBrowseMemData > reps = new List<RepBrowseMemData>();
            foreach (BListViewItem it in Rep)
            {
                reps.Add((RepBrowseMemData) it.Tag);
            }
            ChangeActions(Actions, Add, IgnoreIfPresent, reps, resyncDate);
        }

        /// <summary>
        /// Returns true as soon as any item shares at least one bit with Actions; an empty sequence
        /// gives false.
        /// </summary>
        private bool Already( RepActions Actions, IEnumerable<BListViewItem> Rep )
        {
            foreach ( BListViewItem it in Rep )
            {
                if ( ( ( ( RepBrowseMemData )it.Tag).Actions & Actions ) > 0 ) return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one rep_replicateur update per service whose filtered mask is not empty and sends
        /// them together. Add selects "|" to set the bits or "&amp; ~" to clear them, so the same
        /// method serves Block and Authorize, or planning and cancelling a resync.
        /// </summary>
        private void ChangeActions(RepActions Actions, bool Add, bool IgnoreIfPresent , IEnumerable<RepBrowseMemData> Reps, DateTime? resyncDate = null)
        {
            // construction des instructions
            String term = Add ? "|" : "& ~";

            Instructions ins = new Instructions();

            foreach (RepBrowseMemData data in Reps)
            {
                RepActions filteredActions = Actions;
                // A service without a parent loses the Reset, Restart, Stop and Resynchro bits.
                // For example, Block on a root alone filters Stop to None, so no instruction is
                // built for it.
                if ( data.Parent == null )
                {
                    // on retire, quelle que soit l'action, les commandes reseau
                    filteredActions = filteredActions & (~(RepActions.Reset | RepActions.Restart | RepActions.Stop | RepActions.Resynchro));
                }
                // IgnoreIfPresent tests the unfiltered Actions against the service's current bits.
                // Any overlap skips the service entirely.
                if ( IgnoreIfPresent && ( data.Actions & Actions ) > 0 ) filteredActions = RepActions.None;

                if (filteredActions != RepActions.None)
                { 
                    // The numeric action field carries the mask and the term chosen above, so the
                    // update combines the bits with the stored value rather than replacing it.
                    UField actionField = new UField("action", (int)filteredActions, "+", "");
                    actionField.IsNumeric = true;
                    actionField.Action = term;
                    // synchro_a_faire is written only when adding exactly Resynchro with a date.
                    // The date is formatted with FormatSQLDateTime; vButtonResync_Click passes it
                    // already in universal time.
                    if ( Add && Actions == RepActions.Resynchro && resyncDate != null)
                    {
                        ins.Add(
                            new InstructionUpdate("rep_replicateur", 
                                new Field [] { actionField , new Field("synchro_a_faire", StringSQL.FormatSQLDateTime( resyncDate.Value ) ) },
                                                  data.Id));
                    }
                    else
                    {
                        ins.Add(
                            new InstructionUpdate("rep_replicateur", new Field[] {actionField}, data.Id));
                    }
                }
            }
            // If every service was filtered out, nothing is sent and the group box stays as it
            // was. Otherwise it is disabled until a later selection change sets it again from
            // SelectValide.
            if (ins.Count > 0)
            {
                vGroupBoxControl.Enabled = false;
                SGBDM.SendToReplicateur(this, "Envoi commande au service".Translate(), RepPriorities.ASAP, (Result) =>
                    {
                        try
                        {
                            // A non-success answer is logged as a RepException and the list is not
                            // regenerated. A success regenerates the list so the new bits show.
                            if (Result.AnswerCode != (uint) RepAnswerCode.Success)
                                throw (new RepException(Result));
                            repBrowseMem1.GeneListe();
                        }
                        catch (Exception ex)
                        {
                            ULog.AppLog.Error(ex);
                        }
                    }, JobTypes.Normal, ins);
            }
        }

        /// <summary>
        /// Block sets the Stop bit on every selected service that has a parent.
        /// </summary>
        private void vButtonBlock_Click(object sender, EventArgs e)
        {
            ChangeActions(RepActions.Stop, true, false, repBrowseMem1.GetMultiSelect());
        }

        /// <summary>
        /// Authorize clears the Stop bit, using the same filtering as Block.
        /// </summary>
        private void vButtonAuthorize_Click(object sender, EventArgs e)
        {
            ChangeActions(RepActions.Stop, false, false, repBrowseMem1.GetMultiSelect());
        }

        /// <summary>
        /// If all selected services with a pending resync share one NextSynchro, the planner opens
        /// on that date. For example, two services at the same instant prefill it, while a third at
        /// another instant sets same to false and leaves the planner empty. With no pending resync,
        /// d stays MinValue and nothing is prefilled.
        /// </summary>
        private void vButtonResync_Click(object sender, EventArgs e)
        {
            List<BListViewItem> selected = repBrowseMem1.GetMultiSelect();
            // on calcule l'état des resynchro à venir
            bool same = true;
            DateTime d = DateTime.MinValue;
            foreach ( BListViewItem it in selected )
            {
                RepBrowseMemData data = ( RepBrowseMemData )it.Tag;
                if ( ( data.Actions & RepActions.Resynchro) > 0 )
                {
                    if ( d == DateTime.MinValue)
                    {
                        d = data.NextSynchro;
                    }
                    else
                    if ( d != data.NextSynchro)
                    {
                        same = false;
                        break;
                    }
                }
            }

            // The planner's answer is handled when control returns to this form, not right after
            // ShowOwned.
            ResyncPlanner resyncPlan = new ResyncPlanner();
            if ( same && d != DateTime.MinValue )
            {
                resyncPlan.DateChoosed = d.ToLocalTime();
            }
            resyncPlan.ApresParentReactive += ( snd, e2 ) =>
            {
                if ( resyncPlan.DialogResult == DialogResult.OK )
                {
                    // DateTime.MaxValue from the planner means the pending resync is cancelled, so
                    // the Resynchro bit is cleared with no date.
                    if ( resyncPlan.DateChoosed == DateTime.MaxValue )
                    {
                        ChangeActions ( RepActions.Resynchro, false, false, selected);
                    }
                    else
                    {
                        // The date is converted back to universal time before it is stored. The
                        // prefill above shows the stored value in local time, so the two
                        // conversions must stay paired.
                        ChangeActions ( RepActions.Resynchro, true, false, selected, resyncPlan.DateChoosed.ToUniversalTime () );
                    }
                }
            };
            // Shown as an owned window; the handler above checks its DialogResult once it closes.
            resyncPlan.ShowOwned(this);
        }

        private void vButtonRepair_Click(object sender, EventArgs e)
        {
            // Repair sets ResyncAll on the selected services through the same update path as the
            // other actions.
            ChangeActions(RepActions.ResyncAll, true, false, repBrowseMem1.GetMultiSelect());
        }

        #endregion

        /// <summary>
        /// Acquisition is started only once the window is shown, which pairs with OnClose in OnClosed.
        /// </summary>
        private void VisualRepConf_Shown(object sender, EventArgs e)
        {
            repBrowseMem1.OnStart();
        }
    }
}
