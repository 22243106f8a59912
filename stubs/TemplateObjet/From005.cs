// Additions for 005 to the stand-in of the product's TemplateObjet library: the progress counters handed to a long job.
namespace TemplateObjet
{
    /// <summary>Avancement d'un traitement, donné à sa procédure.</summary>
    public partial class ProgressStats
    {
    }
}
