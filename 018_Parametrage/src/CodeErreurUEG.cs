namespace Parametrage
{
    /// <summary>Codes des erreurs levées par les fenêtres de paramétrage (UEG_Exception).</summary>
    public enum CodeErreurUEG
    {
        /// <summary>Fenêtre de saisie ouverte sans l'élément de la liste à modifier (même code que FromBornArrondi).</summary>
        NOT_IMPLEMENTED_REFERENCE_BROWSER = 16777248
    }
}
