/*
 * Fills in missing latitude and longitude for postal code rows. One query reads up to 2500
 * `code_postal` rows whose `lat` or `lng` is null or zero, together with their country, into a
 * list of `villeALocaliser`. Each city is then passed to `torbeZo.GeoLocalisation`. A failure is
 * logged and skipped, and a (0,0) result is logged as not found. Every other result becomes an
 * update of `lat`/`lng`, and all updates are sent in a single `Operation` at the end. The log also
 * gets a summary of the cities that were updated.
 */
using LoadResources;
using logger;
using torbeZo;
using piu_Systeme.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using System.Collections.Generic;
using System.Text;

namespace norteRo.GeoLocalisation
{

  class TacheCronCoordonnees : CronTache
  {
    /// <summary>
    /// Sets `IsError` to false at the start and `Message` to empty at the end. A city that cannot
    /// be located is only logged and does not mark the run as failed.
    /// </summary>
    protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
    {
      using (ctx.UseLog("Geolocalisation"))
      {
        ULog log = ctx.Logs;
        OutArgs.IsError = false;

        // Filled by the reader handler below, so it must exist before `Execute` is called.
        List<villeALocaliser> villes = new List<villeALocaliser>();

        // A zero coordinate counts as missing, which matches the (0,0) "not found" check later.
        // Rows still missing coordinates are selected again on later runs, so the 2500 limit
        // spreads a large backlog over several runs. The LEFT JOIN keeps postal codes that have no
        // country; their `pays` and `codeiso` come back NULL and are handled by the `IsDBNull`
        // checks.
        string cmdSrc = "SELECT cp.no_code_postal, cp.code_poste, cp.ville, p.pays, p.codeiso FROM code_postal AS cp " +
                        "LEFT JOIN pays AS p ON (cp.no_pays=p.no_pays) " +
                        " WHERE cp.lat IS NULL OR cp.lat = 0 OR cp.lng IS NULL OR cp.lng = 0 LIMIT 2500";

        SQLDirectReader sqlRead = new SQLDirectReader(ctx.Pool, cmdSrc);
        // The handler is registered before `Execute` and drains the whole reader. Columns 0 to 2
        // are read with `GetString` and no null check.
        sqlRead.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
        {
          while (SqlDataResult.DataReader.Read())
          {
            villeALocaliser ville = new villeALocaliser();
            ville.no_code_postal = SqlDataResult.DataReader.GetString(0);
            ville.code_postal = SqlDataResult.DataReader.GetString(1);
            ville.ville = SqlDataResult.DataReader.GetString(2);
            ville.pays = SqlDataResult.DataReader.IsDBNull(3) ? "" : SqlDataResult.DataReader.GetString(3);
            // Keeps the last two characters of `codeiso`: "ABC" gives "BC". A value shorter than
            // two characters leaves `isoPays` at its default "".
            string b = SqlDataResult.DataReader.IsDBNull(4) ? "" : SqlDataResult.DataReader.GetString(4);
            if (b.Length >= 2)
              ville.isoPays = b.Substring(b.Length - 2, 2);
            villes.Add(ville);
          }
        };

        // The loop below uses `villes` right after this call, so it relies on `Execute` having run
        // the handler over every row.
        sqlRead.Execute(ctx.ProgressTraitment);

        // Collects one update per located city so that all of them are applied together after the
        // loop.
        Instructions instructions = new Instructions();
        log.Info(LoadPack.Translate("Résultat de traitement"));

        // Builds one summary line, "name - postcode, " per updated city; the trailing separator is
        // cut off before logging.
        StringBuilder traces = new StringBuilder();
        traces.Append("Localisation des villes : ");
        foreach (villeALocaliser ville in villes)
        {
          torbeZo.GeoLocalisation novo = new torbeZo.GeoLocalisation(ville.code_postal, ville.ville, ville.pays, ville.isoPays);
          Localisation loc = null;
          // The exception is caught per city, so one failing lookup does not stop the others;
          // `continue` skips to the next city.
          try
          {
            loc = novo.LocaliseVille(ctx);
          }
          catch (System.Exception exc)
          {
            log.Error(LoadPack.StringFormat("Erreur lors de la localisation de la ville '{0} : {1}'", ville.ville, exc.Message));
            continue;
          }
          // (0,0) is treated as "not found": no update is queued, so the row keeps matching the
          // query and is retried next run.
          if (loc.lng == 0 && loc.lat == 0)
          {
            log.Info(LoadPack.StringFormat("La ville {0} - {1} n'a pas pu être localisée ! Vous devriez vérifier l'orthographe de la ville et son code postal !", ville.ville, ville.code_postal));
          }
          else
          {
            Fields fields = new Fields();
            fields.Add(new Field("lat", loc.lat));
            fields.Add(new Field("lng", loc.lng));
            // Targets the `code_postal` row identified by `no_code_postal` and changes only the
            // `lat` and `lng` fields.
            InstructionUpdate instruction = new InstructionUpdate("code_postal", fields, ville.no_code_postal);
            traces.Append(ville.ville + " - " + ville.code_postal + ", ");
            instructions.Add(instruction);
          }
        }
        // Drops the last two characters, i.e. the ", " after the final city name.
        log.Info(traces.Remove(traces.Length - 2, 2).ToString());

        // Skips building an `Operation` when no city was located.
        if (instructions.Count > 0)
        {
          Operation op = new Operation();
          op.Instructions.Add(instructions);
          op.TraitementOperation(ctx, null);
        }
        OutArgs.Message = "";
      }
    }
  }

  /// <summary>
  /// Plain holder for one row of the query; every field starts as "" so a missing ISO code stays
  /// empty.
  /// </summary>
  public class villeALocaliser
  {
    public string no_code_postal = "";
    public string code_postal = "";
    public string ville = "";
    public string pays = "";
    public string isoPays = "";
  }

}
