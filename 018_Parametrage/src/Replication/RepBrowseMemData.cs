/*
 * Holds one node of a replication tree in memory: its address (host, port or service name), parent
 * and child nodes, send/receive and synchronisation timestamps, and a few status fields.
 */
using System;
using IOLicence;
using RepCommon.Constantes;

namespace Parametrage.Replication
{
	public class RepBrowseMemData
	{
		public string Id="";
		public string Hostname = "";
		public string ServiceName = "";
		public ushort Port;
		/// <summary>
		/// Starts as an empty array rather than null, so code can walk the children of a fresh node
		/// without a null check.
		/// </summary>
		public RepBrowseMemData[] Childs = new RepBrowseMemData[0];
		public DateTime MediumSndLT = DateTime.Now;
		public DateTime MediumRcvLT = DateTime.Now;
		public DateTime AllSndLT = DateTime.Now;
		public DateTime AllRcvLT = DateTime.Now;
		public DateTime LastSynchro = DateTime.Now;
		public DateTime NextSynchro = DateTime.MinValue;
		public const int LatingThrottle = 3600;
        public bool Updated;
		public object[] MagasinDetails;
        public RepBrowseMemData Parent;
        public int NbTokens;
        public RepActions Actions;
		
		/// <summary>
		/// Uses ServiceName when it is neither null nor empty; otherwise it builds a URL string
		/// from Hostname and Port.
		/// </summary>
		public string CompleteName
		{
			get
			{
				if (this.ServiceName != null && this.ServiceName != "")
                    return ServiceName;
                else return new NetworkLayer.Utilitaires.VNWURL{Host = this.Hostname, Port = this.Port}.ToString(false);
			}
		}		
    }
}
