namespace Rensaren
{
    /// <summary>Codes des erreurs du programme client (UEG_Exception).</summary>
    public enum ErrorCode : uint
    {
        ERR_GENERIC = 0x1100001,
        /// <summary>Mise à jour du poste impossible.</summary>
        ERR_GO_UPDATE,
        /// <summary>Lecture des filtres forcés du profil impossible.</summary>
        ERR_GO_FORCEDFILTERS,
        /// <summary>Plug-in de démarrage du profil introuvable.</summary>
        ERR_GO_STARTPLUG,
    }
}
