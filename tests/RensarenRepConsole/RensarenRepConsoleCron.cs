using System;
using System.Threading;
using Npgsql;
using piu_Systeme.Utilitaire;
using PlugIns;
using RepDaemon;
using RepGestionBase;
using Xunit;

namespace Tests.RensarenRepConsole
{
    /// <summary>Plug-in posé à côté du service (dans le dossier des tests) : il enregistre une tâche planifiée.</summary>
    public class PluginEssai : Plugin
    {
        protected override PluginEntry[] GetEntries() { return new PluginEntry[] { new PluginCronTache("Essai", typeof(TacheEssai), "") }; }
    }

    public class TacheEssai : CronTache
    {
        public static int Executions;
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            OutArgs.Message = ctx.RepEnvironment.NoMagasin;
            Interlocked.Increment(ref Executions);
        }
    }

    [Collection("service")]
    public class RensarenRepConsoleCron
    {
        const string Db = "Host=127.0.0.1;Port=5432;Database=rensaren;Username=rensaren;Password=rensaren";

        static object Sql(string sql)
        {
            using (var c = new NpgsqlConnection(Db)) { c.Open(); return new NpgsqlCommand(sql, c).ExecuteScalar(); }
        }

        [Fact]
        public void CronTaskOfAPlugin_RunsOnItsSchedule()
        {
            long no = Convert.ToInt64(Sql("INSERT INTO crontab (libelle, no_profil, operation) VALUES ('Essai', 16385, '" + typeof(TacheEssai).FullName + ", Tests') RETURNING no_crontab"));
            var service = new RepDaemon.RepDaemon("", new RepConfig { ListenPort = 0, HttpPort = 0, SGBDPassword = "rensaren", CronInterval = 1 });
            try
            {
                service.Start();
                for (int i = 0; i < 100 && TacheEssai.Executions == 0; i++) Thread.Sleep(100);
                Assert.Equal(1, TacheEssai.Executions);
                Assert.True((bool)Sql("SELECT nextexecution > lastexecution AND nextexecution <= lastexecution + interval '1 minute' FROM crontab WHERE no_crontab = " + no));
            }
            finally
            {
                service.Close();
                Sql("DELETE FROM crontab WHERE no_crontab = " + no);
            }
            Assert.Equal(new DateTime(2027, 1, 4, 8, 0, 0), RepDaemon.RepDaemon.NextCronExecution(new DateTime(2026, 12, 31, 18, 30, 0), "0", "8-18/2", "*", "*", "*", "1"));
            Assert.Null(RepDaemon.RepDaemon.NextCronExecution(DateTime.Now, "0", "0", "30", "2", "*", "*"));
        }
    }
}
