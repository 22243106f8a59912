// Additions for 020_norteRo to the replacement of the product's piu_Systeme library (not in this repository): the base classes of the plug-ins' cron tasks.
using RepGestionBase;
using TemplateObjet;

namespace piu_Systeme.Utilitaire
{
    /// <summary>Tâche planifiée d'un plug-in, lancée par le service dans un contexte du réplicateur.</summary>
    public abstract partial class CronTache
    {
        /// <summary>Compte rendu d'une exécution : erreur ou non, message pour l'utilisateur.</summary>
        public partial class CronTacheRunOutArgs
        {
            public bool IsError;
            public string Message = "";
        }

        protected abstract void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs);

        /// <summary>Exécute la tâche avec ses arguments enregistrés (texte XML, vide : aucun).</summary>
        public virtual CronTacheRunOutArgs Lancer(ContexteReplicateur ctx, string ArgsXml)
        {
            CronTacheRunOutArgs OutArgs = new CronTacheRunOutArgs();
            _LireExecution(ctx);
            Run(ctx, OutArgs);
            return OutArgs;
        }
    }

    /// <summary>Tâche planifiée dont les arguments (_Configuration) sont lus dans le XML enregistré.</summary>
    public abstract partial class CronTacheWithArgs<T> : CronTache where T : SerializableXml<T>, new()
    {
        protected T _Configuration;

        public override CronTacheRunOutArgs Lancer(ContexteReplicateur ctx, string ArgsXml)
        {
            _Configuration = string.IsNullOrEmpty(ArgsXml) ? new T() : SerializableXml<T>.LoadFromXMLWithError(ArgsXml);
            return base.Lancer(ctx, ArgsXml);
        }
    }
}
