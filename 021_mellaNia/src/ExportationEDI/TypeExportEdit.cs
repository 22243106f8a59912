namespace mellaNia.ExportationEDI
{
    /// <summary>Message EDI (EANCOM D96A) que la tâche d'export écrit : rapport de ventes ou d'inventaire.</summary>
    public enum TypeExportEdit
    {
        SLSRPT,
        INVRPT,
    }
}
