namespace RepGestionBase
{
    public partial class ReplicationConfig
    {
        /// <summary>Dossier des fichiers temporaires (importations, exports), avec son séparateur final.</summary>
        public string TmpPath { get { return ZonePath.TrimEnd('/') + "/"; } }
        /// <summary>Mandataire web des transferts (FTP, HTTP) ; aucun quand il est vide.</summary>
        public NetworkLayer.Utilitaires.VNWURL Proxy;
    }
}
