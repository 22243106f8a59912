using System;

namespace NetworkLayer.Stats
{
    /// <summary>
    ///  Objet ayant pour but de récupérer un enregistrement de quantités de données traitées sur une période de temps donnée. Utilise en standard la seconde pour chronomètrage (mais celui-ci peut être modifié à la construction - uniquement à la construction de l'objet)
    /// </summary>
    public class NWStats
    {
        /// <summary>
        /// Every non-zero Collect is repeated on the parent, so totals add up along the chain.
        /// </summary>
        public NWStats Parent;
        protected readonly object _StatsSyncObj = new object();
        private long _TotalValue = 0L;
        private long _RecordedValue = 0L;
        private long _CurrentRecording = 0L;

        /// <summary>
        ///  date de l'enregistrement du chronomètrage
        /// </summary>
        private DateTime _RecordedValueFixed = DateTime.Now;

        /// <summary>
        ///  valeur des statistiques sur l'ensemble des enregistrements
        /// </summary>
        public long TotalValue { get { return _TotalValue; } }

        /// <summary>
        ///  fréquence du chronomètre utilisé pour collecter les stats
        /// </summary>
        private readonly int _SampleRate = 1;

        public NWStats(int SampleRate)
        {
            _SampleRate = SampleRate;
            // Values below 1 are raised to 1, so the division in ValuePerSecond never divides by
            // zero.
            if (_SampleRate < 1) _SampleRate = 1;
        }

        public NWStats() { _SampleRate = 1; }

        /// <summary>
        ///  Volume de données traitées par seconde
        /// </summary>
        /// <remarks>
        ///  ceci correspond à la dernière période connue, laquelle peut ne pas avoir encore adapté sa valeur à jour (time to time à la seconde). En pratique en appelant toutes les 15 secondes au sein d'une application (et au max toutes les secondes au sein d'une appli réseau) ceci ne sera pas vraiment problématique
        /// </remarks>
        public double ValuePerSecond
        {
            get
            {
                long ReturnedValue;

                lock (_StatsSyncObj)
                {
                    Collect(0L);
                    ReturnedValue = _RecordedValue;
                }

                // Example: SampleRate 5 with 1000 recorded in the last window gives 200 per
                // second.
                return ReturnedValue / (double)_SampleRate;
            }
        }

        /// <summary>
        ///  Volume de données traitées par seconde
        /// </summary>
        /// <remarks>
        ///  ceci correspond à la dernière période connue, laquelle peut ne pas avoir encore adapté sa valeur à jour (time to time à la seconde). En pratique en appelant toutes les 15 secondes au sein d'une application (et au max toutes les secondes au sein d'une appli réseau) ceci ne sera pas vraiment problématique
        /// </remarks>
        public long ValuePerSample
        {
            get
            {
                long ReturnedValue;

                lock (_StatsSyncObj)
                {
                    Collect(0L);
                    ReturnedValue = _RecordedValue;
                }

                return ReturnedValue;
            }
        }

        /// <summary>
        ///  collecte d'une Quantité de valeur de données traitées
        /// </summary>
        /// <param name="Value"></param>
        public void Collect(long Value)
        {
            lock (_StatsSyncObj)
            {
                /// Calcul de la durée pendant laquelle l'enregistrement est réalisé
                TimeSpan Ecart = DateTime.Now - _RecordedValueFixed;
                // Ecart is measured before the window restarts, and the idle check below uses the
                // same value. Example with SampleRate 1: 500 and 300 collected, then a call at 1.3
                // s records 800. A first call at 2.5 s records 0 instead.
                if (Ecart.TotalSeconds > _SampleRate)
                {
                    _RecordedValue = _CurrentRecording;
                    _RecordedValueFixed = DateTime.Now;
                    _CurrentRecording = 0L;
                }

                /// si l'enregistrement est interrompu depuis trop longtemps (d'où inactivité), il faut remettre les compteurs à 0            
                if (Ecart.TotalSeconds > (_SampleRate * 2))
                    _RecordedValue = 0L;

                /// mise à jour des statistiques
                if (Value != 0)
                {
                    // A zero value only rolls the window, touching neither the totals nor the
                    // parent.
                    _TotalValue += Value;
                    _CurrentRecording += Value;
                    NWStats P = Parent;
                    if (P != null)
                        P.Collect(Value);
                }
            }
        }

        /// <summary>
        ///  addition de stats entre elles
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static NWStats operator +(NWStats A, NWStats B)
        {
            /// volontairement le parent est mis à null !! afin de ne pas créer des doublons dans les statistiques. Si l'addition est réalisée, c'est que la donnée a déjà été stockée (l'addition de Stats sert uniquement à des fusionnements après chronométrage
            NWStats T = new NWStats(A._SampleRate);

            // The result keeps A's sample rate and has no parent, and the later window start of
            // the two is kept. A and B are locked one after the other, never together.
            lock (A._StatsSyncObj)
            {
                T._CurrentRecording = A._CurrentRecording;
                T._TotalValue = A._TotalValue;
                T._RecordedValue = A._RecordedValue;
                T._RecordedValueFixed = A._RecordedValueFixed;
            }

            lock (B._StatsSyncObj)
            {
                T._CurrentRecording += B._CurrentRecording;
                T._TotalValue += B._TotalValue;
                T._RecordedValue += B._RecordedValue;
                if (B._RecordedValueFixed > T._RecordedValueFixed)
                    T._RecordedValueFixed = B._RecordedValueFixed;
            }

            return T;
        }
    }
}
