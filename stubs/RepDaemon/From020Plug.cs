// Additions for 020_norteRo (the plug-ins' cron tasks) to the replacement of the replication service this repository does not hold: a context's settings are those the plug-ins beside the service declare, with the values the database keeps for the profile and its shop, applied by each plug-in.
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

        /// <summary>
        /// Paramètres déclarés par les plug-ins (SetParamsList, une fois) : leurs valeurs par défaut, remplacées par celles que la base garde
        /// (params_global, puis celles du magasin et du profil No_Profil), puis appliquées par chaque plug-in (ApplyParams).
        /// </summary>
        private IParamsValues _ParamsPlugins(IDbConnection SqlConnection, string No_Profil)
        {
            ParamsSet Set = _ParamsSet;
            if (Set == null)
            {
                Set = new ParamsSet();
                PluginManager.DefaultManager.SetParamsList(Set);
                // Gardé une fois les plug-ins chargés (le service écoute avant de les charger).
                if (Set.Params.Count > 0) _ParamsSet = Set;
            }
            string No_Magasin = "";
            if (No_Profil != "")
                No_Magasin = System.Convert.ToString(RepGestionBase.Replication.Instruction._Command(SqlConnection, "SELECT no_magasin FROM profil WHERE no_profil = @p0", System.Convert.ToInt64(No_Profil)).ExecuteScalar());
            ParamsValues Valeurs = piu_Systeme.Parametre.MetierParametre.LoadFromAllMagasinProfil(new RepGestionSQL.SqlDirectConnection(SqlPool, SqlConnection), Licence, Set, No_Magasin, No_Profil);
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
            IDbConnection Cnx = SqlPool.GetConnection(MainTraitment);
            try { return new RepEnvironment(this, E.IdSlot, E.NbReplicateurs, E.NoMagasin, E.UserRights, _ParamsPlugins(Cnx, ""), E.macHash); }
            finally { SqlPool.Delock(Cnx); }
        }

        public override RepEnvironment CreateEnvironment(ProgressTraitment Traitment, IDbConnection SqlConnection, string no_profil)
        {
            RepEnvironment E = base.CreateEnvironment(Traitment, SqlConnection, no_profil);
            return new RepEnvironment(this, E.IdSlot, E.NbReplicateurs, E.NoMagasin, E.UserRights, _ParamsPlugins(SqlConnection, no_profil), E.macHash);
        }
    }
}
