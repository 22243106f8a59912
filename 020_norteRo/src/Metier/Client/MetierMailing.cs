/*
 * Manages one mailing campaign. Its parameters (client filters, send methods, voucher settings)
 * are stored as XML in the mailing row, its recipients as rows in mailingmembre, and its
 * statistics as XML in the stat column. On save, the pre-commit handler rebuilds the recipient set
 * from MailingParams.GetWhere and queues inserts, deletes and voucher quarantines against
 * mailingmembre. CalculBons then creates or updates one voucher per recipient, and Clouture
 * records the return statistics before it removes the links and quarantines the vouchers. Message
 * bodies with #field# placeholders are turned into SQL through the attributes on ChampSMS, for a
 * bulk SMS file (GetPublicPostage) or for one mobile notification per recipient
 * (GetPublicPostageClient). The SMS members need InitSMS to have run first, because it is the only
 * instance method that sets _SendSMS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using System.Data.SqlTypes;
using System.Data;
using RepCommon;
using logger;
using TemplateObjet;
using System.ComponentModel;
using norteRo.Metier.Vente;
using IAttributeEnum = TemplateObjet.IAttributeEnum;
using LoadResources;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;
using Filters;
using RepCommon.Constantes;
using ralrifen_Systeme.Utilitaire;
using CustomReports;



namespace norteRo.Metier.Client
{
    /// <summary>
    /// Metier pour les publi postages
    /// </summary>
    public class MetierMailing : CMetier, IMetierFiltreMailing
    {
        #region SMS

        /// <summary>
        /// SMS helper used by GetSoldeSMS, SetEnvoiPublicPostage, SetPlanifierEnvoi,
        /// SetAnnulerEnvoi and the SendSMS property. It is assigned only in InitSMS; AutoRetour
        /// builds its own local instance instead.
        /// </summary>
        private ralrifen_Systeme.Utilitaire.SendSMS _SendSMS;

        /// <summary>
        /// FROM clause handed to every FilterComponent in MailingParams.GetWhere, so filter SQL can
        /// use the aliases m, fc, ad and c. Here the address alias is ad, while both export queries
        /// below use a.
        /// </summary>
        public const string FilterQuery = "FROM membre AS m LEFT JOIN familleclient AS fc ON(fc.no_familleclient = m.no_familleclient) \r\nLEFT JOIN adresses AS ad ON(ad.no_adresses = fc.no_adresses) \r\nLEFT JOIN carte AS c ON (c.no_membre = m.no_membre) ";

        /// <summary>
        /// Join list without the leading FROM; callers append " FROM " before it. It starts from
        /// mailingmembre (cm), so only recipients of one mailing come back once cm.no_mailing is
        /// filtered. It provides every alias used by the ChampSQL expressions: m, fc, a, c, cod, b,
        /// cb and p. The voucher joins only on a row with quarantaine = 0, so a quarantined voucher
        /// yields nulls in the b columns. Callers add the magasin/societe joins and the WHERE
        /// clause.
        /// </summary>
        public const string ExportQuery = "mailingmembre AS cm LEFT JOIN membre As m ON(m.no_membre = cm.no_membre) LEFT JOIN familleclient AS fc ON (fc.no_familleclient = m.no_familleclient) LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses) LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) LEFT JOIN codecarte AS co ON (c.no_carte = co.no_carte) LEFT JOIN code AS cod ON (cod.no_code = co.no_code)  FULL JOIN bon AS b ON(b.no_bon = cm.no_bon AND b.quarantaine = 0) LEFT JOIN code AS cb ON(cb.no_code = b.no_code) LEFT JOIN pays AS p ON(p.no_pays = a.no_pays)";

        /// <summary>
        /// Same joins as ExportQuery but without mailingmembre and the voucher tables, for one
        /// member outside any mailing. The aliases b and cb do not exist here, so
        /// GetPublicPostageClient drops the fields tagged "bon" when it is given a member number.
        /// </summary>
        public const string ExportQueryMembre = "membre As m  LEFT JOIN familleclient AS fc ON (fc.no_familleclient = m.no_familleclient) LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses) LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) LEFT JOIN codecarte AS co ON (c.no_carte = co.no_carte) LEFT JOIN code AS cod ON (cod.no_code = co.no_code) \r\nLEFT JOIN pays AS p ON(p.no_pays = a.no_pays)";


        /// <summary>
        /// Envoie les notifications du publipostage sur l'application mobile
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Corps"></param>
        public void SetEnvoiPublicPostageFidelisa(ContexteMetier ContexteMetier, string Corps)
        {

            // One API object serves both to list the recipients of this mailing and to push each
            // personalised notification.
            var api = new FidelisaApi(ContexteMetier, reset: true);

            // Each returned id is later passed to GetPublicPostageClient as num, where it is
            // matched against cachemembre.cle within this mailing number.
            List<String> listnotificationid = api.GetListCacheMailing(ContexteMetier, (long)GetMailingNoMailing());

            // Progress shows a single step whose total is the number of recipient ids. It is
            // incremented once per id before that id is sent.
            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Envoie des messages"),
                                                                             LoadPack.Translate("Traitement en cours"),
                                                                             true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, listnotificationid.Count);

            foreach (var id in listnotificationid)
            {
                ContexteMetier.ProgressTraitment.Stats.CurrentNbMade += 1;


                // One SQL query and one notification per id: 250 ids give 250 queries and 250
                // SetNotifications calls. Every recipient gets the same Corps, with their own
                // values filled in.
                api.SetNotifications(id, MetierMailing.GetPublicPostageClient(ContexteMetier, Corps, id, no_mailing: (long?)GetMailingNoMailing()));

            }




        }


        /// <summary>
        /// Returns Corps with its #field# placeholders replaced by one recipient's values. The
        /// recipient is chosen by the mobile cache key num within mailing no_mailing, or by
        /// no_membre when num is null. code fills the coderef field. no_magasin, when given, makes
        /// every row join that store instead of the store of the client's family.
        /// </summary>
        public static string GetPublicPostageClient(ContexteMetier ContexteMetier, string Corps, string num = null, long? no_mailing = null, long? no_membre = null, string code = null, long? no_magasin = null)
        {
            // ret starts as the raw body. A placeholder whose field is skipped, unknown, or has no
            // matching row stays in the text as typed.
            string ret = Corps;
            StringBuilder query = new StringBuilder();

            // Set once any selected field is a MAX(...) aggregate. A GROUP BY over all the other
            // columns then becomes necessary.
            bool NeedGroup = false;

            // Distinct ChampSMS fields named between # signs in the body, for example Prenom and
            // Code for "Bonjour #prenom#, code #code#".
            var chmaps = GetChampExportMessage(Corps);
            // Only the fields actually selected, in column order. Reader column i (from 1) maps to
            // champs[i - 1], because column 0 is the key column.
            var champs = new List<ChampSMS>();

            // Column 0 is the cache key on the mobile path and an empty literal otherwise. Either
            // way the field columns start at index 1 on both paths.
            if (num != null)
            {
                query.Append("SELECT distinct ca.cle");
            }
            else
            {
                query.Append("SELECT distinct ''");
            }


            foreach (var ch in chmaps)
            {



                // ActionChamp is compared in lower case. With a member number, the voucher fields
                // (MontantBon, Date_ValiditerBon, CodeBarreBon, all tagged "bon") are left out of
                // the SELECT, and their placeholders stay in the text.
                if (no_membre.HasValue && ActionChamp.Return(ch).ToLower() == "bon")
                {
                    continue;
                }
                // Fields tagged "magasin" are selected only when a store number is given.
                if (!no_magasin.HasValue && ActionChamp.Return(ch).ToLower() == "magasin")
                {
                    continue;
                }
                // Adding to champs here, before the SQL is appended, keeps champs aligned
                // one-to-one with the selected columns.
                champs.Add(ch);




                query.Append(", ");
                // Opening half of the format wrapper; the matching closing half is appended after
                // the expression. Prenom (First) becomes initcap(m.prenom). Date_Validite
                // (Date_FR) becomes to_char(COALESCE(c.date_validite, '2100-12-31' :: date),
                // 'DD/MM/YYYY'), so a null date prints as 31/12/2100. Phone, Nothing, Integer and
                // Boolean fields match no case and are selected raw.
                switch (TypeChamp.Return(ch))
                {
                    case ColumnCasing.Lower: query.Append("Lower("); break;
                    case ColumnCasing.Upper: query.Append("Upper("); break;
                    case ColumnCasing.First:
                    case ColumnCasing.All:
                        query.Append("initcap("); break;
                    case ColumnCasing.Date_FR:
                        query.Append("to_char(COALESCE("); break;
                    case ColumnCasing.Float2:
                    case ColumnCasing.Percent:
                        query.Append("to_char("); break;
                }
                // Every ChampSMS expression yields a single column. This matters: the reader loop
                // maps each column to exactly one entry of champs.
                string sql = ChampSQL.Return(ch);

                // coderef is not a column. It becomes a quoted literal of the code argument with
                // single quotes doubled, so O'Neil gives 'O''Neil'. A null code gives ''.
                if (sql == "coderef")
                {
                    query.Append("'");
                    if (code != null)
                    {
                        query.Append(code.Replace("'", "''"));
                    }
                    query.Append("'");
                }
                else
                {
                    query.Append(sql);
                }

                // Only expressions that begin with MAX( count as aggregates, for example
                // MAX(cod.code) for CodeBarres. A card with several codes through codecarte gives
                // several joined rows, and MAX collapses them to one value.
                NeedGroup |= ChampSQL.Return(ch).IndexOf("MAX(") == 0;
                // Closing half of the wrapper. Float2 turns 12.5 into "12.50". Percent multiplies
                // by 100 and appends " %", so 0.15 gives "15.00 %". A field whose casing opened no
                // wrapper gets no closing text here either.
                switch (TypeChamp.Return(ch))
                {
                    case ColumnCasing.Date_FR: query.Append(", '2100-12-31' :: date), 'DD/MM/YYYY')"); break;
                    case ColumnCasing.Lower:
                    case ColumnCasing.Upper:
                    case ColumnCasing.First:
                    case ColumnCasing.All:
                        query.Append(")"); break;
                    case ColumnCasing.Float2:
                        query.Append(", 'FM9999999990.00')"); break;
                    case ColumnCasing.Percent:
                        query.Append(" * 100, 'FM9999999990.00') || ' %'"); break;
                }
            }

            // codeiso is the last column, which is why the reader reads it at FieldCount - 1 and
            // stops its field loop before it.
            query.Append(", codeiso FROM ");
            // Mobile path: cachemembre is joined on the member so the row can be chosen by its
            // key, and the query is limited to the given mailing.
            if (num != null)
            {
                query.Append(ExportQuery);
                query.Append(" LEFT JOIN cachemembre as ca ON(m.no_membre = ca.no_membre)");
                // Without a store number, the store is the one attached to the client's family.
                // With one, every row joins that fixed store together with its company.
                if (!no_magasin.HasValue)
                {
                    query.Append(" LEFT JOIN magasin AS mag ON(mag.no_magasin = fc.no_magasin) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)");
                }
                else
                {
                    query.AppendFormat(" LEFT JOIN magasin AS mag ON(mag.no_magasin = {0}) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)", no_magasin);
                }
                // The key has its quotes doubled. no_mailing is formatted straight into the text
                // as a number.
                query.AppendFormat(" WHERE ca.cle = '{0}' and cm.no_mailing = {1}", num.Replace("'", "''"), no_mailing);
            }
            else
            {
                // Member path: a single member is selected by number, with no mailing or voucher
                // tables involved.
                query.Append(ExportQueryMembre);
                if (!no_magasin.HasValue)
                {
                    query.Append(" LEFT JOIN magasin AS mag ON(mag.no_magasin = fc.no_magasin) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)");
                }
                else
                {
                    query.AppendFormat(" LEFT JOIN magasin AS mag ON(mag.no_magasin = {0}) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)", no_magasin);
                }
                query.AppendFormat(" WHERE m.no_membre = {0}", no_membre);
            }

            // With an aggregate present, the grouping lists codeiso, both member phones, the cache
            // key on the mobile path, and the raw SQL of every non-aggregate field. coderef is
            // left out because it is a literal.
            if (NeedGroup)
            {
                query.Append(" GROUP BY codeiso, m.tel2, m.tel1 ");
                if (num != null)
                {
                    query.Append(", ca.cle");
                }
                // champs is used here rather than chmaps, so the grouping only lists fields that
                // are really in the SELECT. Fields skipped as "bon" or "magasin" stay out of it.
                foreach (var ch in champs)
                {
                    if (ChampSQL.Return(ch).IndexOf("MAX(") != 0 && ChampSQL.Return(ch) != "coderef")
                    {
                        query.Append(", ");
                        query.Append(ChampSQL.Return(ch));
                    }
                }
            }
            int cpt = 0;
            ContexteMetier.SQLReader(query.ToString(), data =>
            {
                string codeiso = data.DataReader.GetString(data.DataReader.FieldCount - 1).ToLower();
                // The loop stops before the last column (codeiso) and skips column 0 (the key).
                // Only field columns feed the replacement.
                for (int i = 0; i < data.DataReader.FieldCount - 1; i++)
                {
                    if (i != 0)
                    {
                        // A null value leaves the placeholder untouched for this row.
                        string value = data.DataReader.GetString(i);

                        // The replacement goes through a lambda evaluator, so a value containing
                        // $1 or $$ is inserted literally instead of being read as a substitution
                        // pattern. The value is trimmed first.
                        if (value != null)
                        {
                            // Placeholders are replaced whatever their case and inner spaces,
                            // for example # prenom #. After the first row has replaced a token, later rows find
                            // nothing to replace, so the first row's values win.
                            ret = Regex.Replace(ret, "#\\s*" + Regex.Escape(champs[i - 1].ToString()) + "\\s*#", mt => value.Trim(), RegexOptions.IgnoreCase);
                        }
                    }
                }
                cpt++;
            });
            // Returns the body unchanged when the query finds no row, for example an unknown key
            // or a member with no match.
            return ret;
        }


        #region SMS



        /// <summary>
        /// Explicit interface implementation that only forwards to the CMetier base check.
        /// </summary>
        bool IMetierFiltreMailing.CheckData(ContexteMetier ContexteMetier, EventHandler<CheckDataEventArgs> EvCheckData)
        {
            return base.CheckData(ContexteMetier, EvCheckData);
        }

        /// <summary>
        /// This class reports that it can send for every instance; no condition is tested.
        /// </summary>
        public bool SupportEnvoie => true;

        /// <summary>
        /// Binds a new SMS helper to the given context. It must run before any instance member that
        /// uses _SendSMS.
        /// </summary>
        public void InitSMS(ContexteMetier ContexteMetier)
        {
            _SendSMS = new SendSMS(ContexteMetier);
        }

        /// <summary>
        /// Balance query passed straight to the helper created by InitSMS.
        /// </summary>
        public int GetSoldeSMS(ContexteMetier ContexteMetier)
        {

            return _SendSMS.GetSoldeSMS(ContexteMetier);
        }

        /// <summary>
        /// Recherche les champs #...# utilisés dans le message
        /// </summary>
        /// <param name="Corps"></param>
        /// <returns>Liste des champs trouvés</returns>
        private static List<ChampSMS> GetChampExportMessage(string Corps)
        {
            // Result list, filled from trouves at the end. Each field appears once, however often
            // its placeholder is repeated in the body.
            List<ChampSMS> ret = new List<ChampSMS>();
            // Maps lower-case ChampSMS names to values, for example "prenom" to Prenom and "code"
            // to Code. Renaming an enum member therefore changes the placeholder text users must
            // write.
            Dictionary<string, ChampSMS> noms = new Dictionary<string, ChampSMS>();
            // Guards against duplicates: #nom# ... #NOM# yields Nom once.
            HashSet<ChampSMS> trouves = new HashSet<ChampSMS>();

            foreach (ChampSMS ch in Enum.GetValues(typeof(ChampSMS)))
            {
                noms.Add(Enum.GetName(typeof(ChampSMS), ch).ToLower(), ch);
            }

            // Scanner state: ouvert is 1 between an opening and a closing #, and mot accumulates
            // the characters of the current token, including its opening #.
            int ouvert = 0;
            string mot = "";
            Corps = Corps + " ";
            foreach (char c in Corps)
            {
                // Each # alternately opens and closes a token. In "a#b #nom#" the second # closes
                // "#b ", and the token "nom#" never closes, so Nom is not found.
                if (c == '#' && ouvert == 0)
                {
                    ouvert++;
                }
                else if (c == '#' && ouvert > 0)
                {
                    // Closing #: the token is evaluated, then reset. The closing # itself is not
                    // collected, because ouvert is already back to 0 when the append test runs.
                    ouvert = 0;
                    // A length test of more than 1 ignores "##", whose token is just "#".
                    if (mot.Length > 1)
                    {
                        // "# Prenom " becomes "prenom" after the leading # is removed, the text
                        // lowered and the spaces trimmed, which matches Prenom. Tokens that name
                        // no field, such as "# off ", are dropped.
                        mot = mot.TrimStart('#').ToLower().Trim();
                        if (noms.ContainsKey(mot) && !trouves.Contains(noms[mot]))
                        {
                            trouves.Add(noms[mot]);
                        }
                    }
                    mot = "";
                }
                if (ouvert > 0)
                {
                    mot += c;
                }
            }
            // Field order in the result follows the HashSet enumeration. Callers keep their own
            // column bookkeeping from this list, so the SELECT order and champs stay consistent
            // within one call.
            ret.AddRange(trouves);
            return ret;
        }

        #region enum
        /// <summary>
        /// Champs pour l'export
        /// </summary>

        public enum ChampExport
        {
            /// <summary>
            /// None has an empty SQL expression, so ChampSQL.Return gives "" without throwing.
            /// Every entry carries three attributes: ChampSQL (the SQL expression), TypeChamp (the
            /// format wrapper) and ActionChamp (a tag).
            /// </summary>
            [Category("<none>")]
            [ChampSQL("")]
            [TypeChamp(ColumnCasing.All)]
            [ActionChamp("")]
            None = -1,

            /// <summary>
            /// ChampExport numbering differs from ChampSMS (Mail is 6 here and 5 there), so a value
            /// of one enum must not be cast to the other.
            /// </summary>
            [Description("Identifiant"), Category("Client")]
            [ChampSQL("m.ident")]
            [TypeChamp(ColumnCasing.Upper)]
            [ActionChamp("")]
            Ident = 0,

            [Description("Nom"), Category("Client")]
            [ChampSQL("m.nom")]
            [TypeChamp(ColumnCasing.Upper)]
            [ActionChamp("")]
            Nom = 1,

            [Description("Prénom"), Category("Client")]
            [ChampSQL("m.prenom")]
            [TypeChamp(ColumnCasing.First)]
            [ActionChamp("")]
            Prenom = 2,

            [Description("Téléphone portable"), Category("Client")]
            [ChampSQL("m.tel1")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TelPortable = 3,

            [Description("Téléphone du bureau"), Category("Client")]
            [ChampSQL("m.tel2")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TelBureau = 4,

            [Description("Sexe"), Category("Client")]
            [ChampSQL("m.sexe")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Sexe = 5,

            [Description("E-mail"), Category("Client")]
            [ChampSQL("m.mail")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Mail = 6,

            [Description("Jour de naissance"), Category("Client")]
            [ChampSQL("m.jj1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj1 = 7,

            [Description("Jour de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.jj2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj2 = 8,

            [Description("Jour de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.jj3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj3 = 9,

            [Description("Mois de naissance"), Category("Client")]
            [ChampSQL("m.mm1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm1 = 10,

            [Description("Mois de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.mm2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm2 = 11,

            [Description("Mois de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.mm3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm3 = 12,


            [Description("Année de naissance"), Category("Client")]
            [ChampSQL("m.aa1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa1 = 13,

            [Description("Année de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.aa2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa2 = 14,

            [Description("Année de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.aa3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa3 = 15,

            [Description("Critére 1"), Category("Client")]
            [ChampSQL("m.crit1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit1 = 16,

            [Description("Critére 2"), Category("Client")]
            [ChampSQL("m.crit2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit2 = 17,

            [Description("Critére 3"), Category("Client")]
            [ChampSQL("m.crit3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit3 = 18,

            [Description("Mémo"), Category("Client")]
            [ChampSQL("m.memo")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Memo = 19,


            [Description("Chef de famille"), Category("Client")]
            [ChampSQL("m.chef")]
            [TypeChamp(ColumnCasing.Boolean)]
            [ActionChamp("")]
            Chef = 20,


            [Description("Tarification"), Category("Client")]
            [ChampSQL("m.tarification")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Tarification = 21,

            [Description("Date de création"), Category("Famille du client")]
            [ChampSQL("fc.date_create")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("")]
            date_create = 22,

            /// <summary>
            /// Shifts the family flag left by one and keeps four bits. Flag 3 gives 6 &amp; 15 = 6,
            /// and flag 9 gives 18 &amp; 15 = 2.
            /// </summary>
            [Description("Type de client"), Category("Famille du client")]
            [ChampSQL("(fc.flag << 1) & 15")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TypeClient = 23,

            /// <summary>
            /// Only the lowest bit of the family flag, so the result is 0 or 1.
            /// </summary>
            [Description("Type de gestion de compte"), Category("Famille du client")]
            [ChampSQL("fc.flag & 1")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TypeGestion = 24,

            [Description("Nom de l'adresse"), Category("Adresse")]
            [ChampSQL("a.libelle")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse = 25,

            [Description("Adresse 1"), Category("Adresse")]
            [ChampSQL("a.adresse1")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse1 = 26,

            [Description("Adresse 2"), Category("Adresse")]
            [ChampSQL("a.adresse2")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse2 = 27,

            [Description("Adresse 3"), Category("Adresse")]
            [ChampSQL("a.adresse3")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse3 = 28,

            [Description("Code postal"), Category("Adresse")]
            [ChampSQL("a.code_postal")]
            [TypeChamp(ColumnCasing.All)]
            [ActionChamp("")]
            Code_Postal = 29,

            [Description("Ville"), Category("Adresse")]
            [ChampSQL("a.ville")]
            [TypeChamp(ColumnCasing.First)]
            [ActionChamp("")]
            Ville = 30,

            [Description("Raison sociale"), Category("Adresse")]
            [ChampSQL("a.raisonsociale")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            RaisonSociale = 31,

            [Description("Type d'adresse"), Category("Adresse")]
            [ChampSQL("a.typeadresse")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            TypeAdresse = 32,


            [Description("Information sur les adresses"), Category("Adresse")]
            [ChampSQL("a.memo")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            InfoAdresse = 33,

            [Description("Téléphone 2"), Category("Adresse")]
            [ChampSQL("a.tel1")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Tel2 = 34,

            [Description("Fax"), Category("Adresse")]
            [ChampSQL("a.fax")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Fax = 35,

            /// <summary>
            /// This expression selects two columns for one field, unlike the one-column Pays entry
            /// of ChampSMS.
            /// </summary>
            [Description("Pays"), Category("Adresse")]
            [ChampSQL("p.pays, p.province")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Pays = 36,

            [Description("Date de validité"), Category("Carte")]
            [ChampSQL("c.date_validite")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("Carte")]
            Date_Validite = 37,

            [Description("Nombre d'articles actuellement sur la carte"), Category("Carte")]
            [ChampSQL("c.n_article")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("Carte")]
            N_Article = 38,

            [Description("Ventes actuellement sur la carte"), Category("Carte")]
            [ChampSQL("c.vente")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("Carte")]
            Vente = 39,

            [Description("Nombre de passages actuellement sur la carte"), Category("Carte")]
            [ChampSQL("c.n_passage")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("Carte")]
            N_Passage = 40,

            [Description("Montant cadeaux actuellement sur la carte"), Category("Carte")]
            [ChampSQL("c.montant_cadeaux")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("Carte")]
            Montant_Cadeaux = 41,

            [Description("Total des ventes sur la carte"), Category("Carte")]
            [ChampSQL("c.total_vente")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("Carte")]
            Total_Vente = 42,

            [Description("Total des articles vendus sur la carte"), Category("Carte")]
            [ChampSQL("c.total_article")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("Carte")]
            Total_Article = 43,

            [Description("Total du nombre de passages du client sur la carte"), Category("Carte")]
            [ChampSQL("c.total_passage")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("Carte")]
            Total_passage = 44,

            [Description("Nombre de points actuellement sur la carte"), Category("Carte")]
            [ChampSQL("c.n_point")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("Carte")]
            N_Point = 45,

            [Description("Date du dernier passage"), Category("Carte")]
            [ChampSQL("c.date_passage")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("Carte")]
            Date_Passage = 46,

            [Description("Date de création de la carte"), Category("Carte")]
            [ChampSQL("c.date_emit")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("Carte")]
            Date_Emit = 47,

            [Description("Pourcentage de remise habituel"), Category("Carte")]
            [ChampSQL("c.p_rem")]
            [TypeChamp(ColumnCasing.Percent)]
            [ActionChamp("Carte")]
            P_Rem = 48,

            /// <summary>
            /// MAX(...) marks this entry as an aggregate in the SMS query builders, which then add
            /// a GROUP BY.
            /// </summary>
            [Description("Code barres"), Category("Carte")]
            [ChampSQL("MAX(cod.code)")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            CodeBarres = 49,

            /// <summary>
            /// Four columns for one field: store code, store name, store town and company name.
            /// </summary>
            [Description("Magasins"), Category("Famille du client")]
            [ChampSQL("mag.code_magasin, mag.nom, mag.ville, soc.nom")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Magasin = 50,
            /// <summary>
            /// A percentage voucher wins over an amount. A pourcentage of 0.1 gives 10. A null
            /// pourcentage with montant 5 gives 5, and both null give 0.
            /// </summary>
            [Description("Montant ou % des bons de remise"), Category("Bon de remise")]
            [ChampSQL("COALESCE(b.pourcentage * 100, COALESCE(b.montant, 0))")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("")]
            MontantBon = 51,
            [Description("Date de validité du bon"), Category("Bon de remise")]
            [ChampSQL("b.date_validite")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("")]
            Date_ValiditerBon = 52,
            [Description("Code du bon de remise"), Category("Bon de remise")]
            [ChampSQL("cb.code")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            CodeBarreBon = 53,
            /// <summary>
            /// Same SQL as CodeBarreBon, but Phone casing means no wrapper is applied, so the code
            /// is selected raw.
            /// </summary>
            [Description("Code du bon de remise pour police code barres"), Category("Bon de remise")]
            [ChampSQL("cb.code")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            CodeBarreBonEnBarre = 54,
            [Description("Code barres pour police code barres"), Category("Carte")]
            [ChampSQL("MAX(cod.code)")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            CodeBarresEnBarre = 55


        }
        /// <summary>
        /// Champ pour l'envoi SMS
        /// </summary>

        public enum ChampSMS
        {
            /// <summary>
            /// The lower-cased names of these members are the placeholder words matched in message
            /// bodies, and GetPublicPostage writes the names as its file header. Each expression
            /// here yields exactly one column, which the per-column reader loops depend on.
            /// </summary>
            [Description("Identifiant"), Category("Client")]
            [ChampSQL("m.ident")]
            [TypeChamp(ColumnCasing.Upper)]
            [ActionChamp("")]
            Ident = 0,

            [Description("Nom"), Category("Client")]
            [ChampSQL("m.nom")]
            [TypeChamp(ColumnCasing.Upper)]
            [ActionChamp("")]
            Nom = 1,

            [Description("Prénom"), Category("Client")]
            [ChampSQL("m.prenom")]
            [TypeChamp(ColumnCasing.First)]
            [ActionChamp("")]
            Prenom = 2,

            [Description("Téléphone portable"), Category("Client")]
            [ChampSQL("m.tel1")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TelPortable = 3,

            [Description("Téléphone du bureau"), Category("Client")]
            [ChampSQL("m.tel2")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            TelBureau = 4,

            [Description("E-mail"), Category("Client")]
            [ChampSQL("m.mail")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Mail = 5,

            [Description("Jour de naissance"), Category("Client")]
            [ChampSQL("m.jj1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj1 = 6,

            [Description("Jour de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.jj2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj2 = 7,

            [Description("Jour de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.jj3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            jj3 = 8,

            [Description("Mois de naissance"), Category("Client")]
            [ChampSQL("m.mm1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm1 = 9,

            [Description("Mois de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.mm2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm2 = 10,

            [Description("Mois de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.mm3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            mm3 = 11,


            [Description("Année de naissance"), Category("Client")]
            [ChampSQL("m.aa1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa1 = 12,

            [Description("Année de \"<Event1>\""), Category("Client")]
            [ChampSQL("m.aa2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa2 = 13,

            [Description("Année de \"<Event2>\""), Category("Client")]
            [ChampSQL("m.aa3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            aa3 = 14,

            [Description("Critére 1"), Category("Client")]
            [ChampSQL("m.crit1")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit1 = 15,

            [Description("Critére 2"), Category("Client")]
            [ChampSQL("m.crit2")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit2 = 16,

            [Description("Critére 3"), Category("Client")]
            [ChampSQL("m.crit3")]
            [TypeChamp(ColumnCasing.Integer)]
            [ActionChamp("")]
            Crit3 = 17,

            [Description("Mémo"), Category("Client")]
            [ChampSQL("m.memo")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Memo = 18,

            [Description("Adresse 1"), Category("Adresse")]
            [ChampSQL("a.adresse1")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse1 = 19,

            [Description("Adresse 2"), Category("Adresse")]
            [ChampSQL("a.adresse2")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse2 = 20,

            [Description("Adresse 3"), Category("Adresse")]
            [ChampSQL("a.adresse3")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Adresse3 = 21,

            [Description("Code postal"), Category("Adresse")]
            [ChampSQL("a.code_postal")]
            [TypeChamp(ColumnCasing.All)]
            [ActionChamp("")]
            Code_Postal = 22,

            [Description("Ville"), Category("Adresse")]
            [ChampSQL("a.ville")]
            [TypeChamp(ColumnCasing.First)]
            [ActionChamp("")]
            Ville = 23,

            [Description("Raison sociale"), Category("Adresse")]
            [ChampSQL("a.raisonsociale")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            RaisonSociale = 24,

            [Description("Téléphone 2"), Category("Adresse")]
            [ChampSQL("a.tel1")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Tel2 = 25,

            [Description("Fax"), Category("Adresse")]
            [ChampSQL("a.fax")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Fax = 26,

            /// <summary>
            /// Only p.pays, one column, so the column-to-field mapping in GetPublicPostageClient
            /// holds.
            /// </summary>
            [Description("Pays"), Category("Adresse")]
            [ChampSQL("p.pays")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Pays = 27,

            [Description("Date de validité"), Category("Carte")]
            [ChampSQL("c.date_validite")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("Carte")]
            Date_Validite = 28,

            /// <summary>
            /// The aggregate forces the GROUP BY path in both SMS query builders.
            /// </summary>
            [Description("Code barres"), Category("Carte")]
            [ChampSQL("MAX(cod.code)")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            CodeBarres = 29,

            /// <summary>
            /// A single column (the store name), unlike ChampExport.Magasin. The store comes from
            /// the family or from the no_magasin argument.
            /// </summary>
            [Description("Magasins"), Category("Famille du client")]
            [ChampSQL("mag.nom")]
            [TypeChamp(ColumnCasing.Phone)]
            [ActionChamp("")]
            Magasin = 30,
            /// <summary>
            /// The three voucher fields carry ActionChamp "bon", which GetPublicPostageClient
            /// compares in lower case to drop them when it works by member number.
            /// </summary>
            [Description("Montant ou % des bons de remise"), Category("Bon de remise")]
            [ChampSQL("COALESCE(b.pourcentage * 100, COALESCE(b.montant, 0))")]
            [TypeChamp(ColumnCasing.Float2)]
            [ActionChamp("bon")]
            MontantBon = 31,
            [Description("Date de validité du bon"), Category("Bon de remise")]
            [ChampSQL("b.date_validite")]
            [TypeChamp(ColumnCasing.Date_FR)]
            [ActionChamp("bon")]
            Date_ValiditerBon = 32,
            [Description("Code du bon de remise"), Category("Bon de remise")]
            [ChampSQL("cb.code")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("bon")]
            CodeBarreBon = 33,

            /// <summary>
            /// The coderef marker is never sent as SQL. GetPublicPostageClient replaces it with the
            /// quoted code argument, and GetPublicPostage with ''.
            /// </summary>
            [Description("Code du service"), Category("Référence")]
            [ChampSQL("coderef")]
            [TypeChamp(ColumnCasing.Nothing)]
            [ActionChamp("")]
            Code = 34


        }

        /// <summary>
        /// Attribut pour lié un sql au champ pour l'export
        /// </summary>
        public class ChampSQL : Attribute, IAttributeEnum
        {
            /// <summary>
            /// SQL expression stored by the attribute. Tag returns the same string, which is what
            /// AttributeEnum hands back to Return.
            /// </summary>
            public string ChampSql { get { return _ChampSql; } }
            string _ChampSql = "";

            public ChampSQL()
            {
            }

            public ChampSQL(string ChampSql)
            {
                _ChampSql = ChampSql;
            }

            #region IAttributEnum Membres

            public object Tag
            {
                get { return _ChampSql; }
            }

            #endregion

            /// <summary>
            /// Reads the enum member's ChampSQL Tag through AttributeEnum. A member without the
            /// attribute raises UEG_Exception with the member name in its message.
            /// </summary>
            public static string Return(ChampExport ChampExport)
            {
                var a = TemplateObjet.AttributeEnum<ChampSQL>.Return(ChampExport);
                if (a == null)
                    throw new UEG_Exception(16777308, "ChampSQL " + ChampExport.ToString());
                return (string)a;
            }
            /// <summary>
            /// Same lookup for ChampSMS, the overload used by the SMS and mobile query builders.
            /// </summary>
            public static string Return(ChampSMS ChampExport)
            {
                var a = TemplateObjet.AttributeEnum<ChampSQL>.Return(ChampExport);
                if (a == null)
                    throw new UEG_Exception(16777308, "ChampSQL " + ChampExport.ToString());
                return (string)a;
            }

        }


        /// <summary>
        /// Attribut pour typer les champs
        /// </summary>
        public class TypeChamp : Attribute, IAttributeEnum
        {

            /// <summary>
            /// Format style; the parameterless constructor keeps the default All.
            /// </summary>
            public ColumnCasing Style { get { return _Style; } }
            private ColumnCasing _Style = ColumnCasing.All;
            /// <summary>
            /// Default constructor
            /// </summary>
            public TypeChamp()
            {
            }
            /// <summary>
            /// Construction avec le style de la colonne
            /// </summary>
            public TypeChamp(ColumnCasing _Style)
            {
                this._Style = _Style;
            }

            #region IAttributEnum Membres

            public object Tag
            {
                get { return _Style; }
            }
            /// <summary>
            /// Returns the ColumnCasing stored in the Tag, or raises UEG_Exception naming the
            /// member when the attribute is missing.
            /// </summary>
            public static ColumnCasing Return(ChampExport ChampExport)
            {
                object a = TemplateObjet.AttributeEnum<TypeChamp>.Return(ChampExport);
                if (a == null)
                    throw new UEG_Exception(16777308, "TypeChamp " + ChampExport.ToString());
                return (ColumnCasing)a;
            }

            public static ColumnCasing Return(ChampSMS ChampExport)
            {
                object a = TemplateObjet.AttributeEnum<TypeChamp>.Return(ChampExport);
                if (a == null)
                    throw new UEG_Exception(16777308, "TypeChamp " + ChampExport.ToString());
                return (ColumnCasing)a;
            }

            #endregion
        }

        /// <summary>
        /// Free-text tag attached to each field. Only GetPublicPostageClient reads it, testing for
        /// "bon" and "magasin".
        /// </summary>
        public class ActionChamp : Attribute, IAttributeEnum
        {
            public string Champ { get { return _Champ; } }
            string _Champ = "";

            public ActionChamp()
            {
            }

            public ActionChamp(string Champ)
            {
                _Champ = Champ;
            }

            #region IAttributEnum Membres

            public object Tag
            {
                get { return _Champ; }
            }

            #endregion

            /// <summary>
            /// Unlike ChampSQL and TypeChamp, these overloads return the raw lookup without a null
            /// check. Every ChampSMS member shown carries the attribute.
            /// </summary>
            public static string Return(ChampExport ChampExport)
            {
                return (string)TemplateObjet.AttributeEnum<ActionChamp>.Return(ChampExport);
            }

            public static string Return(ChampSMS ChampSMS)
            {
                return (string)TemplateObjet.AttributeEnum<ActionChamp>.Return(ChampSMS);
            }
        }
        #endregion

        #region MailingFilter
        /// <summary>
        /// One step of the recipient selection. Add true unites its member set with the previous
        /// ones, and false subtracts it (UNION or EXCEPT in GetWhere).
        /// </summary>
        public class MailingFilter
        {
            public bool Add;
            /// <summary>
            /// Serialized filter given to FilterComponent.XMLFilter. An empty value makes GetWhere
            /// skip this entry.
            /// </summary>
            public string XmlFilter = "";
            /// <summary>
            /// Display label returned by ToString. IsModicationFiltre ignores it.
            /// </summary>
            public string Name = "";

            public MailingFilter(bool Add, string XmlFilter, string Name)
            {
                this.Add = Add;
                this.XmlFilter = XmlFilter;
                this.Name = Name;
            }

            public MailingFilter()
            {
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Replaces the XML and rebuilds the label. The Add direction stays as it was.
            /// </summary>
            public void Modification(FilterComponent FilterComponent, IParamsValues ParamsValues)
            {
                this.XmlFilter = FilterComponent.XMLFilter;
                this.Name = CalculLib(Add, FilterComponent, ParamsValues);
            }

            /// <summary>
            /// Builds a label such as "+ Ville, Sexe". Add gives "+ " and otherwise "- ", followed
            /// by the comma-joined category labels of the sub-filters whose XML is not empty.
            /// </summary>
            private static string CalculLib(bool Add, FilterComponent FilterComponent, IParamsValues ParamsValues)
            {
                StringBuilder str = new StringBuilder();
                if (Add)
                {
                    str.Append("+ ");
                }
                else
                {
                    str.Append("- ");
                }

                // first suppresses the separator before the first label that is kept, so
                // sub-filters with empty XML leave no stray commas.
                bool first = true;
                foreach (FilterComponent filter in FilterComponent.FilterComponents.Values)
                {
                    if (filter.XMLFilter != "")
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            str.Append(", ");
                        }

                        // A label starting with a comma loses it: ",Sexe" becomes "Sexe".
                        string name = filter.GetLibelleCategoriesList(ParamsValues);
                        if (name.StartsWith(","))
                        {
                            name = name.Substring(1);
                        }
                        str.Append(name);
                    }
                }

                // Trim also removes the trailing space when no sub-filter has XML, leaving "+" or
                // "-".
                return str.ToString().Trim();
            }

            /// <summary>
            /// Factory used by AddFilters. It captures the XML and the label at the moment the
            /// filter is added.
            /// </summary>
            public static MailingFilter CreateMailingFilter(bool Add, FilterComponent FilterComponent, IParamsValues ParamsValues)
            {
                return new MailingFilter(Add, FilterComponent.XMLFilter, CalculLib(Add, FilterComponent, ParamsValues));
            }
        }
        #endregion

        #region InfoBon

        /// <summary>
        /// Voucher settings of the mailing, serialized inside MailingParams and read by CalculBons
        /// and ListCheckData.
        /// </summary>
        public class InfoBon
        {
            public long? NoMonnaies = 16384;
            public DateTime DateDebut;
            public DateTime DateFin;
            public TypeDeBon Type;
            public decimal Montant;
            /// <summary>
            /// CalculBons treats DateTime.MinValue and DateTime.MaxValue as "no validity date".
            /// </summary>
            public DateTime DateValid;
            /// <summary>
            /// Rounding rule in XML. CalculBons falls back to Arrondi.Empty() when it cannot be
            /// parsed.
            /// </summary>
            public string ArrondiXML;
            /// <summary>
            /// Not set by either constructor, so it stays false unless assigned or read from XML.
            /// When false, CalculBons quarantines the existing vouchers instead of generating new
            /// ones.
            /// </summary>
            public bool GenerationBon;

            /// <summary>
            /// Construction d'un champ vide
            /// </summary>
            public InfoBon()
            {
            }

            public InfoBon(long? NoMonnaies, DateTime DateDebut, DateTime DateFin, TypeDeBon Type, decimal Montant, DateTime DateValid, string ArrondiXML)
            {
                this.NoMonnaies = NoMonnaies;
                this.DateDebut = DateDebut;
                this.DateFin = DateFin;
                this.Type = Type;
                this.Montant = Montant;
                this.DateValid = DateValid;
                this.ArrondiXML = ArrondiXML;

            }
        }

        #endregion

        #region MailingParams

        /// <summary>
        /// Paramétre pour le publipostage
        /// </summary>
        public class MailingParams : SerializableXml<MailingParams>
        {
            /// <summary>
            /// Champs pour l'export
            /// </summary>
            public List<ChampExport> Champs = new List<ChampExport>();

            /// <summary>
            /// export vers un fichier CSV
            /// </summary>
            public string OutExportFile = "";
            /// <summary>
            /// Not set by the parameterised constructor; it keeps its default unless assigned.
            /// </summary>
            public string SmsMessage = "";
            public string MobileMessage = "";
            /// <summary>
            /// Filtre défini dans le mailing
            /// </summary>
            public List<MailingFilter> Filters = new List<MailingFilter>();

            /// <summary>
            /// Méthodes de publipostage
            /// </summary>
            public TypeEnvoi[] Methods = new TypeEnvoi[0];
            /// <summary>
            /// Information sur les bons
            /// </summary>
            public InfoBon Bons;
            /// <summary>
            /// tout les clients
            /// </summary>
            public bool AllClient = false;

            /// <summary>
            /// When true, members whose flag has bit 0 set are left out of the selection.
            /// AutoRetour sets that bit when an SMS job reports a negative creation return.
            /// </summary>
            public bool ExludeClient = true;

            /// <summary>
            /// Construction par défaut
            /// </summary>
            public MailingParams()
            {
            }

            public MailingParams(List<ChampExport> ChampsToExport, string OutExportFile, string SmsMessage, List<MailingFilter> Filters, TypeEnvoi[] Methods, InfoBon Bons)
            {
                this.Champs = ChampsToExport;
                this.OutExportFile = OutExportFile;
                this.SmsMessage = SmsMessage;
                this.Filters = Filters;
                this.Methods = Methods;
                this.Bons = Bons;
            }


            /// <summary>
            /// Builds the WHERE clause selecting the recipients. Each filter with XML is run
            /// immediately, and its ids are embedded as a literal IN list. The pieces are chained
            /// with UNION or EXCEPT inside "m.quarantaine = 0 AND m.no_membre IN (...)". PostgreSQL
            /// evaluates UNION and EXCEPT left to right, so [+A, -B, +C] gives ((A - B) ∪ C), and
            /// the order of the filters changes the result.
            /// </summary>
            public string GetWhere(ContexteMetier ContexteMetier)
            {
                StringBuilder where = new StringBuilder();
                bool first = true;
                foreach (MailingFilter filter in Filters)
                {
                    // A fresh FilterComponent per filter, restricted to non-quarantined data and
                    // using FilterQuery as its FROM.
                    FilterComponent fc = ContexteMetier.CreateFilter();
                    fc.FilterQuery(FilterQuery);
                    fc.IncludeQuarantineDatas = global::Filters.Extractor.Filters.QuarantineState.NoQuarantine;
                    fc.XMLFilter = filter.XmlFilter;
                    if (fc.XMLFilter != "")
                    {
                        // Example text: SELECT m.no_membre FROM membre AS m LEFT JOIN ... WHERE
                        // <filter SQL>.
                        string localQuery = "SELECT m.no_membre " + fc.FilteredSQLQuery + " WHERE " + fc.SQLFilter;
                        if (first)
                        {
                            first = false;
                            where.Append("m.quarantaine = 0 AND m.no_membre IN (");
                            // With AllClient, the chain starts from every non-quarantined member,
                            // minus the flagged ones when ExludeClient is set. The first filter
                            // then adds to or subtracts from that base.
                            if (AllClient)
                            {
                                where.Append("SELECT no_membre FROM membre as m WHERE m.quarantaine = 0");
                                if (ExludeClient)
                                {
                                    where.Append(" AND (m.flag & 1) = 0");

                                }
                                // With AllClient false, the first filter's set is taken as it is,
                                // whatever its Add flag. Only later filters use their flag as
                                // UNION or EXCEPT.
                                if (filter.Add)
                                {
                                    where.Append(" UNION ");
                                }
                                else
                                {
                                    where.Append(" EXCEPT ");
                                }
                            }
                            AddWhere(ContexteMetier, localQuery, where);
                        }
                        else
                        {
                            // Later filters are chained with their own operator, so a "-" filter
                            // removes its members from everything selected before it.
                            if (filter.Add)
                            {
                                where.Append(" UNION ");
                            }
                            else
                            {
                                where.Append(" EXCEPT ");
                            }
                            AddWhere(ContexteMetier, localQuery, where);
                        }
                    }
                }
                // Closes the IN parenthesis opened by the first filter that had XML.
                if (!first)
                {
                    where.Append(")");
                }
                // No filter had XML: AllClient selects all non-quarantined members (minus flagged
                // ones if ExludeClient), and otherwise the clause is the literal false, which
                // selects nobody.
                if (where.Length == 0)
                {
                    if (AllClient)
                    {
                        where.Append("m.quarantaine = 0");
                        if (ExludeClient)
                        {
                            where.Append(" AND (m.flag & 1) = 0");
                        }
                    }
                    else
                    {
                        where.Append("false");
                    }
                }
                return where.ToString();
            }

            /// <summary>
            /// Runs one filter query now and writes its ids into the clause, so the selection is a
            /// snapshot taken when the WHERE is built.
            /// </summary>
            private void AddWhere(ContexteMetier ContexteMetier, string query, StringBuilder where)
            {
                // Flagged members are removed inside each sub-query, in addition to any base-level
                // exclusion.
                if (ExludeClient)
                {
                    query += " AND (m.flag & 1) = 0";

                }

                List<long> l = new List<long>();
                // The first column of each row is read as a 64-bit member number.
                ContexteMetier.SQLReader(query, data =>
                {
                    l.Add(data.DataReader.GetInt64(0));
                });
                // When nothing matched, IN(0) keeps the statement valid while selecting only a
                // member numbered 0.
                if (l.Count > 0)
                {
                    where.AppendFormat("SELECT no_membre FROM membre WHERE no_membre IN({0})", StringSQL.GenerationIN(l));
                }
                else
                {
                    where.Append("SELECT no_membre FROM membre WHERE no_membre IN(0)");
                }
            }
        }
        #endregion

        #region Enum bon

        /// <summary>
        /// Read by CalculBons. Fix uses InfoBon.Montant as the amount. Pourcentage turns Montant
        /// percent of the member's purchases over the period into a rounded amount. PourcentageFix
        /// stores Montant itself as the voucher percentage.
        /// </summary>
        public enum TypeDeBon
        {
            Fix,
            Pourcentage,
            PourcentageFix

        }
        #endregion

        #region enum type envoi

        /// <summary>
        /// Type d'envoi
        /// </summary>
        public enum TypeEnvoi
        {
            /// <summary>
            /// Send methods stored in MailingParams.Methods. ListCheckData requires at least one.
            /// </summary>
            [Description("Export")]
            Export,
            [Description("SMS")]
            SMS,
            [Description("Application mobiles")]
            Mobile


        }
        #endregion
        #endregion

        /// <summary>
        /// Crée la chaine pour le publipostage
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Corps"></param>
        /// <param name="Nb_Membre"></param>
        /// <returns>string avec les info publi postage</returns>
        public static StringBuilder GetPublicPostage(ContexteMetier ContexteMetier, string Corps, ref int Nb_Membre, long? no_mailing = null, long? no_membre = null)
        {

            // The result is a semicolon-separated file: a header line, then one line per
            // recipient, with the phone number first and then one quoted value per field.
            StringBuilder postagepublic = new StringBuilder();
            StringBuilder query = new StringBuilder();
            bool NeedGroup = false;
            // The header starts with the phone column name, and the field names are appended in
            // the order the fields are selected.
            postagepublic.Append("Portable");

            // Column 0 is tel2 when getValidTelForSms accepts it with the country pattern
            // regextel1, otherwise tel1. Rows where neither is accepted are filtered out by the
            // WHERE clause below.
            query.Append("SELECT distinct coalesce(getValidTelForSms(m.tel2, regextel1), getValidTelForSms(m.tel1, regextel1), null)");
            // Unlike GetPublicPostageClient, no field is skipped here, so the header, the SELECT
            // and the reader loop all follow chmaps.
            var chmaps = GetChampExportMessage(Corps);
            foreach (var ch in chmaps)
            {
                postagepublic.Append(";");
                // The header uses the enum member names, for example Portable;Prenom;Ville.
                postagepublic.Append(Enum.GetName(typeof(ChampSMS), ch));

                query.Append(", ");
                // Same format wrappers as in GetPublicPostageClient: Upper, Lower, initcap, a date
                // as DD/MM/YYYY with 31/12/2100 for null, and two-decimal numbers.
                switch (TypeChamp.Return(ch))
                {
                    case ColumnCasing.Lower: query.Append("Lower("); break;
                    case ColumnCasing.Upper: query.Append("Upper("); break;
                    case ColumnCasing.First:
                    case ColumnCasing.All:
                        query.Append("initcap("); break;
                    case ColumnCasing.Date_FR:
                        query.Append("to_char(COALESCE("); break;
                    case ColumnCasing.Float2:
                    case ColumnCasing.Percent:
                        query.Append("to_char("); break;
                }
                // The coderef field is not a column: a mass export has no service code, so it
                // becomes an empty literal.
                query.Append(ChampSQL.Return(ch) == "coderef" ? "''" : ChampSQL.Return(ch));

                // Any MAX(...) field switches on the GROUP BY below.
                NeedGroup |= ChampSQL.Return(ch).IndexOf("MAX(") == 0;
                switch (TypeChamp.Return(ch))
                {
                    case ColumnCasing.Date_FR: query.Append(", '2100-12-31' :: date), 'DD/MM/YYYY')"); break;
                    case ColumnCasing.Lower:
                    case ColumnCasing.Upper:
                    case ColumnCasing.First:
                    case ColumnCasing.All:
                        query.Append(")"); break;
                    case ColumnCasing.Float2:
                        query.Append(", 'FM9999999990.00')"); break;
                    case ColumnCasing.Percent:
                        query.Append(" * 100, 'FM9999999990.00') || ' %'"); break;
                }
            }

            // The header ends with a newline. Rows are separated by newlines, with no newline
            // after the last row.
            postagepublic.Append("\n");

            // codeiso and phone_prefix are the last two columns, read at FieldCount - 2 and
            // FieldCount - 1.
            query.Append(", codeiso, phone_prefix FROM ");
            // With a member number, one member is selected outside any mailing. Otherwise all
            // recipients of no_mailing are selected; SetEnvoiPublicPostage uses this second path.
            if (no_membre.HasValue)
            {
                query.Append(ExportQueryMembre);
                query.Append(" LEFT JOIN magasin AS mag ON(mag.no_magasin = fc.no_magasin) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)");
                query.AppendFormat(" WHERE m.no_membre = {0} AND coalesce(getValidTelForSms(m.tel2, regextel1), getValidTelForSms(m.tel1, regextel1), null) is not null", no_membre);
            }
            else
            {
                // The store is always the family's store here; there is no store argument.
                query.Append(ExportQuery);
                query.Append(" LEFT JOIN magasin AS mag ON(mag.no_magasin = fc.no_magasin) LEFT JOIN societe AS soc ON(mag.no_societe = soc.no_societe)");
                query.AppendFormat(" WHERE cm.no_mailing = {0} AND coalesce(getValidTelForSms(m.tel2, regextel1), getValidTelForSms(m.tel1, regextel1), null) is not null", no_mailing);
            }
            if (NeedGroup)
            {
                // When a MAX(...) field is present, every other selected expression must appear in
                // the GROUP BY. That is why the phone columns, their country pattern regextel1 and
                // codeiso/phone_prefix are listed explicitly.
                query.Append(" GROUP BY codeiso, phone_prefix, regextel1, m.tel2, m.tel1 ");
                // The body is scanned again. It yields the same field set, so the grouping matches
                // the SELECT.
                foreach (var ch in GetChampExportMessage(Corps))
                {
                    if (ChampSQL.Return(ch).IndexOf("MAX(") != 0 && ChampSQL.Return(ch) != "coderef")
                    {
                        query.Append(", ");
                        query.Append(ChampSQL.Return(ch));
                    }
                }
            }
            // cpt counts the rows written and is returned through Nb_Membre.
            int cpt = 0;
            ContexteMetier.SQLReader(query.ToString(), data =>
            {
                // The separator is written before every row except the first.
                if (cpt != 0)
                {
                    postagepublic.Append("\n");
                }


                string codeiso = data.DataReader.GetString(data.DataReader.FieldCount - 2).ToLower();

                // The prefix is lower-cased like codeiso, which does not affect digits.
                string phoneprefix = data.DataReader.GetString(data.DataReader.FieldCount - 1).ToLower();

                // The prefix is normalised to start with '+': "33" becomes "+33". An empty prefix
                // stays empty.
                if (phoneprefix.Length > 0 && phoneprefix[0] != '+')
                {
                    phoneprefix = '+' + phoneprefix;
                }

                // The loop stops before codeiso and phone_prefix. Column 0 (the phone) is handled
                // differently from the field columns.
                for (int i = 0; i < data.DataReader.FieldCount - 2; i++)
                {
                    if (i != 0)
                    {
                        postagepublic.Append(";");
                        // A null value writes an empty field, just the separator, so the number of
                        // columns per line does not change.
                        string value = data.DataReader.GetString(i);
                        if (value != null)
                        {
                            postagepublic.Append("\"");
                            // CSV quoting: the value is trimmed and inner quotes are doubled.
                            // Dupont "Jr" is written as "Dupont ""Jr""".
                            postagepublic.Append(value.Trim().Replace("\"", "\"\""));
                            postagepublic.Append("\"");
                        }
                    }
                    else
                    {
                        // The number is trimmed before its first character is tested.
                        string t = data.DataReader.GetString(i).Trim();
                        // A number already starting with '+' is written as it is. Otherwise its
                        // first character is replaced by an international prefix.
                        if (t[0] != '+')
                        {
                            // The country's phone_prefix wins over the codeiso table: 0612345678
                            // with prefix +33 gives +33612345678.
                            if (phoneprefix != "")
                            {

                                postagepublic.Append(phoneprefix); 
                                postagepublic.Append(t.Substring(1));
                            }
                            else
                                if (codeiso == "fr-FR".ToLower())
                                {

                                    postagepublic.Append("+33");
                                    postagepublic.Append(t.Substring(1));

                                }
                                else if (codeiso == "fr-BE".ToLower())
                                {

                                    postagepublic.Append("+32");
                                    postagepublic.Append(t.Substring(1));
                                }
                                else if (codeiso == "fr-CH".ToLower())
                                {

                                    postagepublic.Append("+41");
                                    postagepublic.Append(t.Substring(1));
                                }
                                else
                                {
                                    // An unknown codeiso without a prefix leaves the number
                                    // unchanged, first character included.
                                    postagepublic.Append(t);
                                }
                        }
                        else
                        {
                            postagepublic.Append(t);
                        }
                    }
                }
                cpt++;
            });
            // Number of recipient lines, reported to the caller through the ref parameter.
            Nb_Membre = cpt;
            return postagepublic;
        }

        /// <summary>
        /// Met en envoi le publipostage SMS
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Corps"></param>
        /// <param name="EnvoiAuto"></param>
        /// <returns></returns>
        public SendSMS.Travail SetEnvoiPublicPostage(ContexteMetier ContexteMetier, string Corps, bool EnvoiAuto = false)
        {
            // i receives the recipient count from GetPublicPostage.
            int i = 0;
            // The file is built for this mailing's recipients (no member number, so the
            // mailingmembre path) and sent with the mailing label and the raw body.
            var trav = _SendSMS.SetEnvoiPublicPostage(ContexteMetier, GetMailingLibelle(), Corps, GetPublicPostage(ContexteMetier, Corps, ref i, GetMailingNoMailing()), EnvoiAuto);
            // The recipient count is stored on the returned job after the helper call.
            trav.Nb_Membre = i;
            return trav;

        }
        /// <summary>
        /// Planifie l'envoi d'un sms
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="id_travail"></param>
        /// <returns></returns>
        public SendSMS.Travail SetPlanifierEnvoi(ContexteMetier ContexteMetier, int id_travail)
        {

            // Both this call and the cancel call act on a job id already known to the SMS helper,
            // which InitSMS must have created.
            return _SendSMS.SetPlanifierEnvoi(ContexteMetier, id_travail);
        }


        /// <summary>
        /// Annule l'envoi d'un sms
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="id_travail"></param>
        /// <returns></returns>
        public SendSMS.Travail SetAnnulerEnvoi(ContexteMetier ContexteMetier, int id_travail)
        {
            return _SendSMS.SetAnnulerEnvoi(ContexteMetier, id_travail);
        }

        /// <summary>
        /// Récupére l'objet pour gérer les SMS
        /// </summary>
        public SendSMS SendSMS
        {
            // Null until InitSMS runs.
            get { return _SendSMS; }
        }


        /// <summary>
        /// Annullation auto des envoi qui ne passe pas
        /// </summary>
        /// <param name="ContexteMetier"></param>
        public static void AutoRetour(ContexteMetier ContexteMetier, bool max = false)
        {
            // A local helper, independent of the _SendSMS field, so this static method works
            // without InitSMS.
            SendSMS _SendSMS = new SendSMS(ContexteMetier);
            // Looks at jobs from the last month, or from the last twelve months when max is true,
            // up to now in UTC.
            List<SendSMS.Travail> l = _SendSMS.GetObtenirHistorique(ContexteMetier, max ? DateTime.UtcNow.AddMonths(-12) : DateTime.UtcNow.AddMonths(-1), DateTime.UtcNow);
            // Member updates are collected here and sent to the replicator in batches.
            Instructions instructions = new Instructions();
            var svclog = ContexteMetier.Logs.CreateLogOperation("SMS-RET");
            using (svclog.DoAndLog("Contrôle des numéros de téléphone"))
            {
                // Only finished jobs are examined. For each one, the provider's list of rejected
                // numbers is fetched.
                foreach (var tr in l)
                {
                    if (tr.statut == SendSMS.StatutTravail.Termine)
                    {
                        var l2 = new List<SendSMS.AdresseInvalide>();
                        svclog.Info("id de travail {0}", tr.id_travail);
                        _SendSMS.GetAdressesInvalidesSMS(ContexteMetier, tr.id_travail, l2);
                        foreach (var a in l2)
                        {
                            // The first three characters of the returned number are dropped and
                            // quotes are doubled. For example, +33612345678 becomes 612345678.
                            var tel = a.Tel.Substring(3).Replace("'", "''");
                            // SIMILAR TO with %(...)% matches any tel1 or tel2 containing the
                            // digits. The fifth column tells whether tel1 was the one that
                            // matched.
                            var query = $"SELECT no_membre, tel1, tel2, flag, tel1 similar to '%({tel})%', nom, prenom FROM membre WHERE tel1 similar to '%({tel})%' or tel2 similar to '%({tel})%'";
                            // Reset for each address. It stays 0 when no member matches, and the
                            // address is then skipped.
                            long no_membre = 0;
                            string tel1 = "";
                            string tel2 = "";
                            int flag = 0;
                            bool istel = false;
                            string nom = "";
                            string prenom = "";
                            // Each row overwrites the variables, so when several members share the
                            // number, only the last row read is updated.
                            ContexteMetier.SQLReader(query, data =>
                            {
                                no_membre = data.DataReader.GetInt64(0);
                                tel1 = data.DataReader.GetString(1);
                                tel2 = data.DataReader.GetString(2);
                                flag = data.DataReader.GetInt32(3);
                                istel = data.DataReader.GetBoolean(4);
                                nom = data.DataReader.GetString(5);
                                prenom = data.DataReader.GetString(6);
                            });
                            if (no_membre != 0)
                            {
                                switch (a.CodeDeRetour)
                                {
                                    // A negative creation return switches off mailings for the
                                    // member by setting flag bit 0. That is the bit ExludeClient
                                    // filters out.
                                    case SendSMS.CodeDeRetour.CreationNegative:
                                        // The bit is tested first, so adding 1 is the same as
                                        // setting it: flag 4 becomes 5, and a flag of 5 is left
                                        // alone.
                                        if ((flag & (1 << 0)) == 0)
                                        {
                                            instructions.Add(new InsUpdateMagic("membre", new Field("flag", flag + (1 << 0)), no_membre.ToString()));
                                            svclog.Info($"Désactivation de l'envoi des mailings pour {nom} {prenom} {((istel) ? tel1 : tel2)} (id {tr.id_travail})");
                                        }
                                        break;
                                    // An invalid number is marked by prefixing "?!" to the phone
                                    // field that matched, tel1 when istel is true and tel2
                                    // otherwise.
                                    case SendSMS.CodeDeRetour.TelInvalide:
                                        if (istel)
                                        {
                                            // The "?!" test keeps repeated runs from stacking
                                            // prefixes such as "?!?!0612...".
                                            if (tel1.IndexOf("?!") < 0)
                                            {
                                                instructions.Add(new InsUpdateMagic("membre", new Field("tel1", "?!" + tel1), no_membre.ToString()));
                                                svclog.Info($"Le numéro de téléphone {((istel) ? tel1 : tel2)} n'est pas valide pour {nom} {prenom} (id {tr.id_travail})");
                                            }
                                        }
                                        else
                                        {
                                            if (tel2.IndexOf("?!") < 0)
                                            {
                                                instructions.Add(new InsUpdateMagic("membre", new Field("tel2", "?!" + tel2), no_membre.ToString()));
                                                svclog.Info($"Le numéro de téléphone {((istel) ? tel1 : tel2)} n'est pas valide pour {nom} {prenom} (id {tr.id_travail})");
                                            }
                                        }
                                        break;
                                }
                            }

                            // The batch is flushed once it holds more than 100 instructions,
                            // checked after each address.
                            if (instructions.Count > 100)
                            {
                                ContexteMetier.SendToReplicateur(instructions, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Sync);
                                instructions.Clear();
                            }
                        }
                    }
                }
                // Remaining instructions are sent after all jobs have been processed.
                if (instructions.Count > 0)
                {
                    ContexteMetier.SendToReplicateur(instructions, RepCommon.Constantes.RepPriorities.Normal, RepCommon.Constantes.JobTypes.Sync);
                    instructions.Clear();
                }
            }
        }

        #endregion

        #region Enums & Attributs

        /// <summary>
        /// Type d'information
        /// </summary>
        public enum TypeInfo
        {
            /// <summary>
            /// Numeric values order the statistics list (sorted by value) and are the nom column
            /// produced by ConstructionRequete. GetInfoMailing removes the N_Fam_Lue and N_Fam_Sel
            /// entries whenever it runs.
            /// </summary>
            [Description("nombre de familles")]
            N_Fam_Lue = 1,
            [Description("nombre de familles sélectionnées")]
            N_Fam_Sel = 2,
            [Description("nombre de clients")]
            N_Cl_Lue = 3,
            [Description("nombre de clients sélectionnés")]
            N_Cl_Sel = 4,
            [Description("nombre de clients avec E-Mail")]
            N_Cl_Mail = 5,
            [Description("nombre de clients avec téléphone portable")]
            N_Cl_SMS = 6,
            [Description("nombre de bons générés pour ce mailing")]
            N_Bon_G = 7,
            [Description("nombre de clients en retour")]
            N_Cl_Ret = 8,
            [Description("C.A.")]
            CA = 9,
            [Description("Quantités")]
            Qte = 10,
            [Description("nombre de clients sur l'application mobile")]
            N_Cl_MOBILE = 11
        }

        #region Stats Mailing
        /// <summary>
        /// Serialized into mailing.stat before each save and read back after load. If the XML
        /// cannot be read, the load handler starts from empty lists.
        /// </summary>
        public class InfoMailings : SerializableXml<InfoMailings>
        {
            public List<InfoMailing> ListInfoMailing = new List<InfoMailing>();
            public List<InfoMailingJour> ListInfoMailingJour = new List<InfoMailingJour>();

            public InfoMailings()
            {
            }
        }

        /// <summary>
        /// Description des élements d'un mailling
        /// D'une manière générale les sauvée car il faut une trace dans le temps
        /// mais ils ne sont calculées qu'a la cloture
        /// </summary>
        public class InfoMailing
        {
            /// <summary>
            /// Type d'element
            /// </summary>
            public TypeInfo TypeInfo;
            /// <summary>
            /// Valeur
            /// </summary>
            public decimal Valeur;

            /// <summary>
            /// Label taken from the Description attribute of TypeInfo.
            /// </summary>
            public string Name { get { return EnumDescription.ReturnDescription(TypeInfo); } }

            public InfoMailing()
            {
            }

            /// <summary>
            /// Takes an int, so decimal totals lose their fraction when built through it:
            /// Conversion passes 1234.56 as 1234.
            /// </summary>
            public InfoMailing(TypeInfo TypeInfo, int Valeur)
            {
                this.TypeInfo = TypeInfo;
                this.Valeur = Valeur;
            }
        }

        /// <summary>
        /// Description des élements d'un mailling par date archivé par date
        /// </summary>
        public class InfoMailingJour
        {
            /// <summary>
            /// Fields without a T prefix hold sales made on cards of this mailing's recipients, for
            /// one day and one currency.
            /// </summary>
            public DateTime DateVte;
            public long No_Monnaies;
            public string Symbole;
            public int Qte;
            public decimal Ca;
            public decimal Remise;
            public decimal MontantSolde;
            public decimal Marge;
            public int TQte;
            /// <summary>
            /// T-prefixed fields hold every sale of the same day and currency, taken without the
            /// mailing filter, for comparison.
            /// </summary>
            public decimal TCa;
            public decimal TRemise;
            public decimal TMontantSolde;
            public decimal TMarge;
        }
        #endregion
        #endregion

        #region Class / Type de table
        /// <summary>
        /// Table definition for mailing. Its construction handler sets datecreation and date_exp to
        /// the current time, and sets percentprepa and maj to 0 through SetLecture.
        /// </summary>
        private class Ref_Mailing : TRefTable
        {
            public Ref_Mailing()
                : base("mailing")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    e.Parent["datecreation"] = DateTime.Now;
                    e.Parent.SetLecture("percentprepa", 0);
                    e.Parent.SetLecture("maj", 0);
                    e.Parent["date_exp"] = DateTime.Now;
                };
            }
        }

        #endregion

        #region private
        /// <summary>
        /// Table des clients pour le publipostage
        /// </summary>

        private TClassTable _Mailing;
        /// <summary>
        /// Working copy of the parameters, edited through GetMailingParams, AddFilters and
        /// RemoveFilters, and written back to the params column by AvSauvegardeElementsParam.
        /// </summary>
        private MailingParams _Params = new MailingParams();
        /// <summary>
        /// Separate copy parsed from the same XML, so edits to _Params do not reach it.
        /// IsModicationFiltre compares the two to decide whether the recipients must be recomputed.
        /// </summary>
        private MailingParams _ParamsOLD = new MailingParams();
        /// <summary>
        /// When true, IsModicationFiltre reports a change whatever the parameters say.
        /// GetInfoMailing sets it when asked to recalculate the selection.
        /// </summary>
        private bool _IsModifier = false;

        /// <summary>
        /// Cached statistics, loaded from and saved to the stat column.
        /// </summary>
        private InfoMailings _InfoMailings = new InfoMailings();
        #endregion
        #region Constructeur
        /// <summary>
        /// Construction par défaut
        /// </summary>
        public MetierMailing()
        {
            // Turns on TransactionClient on this CMetier.
            TransactionClient = true;
            // After load, the parameters and the statistics are parsed from the record. Unreadable
            // statistics fall back to an empty InfoMailings instead of failing the load.
            EvApresLoad += delegate (object sender, ContexteMetierForLoadEventArgs e)
            {
                _InitParams();
                string a = (string)_Mailing["stat"];
                try
                {
                    _InfoMailings = TemplateObjet.SerializableXml<InfoMailings>.LoadFromXML(a);
                }
                catch
                {
                    _InfoMailings = new InfoMailings();
                }
            };

            // Writes the current parameters back to the params column whenever a variable update
            // event fires.
            EvMiseAjourVariable += delegate (object sender, MetierEventArgs e)
            {
                AvSauvegardeElementsParam();
            };
            EvAvantSauvegarde += delegate (object sender, ContexteMetierEventArgs e)
            {
                // Statistics are refreshed and stored, and maj and percentprepa are reset before
                // saving. The pre-commit handler later sets them to Termine and 100.
                AvSauvegardeElements(e.ContexteMetier);
                e.ContexteMetier.ProgressTraitment.Stats.ClearSteps();
                e.ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Publipostage"), LoadPack.Translate("Rechercher des clients du publipostage"), false));
                e.ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les données des clients du publipostage dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
                // Step 0 starts with a total of 10. The pre-commit handler replaces it with the
                // real count when it resynchronises the recipients.
                e.ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 10);
            };
            // Reloading the parameters after a save aligns _ParamsOLD with what was saved, so the
            // next IsModicationFiltre call compares against the new state.
            EvApresSauvegarde += delegate (object sender, ContexteMetierNoReturnsEventArgs e)
            {
                _InitParams();
            };
            // Runs inside the save transaction. It syncs mailingmembre with the current filters,
            // then marks the mailing as finished.
            EvApresSauvegardeAvantCommit += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // Magic field of the mailing number, passed to the link rows and percentage
                // updates in place of the literal number.
                MagicField MailingMF = _Mailing.GetMagicField("no_mailing");
                Instructions insts = new Instructions();
                int nbSection = 0;
                // Only an open mailing (no closing date) has its recipients recomputed.
                if (_Mailing["date_clo"] == null)
                {
                    // Without a change to AllClient, ExludeClient or the filters, or a forced
                    // recalculation, no recipient query runs.
                    if (IsModicationFiltre())
                    {
                        // The WHERE is built once. Every filter query runs at this point and its
                        // ids are embedded.
                        string where = _Params.GetWhere(e.ContexteMetier);

                        HashSet<long> currentMembres = new HashSet<long>();
                        HashSet<long> remouveMembres = new HashSet<long>();
                        HashSet<long> remouvebons = new HashSet<long>();

                        // On creation, every matching member is linked. On an update, the links to
                        // add are members matching the WHERE that have no link or a link to
                        // another mailing, and the links to remove are current recipients who no
                        // longer match.
                        if (IsCreation())
                        {

                            //Si on est sur une creation de publi postage
                            e.ContexteMetier.SQLReader("SELECT m.no_membre FROM membre as m WHERE " + where
                                , delegate (SQLReaderResult SqlDataResult)
                                {
                                    currentMembres.Add(SqlDataResult.DataReader.GetInt64(0));
                                });
                        }
                        else
                        {


                            //Recherche des nouveaux clients
                            e.ContexteMetier.SQLReader(
                                @"SELECT m.no_membre FROM membre AS m FULL JOIN mailingmembre AS mm USING(no_membre) 
                                              WHERE (mm.no_mailing <> " + GetMailingNoMailing() + @" or mm.no_mailing is null) and " +
                                               where
                                , delegate (SQLReaderResult SqlDataResult)
                                {
                                    // A member linked both to this mailing and to another one also
                                    // comes back through the other mailing's row. The later insert
                                    // is therefore done with InstInsertToUpdateMagic rather than a
                                    // plain link insert.
                                    currentMembres.Add(SqlDataResult.DataReader.GetInt64(0));
                                });

                            // Current links of this mailing EXCEPT the members now matching give
                            // the members to remove.
                            e.ContexteMetier.SQLReader(
                                  @"SELECT mm.no_membre FROM mailingmembre AS mm WHERE mm.no_mailing = " + GetMailingNoMailing() + @" EXCEPT 
                                                      SELECT m.no_membre FROM membre AS m WHERE m.no_membre IN(SELECT m.no_membre FROM membre as m WHERE " +
                                                      where + ")"
                                    , delegate (SQLReaderResult SqlDataResult)
                                    {
                                        remouveMembres.Add(SqlDataResult.DataReader.GetInt64(0));
                                    });


                            //Recherche des bon a remouvoir
                            e.ContexteMetier.SQLReader(
                                 @"SELECT no_bon FROM mailingmembre AS mm WHERE mm.no_mailing = " + GetMailingNoMailing() +
                                   " and no_bon is not null AND no_membre IN(" + StringSQL.GenerationIN(remouveMembres) + ")"
                                   , delegate (SQLReaderResult SqlDataResult)
                                   {
                                       remouvebons.Add(SqlDataResult.DataReader.GetInt64(0));
                                   });
                        }

                        // The total drives the percentage updates. When it is 0 no loop body runs,
                        // so the divisions by total are never reached.
                        int total = currentMembres.Count + remouveMembres.Count + remouvebons.Count;



                        // nbe counts the items processed across all three loops, and lp holds the
                        // last percentage queued.
                        int nbe = 0;
                        int lp = 0;

                        e.ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, total);




                        // Each member gets an insert or upsert of its link.
                        foreach (long l in currentMembres)
                        {
                            // A new mailing gets plain link inserts. An existing one uses
                            // insert-to-update.
                            if (_Mailing.IsCreation)
                            {
                                insts.Add(new InstInsertLienMagic("mailingmembre", new Field[] { MailingMF, new Field("no_membre", l) }, true));
                            }
                            else
                            {
                                insts.Add(new InstInsertToUpdateMagic("mailingmembre", MailingMF, new Field("no_membre", l)));
                            }
                            nbe++;
                            {
                                // An update of percentprepa is queued only when the integer
                                // percentage changes. With a total of 250, items 1 and 2 give 0
                                // and item 3 gives 1, so at most about 100 updates are queued.
                                if (lp != (nbe * 100) / total)
                                {
                                    lp = (nbe * 100) / total;
                                    Instruction inst = new InsUpdateMagic("mailing", new Field("percentprepa", lp), MailingMF);
                                    insts.Add(inst);
                                }
                            }
                            // The batch is saved once it holds more than 100 instructions, and
                            // each flush counts as one section for the second progress step.
                            if (insts.Count > 100)
                            {
                                nbSection++;
                                SauvegardeParBlock(200, insts);
                                insts.Clear();
                            }
                        }
                        // The ids of members to remove are collected as text for
                        // InstructionDeleteMasse.
                        List<string> strsuptclients = new List<string>();
                        foreach (long l in remouveMembres)
                        {
                            strsuptclients.Add(l.ToString());
                            nbe++;
                            {
                                if (lp != (nbe * 100) / total)
                                {
                                    lp = (nbe * 100) / total;
                                    Instruction inst = new InsUpdateMagic("mailing", new Field("percentprepa", lp), MailingMF);
                                    insts.Add(inst);
                                }
                            }
                            // One delete is issued per 101 ids. In the condition, {0} is filled
                            // with the id list and {1} with the mailing number field.
                            if (strsuptclients.Count > 100)
                            {


                                nbSection++;
                                // Only this mailing's link rows for the given members are deleted;
                                // links to other mailings stay.
                                Instruction ins = new InstructionDeleteMasse("mailingmembre", strsuptclients, "no_mailing = {1} AND no_membre IN({0})",
                                new Field("no_mailing", (long)GetMailingNoMailing()));
                                insts.Add(ins);
                                SauvegardeParBlock(200, insts);
                                insts.Clear();
                                strsuptclients.Clear();
                            }
                        }
                        // Deletes the ids still pending after the loop.
                        if (strsuptclients.Count > 0)
                        {
                            nbSection++;
                            Instruction ins = new InstructionDeleteMasse("mailingmembre", strsuptclients, "no_mailing = {1} AND no_membre IN({0})",
                                new Field("no_mailing", (long)GetMailingNoMailing()));
                            insts.Add(ins);
                            SauvegardeParBlock(200, insts);
                            insts.Clear();
                            strsuptclients.Clear();
                        }

                        // The vouchers of removed members are collected for quarantine.
                        List<string> strsuptbons = new List<string>();
                        foreach (long l in remouvebons)
                        {
                            strsuptbons.Add(l.ToString());
                            nbe++;
                            {
                                if (lp != (nbe * 100) / total)
                                {
                                    lp = (nbe * 100) / total;
                                    Instruction inst = new InsUpdateMagic("mailing", new Field("percentprepa", lp), MailingMF);
                                    insts.Add(inst);
                                }
                            }
                        }
                        // All collected vouchers go into one quarantine instruction instead of
                        // batches.
                        if (strsuptbons.Count > 0)
                        {
                            nbSection++;
                            // The vouchers are quarantined with the Suppression type rather than
                            // deleted from bon.
                            Instruction ins = new InstQuarantaineMasse("bon", strsuptbons, TypeQuarantaine.Suppression);
                            insts.Add(ins);
                            SauvegardeParBlock(200, insts);
                            insts.Clear();
                            strsuptclients.Clear();
                        }
                    }
                }

                // This runs whether or not anything was recomputed, so every save ends with maj =
                // Termine and percentprepa = 100.
                Instruction inst2 = new InsUpdateMagic("mailing", new Field("maj", (int)OpMaj.Termine), new Field("percentprepa", 100), MailingMF);
                insts.Add(inst2);
                SauvegardeParBlock(200, insts);
                // The second step's total is the number of block saves counted while syncing.
                e.ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, nbSection);

            };
        }
        #endregion

        #region propriétés


        /// <summary>
        /// Sauvegarde les paramètre du mailing
        /// </summary>
        private void AvSauvegardeElementsParam()
        {
            // MailingParams serialized into the params column; _InitParams reads it back.
            _Mailing["params"] = _Params.ToXml();
        }

        /// <summary>
        /// Sauvegarde le contenu du mailing
        /// </summary>
        /// <param name="ContexteMetier"></param>
        private void AvSauvegardeElements(ContexteMetier ContexteMetier)
        {
            //Calcul / check le cache
            GetInfoMailing(ContexteMetier);
            // GetInfoMailing updates the cache first, so the stored XML holds the fresh counts.
            _Mailing["stat"] = _InfoMailings.ToXml();
            // Reset markers, which the pre-commit handler of the same save overwrites at its end.
            _Mailing["maj"] = -1;
            _Mailing["percentprepa"] = 0;
        }


        /// <summary>
        /// Charge les paramétre lié au mailing
        /// </summary>
        private void _InitParams()
        {
            // The params column is parsed twice, giving _Params and _ParamsOLD independent
            // instances.
            string p = (string)_Mailing["params"];
            try
            {
                // If either parse fails, both copies are reset to defaults, so they stay equal and
                // no change is detected.
                _Params = MailingParams.LoadFromXML(p);
                _ParamsOLD = MailingParams.LoadFromXML(p);
            }
            catch
            {
                _Params = new MailingParams();
                _ParamsOLD = new MailingParams();
            }
        }

        /// <summary>
        /// Déclaration des tables
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ContexteCMetier"></param>
        /// <returns>Tableau de table</returns>
        protected override TClassTable[] NewClass(TClassTable Parent,
            ContexteCMetier ContexteCMetier)
        {
            // _Mailing is the only table of this CMetier. Every getter and setter below reads or
            // writes its columns.
            _Mailing = new TClassTable(Parent, new Ref_Mailing(), ContexteCMetier);
            return new TClassTable[] { _Mailing };
        }

        /// <summary>
        /// Récupération du NO_MAILING
        /// </summary>
        /// <value></value>
        public long? GetMailingNoMailing()
        {
            // Mailing number, as a nullable long.
            return (long?)_Mailing["no_mailing"];
        }

        /// <summary>
        /// Récupération du LIBELLE
        /// </summary>
        /// <value></value>
        public string GetMailingLibelle()
        {
            return (string)_Mailing["libelle"];
        }


        /// <summary>
        /// Récupération du DATE_EXP
        /// </summary>
        /// <value></value>
        public DateTime GetMailingDateExp()
        {
            // Start date of the mailing. It is the voucher emission date in CalculBons and the
            // start of the sales window in GetInfoMailing.
            return (DateTime)_Mailing["date_exp"];
        }

        /// <summary>
        /// Récupération de de la date de cloture du mailing
        /// </summary>
        /// <returns></returns>
        public DateTime? GetMailingDateClo()
        {
            // Null while the mailing is open. GetInfoMailing and the pre-commit handler test it.
            return (DateTime?)_Mailing["date_clo"];
        }


        /// <summary>
        /// Paramétres du mailing
        /// </summary>
        public MailingParams GetMailingParams()
        {
            // Returns the live instance, so changes made through it are saved with the mailing.
            return _Params;
        }

        /// <summary>
        /// Liste des filtres associé au mailing
        /// </summary>
        public List<MailingFilter> GetMailingFilters()
        {
            // Live list. Adding or removing entries changes what IsModicationFiltre compares.
            return GetMailingParams().Filters;
        }

        public string GetMailingWhere(ContexteMetier ContexteMetier)
        {
            // Builds the current recipient WHERE. The filter queries run each time this is called.
            return GetMailingParams().GetWhere(ContexteMetier);
        }

        /// <summary>
        /// Ajout un filtre au filtre du mailing
        /// </summary>
        /// <param name="FilterComponent">FilterComponent</param>
        public void AddFilters(bool Add, FilterComponent FilterComponent, IParamsValues ParamsValues)
        {
            // Appends a snapshot of the component's XML and its label at the end of the chain, so
            // its operator applies to everything selected before it.
            GetMailingParams().Filters.Add(MailingFilter.CreateMailingFilter(Add, FilterComponent, ParamsValues));
        }

        /// <summary>
        /// Retire un filtre
        /// </summary>
        /// <param name="MailingFilter"></param>
        public void RemoveFilters(MailingFilter MailingFilter)
        {
            // Removal goes through List.Remove, which finds the entry by reference because
            // MailingFilter does not override Equals.
            GetMailingParams().Filters.Remove(MailingFilter);
        }

        /// <summary>
        /// Récupération de la maj en d'envoi
        /// </summary>
        /// <returns></returns>
        public OpMaj GetMailingMaj()
        {
            // The stored int is converted back to OpMaj.
            return (OpMaj)(int)_Mailing["maj"];
        }

        /// <summary>
        /// 1 Libelle Manquant
        /// 2 Aucune méthode de définie
        /// 3 La Monnais du bon n'est pas définie
        /// 4 Le montant du bon est incorrecte 
        /// 5 aucune client de sélectionné
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        [ErreurAttribut(@"1 Libelle Manquant
                         2 Aucune méthode de définie
                         3 La Monnais du bon n'est pas définie
                         4 Le montant du bon est incorrecte 
                         5 aucune client de sélectionné")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Each code is added independently, so several problems can be reported at once, for
            // example [1, 5].
            var wA = new List<int>();
            if (GetMailingLibelle() == "" || GetMailingLibelle() == null)
                wA.Add(1);
            // No send method selected gives code 2.
            if (_Params.Methods.Length == 0)
                wA.Add(2);
            if (GetMailingParams() != null)
            {
                // The voucher checks apply only when voucher generation is on: a missing currency
                // gives 3 and a zero amount gives 4.
                if (GetMailingParams().Bons != null && GetMailingParams().Bons.GenerationBon)
                {
                    if (!GetMailingParams().Bons.NoMonnaies.HasValue)
                        wA.Add(3);
                    if (GetMailingParams().Bons.Montant == 0)
                        wA.Add(4);
                }
                // Code 5 is raised when the mailing is not set to all clients and has no filter at
                // all.
                if (!GetMailingParams().AllClient && GetMailingParams().Filters.Count == 0)
                    wA.Add(5);
            }

            return wA;
        }



        public void SetMailingLibelle(string Libelle)
        {
            // The label is stored trimmed and in lower case: " Soldes Été " becomes "soldes été".
            // It is also the voucher label and the SMS job label.
            _Mailing["libelle"] = Libelle.Trim().ToLower();
        }

        public void SetMailingDateExp(DateTime DateExp)
        {
            // Only the date part is kept, so the sales windows start at midnight of that day.
            _Mailing["date_exp"] = DateExp.Date;
        }

        public void SetMailingMaj(OpMaj Maj)
        {
            // Stores the enum as an int; GetMailingMaj reads it back.
            _Mailing["maj"] = (int)Maj;
        }

        public static void MasseDelete(ContexteMetier ContexteMetier, long no)
        {
            // Nothing is deleted unless IsDeleteMasseSQL allows it for this mailing.
            if (IsDeleteMasseSQL(ContexteMetier, "mailing", no))
            {
                // The link rows and the mailing row are deleted in one transaction, links first.
                ContexteMetier.Transaction(true, false);

                try
                {
                    // Every mailingmembre row of the mailing is selected and deleted by member and
                    // mailing number.
                    DeleteMasseSQL(ContexteMetier, string.Format("SELECT no_membre, no_mailing FROM mailingmembre  WHERE no_mailing = {0}", no), "mailingmembre", "no_membre = {0} and no_mailing = {1}", "no_membre", "no_invent");
                    DeleteMasseSQL(ContexteMetier, "mailing", no);
                    ContexteMetier.Commit();
                }

                catch (Exception e)
                {
                    // Any failure rolls back both deletes, then the exception is rethrown.
                    ContexteMetier.RollBack();
                    throw e;
                }

            }
        }


        public static MetierMailing LoadMailing(ContexteMetier Contexte, long No_Mailing)
        {

            MetierMailing res = new MetierMailing();

            // Loads the single mailing row whose number matches.
            res.Load(Contexte,
                new ChampWhere("mailing", string.Format("mailing.no_mailing = {0}", No_Mailing))
            );
            return res;
        }


        #endregion

        #region Clascul de la selection
        /// <summary>
        /// Appends the WHERE together with the quarantine filter and, with ExludeClient, the
        /// flag-bit filter. These repeat conditions GetWhere may already contain, which does not
        /// change the result.
        /// </summary>
        private void AddWhere(StringBuilder query, string where)
        {
            // An empty clause means no filter: everyone when AllClient is set, otherwise WHERE
            // false, which counts nobody.
            if (where != "")
            {
                query.AppendFormat(" WHERE ");
                query.Append(where);
                query.Append(" AND m.quarantaine = 0");

                if (_Params.ExludeClient)
                {
                    query.Append(" AND (m.flag & 1) = 0");

                }
            }
            else
            {


                // With no clause and AllClient off, the count query gets WHERE false and returns 0
                // or null.
                if (!_Params.AllClient)
                {
                    query.AppendFormat(" WHERE false ");
                    return;
                }
                query.AppendFormat(" WHERE m.quarantaine = 0 ");
                if (_Params.ExludeClient)
                {
                    query.Append(" AND (m.flag & 1) = 0");


                }
            }

        }

        #endregion

        #region Bon et cloture
        public void CalculBons(ContexteMetier ContexteMetier)
        {


            // Voucher settings are read from the live parameters.
            InfoBon iBon = GetMailingParams().Bons;
            // Statistics are refreshed and written to the record first, the same preparation a
            // save does.
            AvSauvegardeElements(ContexteMetier);
            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Publipostage"),
                                                                           LoadPack.Translate("Calcul des bons")
                                                                            , false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
            // Step 0 starts at 0 and is set to the recipient count once it is known.
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);

            //Debut de la transaction
            BeginTransation(ContexteMetier, true, false);

            try
            {
                // Counts saved vouchers plus block flushes, used as the total of the second step.
                int MajSauve = 0;
                //Listing des client du mailing
                string Query = "";
                // The save is blocked while the vouchers are built inside this transaction.
                BlockSauvegarde();
                // Three queries. Without generation, only members with a live voucher are read,
                // with amount 0, so each of those vouchers gets quarantined. With Fix, every
                // recipient is read with amount 0. Otherwise, every recipient is read with the sum
                // of pvt on sale lines of its card between DateDebut and DateFin, in stores of the
                // voucher's currency.
                if (!iBon.GenerationBon)
                {
                    // Only links whose voucher exists and is not quarantined; members without a
                    // voucher are not read at all.
                    Query = string.Format(@"SELECT cl.no_membre, cl.no_bon, 0::numeric FROM mailingmembre AS cl LEFT JOIN bon as b USING(no_bon) WHERE no_mailing = '{0}' AND b.no_bon is not null and b.quarantaine = 0",
                                              GetMailingNoMailing());

                }
                else if (iBon.Type == TypeDeBon.Fix)
                {

                    // A fixed amount needs no purchase data, so every recipient of the mailing is
                    // read.
                    Query = string.Format(@"SELECT cl.no_membre, cl.no_bon, 0::numeric FROM mailingmembre AS cl WHERE no_mailing = '{0}'",
                                              GetMailingNoMailing());
                }
                else
                {
                    //Recherche du montant d'achat
                    Query = string.Format(@"SELECT cl.no_membre, cl.no_bon, sum(COALESCE(d.pvt, 0)) FROM mailingmembre AS cl FULL JOIN carte AS ca USING(no_membre) LEFT JOIN ligvte as l USING(no_carte) LEFT JOIN entvte as e on(e.no_entvte = l.no_entvte and e.date_vte >= '{1}' AND e.date_vte <= '{2}') LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin and m.no_monnaies = {3}) LEFT JOIN detvte As d ON(d.no_ligvte = l.no_ligvte and e.no_entvte is not null and m.no_magasin is not null) " +
                    " WHERE no_mailing = '{0} '" +
                    " GROUP BY cl.no_membre, cl.no_bon", GetMailingNoMailing(), StringSQL.FormatSQLDate(iBon.DateDebut), StringSQL.FormatSQLDate(iBon.DateFin), iBon.NoMonnaies);


                }
                Instructions insts = new Instructions();
                List<DonneeMailing> donneemailings = new List<DonneeMailing>();

                // Column 1 may be null, for a member without a voucher. Column 2 is the amount of
                // purchases (0 for the first two queries).
                ContexteMetier.SQLReader(Query, delegate (SQLReaderResult SqlDataResult)
                {
                    donneemailings.Add(new DonneeMailing(
                        SqlDataResult.DataReader.GetInt64(0),
                        (SqlDataResult.DataReader.GetValue(1) is DBNull) ? null : (long?)SqlDataResult.DataReader.GetValue(1),
                        SqlDataResult.DataReader.GetDecimal(2)
                        ));
                });
                // The step total becomes the number of rows read.
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, donneemailings.Count);
                MagicField MailingMF = _Mailing.GetMagicField("no_mailing");



                // The rounding rule is parsed once for all members. An invalid or missing XML
                // gives the empty rule.
                TypeParametre.Arrondi arr = null;
                try
                {
                    arr = TypeParametre.Arrondi.LoadFromXML(iBon.ArrondiXML);
                }
                catch
                {
                    arr = TypeParametre.Arrondi.Empty();
                }



                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, donneemailings.Count);


                // One voucher is created or updated per row, so running it again updates the
                // existing vouchers instead of adding new ones.
                foreach (DonneeMailing donnee in donneemailings)
                {
                    // Arrondi stays 0 when generation is off, which turns every voucher read into
                    // a quarantined zero voucher.
                    decimal Arrondi = default(decimal);
                    if (iBon.GenerationBon)
                    {
                        if (iBon.Type == TypeDeBon.Fix)
                        { Arrondi = iBon.Montant; }


                        else if (iBon.Type == TypeDeBon.PourcentageFix)
                        {
                            Arrondi = iBon.Montant;
                        }
                        else if (iBon.Type == TypeDeBon.Pourcentage)
                        {
                            // Pourcentage: Montant 10 with purchases of 245.50 gives 24.55 before
                            // rounding, which uses the user's decimal count.
                            Arrondi = arr.Round(iBon.Montant * donnee.achats / (decimal)(100), ContexteMetier.UserParams.LocalComportement.TailleDecimal);
                        }
                    }

                    localMetierBon MBon = null;

                    // With no existing voucher and a zero or negative amount, the member is
                    // skipped. A member with no purchases gets no voucher.
                    if (!donnee.no_bon.HasValue)
                    {
                        //Si pas de remise on continue
                        if (Arrondi <= 0)
                            continue;
                        MBon = new localMetierBon();
                    }
                    else
                    {
                        // An existing voucher is reloaded. A zero amount quarantines it with
                        // amount 0, and a positive one brings it back to Normal.
                        MBon = localMetierBon.LoadFromBon(ContexteMetier, donnee.no_bon.Value);
                        if (Arrondi <= 0)
                        {
                            MBon.SetBonQuarantaine(TypeQuarantaine.Suppression);
                            Arrondi = (decimal)(0);
                        }
                        else
                        {
                            MBon.SetBonQuarantaine(TypeQuarantaine.Normal);
                        }
                    }
                    // The emission date is the mailing's start date.
                    MBon.SetBonDateEmis(ContexteMetier, GetMailingDateExp());
                    // PourcentageFix stores Montant as the voucher percentage. Every other case
                    // stores an amount.
                    if (iBon.Type == TypeDeBon.PourcentageFix)
                    {
                        MBon.SetBonP100(Arrondi);
                    }
                    else
                    {
                        MBon.SetBonMontant(Arrondi);
                    }

                    MBon.SetBonTypeBon(ContexteMetier, TType_Bon.fidelite);
                    MBon.SetBonNoMembre(donnee.no_membre);
                    // Convert.ToInt64 on a null NoMonnaies gives 0.
                    MBon.SetBonNoMonnaies(Convert.ToInt64(iBon.NoMonnaies));
                    MBon.SetBonLibelle(GetMailingLibelle());
                    // The two extreme DateTime values stand for "no validity date" and are stored
                    // as null.
                    if (iBon.DateValid == DateTime.MinValue || iBon.DateValid == DateTime.MaxValue)
                        MBon.SetBonDateValidite(null);
                    else
                        MBon.SetBonDateValidite(iBon.DateValid);


                    // Automatic step indexing is turned off, so each voucher save leaves the
                    // mailing's two progress steps as they are.
                    MBon.ActiveAutoStepIndex = false;
                    MBon.Sauvegarde(ContexteMetier, false);
                    MajSauve++;
                    // Only a new voucher needs its key written onto the member's mailingmembre
                    // row, through the voucher's no_bon magic field.
                    if (!donnee.no_bon.HasValue)
                    {
                        MagicField MF = MBon.GetMagicField();
                        Instruction inst = new InsUpdateConditionMagic("mailingmembre", new Field[] { MF },
                                                      "no_membre = {0} AND no_mailing = {1}",
                                                      new Field("no_membre", donnee.no_membre), MailingMF);

                        insts.Add(inst);
                    }
                    // The link updates are flushed every 200 instructions.
                    if (insts.Count >= 200)
                    {
                        MajSauve++;
                        SauvegardeParBlock(200, insts);
                        insts.Clear();
                    }

                }
                if (insts.Count > 0)
                {
                    SauvegardeParBlock(200, insts);
                    insts.Clear();
                }
                // The second step's total is the number of voucher saves plus flushes.
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, MajSauve);
                try
                {
                    // A CancelException during commit rolls back silently. Any other error rolls
                    // back and is rethrown.
                    Commit();


                }
                catch (CancelException)
                {
                    this.RollBack();
                }
                catch
                {
                    this.RollBack();
                    throw;
                }


            }
            catch (CancelException)
            {
                // A cancellation during preparation is also swallowed after the rollback.
                this.RollBack();
            }
            catch
            {
                this.RollBack();
                throw;
            }
        }


        /// <summary>
        /// Closes the mailing: it records the return statistics, sets the closing date, and inside
        /// a transaction removes every recipient link and quarantines every voucher.
        /// </summary>
        public void Clouture(ContexteMetier ContexteMetier, DateTime Cloture)
        {

            // This must come before date_clo is set. GetInfoMailing computes the return statistics
            // only while the mailing has no closing date, and its sales queries join
            // mailingmembre, which is emptied below.
            this.GetInfoMailing(ContexteMetier, false, Cloture);
            // From here on the mailing counts as closed: the pre-commit handler no longer
            // recomputes its recipients.
            _Mailing["date_clo"] = Cloture;

            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Publipostage"), LoadPack.Translate("Clôture en cours"), false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données dans la base"), LoadPack.Translate("Enregistre les bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération"), true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);

            //Debut de la transaction
            BeginTransation(ContexteMetier, true, true);
            try
            {
                // The save is blocked while the deletions are queued in this transaction.
                BlockSauvegarde();
                MagicField MailingMF = _Mailing.GetMagicField("no_mailing");
                // All recipients of the mailing, then their vouchers, as sets so each id appears
                // once.
                HashSet<long> membres = new HashSet<long>();
                HashSet<long> bons = new HashSet<long>();

                //Clients du mailing
                ContexteMetier.SQLReader(string.Format("SELECT mm.no_membre FROM mailingmembre AS mm WHERE mm.no_mailing = {0}", GetMailingNoMailing()),
                    delegate (SQLReaderResult SqlDataResult)
                    {
                        membres.Add(SqlDataResult.DataReader.GetInt64(0));
                    });

                //Bons de ces clients
                ContexteMetier.SQLReader(string.Format("SELECT no_bon FROM mailingmembre AS mm WHERE mm.no_mailing = {0} and no_bon is not null AND no_membre IN({1})", GetMailingNoMailing(), StringSQL.GenerationIN(membres)),
                    delegate (SQLReaderResult SqlDataResult)
                    {
                        // Vouchers linked to the recipients just read, limited to this mailing.
                        bons.Add(SqlDataResult.DataReader.GetInt64(0));
                    });

                // The percentage counter runs over members and vouchers together. With a total of
                // 0, neither loop body runs.
                int total = membres.Count + bons.Count;
                int nbe = 0;
                int lp = 0;
                int nbSection = 0;
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, total);
                Instructions insts = new Instructions();

                List<string> strsuptclients = new List<string>();
                foreach (long l in membres)
                {
                    strsuptclients.Add(l.ToString());
                    nbe++;
                    // As in the save handler, an update of percentprepa is queued only when the
                    // integer percentage changes.
                    if (lp != (nbe * 100) / total)
                    {
                        lp = (nbe * 100) / total;
                        insts.Add(new InsUpdateMagic("mailing", new Field("percentprepa", lp), MailingMF));
                    }
                    // Link rows are deleted in batches of 101 ids, each flush counting as one
                    // section.
                    if (strsuptclients.Count > 100)
                    {
                        nbSection++;
                        insts.Add(new InstructionDeleteMasse("mailingmembre", strsuptclients, "no_mailing = {1} AND no_membre IN({0})",
                            new Field("no_mailing", (long)GetMailingNoMailing())));
                        SauvegardeParBlock(200, insts);
                        insts.Clear();
                        strsuptclients.Clear();
                    }
                }
                if (strsuptclients.Count > 0)
                {
                    nbSection++;
                    insts.Add(new InstructionDeleteMasse("mailingmembre", strsuptclients, "no_mailing = {1} AND no_membre IN({0})",
                        new Field("no_mailing", (long)GetMailingNoMailing())));
                    SauvegardeParBlock(200, insts);
                    insts.Clear();
                    strsuptclients.Clear();
                }

                List<string> strsuptbons = new List<string>();
                // The vouchers are collected and then quarantined with one instruction.
                foreach (long l in bons)
                {
                    strsuptbons.Add(l.ToString());
                    nbe++;
                    if (lp != (nbe * 100) / total)
                    {
                        lp = (nbe * 100) / total;
                        insts.Add(new InsUpdateMagic("mailing", new Field("percentprepa", lp), MailingMF));
                    }
                }
                // Suppression quarantine, so the voucher rows stay in bon.
                if (strsuptbons.Count > 0)
                {
                    nbSection++;
                    insts.Add(new InstQuarantaineMasse("bon", strsuptbons, TypeQuarantaine.Suppression));
                    SauvegardeParBlock(200, insts);
                    insts.Clear();
                }

                // Finishes like a save: maj = Termine and percentprepa = 100.
                Instruction fin = new InsUpdateMagic("mailing", new Field("maj", (int)OpMaj.Termine), new Field("percentprepa", 100), MailingMF);
                insts.Add(fin);
                SauvegardeParBlock(200, insts);
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, nbSection);
                try
                {
                    Commit();
                }
                catch (CancelException)
                {
                    this.RollBack();
                }
                catch
                {
                    this.RollBack();
                    throw;
                }
            }
            catch (CancelException)
            {
                this.RollBack();
            }
            catch
            {
                this.RollBack();
                throw;
            }
        }

        #endregion

        #region Generation Constante
        /// <summary>
        /// Builds a derived table "(... UNION ...) AS info" with one row per count, in columns key,
        /// nom and num. key is the position (0 to 4) and nom is the TypeInfo number as text. For
        /// example, the first row is (0, '3', 1200) for N_Cl_Lue.
        /// </summary>
        public string ConstructionRequete(ContexteMetier ContexteMetier)
        {
            string where = GetMailingWhere(ContexteMetier);
            StringBuilder query = new StringBuilder();

            // key++ numbers the rows in the order they are appended, which is the order used by
            // ORDER BY key in GetInfoMailing.
            int key = 0;
            //Clients lus
            query.Append("(");
            // Count of all non-quarantined members, whatever the filters.
            query.AppendFormat("SELECT {1} AS key, '{0}' AS nom, count(distinct m.no_membre) as num ", (int)TypeInfo.N_Cl_Lue, key++);
            query.AppendFormat("FROM membre AS m");
            query.AppendFormat(" WHERE m.quarantaine = 0 ");
            query.AppendFormat(" UNION ");

            //Clients sélectionnés
            query.AppendFormat("SELECT {1} AS key, '{0}' AS nom, count(distinct m.no_membre) as num ", (int)TypeInfo.N_Cl_Sel, key++);
            query.AppendFormat("FROM membre AS m");
            // Selected clients: the mailing's WHERE, plus the quarantine and flag conditions.
            AddWhere(query, where);
            query.AppendFormat(" UNION ");

            //EMail
            query.AppendFormat("SELECT {1} AS key, '{0}' AS nom,  SUM (CASE WHEN isEMail(m.mail) THEN 1 ELSE 0 END) as num ", (int)TypeInfo.N_Cl_Mail, key++);
            // The email count sums a 0/1 case over isEMail(m.mail) for the selected members.
            query.AppendFormat("FROM membre AS m");
            AddWhere(query, where);
            query.AppendFormat(" UNION ");

            //Téléphone portable
            query.AppendFormat("SELECT {1} AS key, '{0}' AS nom, SUM (CASE WHEN coalesce(getValidTelForSms(m.tel2, p.regextel1), getValidTelForSms(m.tel1, p.regextel1), null) IS NULL THEN 0 ELSE 1 END) as num ", (int)TypeInfo.N_Cl_SMS, key++);
            // The SMS count needs the country pattern, hence the joins to family, address and
            // country. It uses the same tel2-then-tel1 test as GetPublicPostage.
            query.AppendFormat("FROM membre AS m ");
            query.AppendFormat("LEFT JOIN familleclient AS fc ON (fc.no_familleclient = m.no_familleclient) ");
            query.AppendFormat("LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses) ");
            query.AppendFormat("LEFT JOIN pays AS p ON(p.no_pays = a.no_pays) ");
            AddWhere(query, where);
            query.AppendFormat(" UNION ");

            //CLient du mobile
            query.AppendFormat("SELECT {1} AS key, '{0}' AS nom, SUM (CASE WHEN COALESCE((SELECT DISTINCT no_membre FROM cachemembre AS cm WHERE cm.no_membre = m.no_membre), null) IS NULL THEN 0 ELSE 1 END) as num ", (int)TypeInfo.N_Cl_MOBILE, key++);
            // Mobile clients: selected members with at least one cachemembre row.
            query.AppendFormat("FROM membre AS m ");
            query.AppendFormat("LEFT JOIN familleclient AS fc ON (fc.no_familleclient = m.no_familleclient) ");
            query.AppendFormat("LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses) ");
            query.AppendFormat("LEFT JOIN pays AS p ON(p.no_pays = a.no_pays) ");
            // The parenthesis opened at the start is closed and the union is given the alias info.
            AddWhere(query, where); query.Append(") AS info");
            return query.ToString();
        }

        /// <summary>
        /// Reports whether the recipient set must be recomputed. It checks the forced flag,
        /// AllClient, ExludeClient, the filter count, then each filter's XML and Add by position,
        /// so reordering filters counts as a change while label edits do not.
        /// </summary>
        public bool IsModicationFiltre()
        {
            if (_IsModifier) { return true; }
            if (_ParamsOLD.AllClient != _Params.AllClient)
                return true;
            if (_ParamsOLD.ExludeClient != _Params.ExludeClient)
                return true;
            if (_ParamsOLD.Filters.Count != _Params.Filters.Count)
                return true;
            for (int i = 0; i < _Params.Filters.Count; i++)
            {
                if (_ParamsOLD.Filters[i].XmlFilter != _Params.Filters[i].XmlFilter)
                    return true;

                //Add ou pas
                if (_ParamsOLD.Filters[i].Add != _Params.Filters[i].Add)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes and returns the statistics list, sorted by TypeInfo value. The selection
        /// counts are recomputed only for an open mailing whose filters changed, or on request. The
        /// voucher count is recomputed when generation is on. Return statistics are computed once,
        /// when a closing date is passed before the mailing is closed.
        /// </summary>
        public List<InfoMailing> GetInfoMailing(ContexteMetier ContexteMetier, bool ReCalculSelection = false, DateTime? DateCloture = null)
        {
            Dictionary<TypeInfo, InfoMailing> dic = new Dictionary<TypeInfo, InfoMailing>();
            List<InfoMailing> m2sup = new List<InfoMailing>();
            // Entries are indexed by type so their values can be updated in place. The obsolete
            // family counts are collected for removal instead.
            foreach (InfoMailing m in _InfoMailings.ListInfoMailing)
            {
                if (m.TypeInfo == TypeInfo.N_Fam_Lue || m.TypeInfo == TypeInfo.N_Fam_Sel)
                {
                    m2sup.Add(m);
                }
                else
                {

                    dic.Add(m.TypeInfo, m);
                }
            }
            // Family counts are removed from the cached list on every call.
            if (m2sup.Count > 0)
            {
                foreach (InfoMailing m in m2sup)
                {
                    _InfoMailings.ListInfoMailing.Remove(m);
                }
            }
            // A closed mailing keeps its stored selection counts unless a recalculation is
            // explicitly requested.
            if ((!GetMailingDateClo().HasValue && IsModicationFiltre()) || ReCalculSelection)
            {
                // A forced recalculation also makes the next save resync the recipients, because
                // IsModicationFiltre then returns true.
                if (ReCalculSelection) { _IsModifier = true; }

                // Reads the derived table of ConstructionRequete in key order. Column 1 (nom)
                // gives the TypeInfo and column 2 gives the count.
                ContexteMetier.SQLReader(string.Format("SELECT key, nom, num FROM {0} ORDER BY key",
                ConstructionRequete(ContexteMetier)), (SQLReaderResult data) =>
                {
                    // A type not yet in the list is added. An existing one has its value
                    // overwritten.
                    if (!dic.ContainsKey((TypeInfo)data.DataReader.GetInt32(1)))
                    {
                        InfoMailing l = new InfoMailing((TypeInfo)data.DataReader.GetInt32(1), data.DataReader.GetInt32(2));
                        _InfoMailings.ListInfoMailing.Add(l);
                        dic.Add(l.TypeInfo, l);
                    }
                    else
                    {
                        dic[(TypeInfo)data.DataReader.GetInt32(1)].Valeur = data.DataReader.GetInt32(2);
                    }
                });
            }
            // Reset before recounting, so a voucher count does not stay in place once generation
            // is switched off.
            if (dic.ContainsKey(TypeInfo.N_Bon_G))
            {
                dic[TypeInfo.N_Bon_G].Valeur = 0;
            }
            // Counts this mailing's links whose voucher is not quarantined. Links without a
            // voucher fall out because bon.quarantaine = 0 is false on a null row.
            if (GetMailingParams().Bons != null && GetMailingParams().Bons.GenerationBon && !IsCreation())
            {
                //Nombre de bons générés
                ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM mailingmembre LEFT JOIN bon USING(no_bon) WHERE no_mailing = {0} and bon.quarantaine = 0", GetMailingNoMailing())
                    , (SQLReaderResult data) =>
                    {
                        // The count is added to the list on first use and updated on later calls.
                        if (!dic.ContainsKey(TypeInfo.N_Bon_G))
                        {
                            InfoMailing l = new InfoMailing(TypeInfo.N_Bon_G, data.DataReader.GetInt32(0));
                            _InfoMailings.ListInfoMailing.Add(l);
                            dic.Add(l.TypeInfo, l);
                        }
                        else
                        {
                            dic[TypeInfo.N_Bon_G].Valeur = data.DataReader.GetInt32(0);
                        }
                    });
            }
            if (DateCloture != null)
            {
                // A second closing attempt on a closed mailing leaves the day statistics as they
                // were.
                if (!GetMailingDateClo().HasValue)
                {

                    int retourclient = 0;
                    // The daily list is rebuilt from scratch, one entry per day and currency.
                    _InfoMailings.ListInfoMailingJour.Clear();
                    Dictionary<string, InfoMailingJour> dicdate = new Dictionary<string, InfoMailingJour>();
                    // Mailing sales per day and currency from date_exp to the closing date. A `a |
                    // b | c | d = 0` test passes only when every quarantine flag is 0: (0|0|1|0)
                    // gives 1 and the row is excluded.
                    String str = @"
                SELECT e.date_vte, SUM(qt_vte), sum(pvt), sum(remise), sum((qt_vte * pv) - pvt), m.no_monnaies, m.t_symbole,  sum(SDIV(pvt - remise, taxe1)-(pamp * qt_vte))
                FROM detvte AS d
                LEFT JOIN ligvte AS l USING(no_ligvte)
                LEFT JOIN entvte AS e USING(no_entvte)
                LEFT JOIN magasin AS m USING(no_magasin)
                LEFT JOIN carte AS c USING(no_carte)
                LEFT JOIN mailingmembre AS mm USING(no_membre) LEFT JOIN membre AS me on(me.no_membre = mm.no_membre)
                WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}' and no_mailing = {2} AND e.quarantaine | m.quarantaine | me.quarantaine | c.quarantaine = 0 GROUP BY e.date_vte, m.no_monnaies, m.t_symbole";



                    ContexteMetier.SQLReader(String.Format(str,
                        StringSQL.FormatSQLDate(this.GetMailingDateExp()),
                    StringSQL.FormatSQLDate(DateCloture.Value),
                    this.GetMailingNoMailing()), (SQLReaderResult data) =>
                    {

                        DateTime jour = data.DataReader.GetDateTime(0);
                        long no_monaie = data.DataReader.GetInt64(5);
                        // The key combines the day and the currency number, so the mailing query
                        // and the all-sales query fill the same entry.
                        string key = string.Format("{0}-{1}", jour, no_monaie);
                        InfoMailingJour d = null;
                        if (!dicdate.ContainsKey(key))
                        {
                            d = new InfoMailingJour();
                            d.DateVte = jour;
                            d.No_Monnaies = no_monaie;
                            d.Symbole = data.DataReader.GetString(6);
                            dicdate.Add(key, d);
                        }
                        else
                        {
                            d = dicdate[key];
                        }
                        // Column mapping: 1 quantity, 2 pvt total, 3 discount, 4 (qt_vte * pv) -
                        // pvt, 7 margin.
                        d.Qte = data.DataReader.GetInt32(1);
                        d.Ca = data.DataReader.GetDecimal(2);
                        d.Remise = data.DataReader.GetDecimal(3);
                        d.MontantSolde = data.DataReader.GetDecimal(4);
                        d.Marge = data.DataReader.GetDecimal(7);
                    });


                    // Distinct mailing recipients with at least one sale line in the window,
                    // stored as N_Cl_Ret.
                    str = @"
                SELECT  count(distinct mm.no_membre)
                FROM ligvte AS l 
                LEFT JOIN entvte AS e USING(no_entvte)
                LEFT JOIN carte AS c USING(no_carte)
                LEFT JOIN mailingmembre AS mm USING(no_membre) LEFT JOIN membre AS me on(me.no_membre = mm.no_membre)
                WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}' and no_mailing = {2} AND e.quarantaine | me.quarantaine | c.quarantaine = 0 ";
                    ContexteMetier.SQLReader(String.Format(str,
                        StringSQL.FormatSQLDate(this.GetMailingDateExp()),
                        StringSQL.FormatSQLDate(DateCloture.Value),
                        this.GetMailingNoMailing()), (SQLReaderResult data) =>
                        {

                            retourclient = data.DataReader.GetInt32(0);
                        });

                    //Client en retour
                    if (!dic.ContainsKey(TypeInfo.N_Cl_Ret))
                    {
                        // Returning clients are added or overwritten like the other counts.
                        InfoMailing l = new InfoMailing(TypeInfo.N_Cl_Ret, retourclient);
                        _InfoMailings.ListInfoMailing.Add(l);
                        dic.Add(l.TypeInfo, l);
                    }
                    else
                    {
                        dic[TypeInfo.N_Cl_Ret].Valeur = retourclient;
                    }

                    //Calcul des stats
                    str = @"
                SELECT e.date_vte, SUM(qt_vte), sum(pvt), sum(remise), sum((qt_vte * pv) - pvt) , m.no_monnaies, m.t_symbole, 0, sum(SDIV(pvt - remise, taxe1)-(pamp * qt_vte))
                FROM detvte AS d
                LEFT JOIN ligvte AS l USING(no_ligvte)
                LEFT JOIN entvte AS e USING(no_entvte)
                LEFT JOIN magasin AS m USING(no_magasin)
                WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}' GROUP BY e.date_vte, m.no_monnaies, m.t_symbole";



                    // All sales over the same window, without the mailing filter. The literal 0 in
                    // column 7 moves the margin to column 8.
                    ContexteMetier.SQLReader(String.Format(str,
                                StringSQL.FormatSQLDate(this.GetMailingDateExp()),
                                StringSQL.FormatSQLDate(DateCloture.Value)), (SQLReaderResult data) =>
                                {

                                    DateTime jour = data.DataReader.GetDateTime(0);
                                    long no_monaie = data.DataReader.GetInt64(5);
                                    string key = string.Format("{0}-{1}", jour, no_monaie);
                                    InfoMailingJour d = null;
                                    if (!dicdate.ContainsKey(key))
                                    {
                                        d = new InfoMailingJour();
                                        d.DateVte = jour;
                                        d.No_Monnaies = no_monaie;
                                        d.Symbole = data.DataReader.GetString(6);
                                        dicdate.Add(key, d);
                                    }
                                    else
                                    {
                                        d = dicdate[key];
                                    }
                                    // Only the T-prefixed fields are filled here. A day with no
                                    // mailing sales gets an entry whose own fields stay at 0.
                                    d.TQte = data.DataReader.GetInt32(1);
                                    d.TCa = data.DataReader.GetDecimal(2);
                                    d.TRemise = data.DataReader.GetDecimal(3);
                                    d.TMontantSolde = data.DataReader.GetDecimal(4);
                                    d.TMarge = data.DataReader.GetDecimal(8);
                                });
                    // Entries are appended in dictionary order, with no sorting by date.
                    _InfoMailings.ListInfoMailingJour.AddRange(dicdate.Values);
                }
            }

            // Sorting by numeric TypeInfo gives a fixed order: client counts, then vouchers,
            // returns, turnover and quantities.
            _InfoMailings.ListInfoMailing.Sort((X, Y) => ((int)X.TypeInfo).CompareTo((int)Y.TypeInfo));
            return _InfoMailings.ListInfoMailing;
        }

        /// <summary>
        /// Daily figures computed at closing; the list is empty until Clouture has run.
        /// </summary>
        public List<InfoMailingJour> GetInfoMailingJour()
        {
            return _InfoMailings.ListInfoMailingJour;
        }

        /// <summary>
        /// Replaces the statistics with figures supplied by the caller and sets the closing date
        /// directly, without running any query.
        /// </summary>
        public void Conversion(DateTime? DateCloture,
                int N_Cl_Lus,
                int N_Cl_Sel,
                int N_Cl_Ret,
                int N_Fam_Sel,
                int N_Article,
                decimal Ca)
        {
            // A null closing date reopens the mailing as far as date_clo is concerned.
            _Mailing["date_clo"] = DateCloture;

            _InfoMailings.ListInfoMailing.Clear();
            _InfoMailings.ListInfoMailing.Add(new InfoMailing(TypeInfo.N_Cl_Lue, N_Cl_Lus));
            _InfoMailings.ListInfoMailing.Add(new InfoMailing(TypeInfo.N_Cl_Sel, N_Cl_Sel));
            _InfoMailings.ListInfoMailing.Add(new InfoMailing(TypeInfo.N_Cl_Ret, N_Cl_Ret));
            _InfoMailings.ListInfoMailing.Add(new InfoMailing(TypeInfo.Qte, N_Article));
            // Turnover is stored through the int constructor, so 1234.56 becomes 1234.
            _InfoMailings.ListInfoMailing.Add(new InfoMailing(TypeInfo.CA, (int)Ca));
            _InfoMailings.ListInfoMailing.Sort((X, Y) => ((int)X.TypeInfo).CompareTo((int)Y.TypeInfo));

        }
        #endregion
        /// <summary>
        /// One row of the CalculBons query: the recipient, its current voucher (null when it has
        /// none), and its purchases over the period (0 for the non-percentage queries).
        /// </summary>
        private class DonneeMailing
        {
            public long no_membre;
            public long? no_bon;
            public decimal achats;

            public DonneeMailing(long no_membre, long? no_bon, decimal achats)
            {
                this.no_membre = no_membre;
                this.no_bon = no_bon;
                this.achats = achats;

            }

        }

        /// <summary>
        /// MetierBon subclass that gives CalculBons access to loading by number, to blocking the
        /// save, and to the no_bon magic field used to link new vouchers.
        /// </summary>
        private class localMetierBon : MetierBon
        {
            /// <summary>
            /// Hides the base method with a public one that only forwards to it.
            /// </summary>
            public void BlockSauvegarde()
            {
                base.BlockSauvegarde();
            }

            /// <summary>
            /// Loads the single voucher whose number matches.
            /// </summary>
            public static localMetierBon LoadFromBon(ContexteMetier Contexte, long No_Bon)
            {

                localMetierBon res = new localMetierBon();
                res.Load(Contexte,
                    new ChampWhere("bon", string.Format("bon.no_bon = {0}", No_Bon))
                );
                return res;
            }

            /// <summary>
            /// Reads the magic field from the first table of the voucher business object, the table
            /// that holds no_bon.
            /// </summary>
            public MagicField GetMagicField()
            {
                return ClassTables[0].GetMagicField("no_bon");
            }
        }

    }
}
