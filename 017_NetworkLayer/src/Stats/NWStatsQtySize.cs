using System;

namespace NetworkLayer.Stats
{
    /// <summary>
    /// Same windowing as NWStats, but with a fixed one-second window and two counters that move
    /// together.
    /// </summary>
    public class NWStatsQtySize
    {
        public NWStatsQtySize Parent;
        private long _TotalValueSize = 0L;
        private long _RecordedValueSize = 0L;
        private long _CurrentRecordingSize = 0L;

        private long _TotalValueQty = 0L;
        private long _RecordedValueQty = 0L;
        private long _CurrentRecordingQty = 0L;

        protected object _StatsSyncObj = new object();

        /// <summary>
        ///  date de l'enregistrement du chronomètrage
        /// </summary>
        private DateTime _RecordedValueFixed = DateTime.Now;

        /// <summary>
        ///  valeur des statistiques sur l'ensemble des enregistrements
        /// </summary>
        public long TotalSize { get { return _TotalValueSize; } }

        public long TotalQty { get { return _TotalValueQty; } }

        /// <summary>
        ///  Volume de données traitées par seconde
        /// </summary>
        /// <remarks>
        ///  ceci correspond à la dernière période connue, laquelle peut ne pas avoir encore adapté sa valeur à jour (time to time à la seconde). En pratique en appelant toutes les 15 secondes au sein d'une application (et au max toutes les secondes au sein d'une appli réseau) ceci ne sera pas vraiment problématique
        /// </remarks>
        public long SizePerSecond
        {
            get
            {
                long ReturnedValue;

                lock (_StatsSyncObj)
                {
                    Collect(0L, 0L);
                    ReturnedValue = _RecordedValueSize;
                }

                // The window is one second long, so the last completed window is already a
                // per-second value.
                return ReturnedValue;
            }
        }

        /// <summary>
        ///  Nombre de contenus traitées par seconde
        /// </summary>
        /// <remarks>
        ///  ceci correspond à la dernière période connue, laquelle peut ne pas avoir encore adapté sa valeur à jour (time to time à la seconde). En pratique en appelant toutes les 15 secondes au sein d'une application (et au max toutes les secondes au sein d'une appli réseau) ceci ne sera pas vraiment problématique
        /// </remarks>
        public long QtyPerSecond
        {
            get
            {
                long ReturnedValue;

                lock (_StatsSyncObj)
                {
                    Collect(0L, 0L);
                    ReturnedValue = _RecordedValueQty;
                }

                return ReturnedValue;
            }
        }

        /// <summary>
        ///  collecte d'une Quantité de valeur de données traitées
        /// </summary>
        /// <param name="Qty"></param>
        public void Collect(long Qty, long Size)
        {
            lock (_StatsSyncObj)
            {
                /// Calcul de la durée pendant laquelle l'enregistrement est réalisé
                TimeSpan Ecart = DateTime.Now - _RecordedValueFixed;
                // Example: one call at 1.5 s moves the current window to recorded. A first call
                // after 2 s reports 0, because the window spanned an idle period.
                if (Ecart.TotalSeconds > 1)
                {
                    _RecordedValueSize = _CurrentRecordingSize;
                    _CurrentRecordingSize = 0L;

                    _RecordedValueQty = _CurrentRecordingQty;
                    _CurrentRecordingQty = 0L;

                    _RecordedValueFixed = DateTime.Now;
                }

                /// si l'enregistrement est interrompu depuis trop longtemps (d'où inactivité), il faut remettre les compteurs à 0            
                if (Ecart.TotalSeconds > 2)
                {
                    _RecordedValueSize = 0L;
                    _RecordedValueQty = 0L;
                }

                /// mise à jour des statistiques
                if (Qty != 0 && Size != 0)
                {
                    // Both values must be non-zero. Collect(1, 0) is ignored entirely, including
                    // totals and parent.
                    _TotalValueQty += Qty;
                    _CurrentRecordingQty += Qty;
                    _TotalValueSize += Size;
                    _CurrentRecordingSize += Size;

                    NWStatsQtySize P = Parent;
                    if (P != null)
                        P.Collect(Qty, Size);
                }
            }
        }


        /// <summary>
        ///  addition de stats entre elles
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static NWStatsQtySize operator +(NWStatsQtySize A, NWStatsQtySize B)
        {
            /// volontairement le parent est mis à null !! afin de ne pas créer des doublons dans les statistiques. Si l'addition est réalisée, c'est que la donnée a déjà été stockée (l'addition de Stats sert uniquement à des fusionnements après chronométrage
            NWStatsQtySize T = new NWStatsQtySize();

            // The parent is left null so merged stats are not counted twice. The latest window
            // start of A and B is kept.
            lock (A._StatsSyncObj)
            {
                T._RecordedValueFixed = A._RecordedValueFixed;

                T._CurrentRecordingQty = A._CurrentRecordingQty;
                T._TotalValueQty = A._TotalValueQty;
                T._RecordedValueQty = A._RecordedValueQty;

                T._CurrentRecordingSize = A._CurrentRecordingSize;
                T._TotalValueSize = A._TotalValueSize;
                T._RecordedValueSize = A._RecordedValueSize;
            }

            lock (B._StatsSyncObj)
            {
                if (B._RecordedValueFixed > T._RecordedValueFixed)
                    T._RecordedValueFixed = B._RecordedValueFixed;

                T._CurrentRecordingQty += B._CurrentRecordingQty;
                T._TotalValueQty += B._TotalValueQty;
                T._RecordedValueQty += B._RecordedValueQty;

                T._CurrentRecordingSize += B._CurrentRecordingSize;
                T._TotalValueSize += B._TotalValueSize;
                T._RecordedValueSize += B._RecordedValueSize;
            }

            return T;
        }
    }

}
