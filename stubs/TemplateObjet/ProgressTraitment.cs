// Stand-in for the product's TemplateObjet library (not in this repository): a running task with its journal and its cancelling.
using System;
using System.IO;
using System.Threading;
using logger;

namespace TemplateObjet
{
    /// <summary>Levée par CancelCheck quand le traitement a été annulé.</summary>
    public partial class CancelException : Exception
    {
        public CancelException() : base(LoadResources.LoadPack.Translate("Traitement annulé")) { }
    }

    /// <summary>Traitement en cours : journal, annulation par l'utilisateur, attentes et copies annulables.</summary>
    public partial class ProgressTraitment
    {
        public class CancelingEventArgs : EventArgs
        {
            public readonly ProgressTraitment Traitment;
            public CancelingEventArgs(ProgressTraitment traitment) { Traitment = traitment; }
        }
        public delegate void CancelingHandler(CancelingEventArgs args);
        /// <summary>Déclenché à l'annulation, pour interrompre une attente (requête réseau...).</summary>
        public event CancelingHandler Canceling;

        public readonly ULog Logs;
        private readonly ManualResetEvent _Canceled = new ManualResetEvent(false);
        public bool IsCanceled { get { return _Canceled.WaitOne(0); } }

        public ProgressTraitment() : this(null) { }
        /// <summary>Sans journal donné, un journal d'opération est créé sous celui du thread</summary>
        public ProgressTraitment(ULog logs) { Logs = logs ?? ULog.ThreadLog.CreateLogOperation("tt"); }

        /// <summary>Annule le traitement : les prochains CancelCheck lèvent CancelException.</summary>
        public void UserCancel()
        {
            _Canceled.Set();
            Canceling?.Invoke(new CancelingEventArgs(this));
        }

        public void CancelCheck()
        {
            if (IsCanceled) throw new CancelException();
        }

        /// <summary>Attend, ou s'interrompt dès l'annulation.</summary>
        public void CancelableSleep(int milliseconds)
        {
            _Canceled.WaitOne(milliseconds);
            CancelCheck();
        }

        /// <summary>Monitor.Enter qui reste annulable pendant l'attente du verrou.</summary>
        public void CancelableEnterMonitor(object sync)
        {
            while (!Monitor.TryEnter(sync, 100))
                CancelCheck();
        }

        public Stream OpenFile(string path, FileMode mode, FileAccess access, FileShare share)
        {
            CancelCheck();
            return new FileStream(path, mode, access, share);
        }

        /// <summary>Copie jusqu'à la fin du flux source (length, -1 si inconnu, ne sert qu'au suivi), annulable entre deux blocs.</summary>
        public long Copy(Stream source, Stream destination, long length = -1, int bufferSize = 81920)
        {
            byte[] buffer = new byte[bufferSize];
            long total = 0;
            int n;
            while ((n = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                CancelCheck();
                destination.Write(buffer, 0, n);
                total += n;
            }
            return total;
        }
    }
}
