using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using logger;
using TemplateObjet;
using NetworkLayer.Stats;
using myProperties = LoadResources.Properties.NetLink.VNWServer;

namespace NetworkLayer.Comm
{
	/// <summary>
	/// Démon d'accueil : écoute sur une ou plusieurs adresses, crée un VNWSlot (et son thread) pour chaque connexion,
	/// qui répartit les requêtes reçues sur Queries. Négociation intégrée : ZIP (compression), PUBKEY et CRYPT (clé de chiffrement).
	/// </summary>
	public class VNWDaemon
	{
		public const string ZipQuery = "zip", PubKeyQuery = "pubkey", CryptQuery = "crypt";

		/// <summary>Requêtes reconnues par le démon</summary>
		public readonly IVNWQueryCollection Queries = new IVNWQueryCollection();
		public readonly ULog Logs;
		/// <summary>Réseaux locaux (LAN) : les autres adresses sont WAN</summary>
		public VNWNetworks[] NetworkMasks;
		/// <summary>Journalise chaque message reçu</summary>
		public bool UltraDebugLog = false;
		/// <summary>Nombre de messages incorrects consécutifs toléré avant de couper un client</summary>
		public int MaxBadMessageNb = 10;
		/// <summary>Nombre maximal de clients connectés</summary>
		public int MaxSlots = 500;

		public readonly VNWDaemonStats Stats = new VNWDaemonStats(null, "VNWDaemon");
		private readonly VNWDaemonStats[] _NetStats = new VNWDaemonStats[3];

		public event AttachmentSlotEventHandler SlotAttached, SlotDetached;
		public event DaemonStdEventHandler Started, Stopped;
		/// <summary>Permet de fournir le paquet de réponse d'une action (erreur) ; sinon la réponse standard "=code - message" est envoyée</summary>
		public event AskPacketEventHandler AskPacket;
		/// <summary>Création du contexte utilisateur de chaque slot</summary>
		public event CreateContextEventHandler CreateContext;

		private readonly List<VNWSlot> _Slots = new List<VNWSlot>();
		private readonly List<TcpListener> _Listeners = new List<TcpListener>();
		private readonly Lazy<RSACryptoServiceProvider> _KeyExchange = new Lazy<RSACryptoServiceProvider>(() => new RSACryptoServiceProvider(2048));

		public VNWDaemon(ULog logs = null)
		{
			Logs = logs ?? ULog.AppLog.CreateLogOperation("vnwd");
			foreach (VNWTypeNetPath t in Enum.GetValues(typeof(VNWTypeNetPath)))
				_NetStats[(int)t] = new VNWDaemonStats(Stats, t.ToString());
			try { NetworkMasks = VNWNetworks.GetNetworks(); }
			catch (Exception e) { Logs.Warning(e); NetworkMasks = new VNWNetworks[0]; }

			Queries.Add(new DaemonQuery(ZipQuery, (slot, p) => (slot.EndPointCaps.SupportZipping = int.Parse(p.Data)).ToString()));
			Queries.Add(new DaemonQuery(PubKeyQuery, (slot, p) => _KeyExchange.Value.ToXmlString(false)));
			Queries.Add(new DaemonQuery(CryptQuery, (slot, p) =>
			{
				string[] a = p.Data.Split(new[] { ' ' }, 2);
				VNWCryptingMethod m = (VNWCryptingMethod)Enum.Parse(typeof(VNWCryptingMethod), a[0], true);
				slot.EndPointCaps.SetCryptingMethod(m, m == VNWCryptingMethod.None ? null : _KeyExchange.Value.Decrypt(Convert.FromBase64String(a[1]), false));
				return m.ToString();
			}));
		}

		/// <summary>Clients connectés</summary>
		public VNWSlot[] Slots { get { lock (_Slots) return _Slots.ToArray(); } }

		/// <summary>Adresses réellement écoutées (port attribué si 0 était demandé)</summary>
		public IPEndPoint[] LocalEndPoints { get { lock (_Listeners) return _Listeners.ConvertAll(l => (IPEndPoint)l.LocalEndpoint).ToArray(); } }

		/// <summary>Démarre l'écoute sur chaque adresse, un thread d'accueil par adresse</summary>
		public void Start(params IPEndPoint[] endPoints)
		{
			foreach (IPEndPoint ep in endPoints)
			{
				TcpListener listener = new TcpListener(ep);
				listener.Start();
				int id;
				lock (_Listeners) { id = _Listeners.Count; _Listeners.Add(listener); }
				Thread t = new Thread(() => _AcceptProc(listener, id)) { Name = "VNWDaemon " + ep, IsBackground = true };
				t.Start();
				Logs.Info(LoadResources.LoadPack.StringFormat("Ecoute sur {0}", listener.LocalEndpoint));
			}
			Started?.Invoke(this);
		}

		private void _AcceptProc(TcpListener listener, int id)
		{
			try
			{
				while (true)
				{
					Socket s = listener.AcceptSocket();
					try
					{
						VNWSlot slot = new VNWSlot(this, s, null);
						slot._ListenerId = id;
						slot.Start();
					}
					catch (Exception e)
					{
						Logs.Error(e);
						s.Close();
					}
				}
			}
			catch (Exception e)
			{
				// Stop ferme l'écoute : fin normale du thread
				lock (_Listeners)
					if (_Listeners.Contains(listener)) Logs.Error(e);
			}
		}

		/// <summary>Arrête l'écoute et déconnecte tous les clients</summary>
		public void Stop()
		{
			TcpListener[] listeners;
			lock (_Listeners) { listeners = _Listeners.ToArray(); _Listeners.Clear(); }
			foreach (TcpListener l in listeners) l.Stop();
			foreach (VNWSlot slot in Slots)
			{
				slot.Close();
				slot.WaitForTermination(5000);
			}
			Stopped?.Invoke(this);
		}

		internal void AttachSlot(VNWSlot slot)
		{
			lock (_Slots)
			{
				if (_Slots.Count >= MaxSlots)
					throw new VNWServerFullException();
				_Slots.Add(slot);
			}
			SlotAttached?.Invoke(this, slot);
		}

		internal void DetachSlot(VNWSlot slot)
		{
			bool removed;
			lock (_Slots) removed = _Slots.Remove(slot);
			if (removed) SlotDetached?.Invoke(this, slot);
		}

		internal object CreateSlotContext()
		{
			object context = null;
			CreateContext?.Invoke(this, out context);
			return context;
		}

		internal VNWDaemonStats GetStatAppropriateCollector(VNWTypeNetPath type) { return _NetStats[(int)type]; }

		/// <summary>Paquet à renvoyer au client pour une action (erreur) du protocole</summary>
		public VNWPacket AskActionMsg(VNWSlot slot, VNWDaemonAction action, VNWPacket source)
		{
			VNWPacket rep = null;
			if (AskPacket != null)
				AskPacket(this, slot, source, action, out rep);
			else
				rep = VNWPacket.BuildResponse(source, (int)action, (string)typeof(myProperties).GetProperty(action.ToString())?.GetValue(null, null));
			return rep;
		}

		public static string GetRemoteHostIP(Socket socket)
		{
			IPEndPoint ep = socket?.RemoteEndPoint as IPEndPoint;
			return ep == null ? "" : ep.Address.ToString();
		}

		public static int GetRemoteHostPort(Socket socket)
		{
			IPEndPoint ep = socket?.RemoteEndPoint as IPEndPoint;
			return ep == null ? 0 : ep.Port;
		}

		/// <summary>Nom DNS du client (son adresse IP si la résolution échoue)</summary>
		public string GetRemoteDNSName(Socket socket)
		{
			try { return Dns.GetHostEntry(((IPEndPoint)socket.RemoteEndPoint).Address).HostName; }
			catch { return GetRemoteHostIP(socket); }
		}

		/// <summary>Requête de négociation intégrée au démon : répond "=0 - résultat"</summary>
		private class DaemonQuery : IVNWQuery
		{
			private readonly string _Cmd;
			private readonly Func<VNWSlot, VNWPacket, string> _Run;
			public DaemonQuery(string cmd, Func<VNWSlot, VNWPacket, string> run) { _Cmd = cmd; _Run = run; }
			public string GetQueryCmd() { return _Cmd; }
			public VNWPacket ValidateQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket p, out object[] args) { args = null; return null; }
			public VNWPacket ExecuteQuery(VNWSlot slot, ProgressTraitment tt, VNWPacket p, object[] args) { return VNWPacket.BuildResponse(p, 0, _Run(slot, p)); }
		}
	}
}
