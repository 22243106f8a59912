// Replaces the replication service this repository does not hold: the cron tasks that the plug-ins beside it register (PluginCronTache), run as the crontab table schedules them.
using System;
using System.Collections.Generic;
using System.Data;
using LoadResources;
using piu_Systeme.Utilitaire;
using PlugIns;
using RepGestionBase;
using TemplateObjet;

namespace RepDaemon
{
    public partial class RepDaemon
    {
        /// <summary>Charge les plug-ins du dossier du programme : leurs API et leurs tâches planifiées</summary>
        private void _LoadPlugins()
        {
            PluginManager.DefaultManager.LookForPlugins(AppDomain.CurrentDomain.BaseDirectory, "*.dll", false, null, true);
        }

        /// <summary>Lance les lignes de crontab échues (nextexecution passée ou vide) puis calcule leur prochaine exécution</summary>
        public void RunDueCronTasks(ProgressTraitment tt)
        {
            List<object[]> dues = new List<object[]>();
            IDbConnection cnx = SqlPool.GetConnection(tt);
            try
            {
                using (IDbCommand cmd = cnx.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_crontab, libelle, no_profil, minutes, heures, jom, mois, annee, jos, operation, args FROM crontab WHERE quarantaine = 0 AND (nextexecution IS NULL OR nextexecution <= now())";
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read()) { object[] v = new object[r.FieldCount]; r.GetValues(v); dues.Add(v); }
                }
            }
            finally { SqlPool.Delock(cnx); }

            foreach (object[] d in dues)
            {
                DateTime now = DateTime.Now;
                try { RunCronTask(tt, Convert.ToString(d[1]), d[2] is DBNull ? null : Convert.ToString(d[2]), Convert.ToString(d[9]), Convert.ToString(d[10]), Convert.ToInt64(d[0])); }
                catch (Exception e) { Logs.Error(e, "Tâche planifiée {0}", d[1]); }
                DateTime? next = NextCronExecution(now, Convert.ToString(d[3]), Convert.ToString(d[4]), Convert.ToString(d[5]), Convert.ToString(d[6]), Convert.ToString(d[7]), Convert.ToString(d[8]));
                cnx = SqlPool.GetConnection(tt);
                try
                {
                    using (IDbCommand cmd = cnx.CreateCommand())
                    {
                        cmd.CommandText = "UPDATE crontab SET lastexecution = @l, nextexecution = @n WHERE no_crontab = @c";
                        _Param(cmd, "l", now);
                        _Param(cmd, "n", next.HasValue ? (object)next.Value : DBNull.Value);
                        _Param(cmd, "c", d[0]);
                        cmd.ExecuteNonQuery();
                    }
                }
                finally { SqlPool.Delock(cnx); }
            }
        }

        /// <summary>La tâche planifiée qu'un plug-in enregistre pour l'opération ("Type, Assembly" ou "Type") ; lève si aucun ne l'enregistre.</summary>
        public PluginEntry FindCronTask(string operation)
        {
            string typeName = operation.Split(',')[0].Trim();
            PluginEntry entry = PluginManager.DefaultManager.GetEntriesByType(typeof(PluginCronTache), Licence).Find(e => e.PlugType != null && e.PlugType.FullName == typeName);
            if (entry == null) throw new LException("Aucun plug-in n'enregistre la tâche {0}", operation);
            return entry;
        }

        /// <summary>Lance la tâche de la ligne noCronTab de crontab (0 : sans ligne, par cronlaunch).</summary>
        public void RunCronTask(ProgressTraitment tt, string libelle, string noProfil, string operation, string args, long noCronTab = 0)
        {
            PluginEntry entry = FindCronTask(operation);
            using (Logs.Do("Tâche planifiée {0}", libelle))
            using (DisposableContexteReplicateur ctx = DisposableContexteReplicateur.Init(tt, this, noProfil))
            {
                CronTache tache = (CronTache)Activator.CreateInstance(entry.PlugType);
                tache.NoCronTab = noCronTab;
                CronTache.CronTacheRunOutArgs r = tache.Lancer(ctx, args);
                if (r.IsError) Logs.Error(LoadPack.StringFormat("Tâche planifiée {0} en erreur : {1}", libelle, r.Message));
                else Logs.Info(LoadPack.StringFormat("Tâche planifiée {0} exécutée {1}", libelle, r.Message));
                _EnvoyerCompteRendu(ctx, libelle, noProfil, r);
            }
        }

        private static void _Param(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            cmd.Parameters.Add(p);
        }

        /// <summary>Première minute après after que les champs cron acceptent (null : aucune dans les quatre ans)</summary>
        public static DateTime? NextCronExecution(DateTime after, string minutes, string heures, string jom, string mois, string annee, string jos)
        {
            DateTime t = new DateTime(after.Year, after.Month, after.Day, after.Hour, after.Minute, 0).AddMinutes(1);
            for (DateTime end = t.AddYears(4); t < end; t = t.AddMinutes(1))
            {
                if (!_CronMatch(annee, t.Year) || !_CronMatch(mois, t.Month)) { t = new DateTime(t.Year, t.Month, 1).AddMonths(1).AddMinutes(-1); continue; }
                if (!_CronMatch(jom, t.Day) || !_CronMatch(jos, (int)t.DayOfWeek)) { t = t.Date.AddDays(1).AddMinutes(-1); continue; }
                if (!_CronMatch(heures, t.Hour)) { t = t.Date.AddHours(t.Hour + 1).AddMinutes(-1); continue; }
                if (_CronMatch(minutes, t.Minute)) return t;
            }
            return null;
        }

        /// <summary>Champ cron : "*", valeurs et intervalles séparés par des virgules ("1,15", "8-18"), pas "/n" ("*/5")</summary>
        private static bool _CronMatch(string field, int value)
        {
            foreach (string part in (string.IsNullOrWhiteSpace(field) ? "*" : field).Split(','))
            {
                string[] s = part.Trim().Split('/');
                int step = s.Length > 1 ? int.Parse(s[1]) : 1, min = int.MinValue, max = int.MaxValue;
                if (s[0] != "*")
                {
                    string[] r = s[0].Split('-');
                    min = int.Parse(r[0]);
                    max = r.Length > 1 ? int.Parse(r[1]) : (s.Length > 1 ? int.MaxValue : min);
                }
                if (value >= min && value <= max && (value - (min == int.MinValue ? 0 : min)) % step == 0) return true;
            }
            return false;
        }
    }
}
