/*
 * Registers a plugin whose single entry is a scheduled task that synchronises with a marketplace
 * through a MarketPlace object built from the task's adherent settings. Each run first works out
 * the date from which changes are read. At most once per 24 hours per task configuration, it calls
 * the store handling and, unless order import is enabled, optionally the reference import and an
 * order export whose file is emailed. On every run it then optionally calls GetCdeFour and always
 * calls ImportationCommande and SendStock.
 */
using IOLicence;
using LoadResources;
using PlugIns;
using RepClient;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using TemplateObjet.ParamsControl;
using TemplateObjet.Primitives;

using ralrifen_Systeme.Utilitaire;
using ralrifen_Systeme.Forms;

using norteRo;
using ralrifen_Ventes;
using mellaNia;

namespace galreTo
{
  public class PlugInfos : Plugin
  {
    public override void SetParamsList(ParamsSet Params)
    {
      base.SetParamsList(Params);
    }
    protected override string GetName()
    {
      return "ralrifen-Jalrelix";
    }
    protected override string GetSpecificsNeed()
    {
      return "Jalrelix";
    }
    protected override PluginEntry[] GetEntries()
    {
      // The task is built from TacheJalrelix with arguments resolved by type name, listed under
      // the import/export menu path and needs the export right to run.
      return new PluginEntry[] { new PluginCronTache(LoadPack.Translate("MarketPlace Jalrelix"), typeof(TacheJalrelix), "Jalrelix.ArgsJalrelix, Jalrelix", LoadPack.Translate("Import - Export/MarketPlace Jalrelix"), new CSTRights[] { CSTRights.RIGHTS_EXPORT } // droits d'execution
        )
      }; ;
    }

  }

  public class TacheJalrelix : CronTacheWithArgs<CronArgsJalrelix>
  {
    /// <summary>
    /// Static, so the 24-hour gates outlive the instance made for each run; one gate per task
    /// configuration (its XML), so tasks with other adherent settings keep their own. They reset
    /// when the process restarts; a configuration without a gate yet takes the daily branch.
    /// </summary>
    static Dictionary<string, DateTime> RefDates = new Dictionary<string, DateTime>();
    Dictionary<string, string> _DicLibelle = new Dictionary<string, string>();
    public TacheJalrelix()
      : base()
    {
    }
    protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
    {
      // Going back one minute makes each run's window overlap the previous one, so a change
      // stamped at 10:00 is read again from 09:59.
      DateTime lastDateExecution = LastExecution.AddMinutes(-1);
      // A full sync swaps in a fixed early date, so every record falls inside the window.
      if (_Configuration.SynchroTotal)
        lastDateExecution = new DateTime(1900, 1, 1);

      OutArgs.IsError = false;

      MarketPlace mp = new MarketPlace(((ContexteMetier)ctx).Logs, _Configuration.AdherentSync);

      List<string> listfileName = new List<string>();
      List<string> listMailFileName = new List<string>();
      //update Magasin
      string configuration = _Configuration.ToXml();
      DateTime RefDate;
      // With no entry, RefDate stays DateTime.MinValue, so the 24-hour test passes on the first
      // run.
      lock (RefDates)
        RefDates.TryGetValue(configuration, out RefDate);
      if (DateTime.Now - RefDate >= TimeSpan.FromHours(24))
      {

        // The gate is stamped before the work, so if any later call throws, the daily branch still
        // waits another 24 hours.
        lock (RefDates)
          RefDates[configuration] = DateTime.Now;
        mp.GestionMagasin(ctx, true, true);

        // The reference import and the order export only run when order import is off; with it on,
        // GetCdeFour is called instead below.
        if (!_Configuration.AdherentSync.ImportationCde)
        {
          if (_Configuration.AdherentSync.ImportationRef)
            mp.GetReferencier(ctx);

          if (_Configuration.AdherentSync.ExportationCde)
          {
            listfileName.Add(mp.SetCdeFour(ctx));
            // The list starts empty, so index 0 is the file just exported.
            FileInfo f = new FileInfo(listfileName[0]);
            listMailFileName.Add(f.Name);

            StringBuilder body = new StringBuilder();
            body.AppendLine("<p class=\"hello\">");
            body.AppendLine(LoadPack.Translate("Bonjour,"));
            body.AppendLine("</p>");
            body.AppendLine("<p>");
            body.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName));
            body.AppendLine("</p>");
            body.AppendLine("<p>");
            body.AppendLine(LoadPack.Translate("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV."));
            body.AppendLine("</p>");
            body.AppendLine("<p class=\"sign\">");
            body.AppendLine(LoadPack.Translate("Le robot de tâches automatisées."));
            body.AppendLine("</p>");

            string subject = _Configuration.EmailSubject;
            // Only an empty subject falls back to the default.
            if (subject == string.Empty)
              subject = LoadPack.Translate("Exportation de données Rensaren terminée");
            // The full paths and the attachment names are passed as parallel arrays.
            base.SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", subject, body.ToString(), listfileName.ToArray(), listMailFileName.ToArray(), true, false);
          }
        }
      }
      if (_Configuration.AdherentSync.ImportationCde)
      {
        mp.GetCdeFour(ctx, lastDateExecution, _Configuration.AdherentSync.No_Magasin);
      }
      // These two calls run on every execution, whether or not the daily gate opened.
      mp.ImportationCommande(ctx);
      mp.SendStock(ctx, lastDateExecution);
    }
  }
}
