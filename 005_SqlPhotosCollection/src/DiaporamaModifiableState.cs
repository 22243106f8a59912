namespace SqlPhotosCollection
{
    /// <summary>
    /// Qui peut modifier le diaporama : personne, tout utilisateur, ou selon le réglage « modification en ligne »
    /// de l'utilisateur. Les fenêtres qui l'emploient lui donnent plusieurs noms.
    /// </summary>
    public enum DiaporamaModifiableState
    {
        Never = 0, Non = Never, False = Never, NonModifiable = Never, ModifiableNONE = Never,
        Always = 1, Oui = Always, True = Always, Modifiable = Always, EnableAll = Always, ReadWrite = Always, TousDroits = Always, TotalyAutorised = Always,
        UserSettings = 2, OnLigne = UserSettings, DB = UserSettings,
    }

    /// <summary>Evènement d'un diaporama (chargé, lié à une nouvelle séquence).</summary>
    public delegate void StdDiaporamaEvent(Diaporama Source);
}
