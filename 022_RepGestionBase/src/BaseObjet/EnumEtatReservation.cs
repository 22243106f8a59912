namespace RepGestionBase.BaseObjet
{
    /// <summary>Etat de validation d'une réservation client (si_entcdecli.etat).</summary>
    public enum EnumEtatReservation
    {
        EtatEnCours = 0,
        EtatValidePartiel = 1,
        EtatValideComplet = 2,
    }
}
