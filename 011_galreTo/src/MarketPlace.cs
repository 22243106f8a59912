/*
 * Links the local retail database with a remote marketplace web module over HTTP, using one web
 * client that logs in once in the constructor and is reused for every later call. Outgoing data
 * includes a monthly CSV of ordered or delivered articles, a stock feed sent by POST, and store
 * and company records pushed as GET query strings. Incoming data includes CSV files handed to the
 * import classes to create models, categories and purchase orders, and JSON customer orders that
 * become sales lines in the local sales day and are then acknowledged one by one. A null web
 * client means "not connected", and most entry points then return at once. Network failures go
 * through ErrorWeb, which logs any server response bodies and then rethrows, so callers see the
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.IO;
using System.Net;
using System.Linq;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using NetworkLayer;
using NetworkLayer.Utilitaires;
using LoadResources;
using logger;
using ralrifen_Ventes;
using mellaNia;
using mellaNia.Utilitaire;
using norteRo;
using TemplateObjet;
using TemplateObjet.IO;
using mellaNia.Importateur;
using Common = mellaNia.Common;
using TemplateObjet.API;

namespace galreTo
{
    /// <summary>
    /// One instance serves one adherent, described by the AdherentSync given to the constructor,
    /// and every URL comes from that adherent's base address through GetURLWork.
    /// </summary>
    public class MarketPlace
    {
        /// <summary>
        /// Log sink shared by every method, including the audit entries written for imports.
        /// </summary>
        private logger.ULog _ULog;
        /// <summary>
        /// Logged-in client, or null when the login in the constructor failed; most methods check
        /// it first, and only CountCommandesEnCours tries to log in again.
        /// </summary>
        private CookieAwareWebClient _CookieAwareWebClient;
        /// <summary>
        /// Settings for the adherent: base URL, credentials, store list, register, seller, payment
        /// and shipping codes, and the parameter set used for imports.
        /// </summary>
        private AdherentSync _AdherentSync;

        /// <summary>
        /// Writes a semicolon-separated CSV of the articles that had a non-cancelled order line or
        /// a delivery in the current calendar month, and returns the full path of the file. It does
        /// not need the web client.
        /// </summary>
        public string SetCdeFour(ContexteReplicateur ContexteMetier)
        {
            // The first SELECT is a one-row header of literal names, joined by UNION ALL to the
            // data rows, so every data column must be text; this is why prices are cast with
            // ::text. Gencod is the smallest upper-cased code of type 1 for the model criterion
            // and size, or '' if there is none. Prices are stored as whole cents, for example a
            // price of 12.345 gives trunc(1234.5) = "1234". Size labels '.' and empty are left
            // out. {0} and {1} bound a half-open range of entry dates.
            string req = @"SELECT 'Gencod','Code modele' as code_modele,'Niveau1' as niv1,'Niveau2' as niv2, 'Niveau3' as niv3, 'Niveau4' as niv4,'Code RFS','Sous-famille','Collection du modele','Saison','Marque' as marque,'Taille','PA','PV','Categorie1','Categorie2','Categorie3','Categorie4'


UNION ALL

(SELECT distinct (SELECT COALESCE(MIN(UPPER(___c.code)), '')

    FROM critcode ___cc

    LEFT JOIN code ___c ON ___c.no_code = ___cc.no_code

    WHERE ___cc.no_critmod = a.no_critmod AND ___cc.no_libtaille = a.no_libtaille AND ___c.type = 1 AND ___c.code IS NOT NULL),
code_modele,
n1.libelle,
n2.libelle,
n3.libelle,
n4.libelle,
sf.code_rfs,
sf.libelle,
cl.libelle,
sa.libelle,
ma.nom,
lt.libelle,
trunc(a.pa_hc * 100)::text,
trunc(a.pva * 100)::text ,
c1.libelle,
c2.libelle,
c3.libelle,
c4.libelle

FROM article as a
LEFT JOIN critmod AS c USING(no_critmod)
LEFT JOIN saison AS sa USING(no_saison)
LEFT JOIN modele AS m USING(no_modele)
LEFT JOIN marque AS ma USING(no_marque)
LEFT JOIN libtaille AS lt USING(no_libtaille)
LEFT JOIN niveau1 AS n1 USING(no_niveau1)
LEFT JOIN niveau2 AS n2 USING(no_niveau2)
LEFT JOIN niveau3 AS n3 USING(no_niveau3)
LEFT JOIN niveau4 AS n4 USING(no_niveau4)
LEFT JOIN categorie1 AS c1 USING(no_categorie1)
LEFT JOIN categorie2 AS c2 USING(no_categorie2)
LEFT JOIN categorie3 AS c3 USING(no_categorie3)
LEFT JOIN categorie4 AS c4 USING(no_categorie4)
LEFT JOIN sous_famille AS sf USING(no_sous_famille)
LEFT JOIN collection AS cl USING(no_collection)

WHERE(lt.libelle <> '.' and lt.libelle <> '') and (
no_article IN(SELECT no_article FROM detcde as dc LEFT JOIN ligcde USING(no_ligcde)
LEFT JOIN entcde as e USING(no_entcde) WHERE  (dc.qt_cde - dc.qt_ann) <> 0 and e.date_ent >= '{0}' and e.date_ent < '{1}')
or no_article IN(SELECT no_article FROM detmvt as dm LEFT JOIN ligmvt USING(no_ligmvt)
LEFT JOIN entmvt as e USING(no_entmvt ) WHERE (dm.qt_liv > 0) and e.date_ent >= '{0}' and e.date_ent < '{1}' and e.flag_type < 64))
ORDER BY ma.nom, code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle)";

            // One working folder per adherent. It is wiped and recreated on each run, so only the
            // newest export is kept. TmpPath is joined with no separator, so it must already end
            // with one.
            string workDir = ContexteMetier.Daemon.Config.TmpPath + "Export-Cde" + _AdherentSync.Code_Adherent;
            if (Directory.Exists(workDir))
            {
                _ULog.Info(LoadPack.StringFormat("Suppression des fichiers temporaires dans le dossier {0}", workDir));
                IOPlus.DeleteDossier(workDir);
                Directory.CreateDirectory(workDir);

            }
            else
            {
                Directory.CreateDirectory(workDir);
                _ULog.Info(LoadPack.StringFormat("Création du dossier {0}", workDir));
            }

            // The range runs from the first of this month up to the first of next month. Run on
            // the 15th, it covers the 1st through the last day of the month, with the 1st of next
            // month excluded.
            DateTime current_date = DateTime.Now;
            DateTime premierdayofmonth = new DateTime(current_date.Year, current_date.Month, 1);
            // Month and day are not zero-padded, so a run on the 5th of March gives a name ending
            // in -3-5.csv.
            string nomfichier = workDir + string.Format("/CDEFourn-{0}-{1}-{2}-{3}.csv", _AdherentSync.Code_Adherent, current_date.Year, current_date.Month, current_date.Day);


            // Encoding.UTF8 writes a byte-order mark at the start of the file. append=false
            // replaces any file of the same name.
            var file = new StreamWriter(nomfichier, false, Encoding.UTF8);
            try
            {
                // The callback runs once per row, including the header row, and writes exactly one
                // CSV line for each.
                ContexteMetier.SQLReader(string.Format(req, StringSQL.FormatSQLDate(premierdayofmonth), StringSQL.FormatSQLDate(premierdayofmonth.AddMonths(1))), delegate (SQLReaderResult data)
                {
                    // Text columns are wrapped in double quotes and joined with ';'. Columns 12
                    // and 13 (buy and sell price in cents) are written without quotes. Columns 0,
                    // 1, 11, 12 and 13 are read with no null check, while every other column turns
                    // a database null into an empty field.
                    StringBuilder builder = new StringBuilder();
                    builder.Append("\"");
                    builder.Append(data.DataReader.GetString(0).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.GetString(1).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(2) ? "" : data.DataReader.GetString(2).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(3) ? "" : data.DataReader.GetString(3).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(4) ? "" : data.DataReader.GetString(4).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(5) ? "" : data.DataReader.GetString(5).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(6) ? "" : data.DataReader.GetString(6).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(7) ? "" : data.DataReader.GetString(7).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(8) ? "" : data.DataReader.GetString(8).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(9) ? "" : data.DataReader.GetString(9).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(10) ? "" : data.DataReader.GetString(10).Trim());
                    builder.Append("\";\"");
                    // Size label: the WHERE clause keeps only rows where it differs from '.' and
                    // '', and that comparison also removes null labels.
                    builder.Append(data.DataReader.GetString(11).Trim());
                    builder.Append("\";");
                    builder.Append(data.DataReader.GetString(12).Trim());
                    builder.Append(";");
                    builder.Append(data.DataReader.GetString(13).Trim());
                    builder.Append(";\"");
                    builder.Append(data.DataReader.IsDBNull(14) ? "" : data.DataReader.GetString(14).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(15) ? "" : data.DataReader.GetString(15).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(16) ? "" : data.DataReader.GetString(16).Trim());
                    builder.Append("\";\"");
                    builder.Append(data.DataReader.IsDBNull(17) ? "" : data.DataReader.GetString(17).Trim());
                    builder.Append("\"");
                    file.WriteLine(builder.ToString());
                });
            }
            finally
            {
                // The writer is closed even when the query throws. In that case the file is left
                // with only the rows written so far, and the exception still propagates.
                file.Close();
            }
            return nomfichier;
        }

        /// <summary>
        /// Downloads the supplier-order file changed since date_modif and runs it through the
        /// category, model and order importers, attaching the records to a chosen collection and to
        /// store No_Magain.
        /// </summary>
        public void GetCdeFour(ContexteReplicateur ContexteMetier, DateTime date_modif, long No_Magain)
        {
            if (_CookieAwareWebClient == null)
                return;

            string url = GetURLWork() + "api_ReferencierCommandesFourn";
            // The date is first formatted the SQL way and then URL-encoded, so any spaces or
            // colons in it travel safely in the query string.
            url += string.Format("?date_modif={0}", HttpUtility.UrlEncode(StringSQL.FormatSQLDate(date_modif)));

            try
            {

                // This is the same folder and file name that GetReferencier uses, so each of the
                // two methods wipes the other's downloaded file.
                string workDir = ContexteMetier.Daemon.Config.TmpPath + "import-" + _AdherentSync.Code_Adherent;
                if (Directory.Exists(workDir))
                {
                    _ULog.Info(LoadPack.StringFormat("Suppression des fichiers temporaires dans le dossier {0}", workDir));
                    IOPlus.DeleteDossier(workDir);
                    Directory.CreateDirectory(workDir);

                }
                else
                {
                    Directory.CreateDirectory(workDir);
                    _ULog.Info(LoadPack.StringFormat("Création du dossier {0}", workDir));
                }
                string filename = workDir + "/jalrelix.csv";

                _CookieAwareWebClient.DownloadFile(url, filename);

                long no_collection = 0;

                // Rows come in ascending start date, and the == 0 guard keeps only the first one,
                // so the result is the earliest collection that starts now or later.
                ContexteMetier.SQLReader(string.Format("SELECT no_collection FROM collection WHERE date_debut >= '{0}' ORDER BY date_debut", StringSQL.FormatSQLDate(DateTime.Now)), delegate (SQLReaderResult data)
                {
                    if (no_collection == 0)
                        no_collection = data.DataReader.GetInt64(0);
                });
                //si pas de collection future on cherche la plus récente
                if (no_collection == 0)
                {
                    // Fallback: a collection with the latest start date. If several share that
                    // date, the first row returned wins.
                    ContexteMetier.SQLReader(string.Format("SELECT no_collection FROM collection WHERE date_debut = (SELECT MAX(date_debut) FROM collection)", StringSQL.FormatSQLDate(DateTime.Now)), delegate (SQLReaderResult data)
                    {
                        if (no_collection == 0)
                            no_collection = data.DataReader.GetInt64(0);
                    });

                }
                // Last resort is the configured default collection. A non-numeric setting makes
                // Convert.ToInt64 throw, and the catch below then reports it.
                if (no_collection == 0)
                    no_collection = Convert.ToInt64(ContexteMetier.UserParams.LocalComportement.CollectionDefaut);



                // The importer environment reads the option set for the adherent's parameter
                // number. Its OptionImp table decides which category levels are imported.
                IEReplicateur IEReplicateur = new IEReplicateur(ContexteMetier.ProgressTraitment, ContexteMetier.SqlConnection, ContexteMetier.RepEnvironment, _AdherentSync.No_Param_Referencier);
                IEReplicateur.SetLog(_ULog);

                // Category levels 1 to 4 are each imported only when their option is set to
                // IMPORT. They run in that order, before models and orders, and all read the same
                // downloaded file.
                if (IEReplicateur.OptionImp[Common.TImp.CATEGORIE1][Common.OptionImportion.IMPORT].Donnee == Common.TSeparateur.IMPORT)
                {
                    new ICategorie1(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier).Importer(filename, ContexteMetier.ProgressTraitment);
                }

                if (IEReplicateur.OptionImp[Common.TImp.CATEGORIE2][Common.OptionImportion.IMPORT].Donnee == Common.TSeparateur.IMPORT)
                {
                    new ICategorie2(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier).Importer(filename, ContexteMetier.ProgressTraitment);
                }

                if (IEReplicateur.OptionImp[Common.TImp.CATEGORIE3][Common.OptionImportion.IMPORT].Donnee == Common.TSeparateur.IMPORT)
                {
                    new ICategorie3(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier).Importer(filename, ContexteMetier.ProgressTraitment);
                }

                if (IEReplicateur.OptionImp[Common.TImp.CATEGORIE4][Common.OptionImportion.IMPORT].Donnee == Common.TSeparateur.IMPORT)
                {
                    new ICategorie4(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier).Importer(filename, ContexteMetier.ProgressTraitment);
                }

                // Models are imported into the chosen collection for the adherent's store list.
                new IModele(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier, no_collection.ToString(), "", "32768", _AdherentSync.Magasins, false, "16384").Importer(filename, ContexteMetier.ProgressTraitment);

                // Orders are created as purchase orders for store No_Magain, with today's date
                // used for both date arguments.
                new ICommande(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier, no_collection.ToString(), "", No_Magain.ToString(), DateTime.Now.Date, 1, DateTime.Now.Date, TypeCde.CdeAchat, false, "16384").Importer(filename, ContexteMetier.ProgressTraitment);

            }
            catch (Exception e)
            {
                // ErrorWeb logs and rethrows, so a download or import failure reaches the caller.
                ErrorWeb(e, "Erreur de téléchargement du référencier");
            }
        }

        /// <summary>
        /// Fetches the orders that are not yet marked exported and are in one of three statuses,
        /// with their detail lines. Returns null when not connected or when the JSON does not map
        /// to RecherCommande.
        /// </summary>
        List<vente> GetCommandes()
        {
            if (_CookieAwareWebClient == null)
                return null;

            string url = GetURLWork() + "api_RechercheCommande";
            // Filter values carry their own operators ("=0", a bracketed list of "=STATUS") and
            // are escaped whole; details=1 asks for the line items. Only results is returned, and
            // the page and pages counts are not read.
            url += string.Format("?filtreExportee={0}&filtreStatut={1}&details=1", Uri.EscapeDataString("=0"), Uri.EscapeDataString("[=EN_ATTENTE_EXP,=ENVOYEE,=RECUE]"));

            try
            {
                using (Stream stream = _CookieAwareWebClient.OpenRead(url))
                {
                    DataContractJsonSerializer DCJS = new DataContractJsonSerializer(typeof(RecherCommande));
                    RecherCommande commandes = DCJS.ReadObject(stream) as RecherCommande;
                    if (commandes != null)
                        return commandes.results;
                }
                return null;
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de lecture des commandes");
                return null;
            }
        }

        /// <summary>
        /// JSON shape of a store on the marketplace. Every field is optional and left out when
        /// null. A null id means the store does not exist remotely yet, which SetMagasins uses to
        /// choose creation over update.
        /// </summary>
        [DataContract]
        public class magasin
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_externe;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string nom;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string mail;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string telephone;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string societe_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adherent_code;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adherent_nom;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string active;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adr_ident;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse1;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse2;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse3;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_postal;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string ville;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pays;
        }

        /// <summary>
        /// Paged envelope returned by the store search. Only results is used.
        /// </summary>
        [DataContract]
        public class RecherMagasin
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string page;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pages;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string rows;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public List<magasin> results = new List<magasin>();
        }

        /// <summary>
        /// JSON shape of a company on the marketplace. SetSociete refuses to send one whose id is
        /// null.
        /// </summary>
        [DataContract]
        public class societe
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_adherent;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string nom;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string mail;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string telephone;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_adherent;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string nom_groupe_adherent;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string active;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adr_ident;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse1;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse2;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string adresse3;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_postal;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string ville;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pays;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string siret;

        }

        /// <summary>
        /// Paged envelope returned by the company search. Only results is used.
        /// </summary>
        [DataContract]
        public class RecherSociete
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string page;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pages;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string rows;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public List<societe> results = new List<societe>();
        }

        /// <summary>
        /// One line of a customer order. Prices arrive as strings and are parsed with the invariant
        /// culture, so "12.50" reads as twelve and a half whatever the machine's locale.
        /// </summary>
        [DataContract]
        public class detail
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_ean;
            /// <summary>
            /// Nullable because the field is optional in JSON. ImportationCommande reads .Value, so
            /// a missing quantity throws there, and the per-order catch logs it.
            /// </summary>
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int? qte;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string marque;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string designation;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pvuttc;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pvttc;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pvht;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string stock_magasin;
        }

        /// <summary>
        /// One customer order. ImportationCommande uses id for the duplicate-check tag,
        /// code_magasin and date to find the sales day, total as the payment amount, and details
        /// for the lines.
        /// </summary>
        [DataContract]
        public class vente
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string reference;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string total;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string quantite;

            /// <summary>
            /// Used both as an SQL date literal and through StringSQL.FromSQLDateTime, so it must
            /// be in the format those expect.
            /// </summary>
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_modif;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_max;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_client;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string client_prenom;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string client_nom;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string client_mail;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string statut;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string archivee;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string type_livraison;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string numero_colis;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string paiement_debite;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string facturee;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string exportee;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_parente;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_facture;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_magasin;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_magasin;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_societe;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code_adherent;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string en_alerte;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public List<detail> details = new List<detail>();
        }

        /// <summary>
        /// Paged envelope returned by the order search. Only results and its Count are used.
        /// </summary>
        [DataContract]
        public class RecherCommande
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string page;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string pages;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string rows;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public List<vente> results = new List<vente>();
        }

        /// <summary>
        /// Returns how many orders are in the three early statuses, or null when no connection can
        /// be made. This is the only method that tries to log in again if the constructor's login
        /// failed.
        /// </summary>
        public int? CountCommandesEnCours()
        {
            if (_CookieAwareWebClient == null)
                _CookieAwareWebClient = Connexion();

            if (_CookieAwareWebClient == null)
                return null;

            string url = GetURLWork() + "api_RechercheCommande";
            // details=0 leaves out the line items, since only the number of results is needed.
            url += string.Format("?filtreStatut={0}&details=0", Uri.EscapeDataString("[=PROPOSEE,=OUVERTE_A_TOUS,=PRISE_EN_CHARGE]"));

            try
            {
                using (Stream stream = _CookieAwareWebClient.OpenRead(url))
                {
                    DataContractJsonSerializer DCJS = new DataContractJsonSerializer(typeof(RecherCommande));
                    RecherCommande commandes = DCJS.ReadObject(stream) as RecherCommande;
                    if (commandes != null)
                        return commandes.results.Count;
                }
                return null;
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de lecture des commandes dans le coutage");
                return null;
            }
        }

        /// <summary>
        /// Tells the server that the order with this id has been taken in. GetCommandes asks only
        /// for orders whose exported flag is 0.
        /// </summary>
        void ImportationCdeOk(string id_commande)
        {
            if (_CookieAwareWebClient == null)
                return;

            string url = GetURLWork() + "api_ImportationCdeOk";
            url += string.Format("?id_commande={0}", HttpUtility.UrlEncode(id_commande));

            // The audit entry is written before the request, whatever the server then answers.
            _ULog.NF525.Audit140_ImportationDonnees(LoadPack.StringFormat("Importation vente Jalrelix ID : {0}", id_commande));

            try
            {
                string response = _CookieAwareWebClient.DownloadString(url);

                // Any body containing "ok", ignoring case, counts as success. Any other body is
                // logged as an error, and no exception is raised.
                if (response.ToLower().Contains("ok"))
                    return;

                _ULog.Error("Erreur inpossible de valide une commande : {0}", response);

            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur inpossible de valide une commande");
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal; for example
        /// O'Neil becomes O''Neil. Null stays null, and string.Format then inserts it as an empty
        /// string.
        /// </summary>
        static string ProtegerSQL(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }

        /// <summary>
        /// Turns each pending marketplace order into a sales line in the local sales day for its
        /// store, the adherent's register and the order date, and then acknowledges it. Nothing
        /// runs in training-register mode or when not connected.
        /// </summary>
        public void ImportationCommande(ContexteReplicateur ContexteMetier)
        {
            if (_CookieAwareWebClient == null || ContexteMetier.ModeEcoleCaisse)
                return;

            List<vente> listeVente = GetCommandes();

            if (listeVente == null)
                return;

            if(listeVente.Count < 1)
            {
                _ULog.Info("aucune commande client internet trouvée ");
                return;
            }

            // Each order has its own try, so one failing order is logged and the loop goes on to
            // the next.
            foreach (vente vente in listeVente)
            {
                try
                {
                    long? no_entvte = null;
                    bool journeeCloturee = false;
                    // Looks up the sales-day header. If several rows match, the last one read
                    // wins. A closed day is logged and flagged, so no new line is added to it.
                    ContexteMetier.SQLReader(string.Format("SELECT no_entvte, cloture FROM entvte LEFT JOIN magasin as m USING(no_magasin) WHERE m.code_magasin = '{0}' AND caisse = '{1}' AND date_vte = '{2}'", ProtegerSQL(vente.code_magasin), _AdherentSync.Caisse, ProtegerSQL(vente.date)), delegate (SQLReaderResult data)
                    {
                        no_entvte = data.DataReader.GetInt64(0);

                        if (data.DataReader.GetBoolean(1))
                        {
                            journeeCloturee = true;
                            _ULog.Error(LoadPack.StringFormat("Journée de vente du {0:d} du magasin {1} de la caisse {2} est clôturée ", StringSQL.FromSQLDateTime(vente.date), vente.code_magasin, _AdherentSync.Caisse));
                        }
                    });

                    long? no_magasin = null;
                    ContexteMetier.SQLReader(string.Format("SELECT no_magasin, no_pays FROM magasin as m WHERE m.code_magasin = '{0}'", ProtegerSQL(vente.code_magasin)), delegate (SQLReaderResult data)
                    {
                        no_magasin = data.DataReader.GetInt64(0);
                    });

                    // Parsed once and reused when a new sales day has to be created for that date.
                    DateTime vdate = StringSQL.FromSQLDateTime(vente.date);
                    MetierJourneeVente MJV = null;
                    // With no sales day yet, one is created and saved straight away so that its
                    // header number exists before any line is attached. An unknown store code is
                    // only logged.
                    if (no_entvte == null)
                    {
                        if(no_magasin == null)
                        {
                            _ULog.Error(LoadPack.StringFormat("Le code magasin {0} est inconnue ", vente.code_magasin));
                        }
                        else
                        {
                            MJV = MetierJourneeVente.CreateMetierJourneeVente(ContexteMetier, vdate, no_magasin.Value, (short)_AdherentSync.Caisse, true, false, false);
                            MJV.SetEntVteLibelle(LoadPack.Translate("Importation des ventes MarketPlace"));

                            MJV.Sauvegarde(ContexteMetier, true);

                            no_entvte = MJV.GetEntVteNoEntVte();
                        }
                    }
                    else
                    {
                        // An existing day is reloaded, so the new line goes into that same header.
                        MJV = MetierJourneeVente.LoadEntVte(ContexteMetier, no_entvte.Value, true, true);
                    }

                    long? no_ligvte = null;
                    ContexteMetier.SQLReader(string.Format("SELECT no_ligvte FROM ligvte WHERE tag like '%: {0}'", ProtegerSQL(vente.id)), delegate (SQLReaderResult data)
                    {
                        no_ligvte = data.DataReader.GetInt64(0);
                    });

                    // Lines are built only when this order has no line yet. An order already
                    // imported skips straight to the acknowledgement below.
                    if (no_ligvte == null)
                    {
                        // A closed day makes the loop skip this order with no acknowledgement, so
                        // the server keeps offering it on later runs.
                        if (journeeCloturee)
                            continue;

                        MetierDebit DC = MJV.CreateDebit(ContexteMetier, _AdherentSync.No_Vendeur);
                        DC.SetLigVteTag(string.Format("MarketPlace : {0}", vente.id));

                        // On commence par ajouter les détails
                        decimal somme = 0;
                        bool err = false;
                        // Any line without a barcode, or whose barcode matches no known article
                        // (IsCritMod false), cancels the whole order. The debit built so far is
                        // not saved, and no acknowledgement is sent.
                        foreach (detail det in vente.details)
                        {
                            MetierDebit.DetVte DV = null;
                            if (det.code_ean != "")
                            {
                                // Adds the article at its unit price incl. tax, then sets the line
                                // total from pvttc rounded to 2 decimals. This line total is what
                                // the sum below adds up.
                                DV = DC.AddDetail(ContexteMetier, det.code_ean, QueVeuxTu.TAction.VENDRE, det.qte.Value, Convert.ToDecimal(det.pvuttc, System.Globalization.NumberFormatInfo.InvariantInfo));
                                DV.PVT = Math.Round(Convert.ToDecimal(det.pvttc, System.Globalization.NumberFormatInfo.InvariantInfo), 2);

                                if (!DV.IsCritMod)
                                {
                                    _ULog.Error("Impossible d'importer le commande : {0}, une référence {1} est inconnue", vente.id, det.code_ean);
                                    err = true;
                                    break;
                                }
                            }
                            else
                            {
                                _ULog.Error("Impossible d'importer le commande : {0}, une référence n'a pas de code barre", vente.id);
                                err = true;
                                break;
                            }

                            // Running total of line prices, compared below with the amount paid.
                            somme += DV.PVT;
                        }
                        // Leaves the order unsaved and unacknowledged, so a later run tries it
                        // again.
                        if (err)
                            continue;

                        // on ajoute le port si besoin
                        MetierDebit.ModReg Reg = DC.AddModReg(_AdherentSync.No_Reglement, Convert.ToDecimal(vente.total, System.Globalization.NumberFormatInfo.InvariantInfo));
                        if (Math.Abs(somme) > Math.Abs(Reg.Rg))
                            DC.AddModReg("re", somme - Reg.Rg);
                        else
                            DC.AddDetail(ContexteMetier, _AdherentSync.No_Port, 1, Reg.Rg - somme);

                        // Saving happens only after the lines and payments match, so a failure
                        // above leaves nothing in the sales day.
                        DC.Sauvegarde(ContexteMetier);

                    }

                    // Reached both for newly saved orders and for ones found already imported,
                    // which lets an earlier acknowledgement that failed be sent again.
                    ImportationCdeOk(vente.id);

                }
                catch (Exception e)
                {
                    // The order id and the full exception are logged separately, and the order
                    // stays unacknowledged.
                    _ULog.Error("Erreur inconnue sur la commande {0}", vente.id);
                    _ULog.Error(e);
                }
            }
        }

        /// <summary>
        /// Normalises the base URL, then logs in straight away. A refused login leaves the client
        /// null and only logs a warning. A transport exception inside Connexion goes through
        /// ErrorWeb and propagates out of the constructor.
        /// </summary>
        public MarketPlace(logger.ULog ULog, AdherentSync AdherentSync)
        {
            _ULog = ULog;
            _AdherentSync = AdherentSync;
            // Strips trailing '/' and then trailing '\' so that GetURLWork's leading '/' is not
            // doubled. For example, a base ending in "/" loses it.
            _AdherentSync.URL = _AdherentSync.URL.TrimEnd('/').TrimEnd('\\');
            _CookieAwareWebClient = Connexion();
    
            if (_CookieAwareWebClient == null)
                _ULog.Warning("Erreur de connexion");
        }

        /// <summary>
        /// Logs in by sending the URL-encoded user name and password in a GET query. On success it
        /// returns the same client instance, which every later call reuses. A body without "ok"
        /// returns null.
        /// </summary>
        protected CookieAwareWebClient Connexion()
        {
            CookieAwareWebClient webClient = new CookieAwareWebClient();
            webClient.TimeOut = 1200000; // attente de 20mn pour laisser l'api faire sans soucis!!!!
            
            // The login is built on GetURLWork, so _AdherentSync.URL must already be trimmed, as
            // the constructor does before calling this.
            string url = GetURLWork() + "api_Connexion";
            url += string.Format("?login={0}&password={1}", HttpUtility.UrlEncode(_AdherentSync.UserName), HttpUtility.UrlEncode(_AdherentSync.Password));

            try
            {
                string response = webClient.DownloadString(url);

                if (response.ToLower().Contains("ok"))
                    return webClient;

                _ULog.Error("Erreur de connexion au Market : {0}", response);
                return null;
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de connexion au Market");
                return null;
            }
        }

        /// <summary>
        /// Builds a browser URL that logs in with the stored credentials and then redirects to the
        /// order page. Only the module path is encoded; the page name is appended after it as is.
        /// </summary>
        public string URLWebCommand()
        {
            return GetURLWork() + "ui_Login" + string.Format("?email={0}&passwd={1}&redirect_to={2}ui_Commande", HttpUtility.UrlEncode(_AdherentSync.UserName), HttpUtility.UrlEncode(_AdherentSync.Password), HttpUtility.UrlEncode("/module/marketplacegarant/"));
        }

        /// <summary>
        /// Same as URLWebCommand but redirects to the menu page and adds a bare ie10 flag to the
        /// query.
        /// </summary>
        public string URLWebMenu()
        {
            return GetURLWork() + "ui_Login" + string.Format("?email={0}&passwd={1}&redirect_to={2}ui_Menu&ie10", HttpUtility.UrlEncode(_AdherentSync.UserName), HttpUtility.UrlEncode(_AdherentSync.Password), HttpUtility.UrlEncode("/module/marketplacegarant/"));
        }


        /// <summary>
        /// Logs the failure as a warning, then walks the exception and every inner exception. For
        /// each WebException that carries a response, it logs the body the server sent. It always
        /// ends by throwing e again, so it never returns normally.
        /// </summary>
        void ErrorWeb(Exception e, string erreur = "")
        {
            _ULog.Warning(e, erreur);

            Exception ex = e;
            do
            {
                if (ex is WebException && ((WebException)ex).Response != null)
                {
                    Stream DataStream = ((WebException)ex).Response.GetResponseStream();
                    if (DataStream != null)
                    {
                        // The reader is disposed after reading, which also closes the response
                        // stream it wraps.
                        using (StreamReader reader = new StreamReader(DataStream))
                        {
                            string before = reader.ReadToEnd();
                            _ULog.Error(before);
                        }
                    }
                }
                ex = ex.InnerException;
            } while (ex != null);

            throw e;
        }

        /// <summary>
        /// Base of every API and UI address. Endpoint names are appended directly after the
        /// trailing '/'.
        /// </summary>
        public string GetURLWork()
        {
            return _AdherentSync.URL + "/module/marketplacegarant/";
        }

        /// <summary>
        /// Looks up marketplace stores whose external code equals the local store code. For
        /// example, 12 is sent as "=12", URL-encoded.
        /// </summary>
        List<magasin> GetMagasins(Int32 Code_Magasin)
        {
            if (_CookieAwareWebClient == null)
                return null;

            string url = GetURLWork() + "api_RechercheMagasin";
            url += string.Format("?filtreCodeExterne={0}", HttpUtility.UrlEncode("="+ Code_Magasin.ToString()));

            try
            {
                using (Stream stream = _CookieAwareWebClient.OpenRead(url))
                {
                    DataContractJsonSerializer DCJS = new DataContractJsonSerializer(typeof(RecherMagasin));
                    RecherMagasin Magasins = DCJS.ReadObject(stream) as RecherMagasin;
                    if (Magasins != null)
                        return Magasins.results;
                }
                return null;
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de lecture des magasins");
                return null;
            }
        }

        /// <summary>
        /// Pushes one store. It updates by id_magasin when the store has an id, otherwise it
        /// creates the store under societe_id. Code and name are always sent, and each other field
        /// only when it is not null.
        /// </summary>
        void SetMagasins(magasin Magasin)
        {
            if (_CookieAwareWebClient == null)
                return;

            string url = "";
            StringBuilder param = new StringBuilder();

            if (Magasin.id != null)
            {
                url = GetURLWork() + "api_ModificationMagasin";
                param.AppendFormat ("?id_magasin={0}", HttpUtility.UrlEncode(Magasin.id));
            }
            else
            {
                url = GetURLWork() + "api_CreationMagasin";
                param .AppendFormat("?id_societe={0}", HttpUtility.UrlEncode(Magasin.societe_id));
            }

            param.AppendFormat("&code={0}&nom={1}", HttpUtility.UrlEncode(Magasin.code_externe), HttpUtility.UrlEncode(Magasin.nom));

            if (Magasin.mail != null)
                param.AppendFormat ("&mail={0}", HttpUtility.UrlEncode(Magasin.mail));
            if (Magasin.telephone != null)
                param.AppendFormat("&telephone={0}", HttpUtility.UrlEncode(Magasin.telephone));

            if (Magasin.adresse1 != null)
                param.AppendFormat("&adresse1={0}", HttpUtility.UrlEncode(Magasin.adresse1));
            if (Magasin.adresse2 != null)
                param.AppendFormat("&adresse2={0}", HttpUtility.UrlEncode(Magasin.adresse2));
            if (Magasin.adresse3 != null)
                param.AppendFormat("&adresse3={0}", HttpUtility.UrlEncode(Magasin.adresse3));

            if (Magasin.ville != null)
                param.AppendFormat("&ville={0}", HttpUtility.UrlEncode(Magasin.ville));

            if (Magasin.code_postal != null)
                param.AppendFormat("&code_postal={0}", HttpUtility.UrlEncode(Magasin.code_postal));

            if (Magasin.pays != null)
                param.AppendFormat("&pays={0}", HttpUtility.UrlEncode(Magasin.pays));

            url += param.ToString();

            try
            {
                string response = _CookieAwareWebClient.DownloadString(url);

                // A reply that FormatString.IsInt64 accepts counts as success. Any other reply is
                // logged without raising an exception.
                if (FormatString.IsInt64(response))
                    return;

                _ULog.Error("Erreur d'écriture des magasins : {0}", response);

            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur d'écriture des magasins");
            }
        }

        /// <summary>
        /// Looks up marketplace companies whose adherent code equals the trimmed value, sent with
        /// the same "=" operator prefix as the other filters.
        /// </summary>
        List<societe> GetSociete(string Code_adherent)
        {
            if (_CookieAwareWebClient == null)
                return null;

            string url = GetURLWork() + "api_RechercheSociete";
            url += string.Format("?filtreCodeAdherent={0}", HttpUtility.UrlEncode("=" + Code_adherent.Trim()));

            try
            {
                using (Stream stream = _CookieAwareWebClient.OpenRead(url))
                {
                    DataContractJsonSerializer DCJS = new DataContractJsonSerializer(typeof(RecherSociete));
                    RecherSociete Magasins = DCJS.ReadObject(stream) as RecherSociete;
                    if (Magasins != null)
                        return Magasins.results;
                }
                return null;
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de lecture des sociétés");
                return null;
            }
        }

        /// <summary>
        /// Syncs the adherent's local stores and its company to the marketplace. The company search
        /// must return exactly one result, because its id links new stores and is the target of the
        /// company update.
        /// </summary>
        public void GestionMagasin(ContexteMetier ContexteMetier, Boolean SyncMag = true, Boolean SyncSoc = true)
        {
            if (_CookieAwareWebClient == null)
                return;

            List<societe> societes = GetSociete(_AdherentSync.Code_Adherent);

            if (societes == null)
                return;

            switch (societes.Count)
            {
                case 0:
                    _ULog.Warning("aucune société trouvée");
                    return;

                case 1:
                    break;

                default:
                    _ULog.Warning("trop de sociétés trouvées");
                    return;
            }

            // For each store in the adherent's list, finds its remote twin by code. If none exists
            // it creates a new record tied to the company, otherwise it updates the first match.
            // The HTTP calls happen inside the row callback, one set per store.
            if (SyncMag)
            {
                ContexteMetier.SQLReader(
string.Format(@"SELECT code_magasin, nom, mail1, tel1, adresse1, adresse2, adresse3, code_postal, ville, pays
                                     FROM magasin
                                     LEFT JOIN pays USING(no_pays)
                                     WHERE no_magasin IN({0})", StringSQL.GenerationIN(_AdherentSync.Magasins)), delegate (SQLReaderResult data)
                {
                    List<magasin> magasins = GetMagasins(data.DataReader.GetInt32(0));

                    magasin MAG = null;
                    if (magasins == null || magasins.Count == 0)
                    {
                        MAG = new magasin();
                        MAG.societe_id = societes[0].id;
                        // The external code is the local integer store code as text, matching the
                        // filter GetMagasins searches on.
                        MAG.code_externe = data.DataReader.GetInt32(0).ToString();
                    }
                    else
                    {
                        MAG = magasins[0];
                    }


                    // Every column is read with GetString and no null check, so each address and
                    // contact field must be non-null in the database.
                    MAG.nom = data.DataReader.GetString(1);
                    MAG.mail = data.DataReader.GetString(2);
                    MAG.telephone = data.DataReader.GetString(3);

                    MAG.adresse1 = data.DataReader.GetString(4);
                    MAG.adresse2 = data.DataReader.GetString(5);
                    MAG.adresse3 = data.DataReader.GetString(6);
                    MAG.code_postal = data.DataReader.GetString(7);
                    MAG.ville = data.DataReader.GetString(8);
                    MAG.pays = data.DataReader.GetString(9);

                    SetMagasins(MAG);

                });
            }

            // DISTINCT gives one row per company behind the listed stores. Each row overwrites the
            // same societes[0] object and sends it under that one remote id, so with several
            // companies the last row read is what remains.
            if (SyncSoc)
            {
                ContexteMetier.SQLReader(
string.Format(@"SELECT DISTINCT s.siret, s.nom, s.mail1, s.tel1, s.adresse1, s.adresse2, s.adresse3, s.code_postal, s.ville, pays
                                     FROM magasin
                                     LEFT JOIN societe as s USING(no_societe)
                                     LEFT JOIN pays ON(s.no_pays = pays.no_pays)
                                     WHERE no_magasin IN({0})", StringSQL.GenerationIN(_AdherentSync.Magasins)), delegate (SQLReaderResult data)
                {
                    societe SOC = societes[0];

                    SOC.siret = data.DataReader.GetString(0);
                    SOC.nom = data.DataReader.GetString(1);
                    SOC.mail = data.DataReader.GetString(2);
                    SOC.telephone = data.DataReader.GetString(3);

                    SOC.adresse1 = data.DataReader.GetString(4);
                    SOC.adresse2 = data.DataReader.GetString(5);
                    SOC.adresse3 = data.DataReader.GetString(6);
                    SOC.code_postal = data.DataReader.GetString(7);
                    SOC.ville = data.DataReader.GetString(8);
                    SOC.pays = data.DataReader.GetString(9);

                    SetSociete(SOC);

                });
            }
        }

        /// <summary>
        /// Updates an existing company only, with no creation path. A company without an id is
        /// logged and nothing is sent.
        /// </summary>
        void SetSociete(societe Societe)
        {
            if (_CookieAwareWebClient == null)
                return;

            string url = "";
            StringBuilder param = new StringBuilder();

            if (Societe.id != null)
            {
                url = GetURLWork() + "api_ModificationSociete";
                param.AppendFormat("?id_societe={0}", HttpUtility.UrlEncode(Societe.id));
            }
            else
            {
                _ULog.Error("Erreur d'écriture des societes aucun id_societe de fournie");
                return;
            }

            param.AppendFormat("&nom={0}", HttpUtility.UrlEncode(Societe.nom));

            if (Societe.siret != null)
                param.AppendFormat("&siret={0}", HttpUtility.UrlEncode(Societe.siret));
            if (Societe.mail != null)
                param.AppendFormat("&mail={0}", HttpUtility.UrlEncode(Societe.mail));
            if (Societe.telephone != null)
                param.AppendFormat("&telephone={0}", HttpUtility.UrlEncode(Societe.telephone));

            if (Societe.adresse1 != null)
                param.AppendFormat("&adresse1={0}", HttpUtility.UrlEncode(Societe.adresse1));
            if (Societe.adresse2 != null)
                param.AppendFormat("&adresse2={0}", HttpUtility.UrlEncode(Societe.adresse2));
            if (Societe.adresse3 != null)
                param.AppendFormat("&adresse3={0}", HttpUtility.UrlEncode(Societe.adresse3));

            if (Societe.ville != null)
                param.AppendFormat("&ville={0}", HttpUtility.UrlEncode(Societe.ville));

            if (Societe.code_postal != null)
                param.AppendFormat("&code_postal={0}", HttpUtility.UrlEncode(Societe.code_postal));

            if (Societe.pays != null)
                param.AppendFormat("&pays={0}", HttpUtility.UrlEncode(Societe.pays));


            url += param.ToString();

            try
            {
                string response = _CookieAwareWebClient.DownloadString(url);

                if (FormatString.IsInt64(response))
                    return;

                _ULog.Error("Erreur d'écriture des societes : {0}", response);

            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur d'écriture des societes");
            }
        }

        /// <summary>
        /// Uploads stock lines for the adherent's stores, limited to articles changed since
        /// DateModification. The server can force a full upload.
        /// </summary>
        public void SendStock(ContexteMetier ContexteMetier, DateTime? DateModification = null)
        {
            if (_CookieAwareWebClient == null)
                return;

            // This call is outside the try below. A failed request, or a reply that is not an
            // unsigned integer, throws straight to the caller without going through ErrorWeb.
            using (StreamReader reader = new StreamReader(_CookieAwareWebClient.OpenRead(GetURLWork() + string.Format("api_QueFaire?code_adherent={0}", HttpUtility.UrlEncode(_AdherentSync.Code_Adherent)))))
            {
                if ((Convert.ToUInt32(reader.ReadToEnd()) & 1) > 0) // on force l'envoi total du stock
                    DateModification = null;
            }


            // A null date, whether given by the caller or forced by the server, becomes
            // 1900-01-01, so every article passes the change filter.
            if (DateModification == null)
                DateModification = new DateTime(1900, 1, 1);

            ContexteMetier.Logs.NF525.Audit110_ExportationDonnees(string.Format("Exportation du stock Jalrelix à la date de modification supérieure à : {0}", DateModification.ToString()));
                
            string url = GetURLWork() + "api_PubStock";
            url += string.Format("?code_adherent={0}", HttpUtility.UrlEncode(_AdherentSync.Code_Adherent));

            try
            {
                int cnt = 0;
                // The body is streamed as a POST while the query runs. It is sent when the writer
                // and the request stream are disposed at the end of the using blocks.
                using (Stream stream = _CookieAwareWebClient.OpenWrite(url, "POST"))
                {
                    using (StreamWriter output = new StreamWriter(stream))
                    {
                        // Only articles not in quarantine, with a non-quarantined model criterion,
                        // a barcode of type 1, and a change at or after the date, in the
                        // adherent's stores.
                        ContexteMetier.SQLReader(
string.Format(@"SELECT code_magasin, code, stock, pva, cri.premiere_date_liv, cri.derniere_date_liv
                                           FROM article as a
                                           LEFT JOIN magasin USING(no_magasin)
                                           LEFT JOIN critmod AS cri USING(no_critmod)
                                           LEFT JOIN critcode AS cc ON(cc.no_libtaille = a.no_libtaille and cc.no_critmod = a.no_critmod)
                                           LEFT JOIN code AS c USING(no_code)
                                           WHERE a.quarantaine = 0 AND cri.quarantaine = 0 AND c.type = 1 and a.t_lastmodif >= '{0}' and a.no_magasin IN({1})", StringSQL.FormatSQLDateTime(DateModification.Value), StringSQL.GenerationIN(_AdherentSync.Magasins)), delegate (SQLReaderResult data)
                        {
                            // One line per article: store code, trimmed barcode, stock quantity,
                            // sale price, and first and last delivery dates, separated by ';'.
                            output.WriteLine(string.Format("{0};{1};{2};{3};{4};{5}", data.DataReader.GetInt32(0), data.DataReader.GetString(1).Trim(), data.DataReader.GetInt32(2), StringSQL.FormatSQLDecimal(data.DataReader.GetDecimal(3)), StringSQL.FormatSQLDate(data.DataReader.GetDateTime(4)), StringSQL.FormatSQLDate(data.DataReader.GetDateTime(5))));
                            cnt++;
                        });

                    }
                }
                // Logged only after both streams are closed, so the count covers a completed
                // upload.
                ContexteMetier.Logs.Debug("{0} articles traités", cnt);
            }
            catch (Exception e)
            {
                ErrorWeb(e, "Erreur de synchronisation du stock");
            }
        }

        /// <summary>
        /// Downloads the full reference file and imports models only, into the configured default
        /// collection passed as a string. There is no collection lookup and no category import.
        /// </summary>
        public void GetReferencier(ContexteReplicateur ContexteMetier)
        {
            if (_CookieAwareWebClient == null)
                return;

            string url = GetURLWork() + "api_Referencier";

            try
            {
                // Shares its folder and file name with GetCdeFour, so running either one removes
                // the other's downloaded file.
                string workDir = ContexteMetier.Daemon.Config.TmpPath + "import-" + _AdherentSync.Code_Adherent;
                        if (Directory.Exists(workDir))
                        {
                            _ULog.Info(LoadPack.StringFormat("Suppression des fichiers temporaires dans le dossier {0}", workDir));
                            IOPlus.DeleteDossier(workDir);
                            Directory.CreateDirectory(workDir);

                        }
                        else
                        {
                            Directory.CreateDirectory(workDir);
                            _ULog.Info(LoadPack.StringFormat("Création du dossier {0}", workDir));
                        }
                        string filename = workDir + "/jalrelix.csv";

                _CookieAwareWebClient.DownloadFile(url, filename);

                IEReplicateur IEReplicateur = new IEReplicateur(ContexteMetier.ProgressTraitment, ContexteMetier.SqlConnection, ContexteMetier.RepEnvironment, _AdherentSync.No_Param_Referencier);
                    
                new IModele(IEReplicateur, ContexteMetier.UserParams, IEReplicateur.OptionImp, _AdherentSync.No_Param_Referencier, ContexteMetier.UserParams.LocalComportement.CollectionDefaut, "", "32768", _AdherentSync.Magasins, false, "16384").Importer(filename, ContexteMetier.ProgressTraitment);

            }
            catch (Exception e)
            {
                // ErrorWeb rethrows, so download or import errors reach the caller.
                ErrorWeb(e, "Erreur de téléchargement du référencier");
            }
        }

    }
}
