/*
 * Receives UTF-8 text messages over a named pipe. The constructor creates a one-instance, inbound,
 * asynchronous pipe server and starts a callback chain: wait for a connection, do one read of up
 * to 1024 bytes, disconnect, then wait again. Each non-empty read raises ReceivedMsg on a new
 * thread, so handlers run alongside the pipe loop and alongside each other. SendMsg is the
 * matching client. Dispose sets the shared _Pipe field to null before closing it, and the error
 * handlers check that field to tell a shutdown from a fault that should be logged and followed by
 * a new wait.
 */
using System;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace NetworkLayer.Utilitaires
{
    public class IPCcomm : IDisposable
    {
        public class ReceivedMsgArgs
        {
            public readonly string Message;
            internal ReceivedMsgArgs( string msg)
            {
                Message = msg;
            }
            public override string ToString()
            {
                return Message;
            }
        }

        public delegate void ReceivedMsgEventHandler(IPCcomm source, ReceivedMsgArgs args);
        public event ReceivedMsgEventHandler ReceivedMsg;

        logger.ULog _Logs;
        StringBuilder _CurrentMsg = new StringBuilder();
        NamedPipeServerStream _Pipe;

        /// <summary>
        /// Each connection yields a single read of at most 1024 bytes, and the pipe is then
        /// disconnected.
        /// </summary>
        private void _ReadMsg()
        {
            // The local copy keeps the callbacks bound to this pipe even after Dispose has set
            // _Pipe to null.
            NamedPipeServerStream ADDomain = _Pipe;
            byte[] recvBuffer = new byte[1024];
            try
            {
                ADDomain.BeginRead(recvBuffer, 0, recvBuffer.Length, delegate(IAsyncResult objState)
                {
                    try
                    {
                        int cbRead = ADDomain.EndRead(objState);
                        if (cbRead > 0)
                        {
                            var args = new ReceivedMsgArgs(Encoding.UTF8.GetString(recvBuffer,0,cbRead));
                            if (ReceivedMsg != null)
                            {
                                // A separate thread per message keeps the pipe loop from waiting
                                // on handlers. Handler exceptions are logged instead of escaping
                                // the thread.
                                new Thread(new ThreadStart(() =>
                                {
                                    try { ReceivedMsg(this, args); }
                                    catch (Exception ex)
                                    {
                                        _Logs.Error(ex);
                                    }
                                })).Start();
                            }
                        }
                        // Disconnecting frees the single pipe instance so the next client can
                        // connect.
                        ADDomain.Disconnect();
                        _WaitForConnection();
                    }
                    catch (Exception ex)
                    {  
                        // A null _Pipe means Dispose has run, so the exception comes from the
                        // closed pipe and is ignored without logging or relistening.
                        if (_Pipe!=null)
                        {
                            _Logs.Warning(ex);
                            _Relisten(ADDomain);
                        }
                    }	
                }, null);
            }
            catch (Exception ex)
            {  
                if (_Pipe != null)
                {
                    _Logs.Warning(ex);
                    _Relisten(ADDomain);
                }
            }	
        }

        /// <summary>
        /// Disconnect may throw when the client is already gone; the new wait starts either way.
        /// </summary>
        private void _Relisten(NamedPipeServerStream pipe)
        {
            try { pipe.Disconnect(); }
            catch
            {
            }
            _WaitForConnection();
        }

        private void _WaitForConnection()
        {
            var ADDomain = _Pipe;
            if (ADDomain != null)
            {
                
                try
                {
                    ADDomain.BeginWaitForConnection(delegate(IAsyncResult stateObj)
                    {
                        try
                        {
                            ADDomain.EndWaitForConnection(stateObj);
                            _ReadMsg();
                        }
                        catch (Exception ex)
                        {
                            if (_Pipe != null)
                            {
                                _Logs.Warning(ex);
                                _Relisten(ADDomain);
                            }
                        }
                    }, null);
                }
                catch (Exception ex)
                {
                    // If even starting the wait fails, the server shuts itself down through
                    // Dispose instead of retrying.
                    if (_Pipe != null)
                    {
                        _Logs.Warning(ex);
                        Dispose();
                    }
                }
            }
        }

        public IPCcomm(logger.ULog logs, string name)
        {
            _Logs = logs;
            _Pipe = new NamedPipeServerStream(name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            _WaitForConnection();
        }
        
        /// <summary>
        /// Connects to pipeName on the local machine, waiting up to 10 seconds (TimeoutException
        /// otherwise), writes msg as UTF-8, then closes the client.
        /// </summary>
        public static void SendMsg(string pipeName, string msg)
        {
            using (var npc = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
            {
                npc.Connect(10000);
                var buffer = Encoding.UTF8.GetBytes(msg);
                npc.Write(buffer,0,buffer.Length);
            }
        }
        public void Dispose()
        {
            // Setting the field to null before Close lets pending callbacks recognise the
            // shutdown. Errors from Close are swallowed.
            var ADDomain = _Pipe;
            _Pipe = null;
            if (ADDomain != null)
            {
                try { ADDomain.Close(); }
                catch
                {
                }
            }
        }
    }
}
