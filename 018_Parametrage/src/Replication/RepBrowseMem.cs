/*
 * Shows the replication services as a list view that refreshes itself on a timer. Each one-second
 * tick advances a progress bar. Once the refresh interval has passed and the owning form is
 * visible, the tick sends a status request to the replicator and then regenerates the list. Status
 * notices that arrive are stored in a dictionary keyed by "host:port", under a lock shared with
 * the row renderer that reads them. After each generation, rows are merged with the database rows
 * by id, rows that are gone are dropped, and the interval is scaled to the row count.
 * SetProgressBar must come before OnStart, and OnClose undoes OnStart.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesignProgress;
using RepClient;
using RepGestionBase;
using RepGestionSQL;
using VegaControl;
using Listes;
using Browse;
using RepCommon;
using RepCommon.Constantes;
using LoadResources;
using System.Text;
using TemplateObjet;
using NetworkLayer.Comm;
using Filters;
using TemplateObjet.ParamsControl;
using RepClient.RepMessaging;
using LienSGBDM;

namespace Parametrage.Replication
{
	/// <summary>
	/// Classe de gestion de la liste des tâches de réplication
	/// </summary>
	public class RepBrowseMem : BrowseMem<RepBrowseMemData>
	{
		#region Inner classes
		/// <summary>
		/// Holds the last status notice received for one service, together with the local time it
		/// arrived, so that GetLiveState can ignore notices that are too old.
		/// </summary>
		private class LiveState
		{
			public DateTime UpdateDate = DateTime.Now;
			public RepState State;
			/// <summary>
			/// Overwrites the state and restamps the arrival time with the current time, so each
			/// new notice renews the freshness window.
			/// </summary>
			public void Update(RepState State)
			{
				this.UpdateDate = DateTime.Now;
				this.State = State;
			}
		}
		#endregion

		#region Variables privées
		private BColumnHeader bColumnHeaderIconSync;
		private BColumnHeader bColumnHeaderIconRepair;
		private BColumnHeader bColumnHeaderIconBlocked;
		private BColumnHeader bColumnHeaderIconRestore;
		private BColumnHeader bColumnHeaderIconOnLive;
		private BColumnHeader bColumnHeaderRepName;
		private BColumnHeader bColumnHeaderHost;
		private BColumnHeader bColumnHeaderPort;
		private BColumnHeader bColumnHeaderParent;
		private BColumnHeader bColumnHeaderMag;
		private BColumnHeader bColumnHeaderLatingAll;
		private BColumnHeader bColumnHeaderLatingPR;
		private BColumnHeader bColumnHeaderLastSynchro;
		private Timer vTimer;
		private VProgressBar vProgress;
		private BStyle bStyleRetardSnd;
		private BStyle bStyleRetardRec;
		private BStyle bStyleRepBlock;
		private BStyle bStyleRepRestore;
		private BStyle bStyleRepRepair;
		private BStyle bStyleRepSync;
		private BStyle bStyleOffLine;
		private BStyle bStyleOnline;
		private BStyle bStyleSemiOnline;
		/// <summary>
		/// Seconds between two refreshes. It is also the progress bar maximum and part of the
		/// freshness limit in GetLiveState. The database pass sets it to 15, 30 or 60 depending on
		/// the row count.
		/// </summary>
		private int _RefreshTime = 15;
		/// <summary>
		/// Starts far in the past, so the first tick finds the interval already elapsed and
		/// refreshes at once.
		/// </summary>
		private DateTime _LastRefresh = new DateTime(2000, 1, 1);
		/// <summary>
		/// Keyed by the trimmed, lower-cased host, a colon and the port. The notice handler and the
		/// row renderer build the key the same way, so case or padding differences in the host name
		/// still match.
		/// </summary>
		private Dictionary<string, LiveState> _LiveStates = new Dictionary<string, LiveState>();
		#endregion

		#region Constructeur / Destructeur
		public RepBrowseMem()
			: base()
		{
			// A one-second tick drives both the progress bar animation and the check for whether a
			// refresh is due.
			vTimer = new Timer();
			vTimer.Interval = 1000;
			vTimer.Tick += new EventHandler(vTimer_Tick);

			bColumnHeaderRepName = new BColumnHeader();
			bColumnHeaderHost = new BColumnHeader();
			bColumnHeaderPort = new BColumnHeader();
			bColumnHeaderParent = new BColumnHeader();
			bColumnHeaderMag = new BColumnHeader();
			bColumnHeaderLatingPR = new BColumnHeader();
			bColumnHeaderLatingAll = new BColumnHeader();
			bColumnHeaderLastSynchro = new BColumnHeader();

			bStyleRetardSnd = new BStyle(this);
			bStyleRetardRec = new BStyle(this);
			bStyleRepBlock = new BStyle(this);
			bStyleRepRestore = new BStyle(this);
			bStyleRepRepair = new BStyle(this);
			bStyleRepSync = new BStyle(this);
			bStyleOffLine = new BStyle(this);
			bStyleOnline = new BStyle(this);
			bStyleSemiOnline = new BStyle(this);

			bStyleRetardSnd.Image = LoadPack.GetImage("RepLateOut");
			bStyleRetardRec.Image = LoadPack.GetImage("RepLateIn");
			bStyleRepBlock.Image = LoadPack.GetImage("RepBlocked");
			bStyleRepRestore.Image = LoadPack.GetImage("RepRestore");
			bStyleRepRepair.Image = LoadPack.GetImage("RepReview");
			bStyleRepSync.Image = LoadPack.GetImage("RepSync");
			bStyleOffLine.Image = LoadPack.GetImage("drpl_off");
			bStyleOnline.Image = LoadPack.GetImage("drpl_onc");
			bStyleSemiOnline.Image = LoadPack.GetImage("drpl_on");

			bColumnHeaderIconSync = new BColumnHeader();
			bColumnHeaderIconRepair = new BColumnHeader();
			bColumnHeaderIconBlocked = new BColumnHeader();
			bColumnHeaderIconRestore = new BColumnHeader();
			bColumnHeaderIconOnLive = new BColumnHeader();
			// Called directly so the icon columns get their fixed widths before they are
			// configured. The same handler runs again on every column resize, so these widths are
			// restored after any resize.
			RepBrowseMem_EventResizeColonne(this, EventArgs.Empty);
			bColumnHeaderIconSync.Control.Controls[0].Enabled = false;
			bColumnHeaderIconRepair.Control.Controls[0].Enabled = false;
			bColumnHeaderIconBlocked.Control.Controls[0].Enabled = false;
			bColumnHeaderIconRestore.Control.Controls[0].Enabled = false;
			bColumnHeaderIconOnLive.Control.Controls[0].Enabled = false;
			bColumnHeaderIconSync.Text = "Synchronisation demandée";
			bColumnHeaderIconRepair.Text = "En réparation de réplication";
			bColumnHeaderIconBlocked.Text = "Bloqué";
			bColumnHeaderIconRestore.Text = "Restauration de la base";
			bColumnHeaderIconOnLive.Text = "Etat général";

			bColumnHeaderRepName.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderRepName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderRepName.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderRepName.FormatChamp = ColumnCasing.CasingLowerGererAccent;
			bColumnHeaderRepName.IconPackImg = null;
			bColumnHeaderRepName.ListView = this;
			bColumnHeaderRepName.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderRepName.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderRepName.Text = "Nom du service de réplication";
			bColumnHeaderRepName.Width = 200;
			bColumnHeaderRepName.ImageIndex = 0;
			bColumnHeaderRepName.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderRepName.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderRepName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderRepName.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderRepName.FormatChamp = ColumnCasing.CasingLowerGererAccent;
			bColumnHeaderRepName.IconPackImg = null;
			bColumnHeaderRepName.ListView = this;
			bColumnHeaderRepName.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderRepName.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderRepName.Text = "Nom du service de réplication";
			bColumnHeaderRepName.Width = 200;
			bColumnHeaderRepName.ImageIndex = 0;
			bColumnHeaderHost.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderHost.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderHost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderHost.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderHost.FormatChamp = ColumnCasing.CasingNormal;
			bColumnHeaderHost.IconPackImg = null;
			bColumnHeaderHost.ListView = this;
			bColumnHeaderHost.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderHost.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderHost.Text = "Hôte";
			bColumnHeaderHost.Width = 110;
			bColumnHeaderPort.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderPort.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderPort.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderPort.IconPackImg = null;
			bColumnHeaderPort.ListView = this;
			bColumnHeaderPort.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderPort.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderPort.Text = "Port";
			bColumnHeaderPort.Width = 50;
			bColumnHeaderPort.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			bColumnHeaderParent.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderParent.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderParent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderParent.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderParent.FormatChamp = ColumnCasing.CasingNormal;
			bColumnHeaderParent.IconPackImg = null;
			bColumnHeaderParent.ListView = this;
			bColumnHeaderParent.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderParent.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderParent.Text = "Service de réplication superviseur";
			bColumnHeaderParent.Width = 200;
			bColumnHeaderMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderMag.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderMag.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderMag.IconPackImg = null;
			bColumnHeaderMag.ListView = this;
			bColumnHeaderMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderMag.Text = "Magasin géré";
			bColumnHeaderMag.Width = 90;
			bColumnHeaderLatingPR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingPR.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderLatingPR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingPR.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderLatingPR.IconPackImg = null;
			bColumnHeaderLatingPR.ListView = this;
			bColumnHeaderLatingPR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderLatingPR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingPR.Text = "Retard (pr)";
			bColumnHeaderLatingPR.Width = 70;
			bColumnHeaderLatingPR.FormatChamp = ColumnCasing.TimeSpanApproximation;
			// The late columns hold a number of seconds that FormatageRetard turns into text: "-"
			// for -1, empty for 0, and an approximate duration otherwise.
			bColumnHeaderLatingPR.procStyle = FormatageRetard;
			bColumnHeaderLatingAll.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingAll.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderLatingAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingAll.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderLatingAll.IconPackImg = null;
			bColumnHeaderLatingAll.ListView = this;
			bColumnHeaderLatingAll.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderLatingAll.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLatingAll.Text = "Retard (ts)";
			bColumnHeaderLatingAll.Width = 70;
			bColumnHeaderLatingAll.FormatChamp = ColumnCasing.TimeSpanApproximation;
			bColumnHeaderLatingAll.procStyle = FormatageRetard;
			bColumnHeaderLastSynchro.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLastSynchro.ColForeColor = System.Drawing.Color.Black;
			bColumnHeaderLastSynchro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLastSynchro.ForeColor = System.Drawing.SystemColors.ControlText;
			bColumnHeaderLastSynchro.IconPackImg = null;
			bColumnHeaderLastSynchro.ListView = this;
			bColumnHeaderLastSynchro.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			bColumnHeaderLastSynchro.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			bColumnHeaderLastSynchro.Text = "Dernière synchro.";
			bColumnHeaderLastSynchro.Width = 70;
			bColumnHeaderLastSynchro.FormatChamp = ColumnCasing.TimeSpanApproximation;
			bColumnHeaderLastSynchro.procStyle = FormatageRetard;

			// Order matters: RepBrowseMem_AppelLigneParLigne fills each row with modules by
			// position, and its first thirteen entries follow this column order.
			Columns.AddRange(new BColumnHeader[] {
				bColumnHeaderIconBlocked,
				bColumnHeaderIconRepair,
				bColumnHeaderIconSync,
				bColumnHeaderIconRestore,
				bColumnHeaderIconOnLive,
				bColumnHeaderRepName,
				bColumnHeaderHost,
				bColumnHeaderPort,
				bColumnHeaderParent,
                bColumnHeaderMag,
                bColumnHeaderLatingPR,
				bColumnHeaderLatingAll,
				bColumnHeaderLastSynchro
				});

			StyleCase.Add(bStyleRetardSnd);
			StyleCase.Add(bStyleRetardRec);
			StyleCase.Add(bStyleRepBlock);
			StyleCase.Add(bStyleRepRestore);
			StyleCase.Add(bStyleRepRepair);
			StyleCase.Add(bStyleRepSync);
			StyleCase.Add(bStyleOffLine);
			StyleCase.Add(bStyleOnline);
			StyleCase.Add(bStyleSemiOnline);

			AutoFormat.ForceFormat(bColumnHeaderMag, FormatHeaderType.BrowseFormatMagMult, "mag");

			MultiSelect = true;
			bColumnHeaderHost.Cacher();
			bColumnHeaderPort.Cacher();
			bColumnHeaderLastSynchro.Cacher();

			// Row rendering, the database merge after generation and the icon width reset are all
			// hooked to the base list events here.
			AppelLigneParLigne += new TAppelLigneParLigne(RepBrowseMem_AppelLigneParLigne);
			ApresGenerationList += new EventHandler(RepBrowseMem_ApresGenerationList);
			EventResizeColonne += new EventHandler(RepBrowseMem_EventResizeColonne);
		}

		/// <summary>
		/// Must be called before OnStart, because the tick and the merge completion use vProgress
		/// without a null check. The maximum starts at the current interval, so the bar is full
		/// exactly when a refresh is due.
		/// </summary>
		public void SetProgressBar(VProgressBar pgctl)
		{
			vProgress = pgctl;
			vProgress.Maximum = _RefreshTime;
		}

		/// <summary>
		/// Pins the status icon columns to 24 pixels and the general state column to 16, whatever
		/// the user did while resizing.
		/// </summary>
		void RepBrowseMem_EventResizeColonne(object sender, EventArgs e)
		{
			bColumnHeaderIconSync.Width = 24;
			bColumnHeaderIconRepair.Width = 24;
			bColumnHeaderIconBlocked.Width = 24;
			bColumnHeaderIconRestore.Width = 24;
			bColumnHeaderIconOnLive.Width = 16;
		}

		/// <summary>
		/// Traitement du timer
		/// </summary>
		private void vTimer_Tick(object sender, EventArgs e)
		{
			// Elapsed time since the last refresh that was actually started; it sets both the bar
			// position and whether to refresh now.
			TimeSpan SinceRefresh = DateTime.Now - _LastRefresh;

			try
			{
				// Swallows the exception thrown when the elapsed seconds exceed the bar maximum,
				// for example while the form is hidden and no refresh is being started.
				vProgress.Value = (int)SinceRefresh.TotalSeconds;
			}
			catch { }

			// With the default 15-second interval, the tick at 15 s resets the bar and starts a
			// refresh.
			if (SinceRefresh.TotalSeconds >= _RefreshTime)
			{
				vProgress.Value = 0;

				Form f = FindForm();

				// When the form is missing or hidden, _LastRefresh is left unchanged, so the next
				// tick tries again right away and the refresh starts as soon as the form is shown.
				if (f != null && f.Visible)
				{
					_LastRefresh = DateTime.Now;

					Traitment t = new Traitment();
					t.QuietTime = 30000;
					t.DeactiveLesSaisie = false;
					t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
					{
						// The status request is sent only while a replicator service is current.
						// The completion handler below regenerates the list either way.
						if (SGBDM.Replicateur.CurrentService != null)
						{
							SGBDM.Replicateur.Send(Source, "CTRLREP GETREPSSTATUS");
						}
					};
					// GeneListe runs when the background work completes, whatever the error
					// argument holds, so the list is rebuilt even when the request failed or was
					// skipped.
					t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
					{
						GeneListe();
					};
					t.BeginExecute(f);
				}
			}
		}

		/// <summary>
		/// Registers the notice handler before the timer starts, so replies to the first request
		/// are not lost. The direct tick call then starts the first refresh without waiting one
		/// second.
		/// </summary>
		public void OnStart()
		{
			SGBDM.Replicateur.InterceptNotice("GREPSTAT", InterceptRepStatNotice);

			vTimer.Start();
			vTimer_Tick(this, EventArgs.Empty);
		}

		/// <summary>
		/// Stops the timer first, so no new request goes out after the notice handler is removed.
		/// </summary>
		public void OnClose()
		{
			vTimer.Stop();
			SGBDM.Replicateur.StopInterceptNotice("GREPSTAT", InterceptRepStatNotice);
		}

		/// <summary>
		/// Parses a status notice as XML and records it for its service. Any parse or lookup
		/// exception is swallowed, leaving the stored states unchanged. The method returns false in
		/// every case.
		/// </summary>
		private bool InterceptRepStatNotice(VNWClient Client, string NoticeHead, string NoticeData)
		{
			try
			{
				RepState State = SerializableXml<RepState>.LoadFromXML(NoticeData.Trim());

				if (State != null)
				{
					// For a notice with host " SRV1 " and port 5000, this builds the key
					// "srv1:5000", the same key a row with host "Srv1" builds.
					string ID = State.ServiceID.Host.Trim().ToLower() + ":" + State.ServiceID.Port;

					// The same lock guards GetLiveState, so a reader never sees the dictionary
					// while an entry is being added or replaced.
					lock (_LiveStates)
					{
						if (_LiveStates.ContainsKey(ID))
						{
							_LiveStates[ID].Update(State);
						}
						else
						{
							LiveState ls = new LiveState();
							ls.Update(State);
							_LiveStates.Add(ID, ls);
						}
					}
				}
			}
			catch { }

			// The result is constant and does not depend on whether the notice was stored.
			return false;
		}

		/// <summary>
		/// Cell formatter for the late columns and the last-synchro column. A null value array
		/// counts as -1 and shows "-".
		/// </summary>
		private string FormatageRetard(IParamsValues ParamValues, IDonneeTransform IDonneeTransform, object[] Values)
		{
			Int32 Retard = -1;

			if (Values != null)
			{
				// Unboxing needs an Int32 in the first slot. Both FormatRetard and the row
				// renderer store int values there.
				Retard = (Int32)Values[0];
			}

			// -1 marks a service without a parent, or missing data, and shows "-". 0 means not
			// late and shows nothing. A positive value such as 5400 becomes an approximate 1.5
			// hour duration.
			if (Retard < 0)
			{
				return "-";
			}
			else if (Retard == 0)
			{
				return "";
			}
			else
			{
				return LoadPack.FormatApproxDuration(new TimeSpan(0, 0, Retard));
			}
		}

		/// <summary>
		/// Evènement : traitement après la génération de la liste
		/// </summary>
		void RepBrowseMem_ApresGenerationList(object sender, EventArgs e)
		{
			if (Liste == null)
				Liste = new List<RepBrowseMemData>();

			// Indexes the current rows by id so that database rows update the existing objects in
			// place. Ids in Liste must be unique, or Dictionary.Add throws. Every row starts
			// marked not updated, and whatever the query does not mark again is removed below.
			Dictionary<string, RepBrowseMemData> iData = new Dictionary<string, RepBrowseMemData>();

			foreach (RepBrowseMemData d in Liste)
			{
				iData.Add(d.Id, d);
				d.Updated = false;
			}

			#region Lire les services en BDD
			// When the connection is down no query runs, so every row keeps Updated false and the
			// whole list is emptied.
			if (SGBDM.ListeConnexions.Connected)
			{
				string magFormat = ProcedureFormatage.ChampSqlMagasin("mag");
				// The store format adds a variable number of comma-separated fields to the select
				// list. The count tells how many values to read after the twelve fixed columns.
				int nbFieldMagFormat = magFormat.Split(',').Length;

				Traitment t = new Traitment();
				t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
				{
					SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT rep.no_rep_replicateur, rep.url, rep.port, rep.no_replicateur_maitre,"
						+ " rep.complete_name, rep.action, rep.snd_mark_medium, rep.rcv_mark_medium, rep.snd_mark_all,"
						+ " rep.rcv_mark_all, rep.last_synchro, rep.synchro_a_faire, " + magFormat + ", (SELECT COUNT(*) FROM rep_token"
						+ " WHERE no_rep_replicateur = rep.no_rep_replicateur) AS nbTokens FROM rep_replicateur AS rep"
						+ " LEFT JOIN magasin AS mag ON (mag.no_magasin = rep.no_magasin) WHERE rep.quarantaine = 0");
					r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
					{
						int nbLigne = 0;
						while (SqlDataResult.DataReader.Read())
						{
							nbLigne++;
							string id = SqlDataResult.DataReader.GetString(0);
							RepBrowseMemData data;

							// A row already shown keeps its object, so references such as other
							// rows' Parent links stay valid across refreshes.
							if (iData.ContainsKey(id))
							{
								data = iData[id];
							}
							else
							{
								data = new RepBrowseMemData();
								data.Id = id;
								iData.Add(data.Id, data);
								Liste.Add(data);
							}

							// Marks the row as still present, so the removal pass below keeps it.
							data.Updated = true;
							data.Hostname = SqlDataResult.DataReader.GetString(1);
							data.Port = Convert.ToUInt16(SqlDataResult.DataReader.GetValue(2));
							data.ServiceName = SqlDataResult.DataReader.GetString(4);
							data.Actions = (RepActions)SqlDataResult.DataReader.GetInt32(5);
							// The stored dates are converted to local time so they can be compared
							// with DateTime.Now in FormatRetard and in the last-synchro delay.
							data.MediumSndLT = SqlDataResult.DataReader.GetDateTime(6).ToLocalTime();
							data.MediumRcvLT = SqlDataResult.DataReader.GetDateTime(7).ToLocalTime();
							data.AllSndLT = SqlDataResult.DataReader.GetDateTime(8).ToLocalTime();
							data.AllRcvLT = SqlDataResult.DataReader.GetDateTime(9).ToLocalTime();
							data.LastSynchro = SqlDataResult.DataReader.GetDateTime(10).ToLocalTime();
							data.NextSynchro = DateTime.MinValue;

							// An empty or null synchro_a_faire leaves NextSynchro at
							// DateTime.MinValue. Otherwise the SQL date text is parsed and made
							// local for the synchro tooltip.
							if (SqlDataResult.DataReader.GetString(11) != null && SqlDataResult.DataReader.GetString(11) != "")
							{
								data.NextSynchro = StringSQL.FromSQLDateTime(SqlDataResult.DataReader.GetString(11)).ToLocalTime();
							}

							// Store fields start at index 12. With a two-field format they are
							// read from 12 and 13, and the token count then comes from 14.
							int nc = 12;
							object[] ms = new Object[nbFieldMagFormat];
							for (int i = 0; i < ms.Length; i++)
							{
								ms[i] = SqlDataResult.DataReader.GetValue(nc++);
							}
							data.MagasinDetails = ms;

							// The token count is the sub-query column that the select list places
							// right after the store fields.
							data.NbTokens = (Int32)SqlDataResult.DataReader.GetInt32(nc++);

							// A null parent id means the service has no supervisor. Such rows show
							// "-" in the late columns.
							string parentId = SqlDataResult.DataReader.GetString(3);
							if (parentId == null)
							{
								data.Parent = null;
							}
							else if (iData.ContainsKey(parentId))
							{
								data.Parent = iData[parentId];
							}
							else
							{
								// A parent not yet seen gets a placeholder row marked updated, so
								// it survives the removal pass. If its own row comes later in the
								// same result, that placeholder is found by id and filled in.
								data.Parent = new RepBrowseMemData();
								data.Parent.Id = parentId;
								data.Parent.Updated = true;
								iData.Add(data.Parent.Id, data.Parent);
								Liste.Add(data.Parent);
							}
						}

						// The interval follows the row count: up to 10 rows gives 15 s, 11 to 50
						// gives 30 s, and more than 50 gives 60 s. For example, 12 rows set 30.
						Int32 ms_1 = 15;

						if (nbLigne > 10)
						{
							ms_1 = 30;
						}

						if (nbLigne > 50)
						{
							ms_1 = 60;
						}

						_RefreshTime = ms_1;
					};
					r.Execute(Source);
              };
              t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
              {
                  // Resizes the progress bar to the new interval, so the bar still fills exactly
                  // when the next refresh is due.
                  vProgress.Maximum = _RefreshTime;
              };
              t.Execute( FindForm() );
            }
            #endregion

			// Rows still marked not updated were not returned by the query and are not a
			// placeholder parent. They are collected first and removed afterwards, because
			// removing them while iterating Liste would break the enumeration.
			List<RepBrowseMemData> ToDelete = null;

			foreach (RepBrowseMemData d in Liste)
			{
				if (!d.Updated)
				{
					if (ToDelete == null)
						ToDelete = new List<RepBrowseMemData>();

					ToDelete.Add(d);
				}
			}

			if (ToDelete != null)
			{
				foreach (RepBrowseMemData d in ToDelete)
				{
					Liste.Remove(d);
				}
			}
		}

		/// <summary>
		/// Returns the stored status only if it arrived less than the interval plus 30 seconds ago.
		/// With a 15 s interval, a notice 46 s old yields null and the row shows as disconnected.
		/// </summary>
		private RepState GetLiveState(string id)
		{
			lock (_LiveStates)
			{
				if (_LiveStates.ContainsKey(id))
				{
					LiveState ls = _LiveStates[id];

					if ((DateTime.Now - ls.UpdateDate).TotalSeconds < _RefreshTime + 30)
					{
						return ls.State;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the seconds by which a date is more than one hour old, or 0 within that hour. A
		/// date 90 minutes ago gives 1800, and a date 20 minutes ago gives 0.
		/// </summary>
		private int FormatRetard(DateTime DT)
		{
			DateTime DecalDTNext = DT.AddSeconds(3600);

			if (DecalDTNext < DateTime.Now)
			{
				return (int)((DateTime.Now - DecalDTNext).TotalSeconds);
			}

			return 0;
		}

		/// <summary>
		/// Builds a late cell from a send date and a receive date. Send lateness is checked first
		/// and wins. Receive lateness is checked only when sending is on time, and the cell style
		/// tells which of the two is shown.
		/// </summary>
		private BListViewModule FormatRetard(RepBrowseMemData DonneeDansListe, DateTime DT_SND, DateTime DT_RCV)
		{
			BListViewModule blvm = new BListViewModule();

			// Services without a parent get -1, which FormatageRetard displays as "-".
			if (DonneeDansListe.Parent == null)
			{
				blvm.donnee = new object[] { -1 };
			}
			else
			{
				// If both send and receive are on time, the cell keeps the default style and holds
				// 0, which is displayed as empty.
				int retard = FormatRetard(DT_SND);

				if (retard > 0)
				{
					blvm.Apparence = (Int32)BListViewModule.TypeApparence.TA_RetardSend;
				}
				else
				{
					retard = FormatRetard(DT_RCV);
					if (retard > 0)
					{
						blvm.Apparence = (Int32)BListViewModule.TypeApparence.TA_RetardRecv;
					}
				}
				blvm.donnee = new object[] { retard };
			}

			return blvm;
		}

		/// <summary>
		/// Builds a status icon cell. It stays empty unless the service's action flags share a bit
		/// with the given flags. In that case the style is applied and the text lists the
		/// description of each matching enum value.
		/// </summary>
		private BListViewModule Iconize(RepBrowseMemData Data, Int32 Style, RepActions Action, DateTime? dateState = null)
		{
			BListViewModule BR = new BListViewModule("");

			// Flags are tested with a bitwise AND, so a cell lights up when any one of its flags
			// is set, not only when all are.
			if ((Data.Actions & Action) > 0)
			{
				BR.Apparence = Style;

				StringBuilder Ttl = new StringBuilder();

				// Enum values equal to 0 never pass the test, so a zero member never appears in
				// the text.
				foreach (RepActions Val in Enum.GetValues(typeof(RepActions)))
				{
					if ((Action & Val) > 0 && (Data.Actions & Val) > 0)
					{
						if (Ttl.Length > 0)
						{
							Ttl.Append(", ");
						}

						Ttl.Append(EnumDescription.ReturnDescription(Val));

						// Only the synchro-wait entry gets the planned date, written in long date
						// form followed by the short time.
						if (dateState != null && (Val == RepActions.WaitForSynchro) && dateState != null)
						{
							Ttl.Append(" le ");
							Ttl.Append(((DateTime)dateState).ToString("D"));
							Ttl.Append(" à ");
							Ttl.Append(((DateTime)dateState).ToShortTimeString());
						}
					}
				}

				BR.Donnee = Ttl.ToString();
			}

			return BR;
		}

		/// <summary>
		/// Evènement appelé sur chaques ligne à l'affichage dans la listview
		/// </summary>
		void RepBrowseMem_AppelLigneParLigne(List<RepBrowseMemData> Liste, RepBrowseMemData DonneeDansListe, BListViewItem Ligne)
		{
			// Builds one row as cell modules in column order. The first thirteen match the
			// columns. The id and a constant "0" follow, and the data object is attached as the
			// row Tag.
			if (DonneeDansListe != null)
			{
				string ParentFullName = "";
				if (DonneeDansListe.Parent != null)
					ParentFullName = DonneeDansListe.Parent.CompleteName;

				int retard = -1;

				// The last-synchro delay is measured only for services with a parent. Others keep
				// -1 and display "-".
				if (DonneeDansListe.Parent != null)
				{
					retard = (int)(DateTime.Now - DonneeDansListe.LastSynchro).TotalSeconds;
				}

				BListViewModule onLine = new BListViewModule("");
				// The key is built the same way as in the notice handler, so a row and its status
				// notice find the same entry.
				string liveStateKey = DonneeDansListe.Hostname.Trim().ToLower() + ":" + DonneeDansListe.Port;
				RepState liveState = GetLiveState(liveStateKey);

				if (liveState == null)
				{
					onLine.Apparence = (Int32)BListViewModule.TypeApparence.TA_OnlineOff;
					onLine.Donnee = LoadPack.Translate("Déconnecté");
				}
				else if (liveState.ActionInProgress == RepState.SpecialAction.DataLoad)
				{
					onLine.Apparence = (Int32)BListViewModule.TypeApparence.TA_OnlineLoad;
					onLine.Donnee = LoadPack.Translate("Téléchargement de la base de données");
				}
				else if (liveState.ActionInProgress == RepState.SpecialAction.BinaryUpDate)
				{
					onLine.Apparence = (Int32)BListViewModule.TypeApparence.TA_OnlineLoad;
					onLine.Donnee = LoadPack.Translate("Mise à jour binaire en cours");
				}
				else
				{
					onLine.Apparence = (Int32)BListViewModule.TypeApparence.TA_OnlineOn;
					onLine.Donnee = LoadPack.Translate("En ligne");
				}

				// The third icon cell also receives the next synchro date, which Iconize adds to
				// its text when the synchro-wait flag is set.
				Ligne.data = new BListViewModule[] {
						Iconize(DonneeDansListe, (Int32)BListViewModule.TypeApparence.TA_WithStateBlock, RepActions.StateBlocked),
						Iconize(DonneeDansListe, (Int32)BListViewModule.TypeApparence.TA_WithStateSendPartiel, RepActions.StateReadyPartiel),
						Iconize(DonneeDansListe, (Int32)BListViewModule.TypeApparence.TA_WithStateWaitSynchro, RepActions.WaitForSynchro, DonneeDansListe.NextSynchro),
						Iconize(DonneeDansListe, (Int32)BListViewModule.TypeApparence.TA_WithStateSend, RepActions.StateReady),
						onLine,
						new BListViewModule(DonneeDansListe.CompleteName),
						new BListViewModule(DonneeDansListe.Hostname),
						new BListViewModule(Convert.ToString(DonneeDansListe.Port)),
						new BListViewModule(ParentFullName),
						new BListViewModule(DonneeDansListe.MagasinDetails),
						FormatRetard(DonneeDansListe, DonneeDansListe.MediumSndLT, DonneeDansListe.MediumRcvLT),
						FormatRetard(DonneeDansListe, DonneeDansListe.AllSndLT, DonneeDansListe.AllRcvLT),
						new BListViewModule(new object[] { retard }),
						new BListViewModule(DonneeDansListe.Id),
						new BListViewModule("0")
					};

				// The Tag keeps a reference to the data object behind the displayed row.
				Ligne.Tag = DonneeDansListe;
			}
		}
		#endregion
	}
}
