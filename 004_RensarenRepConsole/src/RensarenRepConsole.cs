/*
 * Console entry point for the replication daemon. It picks a configuration file path, then reads
 * the command-line arguments in three passes. The first pass handles help, colour and conf=. The
 * second runs rebuildconf. The third, once the configuration is loaded and a daemon is built from
 * its first active service, applies per-service switches before Start is called.
 */
using logger;
using System;
using System.IO;
using LoadResources;
using RepClient.Utilitaires;
using RepClient;
using RepDaemon;
using TemplateObjet;


namespace RensarenRepConsole
{
    class RensarenRepConsole
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Put the daemon in Service execution mode and send application logs to the console
            // before any configuration or daemon instance is touched.
            RepDaemon.RepDaemon._ExecutingMethod = UpdateParams.ExecutingMethod.Service;
            ULog.AppLog.LogSystem.RecordOnConsole();

            // Default path, used unless the drive search below finds exactly one match or a conf=
            // argument overrides it.
            string confPath = RepDaemon.RepDaemon._ConfPath + @"repdconf.xml";

            try
            {
                // Only a single repdconf*.xml match on the C: drive replaces the default; zero or
                // several matches keep it, and search errors are logged and ignored.
                string[] r = Directory.GetFiles(@"c:" + RepDaemon.RepDaemon._ConfPath, @"repdconf*.xml");
                if (r.Length == 1) { confPath = r[0]; };
            }
            catch (Exception ex) { ULog.AppLog.Error(ex); }



            //Evaluation des paramètres de ligne de commandes immédiats
            try
            {
                // First pass, for immediate options. Help prints usage and leaves without starting
                // anything. If several conf= arguments are given, the last one wins, and it
                // overrides the drive search.
                foreach (string aStr in args)
                {
                    switch (aStr.ToLower())
                    {
                        case "help":
                        case "?":
                        case "-h":
                        case "--help":
                            Console.WriteLine(LoadResources.LoadPack.Translate("Usage:"));
                            Console.WriteLine("\thelp : " + LoadResources.LoadPack.Translate("affiche ce message."));
                            Console.WriteLine("\tcolor : " + LoadResources.LoadPack.Translate("affiche les messages en couleurs."));
                            Console.WriteLine("\tbcolor : " + LoadResources.LoadPack.Translate("affiche tous les messages en couleurs vives."));
                            Console.WriteLine("\tverbose : " + LoadResources.LoadPack.Translate("affiche les journaux sur la sortie standard."));
                            Console.WriteLine("\tupdate : " + LoadResources.LoadPack.Translate("Cherche et installe d'éventuelles mises à jour."));
                            Console.WriteLine("\tforce : " + LoadResources.LoadPack.Translate("force les services à enregistrer le certificat du service parent comme valide."));
                            Console.WriteLine("\tdebug : " + LoadResources.LoadPack.Translate("force les services à loguer les messages de débogage, indépendamment de leur configuration."));
                            Console.WriteLine("\tnetdebug : " + LoadResources.LoadPack.Translate("force les services à loguer les messages réseau."));
                            Console.WriteLine("\trebuildconf : " + LoadResources.LoadPack.Translate("Regénère une configuration propre à partir de la configuration actuelle."));
                            Console.WriteLine("\tconf=<> : " + LoadResources.LoadPack.Translate("Utiliser le fichier de configuration spécifié au lieu de /etc/rensaren/repdconf.xml"));

                            Console.WriteLine();
                            return;
                        case "color":
                        case "bcolor":
                            ULog.AppLog.LogSystem.RecordOnConsole(ConsoleColorMode.Color);
                            // Skips the conf= test for this argument.
                            continue;
                    }
                    if (aStr.ToLower().StartsWith("conf="))
                    {
                        // The prefix is matched in lower case but the path is cut from the
                        // original argument, so its case is kept.
                        confPath = aStr.Substring("conf=".Length);
                    }
                }

                // A separate pass, so rebuildconf uses the final confPath whatever the argument
                // order; for example, "rebuildconf conf=x.xml" still rebuilds x.xml.
                foreach (string aStr in args)
                {
                    switch (aStr.ToLower())
                    {
                        case "rebuildconf":
                            {
                                //Reconstruit le fichier de configuration
                                if (!File.Exists(confPath)) { new RepConfigsCollection().SaveToXmlFile(confPath); return; }
                                // Keep a .sav copy, overwriting any earlier one, before loading
                                // the file and rewriting it in human-readable form; the program
                                // then exits without starting the service.
                                var f = new System.IO.FileInfo(confPath);
                                f.CopyTo(confPath + ".sav", true);
                                SerializableXml<RepConfigsCollection>.LoadFromXmlFileWithError(confPath).SaveToHumanXmlFile(confPath);
                                return;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the first two passes stops the program before the configuration
                // is loaded.
                Console.WriteLine(LoadResources.LoadPack.StringFormat("Erreur à la configuration via la ligne de commande : {0}", ex.Message));
                return;
            }

            //Evaluation des paramètres de configuration : services définiss, réseaux et débug.
            try
            {
                var zerConf = SerializableXml<RepConfigsCollection>.LoadFromXmlFileWithError(confPath);

                RepConfig repConf = null;
                // Only the first active entry is used; later active entries are ignored.
                foreach (RepConfig conf in zerConf.RepServices) { if (conf.Active) { repConf = conf; break; } }
                if (repConf == null) { throw new Exception(@"Aucun service de réplication n'a été paramétré"); }

                var service = new RepDaemon.RepDaemon(confPath, repConf);

                // Ctrl+C sets Cancel so the process is not killed at once, and asks the daemon to
                // plan its own close instead.
                Console.CancelKeyPress += new ConsoleCancelEventHandler(delegate (object sender,
                ConsoleCancelEventArgs e)
                {
                    e.Cancel = true;
                    service.PlanifyClose(new ProgressTraitment((ULog)null), 1);
                });

                // These switches set properties on the daemon instance, so this pass must come
                // after construction and before Start. Unrecognised arguments are ignored.
                foreach (string aStr in args)
                {
                    switch (aStr.ToLower())
                    {
                        case "verbose":
                            service.LogSystem.RecordOnConsole();
                            break;
                        case "force":
                            service.AutoAcceptCertificateValidating = true;
                            break;
                        case "update":
                            service.StartByAnUpdate = true;
                            break;
                        case "debug":
                            service.DebugMode();
                            break;
                        case "color":
                        case "bcolor":
                            service.LogSystem.RecordOnConsole(ConsoleColorMode.Color);
                            break;
                        case "netdebug":
                            service.UltraDebugLog = true;
                            break;
                    }
                }

                // Started last so that every switch above is already applied.
                service.Start();
            }
            catch (Exception ex)
            {
                // Load, selection or startup errors are only logged; Main then returns.
                ULog.AppLog.Error(ex);
            }
        }
    }
}
