// Addition for 009 to the replacement of the product's piu_Systeme library (not in this repository): the request that asks the service to run a cron task.
using System.Security;

namespace piu_Systeme.Utilitaire
{
    /// <summary>Demande au service de lancer une tâche cron (libellé, plug-in, type de la tâche, options, arguments XML, utilisateur).</summary>
    public partial class CronTacheLaunchArgs
    {
        public readonly string Libelle, Plugin, Operation, Args, Utilisateur;
        public readonly CronTabOptions Options;

        public CronTacheLaunchArgs(string Libelle, string Plugin, string Operation, CronTabOptions Options, string Args, string Utilisateur)
        {
            this.Libelle = Libelle; this.Plugin = Plugin; this.Operation = Operation; this.Options = Options; this.Args = Args; this.Utilisateur = Utilisateur;
        }

        /// <summary>La requête "cronlaunch" au service, ses valeurs en XML.</summary>
        public string GetQuery()
        {
            return "cronlaunch <launch libelle=\"" + SecurityElement.Escape(Libelle) + "\" plugin=\"" + SecurityElement.Escape(Plugin) + "\" operation=\"" + SecurityElement.Escape(Operation)
                + "\" options=\"" + (int)Options + "\" user=\"" + SecurityElement.Escape(Utilisateur) + "\">" + SecurityElement.Escape(Args) + "</launch>";
        }
    }
}
