// Additions for 006_lansaVex to the replacement of the product's piu_Systeme library (not in this repository): the cron task base under the name 006 uses.
using TemplateObjet;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>La tâche planifiée à arguments de piu_Systeme, sous le nom que 006 emploie.</summary>
    public abstract partial class CronTacheWithArgs<T> : piu_Systeme.Utilitaire.CronTacheWithArgs<T> where T : SerializableXml<T>, new()
    {
    }
}

namespace RepGestionBase
{
    public static partial class ContexteMetierLogExtension
    {
        /// <summary>Avertissement dans le journal de l'exécution en cours.</summary>
        public static void AddLogWarning(this ContexteMetier ctx, string Message) { ctx.Logs.Warning("{0}", Message); }
    }
}
