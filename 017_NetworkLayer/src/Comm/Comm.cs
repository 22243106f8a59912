using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.ComponentModel;
using System.Linq;

using logger;
using LoadResources;
using TemplateObjet;

using NetworkLayer.Stats;


namespace NetworkLayer.Comm
{
	#region VNWSlot
	/// <summary>Argument pour filtrer un client</summary>
	public delegate void AttachmentSlotEventHandler(VNWDaemon Daemon, VNWSlot Slot);
    /// <summary>Argument pour le démon d'accueil</summary>
	public delegate void DaemonStdEventHandler(VNWDaemon Daemon);
	public delegate void AskPacketEventHandler (
		VNWDaemon Daemon, VNWSlot Slot, VNWPacket SourcePacket, VNWDaemonAction Action, out VNWPacket PacketToReturn
	);
	/// <summary>Argument pour la création du contexte d'un client</summary>
	public delegate void CreateContextEventHandler(VNWDaemon Daemon, out object Context);

    /// <summary>Représente un point d'attachement pour l'envoi et la réception de messages réseau, un slot, ou une socket d'attachement</summary>
    public sealed class VNWSlot:VNWEndPoint
    {
        public bool Online { get {
                if (_Socket == null) return false;
                return true; } }

        private int _PacketsNoCtrlReceived = 0;

        /// <summary>Moment de la connexion de ce client</summary>
        public readonly DateTime ConnectionDate = System.DateTime.Now;

        /// <summary>Idenfifiant unique lié au slot</summary>
        public int Id { get { return _Id; } }
        /// <summary>Nom du slot (vide par défaut)</summary>
        private string _SlotName = "";
        /// <summary>Suivi de la date de la dernière commande dans le slot (doit être mis à jour par l'utilisateur)</summary>
        private System.DateTime _LastCmdDate = DateTime.Now;
        /// <summary>Le démon d'attachement associé à ce slot</summary>
        public readonly VNWDaemon ParentDaemon;
        /// <summary>Si un message est actuellement en cours de traitement, propriété à mettre à jour par l'utilisateur</summary>
        private bool _InCmdProgress = false;

        /// <summary>Conserver la référence à l'IP (NB : typiquement, il ne devrait pas être nécessaire de formatter ou de garder
        /// une représentation en cache, _Socket étant un simple proxy alors)</summary>
		private string _CacheIPName = "";

        public string RemoteHostIP { get { return VNWDaemon.GetRemoteHostIP(_Socket); } }
        public IPAddress RemoteHostAddr { get { return (_Socket.RemoteEndPoint as IPEndPoint).Address; } }
        public int RemoteHostPort { get { return VNWDaemon.GetRemoteHostPort(_Socket); } }
        public string RemoteName { get { return VNWNetworks.FormatIP(_Socket); } }

		public bool IsIPv6
		{
			get
			{
				if(_Socket==null)return false;
				if (_Socket.AddressFamily == AddressFamily.InterNetworkV6)
					return true;
				return false;
			}
		}

        /// <summary>Au niveau du démon, donne une idée de l'attente réelle du client (à partir du moment effectif du début de traitement de la requête si cela est le cas, sinon 0)</summary>
        public TimeSpan IdleSince { get { if (_InCmdProgress) return new TimeSpan(0); else return DateTime.Now - _LastCmdDate; } }

        // Technique : identifiant unique basé sur un tuple (ip,port,date)
        //  - utile pour identifier des clients spécifiques
        //  - utile pour synchroniser des threads sur client
        public string UniqueID { get { return RemoteHostIP + " " + RemoteHostPort.ToString() + " " + ConnectionDate.Ticks.ToString(); } }

        /// <summary>A partir du moment où la commande en cours a commencée à être traitée, au niveau du réseau</summary>
        public TimeSpan StalledTime { get { if (clientNetReader != null) return clientNetReader.StalledTime; else return new TimeSpan(0); } }
        /// <summary>Contexte utilisateur</summary>
        private object _contextData;
        /// <summary>Contexte utilisateur</summary>
        public object ContextData { get { return _contextData; } }

        /// <summary>Nom du slot (vide par défaut)</summary>
        public string SlotName
        {
            get { return _SlotName; }
            set
            {
                if (value == "")
                {
                    _SlotName = "";
                    return;
                }

                // Any name other than the empty string is stored with a prefix and the cached IP,
                // for example "Slot A/" followed by the address; the empty string resets the name.
                _SlotName = "Slot " + value + "/" + _CacheIPName;
            }
        }
		
		/// <summary>Lorsque possible, retourne la chaîne vide</summary>
		private string _CacheDNSname;
		/// <summary>Lorsque possible, retourne la chaîne vide</summary>
		public string RemoteDNSName
		{
			get
			{
                // The DNS lookup runs only once per slot, and Close clears the cached value.
                if (_CacheDNSname == null)
                {
                    if (ParentDaemon != null)
                        _CacheDNSname = ParentDaemon.GetRemoteDNSName(_Socket).ToLower();
                    else
                        _CacheDNSname = VNWDaemon.GetRemoteHostIP(_Socket);
                }
				return _CacheDNSname;
			}
		}

		/// <summary>
		/// Loopback comes first, then IPv6 link-local and site-local addresses, then any configured
		/// network reachable without a gateway; every other address is WAN.
		/// </summary>
		public static VNWTypeNetPath GetTypeNetPath(VNWNetworks[] Netmasks, IPEndPoint endPoint)
		{
            IPAddress ipAddr=endPoint.Address;
            if (IPAddress.IsLoopback(ipAddr))
                return VNWTypeNetPath.LoopBack;

            if (endPoint.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                if (endPoint.Address.IsIPv6LinkLocal || endPoint.Address.IsIPv6SiteLocal)
                    return VNWTypeNetPath.LAN;
            }

            foreach (VNWNetworks cEntry in Netmasks)
            {
				if(cEntry.AccessibleWithoutGateway(ipAddr))
					return VNWTypeNetPath.LAN;
			}
            return VNWTypeNetPath.WAN;
		}


        #region NetVariables - Connexion
        /// <summary>Flux de lecture réseau, instruit sur les protocoles connus des deux côtés</summary>
        VNWNetworkReader clientNetReader;
        /// <summary>Données déjà reçues à réinjecter en tête du flux de lecture</summary>
        private byte[] _InjectBuffer;
        /// <summary>Flux réseau associé à la socket cliente</summary>
        private Stream _NetStreamRef;
        #endregion

        /// <summary>Thread dédié au slot</summary>
        private Thread _SlotThread;
        private static int _NbId = 0;
        /// <summary>Identifiant du slot pour un démon</summary>
        private readonly int _Id;
        /// <summary>Variable interne pour l'identification du listener au moment de la réception</summary>
        internal int _ListenerId = -1;

        /// <summary>Journal associé au slot</summary>
        public readonly logger.ULog Logs;

		/// <summary>
		/// The inject buffer holds bytes already read from the socket; they are handed to the
		/// network reader so they are read before any new data from the socket.
		/// </summary>
		public VNWSlot(VNWDaemon parent, Socket clientSocket, NetworkStream netStreamAssociated, byte[] injectBuffer=null)
			:this(parent,clientSocket)
		{
			Logs=parent.Logs.CreateLogOperation("ofclient");
			if(clientSocket!=null)
				Logs.SetInformation((string)null, 0, null, null, clientSocket.RemoteEndPoint as IPEndPoint);
			_NetStreamRef=netStreamAssociated;
			_InjectBuffer=injectBuffer;
		}

        /// <summary>Prise en compte du langage du slot courant afin de traduire dynamiquement les messages provenant du serveur</summary>
        public System.Globalization.CultureInfo SlotCulture = LoadPack.CurrentCulture;

		private Queue<PlannedMsg>	_DelayedPackets=new Queue<PlannedMsg>();
		private class PlannedMsg
		{
			public VNWPacket Msg;
			/// <summary>Annule un message si nécessaire</summary>
			public bool Canceled;
		}

        /// <summary>Slot associé au socket client réseau</summary>
        /// <param name="parent">Démon rattaché au slot</param>
        /// <param name="clientSocket">Socket client</param>
        public VNWSlot(VNWDaemon parent, Socket clientSocket)
            :base()
		{
			_Socket = clientSocket;
			// _NbId is incremented without a lock, so Id values are only unique when slots are
			// created from a single thread.
			_Id = _NbId++;
			ParentDaemon = parent;
			_contextData = ParentDaemon.CreateSlotContext();
            _CacheIPName = RemoteName;

			_EndPointCaps.IsNetworkSure=true;

			// The endpoint is sorted into loopback, LAN or WAN here; that choice decides which
			// daemon statistics collector this slot's traffic is counted under.
			IPEndPoint ipEndPoint = _Socket.RemoteEndPoint as IPEndPoint;
			_EndPointCaps.TypeNetwork = GetTypeNetPath(parent.NetworkMasks,ipEndPoint);
			
			VNWDaemonStats tempStats=ParentDaemon.GetStatAppropriateCollector(_EndPointCaps.TypeNetwork);
			_StatsCollector=new VNWLinkDuplexStats(tempStats,ToString());
			tempStats.Connects.Collect(1);
			
			// Nagle's algorithm is turned off so that short request and reply packets are sent
			// right away instead of being held back to join later ones.
			_Socket.NoDelay = true;
		}
	
        public override string ToString()
        {
            if (_SlotName != "")
                return _SlotName;
            if (_CacheIPName != "")
                return "Client " + _CacheIPName;
            return "Slot. " + _Id;
        }
        /// <summary>Démarre le thread de la connexion</summary>
        public void Start()
        {
            _SlotThread = new Thread(ThreadProc);
			_SlotThread.Name="ofep";
            _SlotThread.Start();
        }

        /// <summary>Attendre la complétion du thread de cet objet (blocant)</summary>
        public bool WaitForTermination(int TimeOut)
        {
            if (_SlotThread.Join(TimeOut))
                return true;
            return false;
        }

        public override void Close()
        {
            base.Close();

			// Close discards any packets still queued for delayed sending, so they are never sent
			// after the connection ends.
			lock(_DelayedPackets)
				_DelayedPackets.Clear();

			_CacheDNSname=null;
        }

        public void PlanPacket(TemplateObjet.ProgressTraitment traitment, VNWPacket Packet)
        {
            try
            {
				#region Creation d'un thread
				PlannedMsg pm=new PlannedMsg();
				pm.Msg=Packet;
				// Enqueueing and the check for a running sender share the lock with the sender's
				// empty-queue test, so a packet queued just as the sender exits always gets a new
				// thread started for it.
				lock(_DelayedPackets)
				{
					_DelayedPackets.Enqueue(pm);
					if(_DelayedSendThread==null)
					{
						_DelayedSendThread=new Thread(_DelayedSendThreadProc);
						try
						{
							_DelayedSendThread.Name="DQM/"+_CacheIPName;
							_DelayedSendThread.Start();
						}
						catch(Exception e)
						{
							_DelayedSendThread=null;
							throw new Exception(LoadPack.Translate("Erreur au lancement d'un nouveau thread DQM !"),e);
						}
					}
				}
				#endregion
			}
			catch (Exception e)
            {
                traitment.Logs.Warning(e);
            }
        }

		private Thread _DelayedSendThread;
		private void _DelayedSendThreadProc()
		{
			ProgressTraitment tt=new ProgressTraitment(Logs.CreateLogOperation("dstp"));
			try
			{
				using(tt.Logs.Do("Envoi des paquets différés"))
				{
					PlannedMsg tPacket=null;
					do
					{
						lock(_DelayedPackets)
						{
							// The thread clears its own reference under the lock before exiting,
							// which lets PlanPacket start a fresh sender the next time a packet is
							// queued.
							if(_DelayedPackets.Count<1)
							{
								_DelayedSendThread=null;
								return;
							}
							else
								tPacket=_DelayedPackets.Dequeue();
						}
						// Packets are sent in queue order; a failed send is logged and the loop
						// moves on to the next packet instead of stopping.
						if(tPacket!=null && !tPacket.Canceled)
						{
							try
							{
								SendPacket(tt,tPacket.Msg);
							}
							catch(Exception e)
							{
								tt.Logs.Warning(e);
							}
						}
					} while(tPacket!=null);
				}
			}
			catch(Exception e)
			{
				tt.Logs.Error(e);
				_DelayedSendThread=null;
			}
		}

        /// <summary>
        /// Très utile dans tous les cas de figures où l'erreur n'est absolument pas bloquante,
        /// et que la fonction appelante ne s'occupe que de l'aspect fonctionnel global
        /// sans se soucier de collecter les erreurs ou de gérer des exceptions.
        /// </summary>
        /// <param name="traitment">Traitement en cours, obligatoire</param>
        /// <param name="Packet">Packet à envoyer</param>
        /// <returns>Toute erreur pouvant s'être produite pendant l'envoi</returns>
        public Exception TrySendPacket(TemplateObjet.ProgressTraitment traitment, VNWPacket Packet)
        {
            try
            {
                SendPacket(traitment,Packet);
            }
            catch (Exception errSendPacket)
            {
                // Only the inner exception is wrapped in the logged warning, while the caller
                // receives the original exception.
                traitment.Logs.Warning(new UEG_Exception(errSendPacket.InnerException, UEG.DisconnectedSlot));
                return errSendPacket;
            }
            return null;
        }

		/// <summary>Envoi sur le réseau un paquet de changement de protocole</summary>
		public void ChangeSlotProtocolOptions(ProgressTraitment traitment, VNWCapabilities.PacketOptions NewOptions)
		{
			SendPacket(traitment,VNWPacket.BuildProtocolChangeOptionsNotification(NewOptions));
		}

        public event BeforeQueryExecutionEventHandler BeforeQueryExecution;
        public class BeforeQueryExecutionArgs
        {
            public readonly VNWSlot Slot;
            public readonly VNWPacket Packet;
            public bool Cancel;
            internal BeforeQueryExecutionArgs(VNWSlot slot,VNWPacket receivedPacket)
            {
                Slot = slot;
                Packet = receivedPacket;
            }
        };
        public delegate void BeforeQueryExecutionEventHandler(BeforeQueryExecutionArgs args);

        public void SendPacket(TemplateObjet.ProgressTraitment traitment, VNWPacket Packet)
        {
			using (traitment.Logs.Do("Envoi réseau sur {0}", _CacheIPName))
			{
				traitment.Logs.DoStep("Attente dispo.");
                try
                {
                    // Writes are serialized on this lock, so replies from the slot thread and
                    // sends from the delayed-send thread never interleave their bytes on the
                    // stream.
                    lock (NetStream.WriteSocketAccessSyncObj)
                    {
                        traitment.Logs.DoStep("Envoi");
                        Packet.Export(NetStream, _EndPointCaps);

                        // Attention, ne pas oublier de purger le tampon de données...
                        NetStream.Flush();

                        // ATTENTION : ce changement de protocole ne doit se faire QU'après que le paquet ait été envoyé.
                        if (Packet.Type == VNWTypePacket.ProtocolOptionsChanged)
                            _EndPointCaps.ProtocolFlags = (VNWCapabilities.PacketOptions)Enum.Parse(typeof(VNWCapabilities.PacketOptions), Packet.Query);
                    }
                }
                catch (Exception e)
				{	
					// Any write failure closes the slot before rethrowing, so a half-written
					// packet is never followed by further traffic on the same stream.
					Close();
					throw new UEG_Exception(e,UEG.DisconnectedSlot);
				}
			}
        }

		#region ThreadProc
		private void ThreadProc()
        {
            if (_Socket == null)
                return;

            using (Logs.Do("Gestion nouvelle connexion"))
            {
                try
                {
					NetStream=new VNWNetStream(this);
                    clientNetReader = new VNWNetworkReader(_Socket, _StatsCollector.Receive,_InjectBuffer);
                    ParentDaemon.AttachSlot(this);

                    int NbErrMsg = 0;
					while (_Socket!=null)
					{
						VNWPacket rep=null;

						string Message;
						try
						{
							Logs.DoChange("Attente requête");
							Message = clientNetReader.ReadNetwork();
							Logs.DoChange("Décodage requête");
						}
						catch (Exception e)
						{
							// Any read failure, including a peer closing the connection, is turned
							// into an IOException, which the outer handler logs as an interrupted
							// connection rather than a thread failure.
							throw new IOException(LoadPack.Translate("Communication réseau interrompue !"),e);
						}

						ProgressTraitment traitement=new ProgressTraitment(Logs.CreateLogOperation("slot"));
						try
						{
							_InCmdProgress = true;
							
							try
							{
								if (ParentDaemon.UltraDebugLog)
									traitement.Logs.Log(LogLevel.Debug, "{0}", Message);
								
								#region Contrôle paquets non volant
								// When the NP option is on, every incoming message starts with two
								// hex digits holding a counter that must match the count of
								// messages already received, wrapping from 255 back to 0; for
								// example, after 256 messages the expected prefix is "00" again.
								if((_EndPointCaps.ProtocolFlags&VNWCapabilities.PacketOptions.NP)==VNWCapabilities.PacketOptions.NP)
								{
									int tz;
									try
									{
										tz=int.Parse(Message.Substring(0,2),NumberStyles.HexNumber);
									}
									catch
									{
										throw new IOException(LoadPack.Translate("Le numéro de contrôle du paquet réseau n'a pas été renseigné correctement !"));
									}
									// A mismatch only ends the connection when the daemon supplies
									// a PacketLoose reply; if AskActionMsg returns null, the
									// message is accepted and the counter keeps advancing from its
									// local value.
									if(tz!=_PacketsNoCtrlReceived)
									{
										VNWPacket Packet=ParentDaemon.AskActionMsg(this,VNWDaemonAction.PacketLoose,null);
										if(Packet!=null)
										{
											TrySendPacket(traitement,Packet);
											Close();
											throw new IOException(LoadPack.Translate("La liaison est instable : détection de perte de paquets, réinitialisation de la connexion !"));
										}
									}
									
									// The counter is advanced before the message is decoded, so a
									// message that later fails to parse still counts as received.
									_PacketsNoCtrlReceived++;
									if(_PacketsNoCtrlReceived>255)
										_PacketsNoCtrlReceived=0;

									// The two-digit counter is stripped here, so
									// BuildFromNetworkMsg only ever sees the message body.
									Message = Message.Substring(2);
								}
								#endregion

                                VNWPacket recvnetMsg = VNWPacket.BuildFromNetworkMsg(_EndPointCaps, Message);
                                if (recvnetMsg != null)
                                {
                                    Logs.DoChange("Traitement requête {0}", recvnetMsg.Query); 
                                    // On avertit les Event de la nouvelle commande
                                    bool tCancel = true;
                                    if (BeforeQueryExecution != null)
                                    {
                                        BeforeQueryExecutionArgs tArgs = new BeforeQueryExecutionArgs(this, recvnetMsg);
                                        BeforeQueryExecution(tArgs);
                                        if (tArgs.Cancel)
                                            tCancel = false;
                                    }
                                    if (tCancel)
                                    {
                                        IVNWQuery Cmd = ParentDaemon.Queries[recvnetMsg.Query];
                                        if (Cmd != null)
                                        {
                                            // The bad-message counter resets only when a
                                            // registered command is found; unknown commands and
                                            // parse failures increment it, so only consecutive
                                            // errors count towards the limit.
                                            NbErrMsg = 0;
                                            object[] args2 = null;
                                            try
                                            {
                                                rep = Cmd.ValidateQuery(this, traitement, recvnetMsg, out args2);
                                            }
                                            catch
                                            {
                                                rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.BadArgs, null);
                                            }
                                            // ValidateQuery returning null means the arguments are
                                            // acceptable; a non-null result, or an exception
                                            // mapped to BadArgs, is sent back instead of running
                                            // ExecuteQuery.
                                            if (rep == null)
                                            {
                                                try
                                                {
                                                    rep = Cmd.ExecuteQuery(this, traitement, recvnetMsg, args2);
                                                }
                                                catch (Exception e)
                                                {
                                                    traitement.Logs.Error(new UEG_Exception(e, UEG.CriticalError));
                                                    rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.UnknowedErr, null);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            traitement.Logs.Warning(new UEG_Exception(UEG.QueryNotRecognized, recvnetMsg.Query));
                                            NbErrMsg++;
                                            rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.UnknowedCmd, recvnetMsg);
                                        }
                                    }
                                    else
                                    {
                                        rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.BadArgs, recvnetMsg);
                                    }
                                }
                            }
                            catch (IOException)
                            {
                                throw;
                            }
                            catch (Exception e)
                            {
                                // Erreur non fatale, message mal construit...
                                traitement.Logs.Error(new UEG_Exception(e, UEG.CriticalError));
                                NbErrMsg++;
                                rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.BadFormattedCmd, null);
                            }

                            // Once more than MaxBadMessageNb consecutive errors are reached, the
                            // optional TooBadMsgNumber reply is sent and the slot is closed; the
                            // loop then ends because Close clears the socket reference checked by
                            // the while condition.
                            if (NbErrMsg > ParentDaemon.MaxBadMessageNb)
                            {
                                Logs.Error(new UEG_Exception(UEG.TooBadFormattedMessages));
                                rep = ParentDaemon.AskActionMsg(this, VNWDaemonAction.TooBadMsgNumber, null);
                                if (rep != null) SendPacket(traitement, rep);
                                Close();
                            }
                            else if (rep != null)
                                SendPacket(traitement, rep);

                        }
                        finally
                        {
                            _LastCmdDate = System.DateTime.Now;
                            _InCmdProgress = false;
                        }
                    }
                }
                catch (VNWServerFullException)
                {
                    Logs.Error(new UEG_Exception(UEG.ServerFull));
                }
                catch (IOException)
                {
                    Logs.Warning(new UEG_Exception(UEG.ConnectionInterrupted));
                }
                catch (Exception e)
                {
                    Logs.Error(new UEG_Exception(e, UEG.SlotThreadFailure));
                }
                finally
                {
                    Logs.DoChange("Détachement slot");
                    try
                    {
                        ParentDaemon.DetachSlot(this);
                    }
                    catch (Exception e)
                    {
                        Logs.Error(new UEG_Exception(e, UEG.DetachSlotFailure));
                    }

                    // Terminer la connexion propre
                    Close();

                    Logs.Info(LoadPack.Translate("Client déconnecté"));
                }
            }
        }
		#endregion
	}
	#endregion
	#region IVNWQuery
    public interface IVNWQuery
    {
		string GetQueryCmd();
		VNWPacket ExecuteQuery(VNWSlot slot,ProgressTraitment tt,VNWPacket ReceivedPacket,object[] args);
		VNWPacket ValidateQuery(VNWSlot slot,ProgressTraitment tt,VNWPacket ReceivedPacket,out object[] args);
    }
	#endregion
	#region VNWTypePacket,VNWDaemonAction
	/// <summary>Type d'information contenu dans un paquet réseau Volant</summary>
    public enum VNWTypePacket
    {
        Query,
		Notice,Response,Invalid,
		ProtocolOptionsChanged
    }

    /// <summary>Actions propres à l'endpoint derrière le slot</summary>
	public enum VNWDaemonAction
	{
		NoError=0,
		UnknowedCmd=1,UnknowedErr=2,
		BadFormattedCmd=3,
		BadArgs=4,
		TooBadMsgNumber=5,
		PacketLoose
	}
	#endregion
	#region VNWPacket_SentProperties
	[FlagsAttribute]
	public enum VNWPacketProperties
	{
		Regular=0x0000,
		Crypted=0x0001,
		GZipped=0x0002,
		Raw=0x0004
	}
	#endregion
	#region VNWTypeNetPath
	/// <summary>Endroit où est situé le client par rapport au serveur</summary>
	public enum VNWTypeNetPath
	{
		[Description("Boucle locale")]	LoopBack,
		[Description("Réseau local")]	LAN,
		[Description("Réseaux distants")]WAN
	}
	#endregion
	#region VNWCrypting,VNWCryptingMethod,VNWZipping
	/// <summary>Sélection de la méthode de cryptage internet volant (EM/TE Client/ Serveur)</summary>
	public enum VNWCrypting
	{
		Never,
		IfNetworkUnsure,
		Always,
		Crypted = Always, AES256 = Always
	}

	/// <summary>Méthode de cryptage pour internet volant </summary>
	public enum VNWCryptingMethod
	{
		[Description("Aucun")]		None,
		[Description("DES")]		DES,
		[Description("3DES")]		DES3,
		[Description("AES")]		AES
	}

	/// <summary>Sélection de la méthode de compression internet volant (EM/TE Client/ Serveur)</summary>
	public enum VNWZipping
	{
		Never,
		Always,
		Auto
	}
	#endregion
}
