namespace NetworkLayer.Stats
{
    /// <summary>
    /// Structure de données utilisée pour collecter des statistiques sur les informations transférées
    /// </summary>
    /// <remarks>
    /// Il faut savoir que une utilisation intensive de ces outils peut poser problème, car cela consomme du CPU et est relativement peu optimisé (notamment au niveau du verrouillage de la ressource dans le thread-safe). En pratique, soit il faut une perfomance quasi-immédiate, soit cela ne pose pas de problème si le temps de consultation est différé (par exemple sur une application qui chronomètre à la seconde).
    /// </remarks>
    public class VNWLinkStats
    {
        /// <summary>
        /// Payload bytes before zip, encryption or base64 encoding. VolumeTransmitted holds the
        /// bytes actually sent.
        /// </summary>
        public readonly NWStats Volume = new NWStats();

        /// <summary>
        ///  volume réellement transmis (brut)
        /// </summary>
        /// <remarks>
        ///  on peut comparer Volume avec ce paramètre pour avoir une idée de la performance ou de la compression apportée
        /// </remarks>
        public readonly NWStats VolumeTransmitted = new NWStats();
        public readonly NWStats Qty = new NWStats();
        public readonly NWStats QtyRegular = new NWStats();
        public readonly NWStats QtyZip = new NWStats();
        public readonly NWStats QtyCrypt = new NWStats();

        /// <summary>
        ///  mesure la compression/décompression instantanée
        /// </summary>
        public double InstantPerformance
        {
            get
            {
                // Example: 1000 payload bytes sent as 400 give 0.4. With no payload in the last
                // window the ratio is reported as 1.
                double Denominateur = Volume.ValuePerSecond;
                if (Denominateur != 0)
                    return VolumeTransmitted.ValuePerSecond / Denominateur;
                else
                    return 1;
            }
        }

        /// <summary>
        ///  mesure la compression/décompression sur tout l'historique de la liaison
        /// </summary>
        public decimal AveragePerformance
        {
            get
            {
                // Long totals divided as decimals over the whole link history. Returns 1 until any
                // payload is counted.
                decimal Denominateur = Volume.TotalValue;
                if (Denominateur != decimal.Zero)
                    return VolumeTransmitted.TotalValue / Denominateur;
                else
                    return decimal.One;
            }
        }

        public VNWLinkStats(VNWLinkStats Parent)
        {
            // A null parent leaves every counter unlinked.
            if (Parent != null)
            {
                this.Qty.Parent = Parent.Qty;
                this.QtyCrypt.Parent = Parent.QtyCrypt;
                this.QtyRegular.Parent = Parent.QtyRegular;
                this.QtyZip.Parent = Parent.QtyZip;
                this.Volume.Parent = Parent.Volume;
                this.VolumeTransmitted.Parent = Parent.VolumeTransmitted;
            }
        }
    }
}
