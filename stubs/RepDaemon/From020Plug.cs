// Additions for 020_norteRo (the plug-ins' cron tasks) to the replacement of the replication service this repository does not hold: a context's settings are those the plug-ins beside the service declare, applied by each plug-in.
using System.Data;
using PlugIns;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepDaemon
{
    public partial class RepDaemon
    {
        private ParamsSet _ParamsSet;

        /// <summary>Valeurs par défaut des paramètres déclarés par les plug-ins (SetParamsList, une fois), puis appliquées par chacun (ApplyParams).</summary>
        private IParamsValues _ParamsPlugins(string No_Profil)
        {
            ParamsSet Set = _ParamsSet;
            if (Set == null)
            {
                Set = new ParamsSet();
                PluginManager.DefaultManager.SetParamsList(Set);
                // Gardé une fois les plug-ins chargés (le service écoute avant de les charger).
                if (Set.Params.Count > 0) _ParamsSet = Set;
            }
            ParamsValues Valeurs = new ParamsValues { No_Profil = No_Profil };
            foreach (Param P in Set.Params)
                if (P.Defaut != null) Valeurs.Valeurs[P.Name] = P.Defaut;
            // Un plug-in dont un paramètre manque n'empêche pas les autres de lire les leurs.
            foreach (Plugin Plug in PluginManager.DefaultManager)
            {
                try { Plug.ApplyParams(Valeurs); }
                catch (System.Exception e) { Logs.Warning(e, "Paramètres du plug-in {0} non appliqués", Plug.PluginName); }
            }
            return Valeurs;
        }

        public override RepEnvironment CreateEnvironment()
        {
            RepEnvironment E = base.CreateEnvironment();
            return new RepEnvironment(this, E.IdSlot, E.NbReplicateurs, E.NoMagasin, E.UserRights, _ParamsPlugins(""), E.macHash);
        }

        public override RepEnvironment CreateEnvironment(ProgressTraitment Traitment, IDbConnection SqlConnection, string no_profil)
        {
            RepEnvironment E = base.CreateEnvironment(Traitment, SqlConnection, no_profil);
            return new RepEnvironment(this, E.IdSlot, E.NbReplicateurs, E.NoMagasin, E.UserRights, _ParamsPlugins(no_profil), E.macHash);
        }
    }
}
