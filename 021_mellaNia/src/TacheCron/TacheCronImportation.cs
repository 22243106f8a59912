/*
 * Runs one import cycle in a temp folder reserved for the referencer. Telecharger copies the
 * matching source files into it, DecompressionLocal unpacks the received zips, and each requested
 * import kind hands every file its pattern accepts to a fresh importer from Creer. The folder's
 * contents may then be archived, and Effacer may remove the received files from the source using
 * the names Telecharger returned. Any exception stops the cycle, its causes are logged, and the
 * log decides whether the task ends in error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using LoadResources;
using logger;
using NetworkLayer.Utilitaires;
using RepGestionBase;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;
using mellaNia.Common;
using mellaNia.Importateur;
using mellaNia.Utilitaire;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Importation automatique : prend les fichiers (NameFiles) d'un serveur FTP ou d'un dossier (URL), les décompresse,
    /// et passe chacun à l'importateur de chaque sorte demandée (TypeImportations) dont il porte le nom (TypeFileImport) ;
    /// puis les archive (CheminArchive) et les efface de la source (DeleteServeur).
    /// </summary>
    public class TacheCronImportation : CronTacheWithArgs<CronArgsImportation>
    {
        /// <summary>Les motifs (séparés par ';', avec * et ?) acceptent le nom.</summary>
        static bool Accepte(string Motifs, string Nom)
        {
            // An empty pattern list means "*". Each pattern is trimmed, regex-escaped, has * and ?
            // turned into .* and ., and is anchored at both ends, case-insensitive. Example:
            // "*.csv; cde??.txt" accepts VENTES.CSV and cde01.txt but not cde1.txt.
            foreach (string Motif in (Motifs == "" ? "*" : Motifs).Split(';'))
                if (Regex.IsMatch(Nom, "^" + Regex.Escape(Motif.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase))
                    return true;
            return false;
        }

        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            using (ctx.UseLog("Importation"))
            {
                ULog Log = ctx.Logs;
                Log.NF525.Audit140_ImportationDonnees(LoadPack.Translate("Importation automatique de fichiers"));
                try
                {
                    // Emptied and recreated so that no file left from an earlier run is imported
                    // again.
                    string Dossier = ctx.Daemon.Config.TmpPath + "import-" + _Configuration.No_Param_Referencier;
                    IOPlus.DeleteDossier(Dossier);
                    Directory.CreateDirectory(Dossier);
                    Dictionary<string, string> Recus = Telecharger(ctx, Dossier);
                    // Only zips named in Recus are unpacked, then deleted, so the folder ends up
                    // holding the extracted files beside the plain ones; the list of unpacked
                    // archives is discarded.
                    Extracteur.DecompressionLocal(Dossier, Recus, new List<string>());

                    IEReplicateur IE = new IEReplicateur(ctx.ProgressTraitment, ctx.SqlConnection, ctx.RepEnvironment, _Configuration.No_Param_Referencier);
                    IE.SetLog(Log);
                    string[] Fichiers = Directory.GetFiles(Dossier);
                    Array.Sort(Fichiers);
                    // Kinds are taken in the order of their enum values; Aucun, All and any kind
                    // whose bits are not all set in TypeImportations are skipped. Files are sorted
                    // by name beforehand, which sets their order within each kind.
                    foreach (TImp Sorte in Enum.GetValues(typeof(TImp)))
                    {
                        if (Sorte == TImp.Aucun || Sorte == TImp.All || (_Configuration.TypeImportations & Sorte) != Sorte)
                            continue;
                        // Without an entry for this kind, the empty pattern accepts every file;
                        // overlapping patterns can give one file to several kinds.
                        CronArgsImportation.ImportFile Type = _Configuration.TypeFileImport.Find(F => F.TImp == Sorte);
                        foreach (string Fichier in Fichiers)
                            if (Accepte(Type == null ? "" : Type.TypeFile, Path.GetFileName(Fichier)))
                            {
                                // A new importer per file, so the code caches an importer fills do
                                // not carry over from one file to the next.
                                Extracteur Importateur = Creer(ctx, IE, Sorte);
                                if (Importateur == null)
                                {
                                    Log.Warning(LoadPack.StringFormat("Aucun importateur pour les fichiers {0}", Sorte));
                                    // Leaves this kind's file loop, so the warning appears once
                                    // per kind.
                                    break;
                                }
                                using (Log.DoAndLog(LoadPack.StringFormat("Importation {0} du fichier {1}", Sorte, Path.GetFileName(Fichier))))
                                    Importateur.Importer(Fichier, ctx.ProgressTraitment);
                            }
                    }

                    // Copies what the folder now holds, which is extracted files rather than the
                    // zips, each with a yyyyMMddHHmmss prefix, overwriting any copy of the same
                    // name; the time is read again for each file.
                    if (_Configuration.Archive && _Configuration.CheminArchive != "")
                    {
                        Directory.CreateDirectory(_Configuration.CheminArchive);
                        foreach (string Fichier in Directory.GetFiles(Dossier))
                            File.Copy(Fichier, Path.Combine(_Configuration.CheminArchive, string.Format("{0:yyyyMMddHHmmss}-{1}", DateTime.Now, Path.GetFileName(Fichier))), true);
                    }
                    // Reached only when nothing above threw, so the source keeps its files when an
                    // exception stopped the cycle.
                    if (_Configuration.DeleteServeur)
                        Effacer(ctx, Recus);
                }
                catch (Exception e)
                {
                    // Logs the message and stack trace of the exception and of each inner one; the
                    // exception is not rethrown.
                    for (Exception Cause = e; Cause != null; Cause = Cause.InnerException)
                        Log.Error("{0}", Cause.Message + "\n" + Cause.StackTrace);
                }
                // Taken from the log as a whole, so errors logged anywhere in this step mark the
                // run, not just the one caught here.
                OutArgs.IsError = Log.HasErrors;
                OutArgs.Message += TemplateObjet.API.SUlogInfo.GetLien(Log);
            }
        }

        /// <summary>L'importateur de la sorte, réglé par les arguments de la tâche (null : sorte sans importateur).</summary>
        private Extracteur Creer(ContexteReplicateur ctx, IEReplicateur IE, TImp Sorte)
        {
            CronArgsImportation A = _Configuration;
            string Ref = A.No_Param_Referencier;
            string Collection = ctx.UserParams.LocalComportement.CollectionDefaut;
            OptionImp O = IE.OptionImp;
            // Commande gets today's date twice, Reception and RecCde get today's date and 0, and
            // ChangementPrix gets the current time rather than the date; the remaining kinds take
            // only the shared arguments, and any unlisted kind yields null.
            switch (Sorte)
            {
                case TImp.Modele: return new IModele(IE, ctx.UserParams, O, Ref, Collection, A.No_Marque, A.No_Saison, A.ListMagasin, A.ForcerMonnaies, A.No_Monnaies);
                case TImp.Commande: return new ICommande(IE, ctx.UserParams, O, Ref, Collection, A.No_Marque, A.No_Magasin, DateTime.Now.Date, A.Coef_Pa, DateTime.Now.Date, A.TypeCde, A.ForcerMonnaies, A.No_Monnaies);
                case TImp.Reception: return new IReception(IE, ctx.UserParams, O, Ref, Collection, A.No_Marque, A.No_Magasin, DateTime.Now.Date, A.Coef_Pa, 0, A.ForcerMonnaies, A.No_Monnaies);
                case TImp.RecCde: return new IRecCde(IE, ctx.UserParams, O, Ref, Collection, A.No_Marque, A.No_Magasin, DateTime.Now.Date, A.Coef_Pa, 0, A.ForcerMonnaies, A.No_Monnaies);
                case TImp.ChangementPrix: return new IPrix(IE, ctx.UserParams, O, Ref, Collection, A.No_Marque, A.ListMagasin, DateTime.Now, A.ForcerMonnaies, A.No_Monnaies);
                case TImp.Reservation: return new IReservation(IE, ctx.UserParams, O, Ref);
                case TImp.Client: return new IClient(IE, ctx.UserParams, O, Ref, A.No_Magasin);
                case TImp.Colis: return new IColis(IE, ctx.UserParams, O, Ref);
                case TImp.Magasin: return new IMagasin(IE, ctx.UserParams, O, Ref);
                case TImp.Collection: return new ICollection(IE, ctx.UserParams, O, Ref);
                case TImp.Saison: return new ISaison(IE, ctx.UserParams, O, Ref);
                case TImp.Marque: return new IMarque(IE, ctx.UserParams, O, Ref);
                case TImp.RFS: return new ISous_Famille(IE, ctx.UserParams, O, Ref);
                case TImp.Cat1: return new ICategorie1(IE, ctx.UserParams, O, Ref);
                case TImp.Cat2: return new ICategorie2(IE, ctx.UserParams, O, Ref);
                case TImp.Cat3: return new ICategorie3(IE, ctx.UserParams, O, Ref);
                case TImp.Cat4: return new ICategorie4(IE, ctx.UserParams, O, Ref);
                default: return null;
            }
        }

        /// <summary>Copie dans Dossier les fichiers de la source qu'acceptent les motifs NameFiles ; rend leurs noms.</summary>
        private Dictionary<string, string> Telecharger(ContexteReplicateur ctx, string Dossier)
        {
            Dictionary<string, string> Recus = new Dictionary<string, string>();
            // An empty URL host means URL.Path names a local folder.
            if (_Configuration.URL.Host != "")
            {
                FtpClient Ftp = new FtpClient(ctx.Daemon.Config.Proxy) { URL = _Configuration.URL };
                Ftp.Login(ctx.ProgressTraitment);
                // Close sits in finally, so the session ends even when a download throws.
                try
                {
                    // With NonReTelechargement, only files dated no earlier than three days before
                    // LastExecution are fetched; for example, a last run at 02:00 admits files
                    // from 02:00 three days before it onward.
                    foreach (FtpClient.InfoFileFTP Info in Ftp.GetFileListAll(ctx.ProgressTraitment))
                        if (Accepte(_Configuration.NameFiles, Info.Name) && (!_Configuration.NonReTelechargement || Info.Date >= LastExecution.AddDays(-3)))
                        {
                            Ftp.Download(ctx.ProgressTraitment, Info.Name, Path.Combine(Dossier, Info.Name));
                            // Keyed by lowercased name so that DecompressionLocal, which looks
                            // names up lowercased, finds the file; the value keeps the source's
                            // spelling for Effacer.
                            Recus[Info.Name.ToLower()] = Info.Name;
                        }
                }
                finally { Ftp.Close(); }
            }
            else
                foreach (FileInfo Fichier in new DirectoryInfo(_Configuration.URL.Path).GetFiles())
                    if (Accepte(_Configuration.NameFiles, Fichier.Name))
                    {
                        // Only the folder's top level is read, and an existing copy is
                        // overwritten.
                        Fichier.CopyTo(Path.Combine(Dossier, Fichier.Name), true);
                        Recus[Fichier.Name.ToLower()] = Fichier.Name;
                    }
            return Recus;
        }

        /// <summary>
        /// Removes from the source the files listed in Recus, by their original names, either
        /// locally or through a new FTP session.
        /// </summary>
        private void Effacer(ContexteReplicateur ctx, Dictionary<string, string> Recus)
        {
            if (_Configuration.URL.Host == "")
            {
                foreach (string Nom in Recus.Values)
                    File.Delete(Path.Combine(_Configuration.URL.Path, Nom));
                return;
            }
            FtpClient Ftp = new FtpClient(ctx.Daemon.Config.Proxy) { URL = _Configuration.URL };
            Ftp.Login(ctx.ProgressTraitment);
            try
            {
                foreach (string Nom in Recus.Values)
                    Ftp.DeleteRemoteFile(ctx.ProgressTraitment, Nom);
            }
            finally { Ftp.Close(); }
        }
    }
}
