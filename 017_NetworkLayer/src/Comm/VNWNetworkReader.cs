using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using LoadResources;

namespace NetworkLayer.Comm
{
	/// <summary>Lecture des lignes réseau (terminées par CRLF) d'une socket, avec les octets déjà reçus à lire en premier</summary>
	class VNWNetworkReader
	{
		private readonly Socket _Socket;
		private readonly Stats.VNWLinkStats _Stats;
		private byte[] _Buffer = new byte[8192];
		private int _Pos, _Len;
		private DateTime _MsgStart = DateTime.MinValue;

		/// <summary>Temps écoulé depuis la réception du début de la ligne en cours (0 si aucune ligne n'est entamée)</summary>
		public TimeSpan StalledTime { get { return _MsgStart == DateTime.MinValue ? new TimeSpan(0) : DateTime.Now - _MsgStart; } }

		public VNWNetworkReader(Socket socket, Stats.VNWLinkStats stats, byte[] injectBuffer)
		{
			_Socket = socket;
			_Stats = stats;
			if (injectBuffer != null && injectBuffer.Length > 0)
			{
				if (injectBuffer.Length > _Buffer.Length) _Buffer = new byte[injectBuffer.Length];
				Array.Copy(injectBuffer, _Buffer, _Len = injectBuffer.Length);
			}
		}

		/// <summary>Lit la ligne suivante (sans CRLF), bloquant ; IOException si la connexion est fermée</summary>
		public string ReadNetwork()
		{
			MemoryStream line = new MemoryStream();
			while (true)
			{
				while (_Pos < _Len)
				{
					byte b = _Buffer[_Pos++];
					if (b != 10) { line.WriteByte(b); continue; }
					_MsgStart = _Pos < _Len ? DateTime.Now : DateTime.MinValue;
					int n = (int)line.Length;
					if (n > 0 && line.GetBuffer()[n - 1] == 13) n--;
					_Stats.Qty.Collect(1);
					_Stats.Volume.Collect(n);
					return Encoding.UTF8.GetString(line.GetBuffer(), 0, n);
				}
				_Len = _Socket.Receive(_Buffer);
				_Pos = 0;
				if (_Len <= 0)
					throw new IOException(LoadPack.Translate("Connexion fermée par le correspondant"));
				if (_MsgStart == DateTime.MinValue) _MsgStart = DateTime.Now;
				_Stats.VolumeTransmitted.Collect(_Len);
			}
		}
	}
}
