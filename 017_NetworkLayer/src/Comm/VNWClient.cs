/*
 * Opens a TCP link to a VNW server, then a background thread reads CRLF-terminated lines, turns
 * them into packets and routes them. Responses go into a queue that Query waits on, notices go to
 * the interceptors registered for their name and then to NoticeReceived, and option-change packets
 * update the capabilities that both directions share. Query allows one request in flight at a
 * time: it clears the queue, sends, and waits with a deadline. SetZipping and SetCrypting
 * negotiate through Query and change local settings only once the server has answered without
 * error. Connect must come before SendPacket or Query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using logger;
using LoadResources;
using TemplateObjet;
using NetworkLayer.Stats;

namespace NetworkLayer.Comm
{
	/// <summary>
	/// Client du protocole VNW : connexion à un VNWDaemon, requête/réponse, réception des notices,
	/// négociation de la compression et du chiffrement.
	/// </summary>
	public class VNWClient : VNWEndPoint
	{
		public readonly ULog Logs;
		/// <summary>Attente maximale d'une réponse (ms)</summary>
		public int ResponseTimeOut = 60000;
		/// <summary>Notices reçues qu'aucun intercepteur n'a traitées (retour true)</summary>
		public event NetworkNoticeHandler NoticeReceived;
		/// <summary>Déclenché quand la liaison est perdue</summary>
		public event EventHandler Disconnected;

		private VNWNetworkReader _Reader;
		/// <summary>
		/// Filled by the reader thread and drained by Query; its monitor also carries the wake-ups
		/// between them.
		/// </summary>
		private readonly Queue<VNWPacket> _Responses = new Queue<VNWPacket>();
		/// <summary>
		/// Serializes Query so that a queued response can only belong to the one outstanding
		/// request.
		/// </summary>
		private readonly object _QuerySync = new object();
		/// <summary>
		/// Keys are upper-cased notice names, which makes registration and dispatch
		/// case-insensitive.
		/// </summary>
		private readonly Dictionary<string, List<NetworkNoticeHandler>> _Interceptors = new Dictionary<string, List<NetworkNoticeHandler>>();

		public VNWClient(ULog logs = null)
		{
			Logs = logs ?? ULog.AppLog.CreateLogOperation("vnwc");
		}

		/// <summary>
		/// Only tests _Socket; the reader loop and Query both treat a null _Socket as a lost link.
		/// </summary>
		public bool Connected { get { return _Socket != null; } }

		/// <summary>Connexion au démon, puis lecture des messages entrants sur un thread dédié</summary>
		public void Connect(ProgressTraitment tt, string host, int port)
		{
			using (tt.Logs.Do("Connexion à {0}:{1}", host, port))
			{
				TcpClient tcp = new TcpClient();
				tcp.Connect(host, port);
				_Socket = tcp.Client;
				_Socket.NoDelay = true;
				_StatsCollector = new VNWLinkDuplexStats(null, host + ":" + port);
				_EndPointCaps = new VNWCapabilities();
				_EndPointCaps.TypeNetwork = VNWSlot.GetTypeNetPath(new VNWNetworks[0], (IPEndPoint)_Socket.RemoteEndPoint);
				// Drops responses queued from an earlier connection.
				lock (_Responses) _Responses.Clear();
				NetStream = new VNWNetStream(this);
				_Reader = new VNWNetworkReader(_Socket, _StatsCollector.Receive, null);
				new Thread(_ReadProc) { Name = "VNWClient " + host, IsBackground = true }.Start();
			}
		}

		private void _ReadProc()
		{
			try
			{
				while (_Socket != null)
				{
					string msg = _Reader.ReadNetwork();
					// With the NP option on, the first two characters of each line are removed
					// before parsing.
					if ((_EndPointCaps.ProtocolFlags & VNWCapabilities.PacketOptions.NP) != 0)
						msg = msg.Substring(2);
					VNWPacket p = VNWPacket.BuildFromNetworkMsg(_EndPointCaps, msg);
					// A line that yields no packet is skipped and the loop keeps reading.
					if (p == null) continue;
					switch (p.Type)
					{
						case VNWTypePacket.Response:
							lock (_Responses) { _Responses.Enqueue(p); Monitor.PulseAll(_Responses); }
							break;
						case VNWTypePacket.Notice:
							_DispatchNotice(p);
							break;
						case VNWTypePacket.ProtocolOptionsChanged:
							// The new flags apply to every message read after this one.
							_EndPointCaps.ProtocolFlags = (VNWCapabilities.PacketOptions)Enum.Parse(typeof(VNWCapabilities.PacketOptions), p.Data);
							break;
					}
				}
			}
			catch (Exception e)
			{
				// A failure after _Socket is already null ends the loop without a warning.
				if (_Socket != null) Logs.Warning(e, LoadPack.Translate("Liaison interrompue"));
			}
			Close();
			// Wakes a waiting Query at once so it re-checks the link instead of sleeping out its
			// wait.
			lock (_Responses) Monitor.PulseAll(_Responses);
			Disconnected?.Invoke(this, EventArgs.Empty);
		}

		private void _DispatchNotice(VNWPacket p)
		{
			List<NetworkNoticeHandler> handlers;
			lock (_Interceptors)
				handlers = _Interceptors.TryGetValue(p.Query.ToUpperInvariant(), out handlers) ? new List<NetworkNoticeHandler>(handlers) : new List<NetworkNoticeHandler>();
			foreach (NetworkNoticeHandler h in handlers)
			{
				// The first handler that returns true stops dispatch. A handler that throws is
				// logged and the next one is tried. NoticeReceived fires only when no handler
				// returns true.
				try { if (h(this, p.Query, p.Data)) return; }
				catch (Exception e) { Logs.Error(e); }
			}
			NoticeReceived?.Invoke(this, p.Query, p.Data);
		}

		/// <summary>Appelle handler à chaque notice de ce nom (sans casse) ; un retour true arrête la diffusion de la notice</summary>
		public void InterceptNotice(string notice, NetworkNoticeHandler handler)
		{
			lock (_Interceptors)
			{
				List<NetworkNoticeHandler> l;
				if (!_Interceptors.TryGetValue(notice.ToUpperInvariant(), out l))
					_Interceptors[notice.ToUpperInvariant()] = l = new List<NetworkNoticeHandler>();
				l.Add(handler);
			}
		}

		public void StopInterceptNotice(string notice, NetworkNoticeHandler handler)
		{
			lock (_Interceptors)
			{
				List<NetworkNoticeHandler> l;
				if (_Interceptors.TryGetValue(notice.ToUpperInvariant(), out l)) l.Remove(handler);
			}
		}

		/// <summary>Envoie un paquet sans attendre de réponse</summary>
		public void SendPacket(ProgressTraitment tt, VNWPacket packet)
		{
			if (_Socket == null) throw new IOException(LoadPack.Translate("Non connecté !"));
			lock (NetStream.WriteSocketAccessSyncObj)
			{
				packet.Export(NetStream, _EndPointCaps);
				NetStream.Flush();
			}
		}

		/// <summary>Envoie une requête et attend sa réponse (les notices reçues entre-temps partent vers leurs intercepteurs)</summary>
		public VNWPacket Query(ProgressTraitment tt, VNWPacket query)
		{
			lock (_QuerySync)
			{
				using (tt.Logs.Do("Requête {0}", query.Query))
				{
					// Discards responses left over from an earlier query that gave up before they
					// arrived.
					lock (_Responses) _Responses.Clear();
					SendPacket(tt, query);
					// With the default 60000 ms, the deadline falls one minute after the send.
					DateTime limit = DateTime.Now.AddMilliseconds(ResponseTimeOut);
					lock (_Responses)
					{
						while (_Responses.Count == 0)
						{
							tt.CancelCheck();
							if (_Socket == null) throw new IOException(LoadPack.Translate("Communication réseau interrompue !"));
							if (DateTime.Now > limit) throw new TimeoutException(LoadPack.Translate("Le serveur n'a pas répondu à temps !"));
							// Wakes at least every 200 ms so cancellation, link loss and the
							// deadline are checked.
							Monitor.Wait(_Responses, 200);
						}
						return _Responses.Dequeue();
					}
				}
			}
		}

		private VNWPacket _QueryOk(ProgressTraitment tt, string cmd, string data)
		{
			VNWPacket rep = Query(tt, VNWPacket.BuildQuery(cmd, data));
			// Any code other than NoError becomes an exception carrying the code and the server's
			// text.
			if (rep.iResponse != (int)VNWDaemonAction.NoError)
				throw new Exception(LoadPack.StringFormat("Négociation refusée par le serveur ({0} : {1})", rep.iResponse, rep.Data));
			return rep;
		}

		/// <summary>Compression des paquets de plus de threshold octets (au-delà de 100), dans les deux sens</summary>
		public void SetZipping(ProgressTraitment tt, int threshold)
		{
			_QueryOk(tt, VNWDaemon.ZipQuery, threshold.ToString(CultureInfo.InvariantCulture));
			_EndPointCaps.SupportZipping = threshold;
		}

		/// <summary>Génère une clé pour la méthode, la transmet au serveur chiffrée par sa clé publique RSA, puis l'active</summary>
		public void SetCrypting(ProgressTraitment tt, VNWCryptingMethod method)
		{
			VNWCapabilities caps = new VNWCapabilities();
			// The key is generated locally. With None, only the method name is sent, with an empty
			// key.
			caps.GenerateKey(method);
			string key = "";
			if (method != VNWCryptingMethod.None)
			{
				RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
				rsa.FromXmlString(_QueryOk(tt, VNWDaemon.PubKeyQuery, "").Data);
				// Only the symmetric key is encrypted, with the server's RSA public key fetched by
				// PUBKEY and PKCS#1 v1.5 padding.
				key = Convert.ToBase64String(rsa.Encrypt(caps.CryptProvider.Key, false));
			}
			_QueryOk(tt, VNWDaemon.CryptQuery, method + " " + key);
			// Switched after the server acknowledges, so the CRYPT query itself travels under the
			// previous setting.
			_EndPointCaps.SetCryptingMethod(method, caps.CryptProvider == null ? null : caps.CryptProvider.Key);
		}
	}
}
