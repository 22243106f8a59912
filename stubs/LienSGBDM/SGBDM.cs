// Replaces the product's LienSGBDM library (not in this repository): the client's single link to the replication service.
using RepClient;

namespace LienSGBDM
{
    /// <summary>Liens du programme client avec le service.</summary>
    public static partial class SGBDM
    {
        /// <summary>La liaison avec le service de réplication (une seule par programme).</summary>
        public static readonly RepStream Replicateur = new RepStream(new NetworkLayer.Comm.VNWClient());

        /// <summary>Connexions à la base, par le service de réplication (après Replicateur).</summary>
        public static readonly ListeConnexions ListeConnexions = new ListeConnexions(Replicateur);
    }
}
