/*
 * Holds one connection's socket, its negotiated VNWCapabilities and its duplex stats, which
 * VNWNetStream reads when it builds and sends packets. Close shuts down both the socket and the
 * stream.
 */
using NetworkLayer.Stats;
using System.Net.Sockets;

namespace NetworkLayer.Comm
{
    public class VNWEndPoint
    {
        /// <summary>
        ///  Collecteur interne de stats
        /// </summary>
        internal VNWLinkDuplexStats _StatsCollector;
        public VNWLinkDuplexStats Stats { get { return _StatsCollector; } set { _StatsCollector = value; } }

        internal VNWCapabilities _EndPointCaps = new VNWCapabilities();
        public VNWCapabilities EndPointCaps { get { return this._EndPointCaps; } }

        internal Socket _Socket;
        protected VNWNetStream NetStream = null;

        public virtual void Close()
        {
            // The socket is copied first so that _Socket is still set to null in finally even if
            // Close throws. VNWNetStream skips later writes and flushes once _Socket is null.
            Socket SauvingDestruct = _Socket;
            try
            {
                if (SauvingDestruct != null)
                    SauvingDestruct.Close();
            }
            catch
            {

            }
            finally
            {
                _Socket = null;
            }

            try
            {
                NetStream.Close();
            }
            catch
            {

            }
        }
    }
}
