/*
 * Keeps loyalty customers in step between the local membre tables and a remote customer service
 * reached through FidelisaApi, as a cron task that only runs on a TLR replicator. Run first merges
 * local members that share a mail, a phone or a cachemembre key. FusionIci sends those merges, and
 * LogClient writes both sides of each merge to the log. It then pages through remote customers
 * changed since the last run, matches each one to at most one local member, and creates or updates
 * the member, address and cards. Each updated member gets its t_lastmaj stamps set to the remote
 * updated_at, so ReadDate lets the next run skip it. Members not touched by the import are pushed
 * back to the remote side, and when DateRef is set, unsent sale-line points are posted there too.
 * Failures go into the erreur field and are reported through OutArgs rather than stopping the run.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;
using RepGestionSQL;
using PlugIns;
using RepGestionBase.Metier;
using RepGestionBase.Replication;
using System.Text;
using ralrifen_Systeme.Utilitaire;
using logger;
using System.Data;
using TemplateObjet;
using RepGestionSQL.Reader;
using NpgsqlTypes;
using System.IO;
using LoadResources;

namespace torbeZo
{
    /// <summary>
    /// The task reads Full, DateRef, NbJ and Magasins from _Configuration, and NoProfil,
    /// LastExecution and Flags from its base class.
    /// </summary>
    public class TacheFidelisa : CronTacheWithArgs<CronArgsFidelisa>
    {
        public TacheFidelisa()
            : base()
        { }

        /// <summary>
        /// Shared error text, filled by Run and FusionIci and copied into OutArgs.Message at the
        /// end. Nothing in this class clears it, so a second Run on the same instance also reports
        /// the text from the first.
        /// </summary>
        StringBuilder erreur = new StringBuilder();
        /// <summary>
        /// One sale line whose points have not yet been sent. Run fills it from the point query and
        /// then consumes it in the PostPoint loop.
        /// </summary>
        public class DonneeMAj
        {
            /// <summary>
            /// Local card number, passed to PostPoint as the card the points go to.
            /// </summary>
            public long no_carte;
            /// <summary>
            /// Sale line that gets its fidelite field updated once the points have been posted.
            /// </summary>
            public long no_ligvte;
            public int n_point;
            /// <summary>
            /// Store of the sale. It is matched against the blocking sites, and it is the
            /// replication target of the fidelite update.
            /// </summary>
            public long no_magasin;
            /// <summary>
            /// Only used for the reason text, where it is split into its low 14 bits and the bits
            /// above them.
            /// </summary>
            public long n_debit;
            /// <summary>
            /// Till number. It is used in the site match and in the reason text.
            /// </summary>
            public int caisse;
            /// <summary>
            /// Sale date. It decides whether the NbJ window check applies, and it is printed in the
            /// reason text.
            /// </summary>
            public DateTime date_vte;
            /// <summary>
            /// Store code as printed in the reason text. It differs from no_magasin, which is the
            /// store key.
            /// </summary>
            public int code_magasin;
        }
        // Contient la liste de la correspondance entre le nom Fidelisa et notre numero de type de carte
        private Dictionary<string, MetierTypeCarteClient> _TypeCartes = new Dictionary<string, MetierTypeCarteClient>();
        
        /// <summary>
        /// The phases run in a fixed order: merge duplicates, import remote customers, export local
        /// ones, post points. The import fills lbidents and listemembreupdate, and the export
        /// depends on both.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // This check sits outside the try below, so on a non-TLR replicator the exception
            // reaches the caller instead of being turned into OutArgs.
            if (!ctx.IsTLR)
                throw new Exception("Ce réplicateur n'est pas un TLR");

            // Goes back one day from the last execution to give an overlap. For example, a
            // LastExecution at 08:00 on some day asks for remote changes from 08:00 the day
            // before.
            DateTime debut = LastExecution.AddDays(-1);
            // A full run asks for every remote customer since a fixed 1950 start instead.
            if (_Configuration.Full)
                debut = new DateTime(1950, 1, 1);

            // The option is OR-ed in, so any options already set in Flags stay set.
            Flags = Flags | CronTabOptions.DontWriteLastExecution;

            // IsError starts false and is set to true only at the end when erreur holds text, or
            // in the outer catch.
            OutArgs.IsError = false;
            try
            {
                // Kept when the profile query returns no row. When it returns several rows, the
                // last one read wins.
                long no_magasin = 16384;
                // NoProfil is formatted straight into the SQL text.
                ctx.SQLReader(string.Format("SELECT no_magasin from profil where no_profil = {0}", NoProfil),
                    delegate(SQLReaderResult data)
                    {
                        // The store read here becomes the creation store of members created during
                        // the import.
                        no_magasin = data.DataReader.GetInt64(0);
                    });

                // A single progress step is added. Every later phase reuses Stats[0], changing its
                // title, its quantifiable flag and its total.
                ctx.ProgressTraitment.Stats.AddStep(new ProgressStep("Traitement", "", true));
                
                // Tentative de fusion accelerée
                StringBuilder tentativeFusion = new StringBuilder();
                tentativeFusion.Append("SELECT array_accum(no_membre), mail ");
                tentativeFusion.Append("FROM (");
                tentativeFusion.Append("SELECT no_membre, mail ");
                tentativeFusion.Append("FROM membre As m ");
                tentativeFusion.Append("LEFT JOIN familleclient As fc USING(no_familleclient) ");
                tentativeFusion.Append("WHERE mail like '%@%.%' and mail <> 'non@non.fr' AND m.quarantaine = 0 ");
                tentativeFusion.Append("ORDER BY date_create desc");
                tentativeFusion.Append(") as private ");
                tentativeFusion.Append("GROUP BY mail ");
                tentativeFusion.Append("HAVING count(*) > 1");
                // The progress total for this phase is set inside FusionIci once the groups are
                // known.
                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Fusion des clients par mails");
                ctx.ProgressTraitment.Stats[0].Quantifiable = true;
                FusionIci(ctx, tentativeFusion.ToString());

                tentativeFusion = new StringBuilder();
                // Same grouping as above, on tel1 values longer than nine characters. The length
                // filter keeps short or empty numbers from grouping unrelated members.
                tentativeFusion.Append("SELECT array_accum(no_membre), tel1 ");
                tentativeFusion.Append("FROM (");
                tentativeFusion.Append("SELECT no_membre, tel1 ");
                tentativeFusion.Append("FROM membre As m ");
                tentativeFusion.Append("LEFT JOIN familleclient As fc USING(no_familleclient) ");
                tentativeFusion.Append("WHERE length(m.tel1) > 9 AND m.quarantaine = 0 ");
                tentativeFusion.Append("ORDER BY date_create desc");
                tentativeFusion.Append(") as private ");
                tentativeFusion.Append("GROUP BY tel1 ");
                tentativeFusion.Append("HAVING count(*) > 1");
                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Fusion clients par téléphone portable");
                FusionIci(ctx, tentativeFusion.ToString());

                tentativeFusion = new StringBuilder();
                // Groups members that share a cachemembre key. The LEFT JOIN combined with cle is
                // not null drops members that have no key at all.
                tentativeFusion.Append("SELECT array_accum(no_membre), cle ");
                tentativeFusion.Append("FROM (");
                tentativeFusion.Append("SELECT no_membre, cm.cle ");
                tentativeFusion.Append("FROM membre As m ");
                tentativeFusion.Append("LEFT JOIN cachemembre As cm USING(no_membre)");
                tentativeFusion.Append("LEFT JOIN familleclient As fc USING(no_familleclient) ");
                tentativeFusion.Append("WHERE m.quarantaine = 0 and cm.cle is not null ");
                tentativeFusion.Append("ORDER BY date_create desc");
                tentativeFusion.Append(") as private ");
                tentativeFusion.Append("GROUP BY cle ");
                tentativeFusion.Append("HAVING count(*) > 1");
                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Fusion clients par Clé");
                FusionIci(ctx, tentativeFusion.ToString());
                // Fin tentative de fusion accelerée

                List<long> no_cartes = new List<long>();
                // Active card types only. Each one is loaded below so that its label text can be
                // mapped.
                ctx.SQLReader("SELECT no_typecarte FROM typecarte WHERE quarantaine = 0",
                    delegate(SQLReaderResult data)
                    {
                        no_cartes.Add(data.DataReader.GetInt64(0));
                    }
                    );

                // Each type's label is lowercased and split on ';', and the trimmed pieces become
                // keys, with the first type to claim a label keeping it. For example, the labels
                // "Gold; Silver" and "gold" register "gold" and "silver" for the first type only.
                // A trailing ';' registers the empty string as a key.
                foreach(long no_carte in no_cartes)
                {
                    MetierTypeCarteClient tTypeCarteClient = MetierTypeCarteClient.LoadFromTypeCarteClient(ctx, no_carte, null);
                    foreach (string libelle in tTypeCarteClient.GetTypeCarteLibelle().ToLower().Split(';'))
                    {
                        if (!_TypeCartes.ContainsKey(libelle.Trim()))
                            _TypeCartes.Add(libelle.Trim(), tTypeCarteClient);
                    }
                }

                // Column descriptions of membre and adresses. Their Taille values are used by
                // ALaBonneTaille to cut remote strings to the column width.
                InfoTable iMembre = ctx.RepEnvironment.Daemon.SqlPool.BaseSchema.ReturnObject("membre");
                InfoTable iAdresses = ctx.RepEnvironment.Daemon.SqlPool.BaseSchema.ReturnObject("adresses");

                DescriptionChamp chnom = iMembre.Champs.ReturnObject("nom");
                DescriptionChamp chprenom = iMembre.Champs.ReturnObject("prenom");
                DescriptionChamp chident = iMembre.Champs.ReturnObject("ident");

                DescriptionChamp chadresse1 = iAdresses.Champs.ReturnObject("adresse1");
                DescriptionChamp chadresse2 = iAdresses.Champs.ReturnObject("adresse2");
                DescriptionChamp chcode_postal = iAdresses.Champs.ReturnObject("code_postal");
                DescriptionChamp chville = iAdresses.Champs.ReturnObject("ville");

                DescriptionChamp chtel1 = iMembre.Champs.ReturnObject("tel1");
                DescriptionChamp chmail = iMembre.Champs.ReturnObject("mail");
                DescriptionChamp chmotdepasse = iMembre.Champs.ReturnObject("motdepasse");
                // An audit entry for the import is written before any remote data is read.
                ctx.Logs.NF525.Audit140_ImportationDonnees(LoadPack.StringFormat("Importation client Fidélisa"), null);

                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Téléchargement des données clients");
                // The step is non-quantifiable while the first page request runs, because the
                // number of pages is not yet known.
                ctx.ProgressTraitment.Stats[0].Quantifiable = false;
                ctx.ProgressTraitment.Stats.ChangeToStep(0);

                FidelisaApi fa = new FidelisaApi(ctx, false);
                fa.InfoPays(ctx);
                // nbpc is the number of pages that the loop below may read. Customers are filtered
                // on debut.
                int nbpc = fa.GetClientsInitPage(debut);
                //1)Boucle des comptes client par 500
                List<string> lbidents = new List<string>();
                // no_membre values, as strings, of members that are already in line with the
                // remote side or were just updated. The export skips them.
                HashSet<string> listemembreupdate = new HashSet<string>();
                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Importation des clients");
                ctx.ProgressTraitment.Stats[0].Quantifiable = true;
                // The total assumes 500 customers per page and two units each. For example, nbpc =
                // 3 gives 3000.
                ctx.ProgressTraitment.Stats.ChangeToStep(0, nbpc * 500 * 2);

                // ivar is not passed to GetClientsPage. The loop is bounded only by nbpc and by
                // the short-page break at the end.
                for (int ivar = 1; ivar <= nbpc; ivar++)
                {
                    ralrifen_Systeme.Utilitaire.FidelisaApi.Customers customers = fa.GetClientsPage(debut);
                    // nfirst adds two progress units only when the previous customer did not reach
                    // the save. For example, if customer A is saved, nfirst goes back to 0 and
                    // customer B adds nothing. If A is skipped or fails, nfirst stays at 1 and B
                    // adds 2.
                    int nfirst = 0;
                    // 1.1 Creer et modifier les nouveux comptes clients
                    foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.customer customer in customers.customers)
                    {
                        if (nfirst != 0)
                            ctx.ProgressTraitment.Stats.CurrentNbMade = ctx.ProgressTraitment.Stats.CurrentNbMade + 2;
                        nfirst = 1;
                        // Replaces null fields with defaults, so the Trim, ToLower and Substring
                        // calls below do not throw.
                        VerifNull(customer);
                        ralrifen_Systeme.Utilitaire.FidelisaApi.Cards cardslist = new ralrifen_Systeme.Utilitaire.FidelisaApi.Cards();
                        // The card list is wrapped in a Cards object because
                        // AffectationDuCodeCodeBarres takes that type for new members.
                        cardslist.cards = customer.cards;
                        try
                        {
                            List<string> lcode = new List<string>();
                            foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.card code in cardslist.cards)
                            {
                                VerifNull(code);
                                // Leading zeros are stripped so codes match the local form. For
                                // example, " 000123" becomes "123", and "000" becomes empty and is
                                // left out of lcode.
                                code.card_number = code.card_number.Trim().TrimStart('0');
                                if (code.card_number != "")
                                    lcode.Add(code.card_number);
                            }
                            // The "0" placeholder keeps the IN list from being empty when the
                            // customer has no usable card number.
                            if (lcode.Count == 0)
                                lcode.Add("0");
                            // Tracks the card types already used for this customer, so that each
                            // card type maps to at most one local card.
                            Dictionary<long, MetierCarteClient> listecartedejautilise = new Dictionary<long, MetierCarteClient>();
                            // Recherche du client en fonction de son nom de clef id
                            StringBuilder query = new StringBuilder();
                            // Column 0 is the member, column 1 is the latest t_lastmaj from
                            // ReadDate, and column 2 is all of that member's cachemembre keys
                            // joined with commas.
                            query.Append("SELECT m.no_membre, ");
                            query.Append(ReadDate());
                            query.AppendFormat(", COALESCE((SELECT COALESCE(array_to_string(array_accum(cm.cle), ','), '') FROM cachemembre as cm WHERE cm.no_membre = m.no_membre), '') ");
                            query.Append("FROM membre AS m ");
                            query.Append("FULL JOIN cachemembre AS cm USING(no_membre) ");
                            query.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                            query.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                            query.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                            // Matches a member either through a card code from lcode that meets
                            // the ConditionCode clause, or through a cachemembre key equal to the
                            // remote uuid. A missing uuid is compared as an empty string, and
                            // quotes are doubled.
                            query.AppendFormat("WHERE (co.code IN({0}) AND {1}) or COALESCE(cm.cle, '') = '{2}'",
                                StringSQL.GenerationINCote(lcode), ConditionCode.RetourWhereClient("co"), (customer.uuid ?? "").Replace("'", "''"));
                            // Adds matching by exact mail. Its rows carry a fixed 1950 timestamp,
                            // so a match found only through mail never makes the local copy look
                            // newer than the remote one.
                            if (customer.email.Trim() != "" && customer.email.Trim().IndexOf("@") >= 0)
                            {
                                query.Append(" UNION ");
                                query.Append("SELECT m.no_membre, ");
                                query.Append("'1950-01-01 00:00:00' :: timestamp ");
                                query.Append(", COALESCE((SELECT COALESCE(array_to_string(array_accum(cm.cle), ','), '') FROM cachemembre as cm WHERE cm.no_membre = m.no_membre), '') ");
                                query.Append("FROM membre AS m ");
                                query.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                                query.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                                query.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                                query.AppendFormat("WHERE m.mail = '{0}' AND m.mail like '%@%.%' AND m.mail <> 'non@non.fr' AND m.quarantaine = 0",
                                    ALaBonneTaille(customer.email, chmail).Trim().ToLower().Replace("'", "''"));
                            }
                            // Adds matching by tel1 equal to the trimmed phone, with the same
                            // fixed timestamp. Only phones longer than nine characters take part.
                            if (customer.phone.Trim() != "" && customer.phone.Trim().Length > 9)
                            {
                                query.Append(" UNION ");
                                query.Append("SELECT m.no_membre, ");
                                query.Append("'1950-01-01 00:00:00' :: timestamp ");
                                query.Append(", COALESCE((SELECT COALESCE(array_to_string(array_accum(cm.cle), ','), '') FROM cachemembre as cm WHERE cm.no_membre = m.no_membre), '') ");
                                query.Append("FROM membre AS m ");
                                query.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                                query.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                                query.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                                query.AppendFormat("WHERE m.tel1 = '{0}' AND length(m.tel1) > 9 AND m.quarantaine = 0",
                                    ALaBonneTaille(customer.phone.Trim(), chtel1).Trim().ToLower().Replace("'", "''"));
                            }
                            // Same phone matching using local_phone. A member found through both
                            // numbers appears once after UNION.
                            if (customer.local_phone.Trim() != "" && customer.local_phone.Trim().Length > 9)
                            {
                                query.Append(" UNION ");
                                query.Append("SELECT m.no_membre, ");
                                query.Append("'1950-01-01 00:00:00' :: timestamp ");
                                query.Append(", COALESCE((SELECT COALESCE(array_to_string(array_accum(cm.cle), ','), '') FROM cachemembre as cm WHERE cm.no_membre = m.no_membre), '') ");
                                query.Append("FROM membre AS m ");
                                query.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                                query.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                                query.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                                query.AppendFormat("WHERE m.tel1 = '{0}' AND length(m.tel1) > 9 AND m.quarantaine = 0",
                                    ALaBonneTaille(customer.local_phone.Trim(), chtel1).Trim().ToLower().Replace("'", "''"));
                            }
                            // Recherche du plus recent du client correspondant a la collection de code-barres
                            string no_membre = null;
                            // MinValue means no row was read. When it survives the read, together
                            // with an empty clefidelisa, the freshness test is skipped.
                            DateTime datemaj = DateTime.MinValue;
                            string clefidelisa = "";
                            SQLDirectReader tDataReader = new SQLDirectReader(ctx.Pool, query.ToString());
                            try
                            {
                                HashSet<string> hno_membre = new HashSet<string>();
                                // Rows are read in server order. no_membre and clefidelisa keep
                                // the values of the last row read, and datemaj keeps the largest
                                // timestamp seen.
                                tDataReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                {
                                    int nbclientincode = 0;
                                    while (SqlDataResult.DataReader.Read())
                                    {
                                        Reader.CancelCheck();
                                        no_membre = SqlDataResult.DataReader.GetString(0);
                                        clefidelisa = SqlDataResult.DataReader.GetString(2);
                                        if (datemaj < SqlDataResult.DataReader.GetDateTime(1))
                                            datemaj = SqlDataResult.DataReader.GetDateTime(1);
                                        if (!hno_membre.Contains(no_membre))
                                        {
                                            hno_membre.Add(no_membre);
                                            nbclientincode++;
                                            // A second distinct member for one remote customer
                                            // makes the match ambiguous. The codes are written to
                                            // erreur and the read is aborted by an exception.
                                            if (nbclientincode > 1)
                                            {
                                                erreur.AppendFormat("Erreur selection multiple de client : {0}\n", StringSQL.GenerationINCote(lcode));
                                                throw new UEG_Exception(16777385, new object[] { StringSQL.GenerationINCote(lcode) });
                                            }
                                        }
                                    }
                                };
                                // Any exception from this read, including the ambiguity one, is
                                // swallowed by the bare catch below, which moves on to the next
                                // customer. Apart from what was appended before the throw, nothing
                                // is recorded in erreur.
                                tDataReader.Execute(ctx.ProgressTraitment);
                            }
                            catch
                            { continue; }
                            // Si plusieurs codes ont été affecté et que le compte n'est à jour on passe au suivant
                            if (datemaj != DateTime.MinValue && clefidelisa != "")
                            {
                                // A local member with a key and a newer stamp than the remote
                                // updated_at is skipped. An equal stamp means the previous run
                                // already wrote this update, so the member is marked in line,
                                // which keeps the export from sending it, and is then skipped.
                                if (StringSQL.FormatSQLDateTime(datemaj).CompareTo(StringSQL.FormatSQLDateTime(StringSQL.FromSQLDateTime(customer.updated_at))) > 0)
                                    continue;
                                else if (StringSQL.FormatSQLDateTime(datemaj).CompareTo(StringSQL.FormatSQLDateTime(StringSQL.FromSQLDateTime(customer.updated_at))) == 0)
                                {
                                    if (no_membre != null && !listemembreupdate.Contains(no_membre))
                                        listemembreupdate.Add(no_membre);
                                    continue;
                                }
                            }
                            // Only customers that get past the freshness test contribute their
                            // card numbers to lbidents.
                            foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.card code in cardslist.cards)
                            {
                                VerifNull(code);
                                code.card_number = code.card_number.Trim().TrimStart('0');
                                if (code.card_number != "")
                                    lbidents.Add(code.card_number);
                            }
                            // An existing member is loaded and overwritten. Without a match, a new
                            // member is created and gets its number only when it is saved.
                            MetierClient tMembre = null;
                            if (no_membre != null)
                                tMembre = MetierClient.LoadFromClient(ctx, Convert.ToInt64(no_membre));
                            else
                                tMembre = MetierClient.CreateClient(ctx);
                            // Each string is cut to its column width. For example, a 40-character
                            // name going into a 30-character column keeps its first 30 characters.
                            tMembre.SetMembreNom(ALaBonneTaille(customer.last_name, chnom));
                            tMembre.SetMembrePrenom(ALaBonneTaille(customer.first_name, chprenom));
                            Sexe sexe = Sexe.NonConnu;
                            try
                            {
                                // Maps "boy" to Homme with ident "m." and "girl" to Femme with
                                // ident "mme". Any other value gives NonConnu and an empty ident.
                                switch (customer.gender.ToLower())
                                {
                                    case "boy": sexe = Sexe.Homme; tMembre.SetMembreIdent("m."); break;
                                    case "girl": sexe = Sexe.Femme; tMembre.SetMembreIdent("mme"); break;
                                    default: sexe = Sexe.NonConnu; tMembre.SetMembreIdent(""); break;
                                }
                            }
                            catch { }
                            tMembre.SetMembreSexe(sexe);
                            tMembre.SetMembreMemo(customer.note);
                            // Convert.ToInt16 throws on values outside the Int16 range, and the
                            // per-customer catch records that customer. Values that fit but are
                            // out of range are reset to 0. For example, a day of 45 gives 0, and a
                            // year of 1850 gives 0.
                            tMembre.SetMembreJJ1(Convert.ToInt16(customer.birth_day));
                            if (tMembre.GetMembreJJ1() < 0 || tMembre.GetMembreJJ1() > 31)
                                tMembre.SetMembreJJ1(0);
                            tMembre.SetMembreMM1(Convert.ToInt16(customer.birth_month));
                            if (tMembre.GetMembreMM1() < 0 || tMembre.GetMembreMM1() > 12)
                                tMembre.SetMembreMM1(0);
                            tMembre.SetMembreAA1(Convert.ToInt16(customer.birth_year));
                            if (tMembre.GetMembreAA1() < 1900 || tMembre.GetMembreAA1() > 2999)
                                tMembre.SetMembreAA1(0);
                            // When phone starts with "+33", local_phone is stored in tel1 instead.
                            // Any other phone is stored as it is.
                            tMembre.SetMembreTel1(ALaBonneTaille(customer.phone.IndexOf("+33") == 0 ? customer.local_phone : customer.phone, chtel1));
                            tMembre.SetMembreMail(ALaBonneTaille(customer.email, chmail));
                            // A true disallow_message maps to TypeMailingMembre.Vrai. The export
                            // does the reverse mapping from flag bit 1.
                            tMembre.SetMembreTypeMailingMembre((Convert.ToBoolean(customer.disallow_message) ? TypeMailingMembre.Vrai : TypeMailingMembre.Faux));
                            tMembre.SetAdressesAdresse1(ALaBonneTaille(customer.address1, chadresse1));
                            tMembre.SetAdressesAdresse2(ALaBonneTaille(customer.address2, chadresse2));
                            // adresse3 is always emptied. It is cut with adresse2's width, which
                            // has no effect on an empty string.
                            tMembre.SetAdressesAdresse3(ALaBonneTaille("", chadresse2));
                            tMembre.SetAdressesCodePostal(ALaBonneTaille(customer.zipcode, chcode_postal));
                            tMembre.SetAdressesVille(ALaBonneTaille(customer.city, chville));
                            // The remote country_id is converted to a local no_pays by GetPays.
                            // The lookup data was loaded by InfoPays earlier.
                            tMembre.SetAdressesNoPays(fa.GetPays(customer.country_id));
                            // Only the date part of created_at is kept as the family creation
                            // date. New cards take their emission date from it.
                            tMembre.SetFamilleClientDateCreate(StringSQL.FromSQLDateTime(customer.created_at).Date);
                            // No member number means the member was just created. It gets the
                            // profile's store, a password hash and fresh cards.
                            if (!tMembre.GetMembreNoMembre().HasValue)
                            {
                                tMembre.SetFamilleClientNoMagasin(no_magasin);
                                // The password is the hex MD5 of the UTF-8 bytes of the trimmed
                                // mail followed by the phone, with the whole string then trimmed.
                                tMembre.SetMembreMotDePasse(IOLicence.Md5Hash.HexaHash(System.Text.Encoding.UTF8.GetBytes(string.Concat(customer.email.Trim(), customer.phone).Trim())));
                                foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.card code in cardslist.cards)
                                {
                                    // An unknown or empty card title falls back to the default
                                    // type in RetourTypeCarte, so two such cards collide on one
                                    // type.
                                    long no_typecarte = RetourTypeCarte(code.title);
                                    // For a new member, a second card of an already-used type is
                                    // noted in erreur and skipped. The first card of each type
                                    // wins.
                                    if (listecartedejautilise.ContainsKey(no_typecarte))
                                    {
                                        erreur.AppendLine(LoadPack.StringFormat("Erreur sur le code {0}",code.card_number));
                                        continue;
                                    }
                                    MetierCarteClient tCarte = new MetierCarteClient();
                                    tCarte.SetCarteClientNoTypeCarte(ctx, Convert.ToInt64(no_typecarte));
                                    listecartedejautilise.Add(no_typecarte, tCarte);
                                    tCarte.SetCarteClientDateEmit(tMembre.GetFamilleClientDateCreate());
                                    // An expiry of "%nil%" or "" leaves the card with no validity
                                    // date. Any other value becomes its date part.
                                    if (code.expired_at != "%nil%" && code.expired_at != "")
                                        tCarte.SetCarteClientDateValidite(StringSQL.FromSQLDateTime(code.expired_at).Date);
                                    else
                                        tCarte.SetCarteClientDateValidite(null);
                                    tCarte.SetCode(code.card_number);
                                    tMembre.ADDCarte(tCarte);
                                }
                            }
                            else
                            {
                                foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.card code in cardslist.cards)
                                {
                                    long no_typecarte = RetourTypeCarte(code.title);
                                    // For an existing member, a duplicate type is noted in erreur
                                    // but not skipped. The Add below then throws on the duplicate
                                    // key, so the per-customer catch records the customer and
                                    // nothing is saved for it.
                                    if (listecartedejautilise.ContainsKey(no_typecarte))
                                        erreur.AppendLine(LoadPack.StringFormat("Erreur sur le code {0}",code.card_number));
                                    // An existing card of this type is reused, and only one card
                                    // is created per missing type.
                                    MetierCarteClient tCarte = RechercheCarte(tMembre, Convert.ToInt64(no_typecarte));
                                    // contrôle si carte existe deja ou non
                                    if (tCarte == null)
                                    {
                                        tCarte = new MetierCarteClient();
                                        tMembre.ADDCarte(tCarte);
                                    }
                                    listecartedejautilise.Add(no_typecarte, tCarte);
                                    if (code.expired_at != "%nil%" && code.expired_at != "")
                                        tCarte.SetCarteClientDateValidite(StringSQL.FromSQLDateTime(code.expired_at).Date);
                                    else
                                        tCarte.SetCarteClientDateValidite(null);
                                    // A card without a number is new. It gets the emission date,
                                    // the type and the code. A card that already exists only has
                                    // its code replaced.
                                    if (!tCarte.GetCarteClientNoCarte().HasValue)
                                    {
                                        tCarte.SetCarteClientDateEmit(tMembre.GetFamilleClientDateCreate());
                                        tCarte.SetCarteClientNoTypeCarte(ctx, Convert.ToInt64(no_typecarte));
                                        tCarte.SetCode(code.card_number);
                                    }
                                    else
                                    {
                                        tCarte.SetCode(code.card_number);
                                    }
                                    // Points are copied only on this path. New members' cards
                                    // carry no points from the remote card.
                                    tCarte.SetCarteClientNPoint(code.points.Value);
                                }
                            }
                            // The flag is set before Sauvegarde, which receives the member with
                            // its import marker already on.
                            tMembre.ImportFidelisa = true;
                            tMembre.Sauvegarde(ctx, true);
                            // Resetting nfirst here means the next customer adds no progress
                            // units. See the trace at the declaration.
                            nfirst = 0;
                            // Sauvegarde des instructions finale
                            Instructions Instructs = new Instructions();
                            // Creation de la cleclient
                            if (clefidelisa.IndexOf(customer.uuid) < 0 && no_membre != null)
                            {
                                // For an existing member whose comma-joined keys do not contain
                                // the uuid, the key row is sent at once, so the next run can match
                                // the member by uuid. The check is a substring test on the joined
                                // text.
                                Instructs.Add(new RepGestionBase.Replication.InsInsertMagic("cachemembre", new Field("cle", customer.uuid), new Field("no_membre", no_membre)));
                                ctx.SendToReplicateur(Instructs, RepPriorities.Haute, JobTypes.Rejouer_ici, new string[] { }, false, false);
                                Instructs.Clear();
                            }
                            // For a new member, the number only exists after the save, so it is
                            // read back here before the key row and the barcode assignment can use
                            // it.
                            if (no_membre == null)
                            {
                                no_membre = tMembre.GetMembreNoMembre().ToString();
                                if (clefidelisa.IndexOf(customer.uuid) < 0)
                                    Instructs.Add(new RepGestionBase.Replication.InsInsertMagic("cachemembre", new Field("cle", customer.uuid), new Field("no_membre", no_membre)));
                                fa.AffectationDuCodeCodeBarres(ctx, cardslist, Convert.ToInt64(no_membre), customer);
                            }
                            // All four tables read by ReadDate are stamped with the remote
                            // updated_at. On the next run, the latest stamp then equals updated_at
                            // and the customer takes the equal branch and is skipped.
                            Instructs.Add(new RepGestionBase.Replication.InstUpdateNoInterne("membre", new Field[] { new Field("t_lastmaj", StringSQL.FromSQLDateTime(customer.updated_at)) }, no_membre));
                            Instructs.Add(new RepGestionBase.Replication.InstructionUpdateWithCondition("adresses", new Field[] { new Field("t_lastmaj", StringSQL.FormatSQLDateTime(StringSQL.FromSQLDateTime(customer.updated_at))) }, "no_adresses IN(SELECT no_adresses FROM familleclient LEFT JOIN membre USING(no_familleclient) WHERE no_membre = {0})", new Field[] { new Field("nombre", no_membre) }, true));
                            Instructs.Add(new RepGestionBase.Replication.InstructionUpdateWithCondition("carte", new Field[] { new Field("t_lastmaj", StringSQL.FormatSQLDateTime(StringSQL.FromSQLDateTime(customer.updated_at))) }, "no_membre = {0}", new Field[] { new Field("nombre", no_membre) }, true));
                            Instructs.Add(new RepGestionBase.Replication.InstructionUpdateWithCondition("familleclient", new Field[] { new Field("t_lastmaj", StringSQL.FormatSQLDateTime(StringSQL.FromSQLDateTime(customer.updated_at))) }, "no_familleclient IN(SELECT no_familleclient FROM familleclient LEFT JOIN membre USING(no_familleclient) WHERE no_membre = {0})", new Field[] { new Field("nombre", no_membre) }, true));
                            // The stamp instructions and any new key row are sent together, with
                            // high priority, to be replayed here.
                            if (Instructs.Count > 0)
                            {
                                ctx.SendToReplicateur(Instructs, RepPriorities.Haute, JobTypes.Rejouer_ici, new string[] { }, false, false);
                                Instructs.Clear();
                            }
                            // The member is recorded as in line with the remote side, so the
                            // export pass leaves it alone.
                            if (!listemembreupdate.Contains(no_membre))
                                listemembreupdate.Add(no_membre);
                        }
                        catch (Exception ex)
                        {
                            // The failure is recorded with the customer's text and the exception,
                            // and the loop goes on with the next customer.
                            erreur.AppendLine(customer.ToString());
                            erreur.AppendLine(ex.ToString());
                        }
                    }
                    // A page shorter than 500 is taken as the last one, even if nbpc promised
                    // more.
                    if (customers.customers.Count < 500)
                        break;
                }
                //2)Envoie des nouveaux client 
                ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Exportation des clients");
                // The step is non-quantifiable while the export query runs, because the number of
                // rows is not yet known.
                ctx.ProgressTraitment.Stats[0].Quantifiable = false;
                ctx.ProgressTraitment.Stats.ChangeToStep(0);

                List<ralrifen_Systeme.Utilitaire.FidelisaApi.customer> listcustomer = new List<ralrifen_Systeme.Utilitaire.FidelisaApi.customer>();
                // Selects non-quarantined members that have a mail or a phone and hold a code of
                // type 3, 4 or 8, minus the members holding a code imported this run under the
                // ConditionCode clause. Column 16 is the member number and column 17 its largest
                // key, or empty.
                ctx.SQLReader(string.Format("SELECT nom, prenom , adresse1, adresse2, code_postal, ville, no_pays, sexe, m.tel1, m.mail, jj1, mm1, aa1, (m.flag & 1) = 0, m.memo, n_point, m.no_membre, COALESCE((SELECT MAX(cle) FROM cachemembre as cm WHERE cm.no_membre = m.no_membre), '')\r\nFROM membre as m\r\nLEFT JOIN carte ON(carte.no_membre = m.no_membre)\r\nLEFT JOIN familleclient USING(no_familleclient) \r\nLEFT JOIN adresses USING(no_adresses)\r\n\r\nWHERE m.quarantaine = 0 and (m.mail <> '' or m.tel1 <> '') AND m.no_membre IN(\r\nSELECT distinct no_membre \r\nFROM carte \r\nLEFT JOIN codecarte USING(no_carte)\r\nLEFT JOIN code as c1 USING(no_code)\r\nWHERE (c1.type = '3' OR c1.type = '4' OR c1.type = '8')\r\nEXCEPT ALL\r\nSELECT distinct no_membre \r\nFROM carte \r\nLEFT JOIN codecarte USING(no_carte)\r\nLEFT JOIN code as c1 USING(no_code)\r\nWHERE {0} and c1.code IN({1}))\r\nGROUP BY nom, prenom , adresse1, adresse2, code_postal, ville, no_pays, sexe, m.tel1, m.mail, jj1, mm1, aa1, m.flag , m.memo, n_point, m.no_membre",
                    ConditionCode.RetourWhereClient("c1"), StringSQL.GenerationINCote(lbidents)), delegate(SQLReaderResult data)
                {
                    // Members imported, updated or already in line during this run are not sent
                    // back.
                    if (listemembreupdate.Contains(data.DataReader.GetString(16)))
                        return;
                    ralrifen_Systeme.Utilitaire.FidelisaApi.customer customer_dmt = new ralrifen_Systeme.Utilitaire.FidelisaApi.customer();// Lorsque tu dis disallow_message = true ca arrete de recevoir les mails
                    customer_dmt.last_name = data.DataReader.GetString(0);
                    customer_dmt.first_name = data.DataReader.GetString(1);
                    customer_dmt.address1 = data.DataReader.GetString(2);
                    customer_dmt.address2 = data.DataReader.GetString(3);
                    customer_dmt.zipcode = data.DataReader.GetString(4);
                    customer_dmt.city = data.DataReader.GetString(5);
                    // The local no_pays gives both the country text and the country_id expected by
                    // the remote side.
                    customer_dmt.country = fa.GetCountry(data.DataReader.GetInt64(6));
                    customer_dmt.country_id = fa.GetCountry_Id(data.DataReader.GetInt64(6));
                    customer_dmt.gender = fa.GetGenre(data.DataReader.GetInt32(7));
                    customer_dmt.phone = data.DataReader.GetString(8);
                    customer_dmt.email = data.DataReader.GetString(9);
                    customer_dmt.birth_day = data.DataReader.GetInt32(10);
                    customer_dmt.birth_month = data.DataReader.GetInt32(11);
                    customer_dmt.birth_year = data.DataReader.GetInt32(12);
                    // Column 13 is true when flag bit 1 is clear, so disallow_message is true
                    // exactly when that bit is set.
                    customer_dmt.disallow_message = !data.DataReader.GetBoolean(13);
                    customer_dmt.note = data.DataReader.GetString(14);
                    // replace_points is false on every exported customer.
                    customer_dmt.replace_points = false;
                    // third_id carries the member number only until the loop below moves it into a
                    // local and clears the field.
                    customer_dmt.third_id = data.DataReader.GetString(16);
                    customer_dmt.uuid = data.DataReader.GetString(17);
                    listcustomer.Add(customer_dmt);
                });
                ctx.ProgressTraitment.Stats[0].Quantifiable = true;
                // The export progress counts one unit per selected customer, including those
                // skipped later.
                ctx.ProgressTraitment.Stats.ChangeToStep(0, listcustomer.Count);
                // Test du client sur la base fidelisa.
                foreach (ralrifen_Systeme.Utilitaire.FidelisaApi.customer customer in listcustomer)
                {
                    // Locally built customers still go through VerifNull, so null database text
                    // cannot break the comparisons below.
                    VerifNull(customer);
                    ralrifen_Systeme.Utilitaire.FidelisaApi.customer customerrecu = null;
                    ctx.ProgressTraitment.Stats.CurrentNbMade++;
                    try
                    {
                        // Si code tm vide on recupere un nouveau code;
                        string no_membre = customer.third_id;
                        // The member number is taken out of third_id and the field is nulled
                        // before the object goes to PostClient.
                        customer.third_id = null;
                        // A member with no key is posted as a new remote customer.
                        if (customer.uuid == null || customer.uuid == "")
                        {
                            ralrifen_Systeme.Utilitaire.FidelisaApi.customer retourFa = fa.PostClient(customer);
                            // When the reply has no uuid, the local object is used instead. Its
                            // uuid is empty here, so the block below is skipped and no key is
                            // stored.
                            if (retourFa.uuid == null)
                                retourFa = customer;
                            if (!string.IsNullOrEmpty(retourFa.uuid))
                            {
                                fa.AffectationDuCodeCodeBarres(ctx, Convert.ToInt64(no_membre), retourFa);
                                // The returned uuid is stored as a cachemembre key, so the next
                                // import matches this member by uuid.
                                ctx.SendToReplicateur(new InsInsertMagic("cachemembre", new Field("cle", retourFa.uuid), new Field("no_membre", no_membre)), RepPriorities.Normale, JobTypes.Rejouer_ici, null, false);
                            }
                        }
                        else
                        {
                            // Recuperation du client fidelisa
                            customerrecu = fa.GetClient(customer.uuid);
                            // The remote copy is normalised before its fields are lowercased and
                            // compared.
                            VerifNull(customerrecu);
                            // The comparison is case-insensitive, field by field. The phone only
                            // has to contain the local phone without its leading zeros. For
                            // example, local "0123456789" becomes "123456789", which is found in
                            // "+33123456789". When everything matches, nothing is sent.
                            if (customerrecu.last_name.ToLower() == customer.last_name.ToLower()
                            && customerrecu.first_name.ToLower() == customer.first_name.ToLower()
                            && customerrecu.address1.ToLower() == customer.address1.ToLower()
                            && customerrecu.address2.ToLower() == customer.address2.ToLower()
                            && customerrecu.zipcode.ToLower() == customer.zipcode.ToLower()
                            && customerrecu.city.ToLower() == customer.city.ToLower()
                            && customerrecu.country.ToLower() == customer.country.ToLower()
                            && customerrecu.country_id.ToLower() == customer.country_id.ToLower()
                            && customerrecu.gender.ToLower() == customer.gender.ToLower()
                            && customerrecu.phone.ToLower().IndexOf(customer.phone.ToLower().TrimStart('0')) >= 0
                            && customerrecu.email.ToLower() == customer.email.ToLower()
                            && customerrecu.birth_day == customer.birth_day
                            && customerrecu.birth_month == customer.birth_month
                            && customerrecu.birth_year == customer.birth_year
                            && customerrecu.disallow_message == customer.disallow_message
                            && customerrecu.note.ToLower() == customer.note.ToLower()
                                )
                                continue;
                            // A differing member is posted again with its known uuid. No key row
                            // is written on this path because the key already exists.
                            ralrifen_Systeme.Utilitaire.FidelisaApi.customer retourFa = fa.PostClient(customer);
                            if (retourFa.uuid == null)
                                retourFa = customer;
                            // Barcodes are assigned only when a uuid is available, whether from
                            // the reply or from the local object.
                            if (retourFa.uuid != null)
                            {
                                fa.AffectationDuCodeCodeBarres(ctx, Convert.ToInt64(no_membre), retourFa);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The local customer, the remote copy when one was fetched, and the
                        // exception are all recorded.
                        erreur.AppendLine(customer.ToString());
                        if (customerrecu != null)
                            erreur.AppendLine(customerrecu.ToString());
                        erreur.AppendLine(ex.ToString());
                    }
                }
                // Correction de point sur la base fidelisa
                if (_Configuration.DateRef.HasValue && _Configuration.DateRef.Value >= new DateTime(1950, 1, 1))
                {
                    //Recuperation des sites
                    List<site> sites = new List<site>();
                    // Rows of si_site with quarantaine = 1 give the store and till pairs that
                    // block recent sales in the check below.
                    ctx.SQLReader(string.Format("SELECT no_magasin, caisse\r\nFROM si_site as s\r\nWHERE quarantaine = 1"),
                        delegate(SQLReaderResult data)
                        {
                            site nsite = new site();
                            nsite.no_magasin = data.DataReader.GetInt64(0);
                            nsite.caisse = data.DataReader.GetInt32(1);
                            sites.Add(nsite);
                        });
                    ctx.ProgressTraitment.Stats[0].Title = LoadPack.Translate("Exportation de la fidélisation");
                    ctx.ProgressTraitment.Stats[0].Quantifiable = false;
                    ctx.ProgressTraitment.Stats.ChangeToStep(0);
                    List<DonneeMAj> listmaj = new List<DonneeMAj>();
                    // Sale lines whose fidelite is null or 0, with nonzero points, a card tied to
                    // a member, a sale date on or after DateRef, and a sale store in Magasins.
                    // Column 8 repeats caisse and is the one read in the site match.
                    ctx.SQLReader(string.Format("SELECT no_carte, l.n_point, no_ligvte, no_magasin, n_debit, caisse, date_vte, code_magasin, caisse \r\nFROM ligvte as l\r\nLEFT JOIN entvte USING(no_entvte)\r\nLEFT JOIN carte USING(no_carte) \r\nLEFT JOIN magasin USING(no_magasin)\r\n\r\nWHERE COALESCE(l.fidelite, 0) = 0 AND l.n_point <> 0 and carte.no_membre is not null and date_vte >= '{0}' AND entvte.no_magasin IN({1})",
                        StringSQL.FormatSQLDate(_Configuration.DateRef.Value), StringSQL.GenerationIN(_Configuration.Magasins)),
                        delegate(SQLReaderResult data)
                        {
                            DonneeMAj donnee = new DonneeMAj();
                            donnee.no_carte = data.DataReader.GetInt64(0);
                            donnee.n_point = data.DataReader.GetInt32(1);
                            donnee.no_ligvte = data.DataReader.GetInt64(2);
                            donnee.no_magasin = data.DataReader.GetInt64(3);
                            donnee.n_debit = data.DataReader.GetInt64(4);
                            donnee.caisse = data.DataReader.GetInt32(5);
                            donnee.date_vte = data.DataReader.GetDateTime(6);
                            donnee.code_magasin = data.DataReader.GetInt32(7);
                            // On verifie si la vente n'est pas à moins de X jours, si c'est le cas on verifie si l'on peut encore modifier le point sur le site ou si l'on est bloqué
                            bool modiftacarte = true;
                            // Only sales in the last NbJ days, measured against UtcNow, are
                            // checked against the sites. For example, with NbJ = 3 and a site at
                            // store 12 till 2, a sale there one day ago is held back, while one
                            // five days ago is exported.
                            if (donnee.date_vte > DateTime.UtcNow.AddDays(-_Configuration.NbJ))
                            {
                                // On vérifie si l'on est pas sur le magasin
                                foreach (site nsite in sites)
                                {
                                    if (nsite.no_magasin == donnee.no_magasin && data.DataReader.GetInt32(8) == nsite.caisse)
                                    { modiftacarte = false; break; }
                                }
                            }
                            // Lines held back keep fidelite at 0, so a later run picks them up
                            // once they fall outside the window.
                            if (modiftacarte)
                                listmaj.Add(donnee);
                        });
                    ctx.ProgressTraitment.Stats[0].Description = LoadPack.Translate("Exportation de la fidélisation");
                    ctx.ProgressTraitment.Stats[0].Quantifiable = true;
                    ctx.ProgressTraitment.Stats.ChangeToStep(0, listmaj.Count);
                    foreach (DonneeMAj donnee in listmaj)
                    {
                        ctx.ProgressTraitment.Stats.CurrentNbMade++;
                        try
                        {
                            // On envoie la correction sur la base fidelisa
                            string raison = string.Format("Correction point sur vente {0}-{1:000000} caisse {2} magasin {3} du {4:d}",(donnee.n_debit & 0x3FFF), (donnee.n_debit >> 14),donnee.caisse, donnee.code_magasin, donnee.date_vte);
                            // The points are posted before the line is flagged. If PostPoint
                            // throws, no update is sent and the line is tried again on a later
                            // run.
                            fa.PostPoint(ctx, donnee.no_carte, donnee.n_point, raison);
                            // On enregistre le fait de la remonté de ces points
                            Instructions Instructs = new Instructions();
                            // This update of fidelite is sent to the sale's store and is what the
                            // COALESCE(l.fidelite, 0) = 0 filter above checks.
                            Instructs.Add(new InsUpdateMagic("ligvte", new Field[] { new UField("fidelite", 1, "+", "0") }, donnee.no_ligvte.ToString()));
                            ctx.SendToReplicateur(Instructs, RepPriorities.Normale, JobTypes.Rejouer_ici, new string[] { donnee.no_magasin.ToString() }, false, false);
                        }
                        catch (Exception ex)
                        {
                            erreur.AppendLine(ex.ToString());
                        }
                    }
                }
                // Errors from any phase only mark the run as failed. Every phase has still run to
                // its end.
                if (erreur.Length > 0)
                {
                    OutArgs.IsError = true;
                    OutArgs.Message = erreur.ToString();
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-item catches stops the remaining phases. Its text
                // is added after whatever erreur already held.
                OutArgs.IsError = true;
                erreur.AppendLine(ex.ToString());
                OutArgs.Message = erreur.ToString();
            }
        }

        /// <summary>
        /// Replaces nulls on a card with an empty string, or 0 for points, so the Trim calls, the
        /// title lookup and points.Value do not throw.
        /// </summary>
        private void VerifNull(FidelisaApi.card code)
        {
            if (code.expired_at == null)
                code.expired_at = "";
            if (code.points == null)
                code.points = 0;
            if (code.card_number == null)
                code.card_number = "";
            if (code.title == null)
                code.title = "";
        }

        /// <summary>
        /// A store and till pair read from si_site, used to hold back recent sales made at that
        /// till.
        /// </summary>
        private class site
        {
            public Int64 no_magasin;
            public int caisse;
        }

        /// <summary>
        /// Fills every null customer field that Run reads with an empty string, 0 or false. uuid is
        /// left as it is, which is why the lookup query uses uuid ?? "".
        /// </summary>
        private void VerifNull(FidelisaApi.customer customer)
        {
            if (customer.address1 == null)
                customer.address1 = "";
            if (customer.address2 == null)
                customer.address2 = "";
            if (customer.birth_day == null)
                customer.birth_day = 0;
            if (customer.birth_month == null)
                customer.birth_month = 0;
            if (customer.birth_year == null)
                customer.birth_year = 0;
            if (customer.city == null)
                customer.city = "";
            // A missing country defaults to "FR" rather than to an empty string.
            if (customer.country == null)
                customer.country = "FR";
            if (customer.email == null)
                customer.email = "";
            if (customer.phone == null)
                customer.phone = "";
            if (customer.gender == null)
                customer.gender = "";
            if (customer.first_name == null)
                customer.first_name = "";
            if (customer.last_name == null)
                customer.last_name = "";
            // Missing timestamps become the current UTC time as a culture-formatted string, which
            // Run later parses with FromSQLDateTime.
            if (customer.created_at == null)
                customer.created_at = DateTime.UtcNow.ToString();
            if (customer.updated_at == null)
                customer.updated_at = DateTime.UtcNow.ToString();
            if (customer.zipcode == null)
                customer.zipcode = "";
            if (customer.note == null)
                customer.note = "";
            if (customer.local_phone == null)
                customer.local_phone = "";
            if (customer.points == null)
                customer.points = 0;
            if (customer.disallow_message == null)
                customer.disallow_message = false;
        }

        /// <summary>
        /// Writes one semicolon-separated log line per result row describing a member and its
        /// cards, prefixed with info ("De" or "Vers" from FusionIci). A member with no card matches
        /// no row and logs nothing.
        /// </summary>
        private void LogClient(ContexteReplicateur ctx, long no_membre, string info)
        {
            StringBuilder query = new StringBuilder();
            // Null validity dates are replaced by NpgsqlDate.Epoch, so that the array cast to
            // DateTime[] below has no null entries. Columns 30 to 32 are empty literals that keep
            // later column positions fixed.
            query.AppendFormat("SELECT m.ident, m.nom, m.prenom, m.tel1, m.tel2, m.sexe, m.jj1, m.jj2, m.jj3, m.mm1, m.mm2, m.mm3, m.aa1, m.aa2, m.aa3, m.crit1, m.crit2, m.crit3, m.mail, m.motdepasse, m.flag & 1, ad.adresse1, ad.adresse2, ad.adresse3, ad.code_postal, ad.ville, ad.tel1, ad.fax, ad.no_pays, fc.date_create, '', '', '', array_accum(COALESCE(ca.date_validite, '{0}' :: date)), array_accum(ca.date_emit), array_accum(ca.p_rem), array_accum(c.code), array_accum(no_carte), ", NpgsqlDate.Epoch.ToString());
            query.Append(ReadDate());
            query.Append("FROM membre As m ");
            query.Append("LEFT JOIN carte AS ca USING(no_membre) ");
            query.Append("LEFT JOIN familleclient AS fc USING(no_familleclient) ");
            query.Append("LEFT JOIN adresses AS ad USING(no_adresses) ");
            query.Append("LEFT JOIN codecarte AS cc USING(no_carte) ");
            query.Append("LEFT JOIN code AS c USING(no_code) ");
            // no_membre is a long formatted straight into the query.
            query.AppendFormat("WHERE m.no_membre is not null and ca.no_carte is not null AND m.no_membre = {0} ", no_membre);
            query.Append("GROUP BY m.ident, m.nom, m.prenom, m.tel1, m.tel2, m.sexe, m.jj1, m.jj2, m.jj3, m.mm1, m.mm2, m.mm3, m.aa1, m.aa2, m.aa3, m.mail, m.motdepasse,m.flag & 1, m.crit1, m.crit2, m.crit3, m.mail, m.motdepasse, ad.adresse1, ad.adresse2, ad.adresse3, ad.code_postal, ad.ville, ad.tel1, ad.fax, ad.no_pays, fc.date_create, ");
            query.Append(ReadDate());
            // Creates the LogClient folder under ZonePath if it is missing. The lines themselves
            // go through ctx.Logs.Info.
            Directory.CreateDirectory(Path.Combine(ctx.RepEnvironment.Daemon.Config.ZonePath, "LogClient"));
            SQLDirectReader tDataReader = new SQLDirectReader(ctx.Pool, query.ToString());
            // Semicolons inside free-text fields become commas, so each field stays in its own
            // column of the line.
            tDataReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    StringBuilder ligne = new StringBuilder();
                    ligne.Append(info);
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(0).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(1).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(2).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(3).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(4).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(5));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(6));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(7));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(8));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(9));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(10));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(11));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(12));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(13));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(14));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(15));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(16));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(17));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(18).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(19).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(20));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(21).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(22).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(23).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(24).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(25).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(26).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(27).Replace(';', ','));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(28));
                    ligne.Append(";");
                    ligne.Append(StringSQL.FormatSQLDate(SqlDataResult.DataReader.GetDateTime(29)));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(30));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(31));
                    ligne.Append(";");
                    ligne.Append(SqlDataResult.DataReader.GetString(32));
                    ligne.Append(";");
                    // Columns 33 to 37 are arrays produced by array_accum, joined with commas by
                    // the helpers below.
                    ligne.Append(_builddate((DateTime[])SqlDataResult.DataReader.GetValue(33)));
                    ligne.Append(";");
                    ligne.Append(_builddate((DateTime[])SqlDataResult.DataReader.GetValue(34)));
                    ligne.Append(";");
                    ligne.Append(_builddecimal((Decimal[])SqlDataResult.DataReader.GetValue(35)));
                    ligne.Append(";");
                    ligne.Append(_buildstring((string[])SqlDataResult.DataReader.GetValue(36)));
                    ligne.Append(";");
                    ligne.Append(_buildlong((Int64[])SqlDataResult.DataReader.GetValue(37)));
                    ligne.Append(";");
                    // The last column is the ReadDate expression, that is, the member's latest
                    // t_lastmaj.
                    ligne.Append(StringSQL.FormatSQLDateTime(SqlDataResult.DataReader.GetDateTime(38)));
                    ctx.Logs.Info(ligne.ToString());
                }
            };
            tDataReader.Execute(ctx.ProgressTraitment);
        }

        /// <summary>
        /// Runs a grouping query whose column 0 is an array of member numbers, and merges each
        /// group into a chain toward its first element. Each merge is logged and sent at low
        /// priority, and failures go into erreur.
        /// </summary>
        private void FusionIci(ContexteReplicateur contexte, string query)
        {
            norteRo.Metier.FusionClient3 tLocalFusion = new norteRo.Metier.FusionClient3();
            List<long[]> listefusion = new List<long[]>();
            using (contexte.UseLog("Fusion client", true, true))
            {
                SQLDirectReader tDataReader = new SQLDirectReader(contexte.Pool, query);
                tDataReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        // Each row is one group of duplicates, already ordered by date_create
                        // descending inside the query.
                        Int64[] codes = (Int64[])SqlDataResult.DataReader.GetValue(0);
                        listefusion.Add(codes);
                    }
                    // The progress total is set once all rows have been read, to the number of
                    // groups.
                    contexte.ProgressTraitment.Stats.ChangeToStep(0, listefusion.Count);
                };
                tDataReader.Execute(contexte.ProgressTraitment);
                foreach (Int64[] codes in listefusion)
                {
                    contexte.ProgressTraitment.Stats.CurrentNbMade++;
                    // Walks each group from the end, merging element n into element n-1. For
                    // example, {5, 3, 9} sends 9 into 3, then 3 into 5. Adjacent equal numbers are
                    // skipped.
                    for (int numbercode = codes.Length - 1; numbercode > 0; numbercode--)
                    {
                        if (codes[numbercode] != codes[numbercode - 1])
                        {
                            // Both members are logged before the merge is built, so the log keeps
                            // their state from before it.
                            LogClient(contexte, Convert.ToInt64(codes[numbercode]), "De");
                            LogClient(contexte, Convert.ToInt64(codes[numbercode - 1]), "Vers");
                            try
                            {
                                // FusionUnClient takes the target first and the absorbed member
                                // second. Its instructions are replayed here at low priority.
                                contexte.SendToReplicateur(tLocalFusion.FusionUnClient(contexte, Convert.ToInt64(codes[numbercode - 1]), Convert.ToInt64(codes[numbercode])), RepPriorities.Basse, JobTypes.Rejouer_ici, new string[] { }, false, false);
                            }
                            catch (Exception ex)
                            {
                                erreur.AppendLine(ex.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins formatted dates with commas. An empty array gives an empty builder, and {d1, d2}
        /// gives "d1,d2".
        /// </summary>
        private StringBuilder _builddate(DateTime[] TDate)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (DateTime tSQL in TDate)
            {
                if (pos > 0)
                    sb.Append(',');
                sb.Append(StringSQL.FormatSQLDate(tSQL));
                pos++;
            }
            return sb;
        }

        /// <summary>
        /// Joins SQL-formatted decimals with commas, the same way as the date helper.
        /// </summary>
        private StringBuilder _builddecimal(Decimal[] TDecimal)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (Decimal tSQL in TDecimal)
            {
                if (pos > 0)
                    sb.Append(',');
                sb.Append(StringSQL.FormatSQLDecimal((decimal)Convert.ToDecimal(tSQL)));
                pos++;
            }
            return sb;
        }

        /// <summary>
        /// Joins integers with commas.
        /// </summary>
        private StringBuilder _buildlong(Int64[] TLong)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (Int64 tSQL in TLong)
            {
                if (pos > 0)
                    sb.Append(',');
                sb.Append(String.Concat(Convert.ToInt64(tSQL)));
                pos++;
            }
            return sb;
        }

        private StringBuilder _buildstring(string[] TString)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (string tSQL in TString)
            {
                if (pos > 0)
                    sb.Append(',');
                // A null element is written as an empty string by AppendFormat, so the column
                // positions are kept.
                sb.AppendFormat("{0}", tSQL);
                pos++;
            }
            return sb;
        }
        /// <summary>
        /// Returns the member's first card of the given type, or null if it has none. Run uses this
        /// to reuse cards instead of adding duplicates.
        /// </summary>
        private MetierCarteClient RechercheCarte(MetierClient tMembre, long no_type_carte)
        {
            foreach (MetierCarteClient tCarte in tMembre.GetCartes())
            {
                if (tCarte.GetCarteClientNoTypeCarte() == no_type_carte)
                    return tCarte;
            }
            return null;
        }

        /// <summary>
        /// Title lookup is trimmed and lowercased to match the keys built in Run. Only titles equal
        /// to a registered label resolve to their own type.
        /// </summary>
        private long RetourTypeCarte(string titre)
        {
            // globalpoint = 16384
            if (_TypeCartes.ContainsKey(titre.Trim().ToLower()))
                return _TypeCartes[titre.Trim().ToLower()].GetTypeCarteNoTypeCarte();
            else
                // Il appartient desormais au client de créer son type de carte
                return 16384; //Global Point
        }

        /// <summary>
        /// Empties a folder recursively. Each subfolder is emptied before its own Delete call. The
        /// folder passed in is kept.
        /// </summary>
        private void DeleteDossier(string chemindetravail)
        {
            DirectoryInfo tDirectoryInfo = new DirectoryInfo(chemindetravail);
            FileSystemInfo[] listfileRepertoire = tDirectoryInfo.GetFileSystemInfos();
            foreach (FileSystemInfo fileinfo in listfileRepertoire)
            {
                // The subfolder path is rebuilt with a backslash after trimming the separators at
                // the end of the current path.
                if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    DeleteDossier(chemindetravail.TrimEnd('\\', '/') + "\\" + fileinfo.Name);
                fileinfo.Delete();
            }
        }

        /// <summary>
        /// Cuts the value to the column width. For example, "abcdef" with Taille 4 gives "abcd",
        /// and shorter values are returned whole. A null value throws, which is why VerifNull runs
        /// first.
        /// </summary>
        protected string ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
        { return (Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length))); }

        /// <summary>
        /// Returns an SQL scalar expression for the latest t_lastmaj across the member row, its
        /// addresses, its cards and its family. It refers to the alias m, so callers must select
        /// from membre AS m. MAX ignores nulls, and UNION removes equal stamps.
        /// </summary>
        public static StringBuilder ReadDate()
        {
            StringBuilder donnees = new StringBuilder();
            donnees.Append("(SELECT MAX(datemodif.t_lastmaj) ");
            donnees.Append("FROM ");
            donnees.Append("(");
            donnees.Append("SELECT t_lastmaj FROM membre WHERE no_membre = m.no_membre ");
            donnees.Append("UNION ");
            donnees.Append("SELECT t_lastmaj FROM adresses WHERE no_membre = m.no_membre ");
            donnees.Append("UNION ");
            donnees.Append("SELECT t_lastmaj FROM carte WHERE no_membre = m.no_membre ");
            donnees.Append("UNION ");
            donnees.Append("SELECT t_lastmaj FROM familleclient WHERE no_familleclient  = m.no_familleclient ");
            donnees.Append(") As datemodif ) ");
            return donnees;
        }
    }
}
