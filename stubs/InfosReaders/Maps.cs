// Replaces the product's InfosReaders library (not in this repository): the printing options of a movement slip, kept in a cron task's arguments.
namespace InfosReaders.Maps
{
    /// <summary>Options d'édition d'un bon de mouvement (sérialisées avec les arguments de la tâche).</summary>
    [System.Serializable]
    public partial class ParamMvtEdition
    {
    }
}
