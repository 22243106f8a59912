/*
 * Exports stores, members and sales from the local database to a remote service through SplioUI,
 * incrementally, resuming each time from checkpoints kept as rows of internaldatas. Run first
 * loads five checkpoint values: one timestamp for each pass, plus a row number for members and
 * another for sales. It then runs the store, member and sale passes in that order. Each pass
 * fetches the changed rows, merges them into the remote record and queues an UPDATE of its
 * checkpoint through SendToReplicateur. The member and sale passes call maxexecution, which throws
 * the private finexec once ten minutes have passed since Run began; each pass catches it, saves
 * how far it got and rethrows it, so the outer handler ends the run without an error. AddFields is
 * the shared helper that merges named values into the field list sent with each record.
 */
using System;
using System.Data;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;
using RepGestionBase;
using System.Collections.Generic;
using RepGestionBase.Replication;
using RepCommon;
using RepCommon.Constantes;
using RepGestionSQL;
using TemplateObjet.API;
using System.Net;
using System.Threading;
using ralrifen_Systeme.Erreur;
using System.Linq;

#nullable enable

namespace lansaVex
{
    /// <summary>
    /// Cron task run with CronArgsSplio. Its settings are read from _Configuration: Univers, CleAPI
    /// and DSN build the client, and ListMagasin restricts which stores are exported.
    /// </summary>
    public class TacheSplio : CronTacheWithArgs<CronArgsSplio>
    {
        /// <summary>
        /// UTC time at which Run started. maxexecution measures the ten-minute budget from it, so
        /// Run sets it before either pass that calls maxexecution.
        /// </summary>
        private DateTime _Datedeb;
 
        public TacheSplio()
        {
        }

        /// <summary>
        /// Used only as a control-flow signal. maxexecution throws it when the time budget is
        /// spent. Each pass's handler catches it to save its checkpoint and throws a new one, and
        /// the outermost handler logs it as information rather than as an error.
        /// </summary>
        private class finexec : Exception { }

        /// <summary>
        /// Loads or creates the checkpoints, then runs the three passes in order. An ordinary
        /// exception escaping one pass jumps to the outer handler, which logs it and skips the
        /// remaining passes; the failing pass's checkpoint is left as it was.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            _Datedeb = DateTime.UtcNow;

            OutArgs.IsError = false;

            using (var logswitcher = ((ContexteMetier)ctx).UseLog("Splio"))
            {
                    // Collects INSERTs for checkpoint rows that do not exist yet, so a first run
                    // creates all missing rows in one batch.
                    Instructions list = new Instructions();
                    // A null result means the row is missing. The default "1900-01-01" is then
                    // used in memory at once, so the first run exports everything changed since
                    // then without waiting for the INSERT to be applied.
                    var datemagasin = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemagasin'");
                    if (datemagasin == null)
                    {
                        list.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemagasin', '1900-01-01')"));
                        datemagasin = "1900-01-01";
                    }

                    // Member checkpoint timestamp; the member pass pairs it with splio_membre to
                    // resume inside a single second.
                    var datemembre = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datemembre'");
                    if (datemembre == null)
                    {
                        list.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datemembre', '1900-01-01')"));
                        datemembre = "1900-01-01";
                    }

                    // Lowest no_membre still to send among members whose change second equals
                    // splio_datemembre; "0" means the whole second is read again.
                    var membre = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_membre'");
                    if (membre == null)
                    {
                        list.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_membre', '0')"));
                        membre = "0";
                    }

                    // Sale checkpoint timestamp, paired with splio_ligvte in the same way as the
                    // member values.
                    var datevente = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_datevente'");
                    if (datevente == null)
                    {
                        list.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_datevente', '1900-01-01')"));
                        datevente = "1900-01-01";
                    }

                    // Lowest no_ligvte still to send in the splio_datevente second; "0" takes
                    // every ticket of that second.
                    var ligvte = (string)ctx.SQLReader("SELECT data_value FROM internaldatas WHERE data_name = 'splio_ligvte'");
                    if (ligvte == null)
                    {
                        list.Add(new InstSQL("INSERT INTO internaldatas (data_name, data_value) values ('splio_ligvte', '0')"));
                        ligvte = "0";
                    }

                    // Sent only when some row was missing; once all five rows exist, nothing is
                    // queued here.
                    if (list.Count > 0)
                    {
                        ctx.SendToReplicateur(list, RepPriorities.Urgent, JobTypes.Action);
                        list.Clear();
                    }

                    #region magasin
                    try
                    {
                        // The client is built from a new CronArgsSplio that holds only Univers,
                        // CleAPI and DSN copied from _Configuration.
                        CronArgsSplio cronArgsSplio = new CronArgsSplio();
                        cronArgsSplio.Univers = _Configuration.Univers;
                        cronArgsSplio.CleAPI = _Configuration.CleAPI;
                        cronArgsSplio.DSN = _Configuration.DSN;

                        SplioUI poster = new SplioUI(cronArgsSplio);

                        // Captured before the query runs. A store changed while this pass is still
                        // sending gets a modification time at or after this value, so the next run
                        // picks it up again.
                        DateTime execute = DateTime.UtcNow;

                        // One minute of overlap with the previous run: a checkpoint of 10:00:00
                        // selects stores modified from 09:59:00, so stores stamped up to a minute
                        // before the checkpoint are read again and simply updated a second time.
                        var d = StringSQL.FromSQLDateTime(datemagasin).AddMinutes(-1);
                        try
                        {

                            // Selects the configured stores (ListMagasin turned into an IN list)
                            // whose own row or company row changed since d. The callback reads the
                            // columns in this order. m.ville appears twice: once for the store
                            // name and once for the Ville field.
                            ctx.SQLReader(String.Format("SELECT m.code_magasin, m.nom, m.ville, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, p.pays, s.siret, s.code_naf, m.jourouverture, m.horaires " +
                                                        "FROM magasin as m " +
                                                        "LEFT JOIN pays as p USING(no_pays) " +
                                                        "LEFT JOIN societe as s USING(no_societe) " +
                                                        "WHERE no_magasin in({0}) and (m.t_lastmodif >= '{1}' or s.t_lastmodif >= '{1}')",
                                                        StringSQL.GenerationIN(_Configuration.ListMagasin), StringSQL.FormatSQLDateTime(d)),
                             (data) =>
                             {
                                 // index walks the columns in SELECT order, and every
                                 // GetString(index++) consumes exactly one column, so adding or
                                 // moving a column shifts every field after it.
                                 var index = 0;
                                 var no_code = data.DataReader.GetString(index++);

                                 // An existing remote store is fetched so that its current fields
                                 // are kept and only those written below change; a null result
                                 // means the store is created instead.
                                 var store = poster.GetStore(no_code);
                                 var createstore = false;
                                 if (store == null)
                                 {
                                     store = new SplioUI.Store();
                                    
                                     createstore = true;
                                 }

                                 store.extid = no_code;
                                 // The name joins code, name and city with spaces; for example,
                                 // code "M01", name "Centre" and city "Lyon" give "M01 Centre
                                 // Lyon".
                                 store.name = string.Format("{0} {1} {2}", no_code, data.DataReader.GetString(index++), data.DataReader.GetString(index++));
                                 
                                 // Existing fields are indexed by lower-case name. When names
                                 // repeat, only the first field is kept, and AddFields then
                                 // overwrites values regardless of case.
                                 var dicfds = new Dictionary<string, SplioUI.fields>();
                                 if (store.fields != null)
                                 {
                                     foreach (var fds in store.fields)
                                     {                                         
                                         if (!dicfds.ContainsKey(fds.name.ToLower()))
                                         {
                                             dicfds.Add(fds.name.ToLower(), fds);
                                         }
                                     }
                                 }

                                 AddFields(dicfds, "Adresse postale", string.Format("{0} {1} {2}", data.DataReader.GetString(index++),
                                 data.DataReader.GetString(index++), data.DataReader.GetString(index++)));
                                 var postalcode = data.DataReader.GetString(index++).Trim();
                                 var department = "";
                                 // A postal code longer than two characters gives its first two as
                                 // the department: "69003" gives "69". A code of one or two
                                 // characters leaves the department empty.
                                 if (postalcode.Length > 2)
                                 {
                                     department = postalcode.Substring(0, 2);
                                 }

                                 AddFields(dicfds, "Code postal", postalcode);

                                 AddFields(dicfds, "Ville", data.DataReader.GetString(index++));
                                 AddFields(dicfds, "Pays", data.DataReader.GetString(index++));
                                 AddFields(dicfds, "Département", department);
                                 // SIREN and CODE APE take the company's siret and code_naf
                                 // columns.
                                 AddFields(dicfds, "SIREN", data.DataReader.GetString(index++));
                                 AddFields(dicfds, "CODE APE", data.DataReader.GetString(index++));

                                 // Opening days are a bit mask. Each FormatDate.JourBase member
                                 // whose bits overlap the mask adds its name followed by ", ", so
                                 // a member whose value is 0 is never listed.
                                 var jourouverture = data.DataReader.GetInt32(index++);

                                 var jours = "";
                                 foreach(FormatDate.JourBase jb in System.Enum.GetValues(typeof(FormatDate.JourBase)))
                                 {
                                     if((jourouverture & (int)jb) != 0 )
                                     {
                                         jours = jours + jb.ToString() + ", ";
                                     }
                                 }
                                 // Drops the trailing ", " left by the loop; a mask with no
                                 // matching bit leaves an empty string.
                                 if(jours.Length > 0)
                                 {
                                     jours = jours.Substring(0, jours.Length - 2);
                                 }

                                 AddFields(dicfds, "Jours d'ouverture", jours);
                                 AddFields(dicfds, "Horaires", data.DataReader.GetString(index++));
                                 
                                 // The whole merged set, existing fields included, replaces
                                 // store.fields.
                                 var lfds = new List<SplioUI.fields>();
                                 lfds.AddRange(dicfds.Values);

                                 store.fields = lfds.ToArray();

                                 // A new store is created with SetStore(store); an existing one is
                                 // updated through the overload that also takes the code it is
                                 // known by.
                                 if (createstore == true)
                                 {
                                     poster.SetStore(store);
                                 }
                                 else
                                 {
                                     poster.SetStore(store, no_code);
                                 }                                 
                             });
                            // Reached once every row has been sent; the checkpoint becomes the
                            // time captured before the query. Any exception other than finexec
                            // skips this step, so the next run starts again from the old
                            // checkpoint.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(execute))),
                                                  RepPriorities.Urgent, JobTypes.Action);
                        }
                        catch (finexec)
                        {
                            // If finexec reaches this pass, its checkpoint is saved too before the
                            // signal is passed on to the outer handler.
                            ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemagasin'", StringSQL.FormatSQLDateTime(execute))),
                                                  RepPriorities.Urgent, JobTypes.Action);
                            throw new finexec();
                        }
                        #endregion

                        #region membre
                        try
                        {
                            // Starts as the pass time but is overwritten by each row's change
                            // time, so the saved checkpoint is the last row reached. It keeps the
                            // pass time only when the query returns no row.
                            execute = DateTime.UtcNow;
                            // No minute of overlap here; resuming relies on the pair of change
                            // second and no_membre instead.
                            d = StringSQL.FromSQLDateTime(datemembre);
                            // Counts consecutive WebExceptions; any member that completes resets
                            // it to 0.
                            var errorsendcount = 0;
                            // The member reader runs on a connection from GetNewConnexion, which
                            // is disposed when the pass ends; checkpoint writes go through ctx.
                            using (var c = ctx.GetNewConnexion())
                            {
                                // Selects members with an email whose latest change, taken over
                                // the member, address and family rows and truncated to whole
                                // seconds, is after the checkpoint, or equal to it with no_membre
                                // at least membre. Ordering on the same pair is what makes it a
                                // valid resume point. Column 1 holds the keys cached under prefix
                                // 'splio'. Column 13 sums open vouchers: not returned, not
                                // quarantined, and with no validity date or one at or after the
                                // checkpoint. Column 17 is the family head's name, empty when the
                                // member is the head.
                                c.SQLReader(string.Format("SELECT m.mail, (SELECT ARRAY_ACCUM(cle) FROM cachemembre as cm WHERE cm.no_membre = m.no_membre and cm.prefix = 'splio'), COALESCE(p.regextel1, ''), m.tel1, m.tel2, " +
                                @"date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre ,  m.nom, m.prenom, p.codeiso, ma.code_magasin, ma.nom, ma.ville, COALESCE((SELECT SUM(montant) FROM bon as b WHERE b.no_membre = m.no_membre and b.date_retour is null and b.quarantaine = 0 and (b.date_validite is null or date_validite >= '{0}')), 0), m.aa1, m.mm1, m.jj1, CASE WHEN m.chef THEN '' ELSE (SELECT m1.nom || ' ' || m1.prenom FROM membre as m1 WHERE m1.no_familleclient =  m.no_familleclient and m1.chef) END, ca.vente, fc.date_create, ad.adresse1, ad.adresse2, ad.adresse3, p.codeiso, ad.code_postal, ad.ville, p.pays, (m.flag & 1) = 0, m.ident, fc.date_create, GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)
                                FROM membre as m
                                LEFT JOIN familleclient as fc USING(no_familleclient) 
                                LEFT JOIN carte AS ca USING(no_membre)
								LEFT JOIN adresses as ad USING(no_adresses)
								LEFT JOIN pays as p USING(no_pays)
                                LEFT JOIN magasin as ma USING(no_magasin)
                                WHERE m.mail != '' and (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) > '{0}' or (date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)) >= '{0}' and m.no_membre >= {1}))
                                ORDER BY date_trunc ('seconds', GREATEST(m.t_lastmaj, ad.t_lastmaj, fc.t_lastmaj, m.t_lastmodif)), m.no_membre", StringSQL.FormatSQLDateTime(d), membre), (data) =>
                                {
                                    // Declared outside the try so that the handlers can include
                                    // the contact in their log message.
                                    SplioUI.Contact? contact = null;
                                    try
                                    {

                                        // The position is updated before the time check, so when
                                        // finexec fires, execute and membre identify the row that
                                        // has not been sent yet.
                                        execute = data.DataReader.GetDateTime(5);
                                        membre = data.DataReader.GetString(6);
                                        // Throws finexec once ten minutes have passed; the finexec
                                        // handler below saves this position and stops the pass.
                                        maxexecution();
                                       
                                        var email = data.DataReader.GetString(0);
                                        var cles = (string[])data.DataReader.GetValue(1);
                                        // A member with an invalid email is logged and skipped.
                                        // Its position is already recorded, so it is not retried.
                                        if (!FormatString.IsMailForce(email))
                                        {
                                            ctx.Logs.Error("Client Email invadide " + email);
                                            return;
                                        }
                                        ctx.Logs.Info("Client " + email);
                                        // Phone choice: tel1 is kept when it is valid for the
                                        // country pattern in column 2. When tel1 is empty or
                                        // invalid, tel2 is used if it is valid; otherwise the
                                        // phone is left empty.
                                        var indicatif = data.DataReader.GetString(2);
                                        var telephone = data.DataReader.GetString(3);
                                        if (telephone != "" && !FormatString.IsPhone(telephone, indicatif))
                                        {
                                            telephone = data.DataReader.GetString(4);
                                            if (!FormatString.IsPhone(telephone, indicatif))
                                            {
                                                telephone = "";
                                            }
                                        }
                                        else if (telephone == "")
                                        {
                                            telephone = data.DataReader.GetString(4);
                                            if (!FormatString.IsPhone(telephone, indicatif))
                                            {
                                                telephone = "";
                                            }
                                        }

                                        // Distinct keys stored for this member in cachemembre
                                        // under 'splio', that is, the emails it was last sent
                                        // under.
                                        var hs = new HashSet<string>();
                                        if (cles.Length > 0)
                                        {
                                            foreach (var cle in cles)
                                            {
                                                if (!hs.Contains(cle))
                                                {
                                                    hs.Add(cle);
                                                }
                                            }
                                        }


                                        // Each cached key is looked up remotely. When a lookup
                                        // finds a contact while contact already holds one from an
                                        // earlier key, the member is treated as merged and skipped
                                        // with a warning.
                                        foreach (var h in hs)
                                        {
                                            var conta = poster.GetContact(h);

                                            if (contact != null && conta != null)
                                            {
                                                ctx.Logs.Warning("Erreur client fusioné sur les adresse e-mail : {0}", StringSQL.GenerationIN(hs));
                                                return;
                                            }
                                            contact = conta;
                                        }

                                        // Falls back to the current email when no cached key led
                                        // to a contact.
                                        if (contact == null)
                                        {
                                            contact = poster.GetContact(email);
                                        }

                                        if (contact == null)
                                        {
                                            contact = new SplioUI.Contact();
                                        }
                                        else if (contact.date != null)
                                        {
                                            // The result is discarded. Only the exception thrown
                                            // for an unparsable date matters: it reaches the
                                            // general handler below and the member is skipped.
                                            Convert.ToDateTime(contact.date);
                                        }

                                        contact.cellphone = telephone;
                                        contact.email = email;
                                        // Columns 0 to 5 have already been read. Reading resumes
                                        // at no_membre, column 6, and index2 moves on by one per
                                        // read in SELECT order.
                                        var index2 = 6;

                                        var no_membre = data.DataReader.GetInt64(index2++);

                                        contact.lastname = data.DataReader.GetString(index2++);
                                        contact.firstname = data.DataReader.GetString(index2++);
                                        contact.lang = data.DataReader.GetString(index2++);

                                        // Existing remote fields are kept and indexed by
                                        // lower-case name, so the values written below update them
                                        // in place.
                                        var dicfds = new Dictionary<string, SplioUI.fields>();
                                        if (contact.fields != null)
                                        {
                                            foreach (var fds in contact.fields)
                                            {
                                                // Fields whose name contains "avoirs" are dropped
                                                // from the existing contact, so only the "Avoirs
                                                // (rensaren)" value written below is kept.
                                                if (!dicfds.ContainsKey(fds.name.ToLower()) && fds.name.ToLower().IndexOf("avoirs") < 0)
                                                {
                                                    dicfds.Add(fds.name.ToLower(), fds);
                                                }
                                            }
                                        }

                                        // The store the member is attached to: its code, name and
                                        // city (columns 10 to 12).
                                        AddFields(dicfds, "Boutique rattachée", string.Format("{0} {1} {2}", data.DataReader.GetString(index2++),
                                        data.DataReader.GetString(index2++), data.DataReader.GetString(index2++)));

                                        // Column 13 is the voucher sum computed in the query.
                                        AddFields(dicfds, "Avoirs (rensaren)", data.DataReader.GetString(index2++));


                                        // A year below 1900, such as 0 for an unknown year, is
                                        // raised to 1900.
                                        var anneenaissance = data.DataReader.GetInt32(index2++);

                                        if (anneenaissance < 1900)
                                        {
                                            anneenaissance = 1900;
                                        }

                                        var moisnaissance = data.DataReader.GetInt32(index2++);

                                        var journaissance = data.DataReader.GetInt32(index2++);

                                        var datenaissance = "1900-01-01";
                                        // A full date is built only when month and day are both
                                        // positive. An impossible pair such as month 2, day 30
                                        // makes the DateTime constructor throw, and the empty
                                        // catch keeps the default.
                                        if (moisnaissance > 0 && journaissance > 0)
                                        {
                                            try
                                            {
                                                datenaissance = StringSQL.FormatSQLDate(new DateTime(anneenaissance, moisnaissance, journaissance));
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // The separate parts are sent even when they did not form
                                        // a valid date, and the year sent is the raised one.
                                        AddFields(dicfds, "Année naissance", anneenaissance.ToString());
                                        AddFields(dicfds, "Mois naissance", moisnaissance.ToString());
                                        AddFields(dicfds, "Jour naissance", journaissance.ToString());

                                        // The family head's name, empty when the member is the
                                        // head.
                                        AddFields(dicfds, "Membre de", data.DataReader.GetString(index2++));

                                        // Loyalty points come from ca.vente, truncated toward
                                        // zero: 12.9 gives "12". The same value is written under
                                        // both field spellings.
                                        string pointfid = Convert.ToInt64(Math.Truncate(data.DataReader.GetDecimal(index2++))).ToString();
                                        AddFields(dicfds, "Points de fidélité", pointfid);
                                        AddFields(dicfds, "Point de fidélité", pointfid);

                                        AddFields(dicfds, "Date de création", data.DataReader.GetString(index2++));
                                        AddFields(dicfds, "Rue", data.DataReader.GetString(index2++));

                                        AddFields(dicfds, "Adresse postale", string.Format("{0} {1}", data.DataReader.GetString(index2++),
                                        data.DataReader.GetString(index2++)));

                                        AddFields(dicfds, "Langue", data.DataReader.GetString(index2++));
                                        // The department is derived as for stores. Here the field
                                        // is named Departement without the accent, so its key is
                                        // not the same as the store's Département.
                                        var postalcode = data.DataReader.GetString(index2++).Trim();
                                        var department = "";
                                        if (postalcode.Length > 2)
                                        {
                                            department = postalcode.Substring(0, 2);
                                        }

                                        AddFields(dicfds, "Code postal", postalcode);

                                        AddFields(dicfds, "Ville", data.DataReader.GetString(index2++));
                                        AddFields(dicfds, "Pays", data.DataReader.GetString(index2++));
                                        AddFields(dicfds, "Departement", department);

                                        // Column 27 is true when bit 1 of m.flag is clear; it is
                                        // sent as "oui", otherwise "non".
                                        AddFields(dicfds, "Abonné à la newsletter", data.DataReader.GetBoolean(index2++) ? "oui" : "non");
                                        // Always written empty, overwriting any value the contact
                                        // already had.
                                        AddFields(dicfds, "Date d'abonnement à la newsletter", "");

                                        AddFields(dicfds, "Civilité", data.DataReader.GetString(index2++));
                                        AddFields(dicfds, "Date de naissance", datenaissance);

                                        // Column 29 repeats fc.date_create, so both creation-date
                                        // fields receive the same value.
                                        AddFields(dicfds, "Date de creation du compte", data.DataReader.GetString(index2++));


                                        var lfds = new List<SplioUI.fields>();
                                        lfds.AddRange(dicfds.Values);

                                        contact.fields = lfds.ToArray();

                                        // Replaces whatever list membership the contact had with
                                        // the single list "0".
                                        contact.lists = new SplioUI.lists[] { new SplioUI.lists("0") };

                                        // The returned contact replaces the local one, so a later
                                        // log message shows what SetContact gave back.
                                        contact = poster.SetContact(contact);

                                        // The member's 'splio' cache rows are rewritten when the
                                        // current email is not among the cached keys, or when more
                                        // than one key was cached. They are deleted and a single
                                        // row holding the current email is inserted, so the next
                                        // run looks the contact up by that email first.
                                        if (!hs.Contains(email) || cles.Length > 1)
                                        {
                                            var linsts = new Instructions();
                                            linsts.Add(new InstructionDeleteWithCondition("cachemembre", "no_membre = {0} and prefix = 'splio'", new Field("no_membre", no_membre)));
                                            linsts.Add(new InsInsertMagic("cachemembre", new Field("no_membre", no_membre), new Field("prefix", "splio"), new Field("cle", email)));
                                            ctx.SendToReplicateur(linsts, RepPriorities.Urgent, JobTypes.Purge);
                                        }

                                        errorsendcount = 0;
                                    }
                                    catch (WebException ex)
                                    {
                                        var flderr = "";

                                        if (contact != null)
                                        {
                                            flderr = SerializableJSON<SplioUI.Contact>.ToJSON(contact);
                                        }
                                        ctx.Logs.Error(ex, "Exportation client splio : " + flderr);

                                        errorsendcount++;
                                        if (errorsendcount < 10)
                                        {
                                            Thread.Sleep(3000);
                                        }
                                        else
                                        {
                                            ctx.Logs.Error(ex, " Exportation client splio : trop d'erreur web");
                                            throw ex;
                                        }
                                        return;
                                    }
                                    catch (finexec)
                                    {
                                        if (StringSQL.FormatSQLDateTime(execute) != datemembre)
                                        {
                                            membre = "1";
                                        }
                                        ctx.AddLogWarning("client " + StringSQL.FormatSQLDateTime(execute));
                                        ctx.AddLogWarning("client " + datemembre);
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(execute))),
                                                              RepPriorities.Urgent, JobTypes.Action);
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", membre)),
                                                              RepPriorities.Urgent, JobTypes.Action);
                                        // A new finexec ends the reader. If it reaches the outer
                                        // handler wrapped as an inner exception, the chain walk
                                        // there still recognises it.
                                        throw new finexec();
                                    }
                                    catch (Exception ex)
                                    {
                                        var flderr = "";

                                        if (contact != null)
                                        {
                                            flderr = SerializableJSON<SplioUI.Contact>.ToJSON(contact);
                                        }
                                        ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation client splio : " + flderr);
                                    }
                                });

                                // After a full pass, the checkpoint becomes the last row's second
                                // and membre becomes "0", so the next run rereads the members of
                                // that last second once more.
                                ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datemembre'", StringSQL.FormatSQLDateTime(execute))),
                                                                     RepPriorities.Urgent, JobTypes.Action);
                                ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_membre'", "0")),
                                                                     RepPriorities.Urgent, JobTypes.Action);
                            }
                        }
                        catch (finexec)
                        {
                            // Passes the signal on, so the sale pass is skipped and the outer
                            // handler logs the stop.
                            throw new finexec();
                        }
                        #endregion

                        #region vente
                        // Product codes already found or created remotely during this run; a code
                        // handled once is not looked up again.
                        HashSet<string> codeexiste = new HashSet<string>();
                        try
                        {
                            // Emails whose sale rows are skipped for the rest of the pass: invalid
                            // addresses, and customers flagged when an order send fails with
                            // "customer unknown".
                            HashSet<string> erreurclient = new HashSet<string>();
                            execute = DateTime.UtcNow;
                            d = StringSQL.FromSQLDateTime(datevente);

                            // A ticket is one no_ligvte. Rows arrive ordered by change second and
                            // then no_ligvte, and a change in this value marks the end of the
                            // previous ticket's rows.
                            var oldno_ligvte = 0L;
                            // The order being assembled for the current ticket, or null when the
                            // ticket is skipped; id is passed to SetOrder along with it.
                            SplioUI.Order? order = null;
                            string? id = null;
                            // After the header columns of a new order are read, index2 ends at 8
                            // (date_vte), and the product columns 9 to 14 are read after it.
                            var index2 = 2;
                            var errorsendcount = 0;
                            // Product lines collected for the current order; the list is cleared
                            // at each new ticket.
                            List<SplioUI.products> dicProduit = new List<SplioUI.products>();
                            using (var c = ctx.GetNewConnexion())
                            {
                                // Selects sale lines that have a member email, a positive
                                // quantity, a positive line total and an article, and that changed
                                // after the checkpoint or in the same second with no_ligvte at
                                // least ligvte. Column 4 is the amount paid: the total minus
                                // settlements of type 'ea' or 'ra'. Columns 5 to 7 sum the
                                // positive tax, price and discount over all detail lines of the
                                // ticket. Column 9 is the article's smallest type 1 code.
                                c.SQLReader(string.Format(@"SELECT l.no_ligvte, m.mail, ma.code_magasin, d.t_lastmodif, 
                                                         l.pvtttc - COALESCE((SELECT SUM(mr.rg) FROM modreg as mr LEFT JOIN reglement as r USING(no_reglement) WHERE mr.no_ligvte = l.no_ligvte and r.type_reg IN('ea', 'ra' )), 0),
                                                         COALESCE((SELECT SUM(tva) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.tva > 0), 0),
                                                         COALESCE((SELECT SUM(pvt) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.pvt > 0), 0), 
                                                         COALESCE((SELECT SUM(remise) FROM detvte as d2 WHERE d2.no_ligvte = l.no_ligvte and d2.remise > 0), 0), 
                                                         e.date_vte,
                                                         (SELECT min(code) FROM code LEFT JOIN critcode as cc USING(no_code) LEFT JOIN article as a ON(a.no_critmod = cc.no_critmod and a.no_libtaille = cc.no_libtaille) WHERE a.no_article = d.no_article and type = 1), d.qt_vte, d.pv, d.tva, d.pvt, d.remise
                                FROM ligvte as l
                                LEFT JOIN detvte as d USING(no_ligvte)
                                LEFT JOIN entvte AS e USING(no_entvte)
                                LEFT JOIN magasin as ma USING(no_magasin)
                                LEFT JOIN carte As ca USING(no_carte)
                                LEFT JOIN membre as m  USING(no_membre)
                                WHERE m.mail != '' and d.qt_vte > 0 and l.pvtttc > 0 and d.no_article is not null and (date_trunc ('seconds', d.t_lastmodif) > '{0}' or (date_trunc ('seconds', d.t_lastmodif) >= '{0}') and l.no_ligvte >= {1}) ORDER BY  date_trunc ('seconds', d.t_lastmodif), l.no_ligvte", StringSQL.FormatSQLDateTime(d), ligvte), (data) =>
                                {
                                    var index = 0;
                                    try
                                    {

                                        // The position is recorded first, so skipped and failed
                                        // rows still move the checkpoint forward.
                                        execute = data.DataReader.GetDateTime(3);
                                        ligvte = data.DataReader.GetString(0);
                                        // Rows for an email already rejected are dropped before
                                        // any other check.
                                        if (erreurclient.Contains(data.DataReader.GetString(1)))
                                        {
                                            return;
                                        }

                                        var email = data.DataReader.GetString(1);
                                        if (!FormatString.IsMailForce(email))
                                        {
                                            ctx.Logs.Error("Vente Email invadide " + email);
                                            if (!erreurclient.Contains(email))
                                            {
                                                erreurclient.Add(email);
                                            }
                                            return;
                                        }
                                        ctx.Logs.Info("Vente " + email);

                                        var ticket = data.DataReader.GetInt64(0);

                                        // On a new ticket, the previous order is sent first, but
                                        // only when it holds at least one product line. Every
                                        // product code not yet in codeexiste is fetched and, when
                                        // missing remotely, created with only its extid before
                                        // SetOrder runs.
                                        if (oldno_ligvte != ticket)
                                        {
                                            if (order != null)
                                            {
                                                if (dicProduit.Count > 0)
                                                {
                                                    order.products = dicProduit.ToArray();
                                                    foreach (var dd in dicProduit)
                                                    {
                                                        if (!codeexiste.Contains(dd.extid))
                                                        {
                                                            var prod = poster.GetProduct(dd.extid);
                                                            if (prod == null)
                                                            {
                                                                prod = new SplioUI.Product();
                                                                prod.extid = dd.extid;
                                                                poster.SetProduct(prod);
                                                            }
                                                            codeexiste.Add(dd.extid);
                                                        }
                                                    }

                                                    try
                                                    {
                                                        // A web error on this send is logged and not
                                                        // retried; the order is dropped.
                                                        poster.SetOrder(order, id);
                                                    }catch(WebException ex)
                                                    {
                                                        var flderr = "";

                                                        if (order != null)
                                                        {
                                                            flderr = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                                        }
                                                        ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + flderr);
                                                        // The customer is added to erreurclient when the
                                                        // serialized order text contains "customer unknown",
                                                        // so that customer's later sale rows are skipped.
                                                        if(flderr.IndexOf("customer unknown") >= 0)
                                                        {
                                                            if (!erreurclient.Contains(order!.customer))
                                                            {
                                                                erreurclient.Add(order.customer);
                                                            }
                                                        }
                                                    }
                                                }

                                                order = null;
                                            }

                                            // The time check comes after the previous order has
                                            // been sent and before the new ticket is started, so a
                                            // stop saves a position at the start of a ticket that
                                            // has not been sent.
                                            maxexecution();

                                            // An order that already exists remotely is not sent
                                            // again: order stays null, and every row of that
                                            // ticket returns below.
                                            var ord = poster.GetOrder(ticket.ToString());
                                            if (ord == null)
                                            {
                                                order = new SplioUI.Order();

                                                order.extid = ticket.ToString();
                                                order.customer = data.DataReader.GetString(1);
                                                order.id_store = data.DataReader.GetString(2);
                                                id = null;
                                            }
                                            else
                                            {
                                                order = ord;
                                                id = order.extid;
                                                order = null;
                                            }

                                            if (order != null)
                                            {
                                                // Header values are read with pre-increment from
                                                // column 4 onward: paid amount (4), tax (5), total
                                                // (6), discount (7), date (8).
                                                index2 = 3;
                                                var dicfds = new Dictionary<string, SplioUI.fields>();
                                                // Decimal commas become dots: "12,50" is sent as
                                                // "12.50".
                                                AddFields(dicfds, "Montant Payé", data.DataReader.GetString(++index2).Replace(',', '.'));
                                                order.tax_amount = data.DataReader.GetDecimal(++index2);
                                                // Column 5 is read twice: as a decimal for
                                                // tax_amount and as text for the Taxe field.
                                                AddFields(dicfds, "Taxe", data.DataReader.GetString(index2).Replace(',', '.'));
                                                AddFields(dicfds, "Devise", "Euros");
                                                order.total_price = data.DataReader.GetDecimal(++index2);
                                                order.shipping_amount = 0;
                                                order.discount_amount = data.DataReader.GetDecimal(++index2);
                                                order.currency = "EUR";
                                                order.order_completed = "1";
                                                order.date_order = StringSQL.FormatSQLDate(data.DataReader.GetDateTime(++index2));
                                                var lfds = new List<SplioUI.fields>();
                                                lfds.AddRange(dicfds.Values);
                                                order.fields = lfds.ToArray();
                                            }

                                            oldno_ligvte = ticket;
                                            dicProduit.Clear();
                                        }

                                        // Rows of a ticket being skipped stop here.
                                        if (order == null)
                                        {
                                            return;
                                        }

                                        var product = new SplioUI.products();

                                        // The product columns follow the header: code (9),
                                        // quantity (10), unit price (11), tax (12), line total
                                        // (13), discount (14).
                                        index = index2;
                                        var ean = data.DataReader.GetString(++index);
                                        // Only a line with a code becomes a product; the code is
                                        // trimmed and used as the product extid.
                                        if (ean != null)
                                        {
                                            ean = ean.Trim();
                                            product.extid = ean;
                                            product.quantity = data.DataReader.GetInt32(++index);
                                            product.unit_price = data.DataReader.GetDecimal(++index);
                                            product.tax_amount = data.DataReader.GetDecimal(++index);
                                            product.total_line_amount = data.DataReader.GetDecimal(++index);
                                            product.discount_amount = data.DataReader.GetDecimal(++index);
                                            product.currency = "EUR";
                                            dicProduit.Add(product);
                                        }
                                        errorsendcount = 0;
                                    }
                                    catch (WebException ex)
                                    {
                                        var flderr = "";
                                        
                                        if (order != null)
                                        {
                                            flderr = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                        }

                                        errorsendcount++;
                                        if (errorsendcount < 10)
                                        {
                                            Thread.Sleep(3000);
                                        }
                                        else
                                        {
                                            ctx.Logs.Error(ex, " Exportation vente splio : trop d'erreur web");
                                            throw ex;
                                        }
                                        return;
                                    }
                                    catch (finexec)
                                    {
                                        // If the stop happened on a later second than the stored
                                        // checkpoint, the ticket number is reset to 1, as in the
                                        // member pass. The stop comes on the first row of a ticket,
                                        // once the previous one is sent. The ticket is picked up again next
                                        // run, and whether it is sent depends on the check against
                                        // tickets already on the platform.
                                        if (StringSQL.FormatSQLDateTime(execute) != datevente)
                                        {
                                            ligvte = "1";
                                        }
                                        ctx.AddLogWarning("Vente " + StringSQL.FormatSQLDateTime(execute));
                                        ctx.AddLogWarning("Vente " + datevente);

                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_ligvte'", ligvte)),
                                                             RepPriorities.Urgent, JobTypes.Action);
                                        ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(execute))),
                                        RepPriorities.Urgent, JobTypes.Action);
                                        throw new finexec();
                                    }
                                    catch (Exception ex)
                                    {
                                        var flderr = "";

                                        if (order != null)
                                        {
                                            flderr = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                        }
                                        ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + flderr );
                                    }
                                
                                });
                                // The last ticket has no following row to trigger its send, so it
                                // is sent here. Unlike the send at a ticket change, this one does
                                // not require a product line, and any error is only logged.
                                try
                                {
                                    if (order != null)
                                    {
                                        order.products = dicProduit.ToArray();
                                        foreach (var dd in dicProduit)
                                        {
                                            if (!codeexiste.Contains(dd.extid))
                                            {
                                                var prod = poster.GetProduct(dd.extid);
                                                if (prod == null)
                                                {
                                                    prod = new SplioUI.Product();
                                                    prod.extid = dd.extid;
                                                    poster.SetProduct(prod);
                                                }
                                                codeexiste.Add(dd.extid);
                                            }
                                        }
                                        poster.SetOrder(order, id);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    var flderr = "";

                                    if (order != null)
                                    {
                                        flderr = SerializableJSON<SplioUI.Order>.ToJSON(order);
                                    }
                                    ctx.Logs.Error(ex, ex.GetType().ToString() + " Exportation vente splio : " + flderr);
                                }
                               
                                // The checkpoint becomes the change time of the last row read, or
                                // the pass start when no row matched. splio_ligvte is written as
                                // the literal '0', so the last second is read again on the next
                                // run.
                                ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '{0}' WHERE data_name = 'splio_datevente'", StringSQL.FormatSQLDateTime(execute))),
                                                                     RepPriorities.Urgent, JobTypes.Action);
                                ctx.SendToReplicateur(new InstSQL(string.Format("UPDATE internaldatas SET data_value = '0' WHERE data_name = '" +
                                                                     "splio_ligvte'", ligvte)),
                                                                     RepPriorities.Urgent, JobTypes.Action);
                            }
                        }
                        catch (finexec)
                        {
                            // Passes the signal on to the outer handler, which logs the stop.
                            throw new finexec();
                        }
                        #endregion

                        // Logged only when all three passes finish within the time limit.
                        ctx.Logs.Info("Full splio");
                    }
                    catch (finexec)
                    {
                        // The time limit is logged as information; the pass that stopped has
                        // already saved its position.
                        ctx.Logs.Info("Spilo time 10mm");
                    }
                    catch (Exception ex)
                    {
                        // finexec can also arrive as an inner exception of another exception. The
                        // loop walks the chain so that a timed stop is still logged as
                        // information.
                        Exception current = ex;
                        while (current.InnerException != null)
                        {
                            if (current.InnerException is finexec)
                            {
                                ctx.Logs.Info("Spilo time 10mm");
                                break;
                            }

                            current = current.InnerException;
                        }

                        // This is true only when the loop ran to the end of the chain without
                        // finding finexec, since the break leaves current pointing at the wrapper.
                        if (current.InnerException == null)
                        {
                            ctx.Logs.Error(ex);
                        }
                    }
            }
        }

        /// <summary>
        /// Case-insensitive insert or update keyed by the lower-case name. A new field keeps Cle as
        /// given; an existing one keeps its stored name and only gets the new value. Example: once
        /// a contact field "ville" is indexed, AddFields(dicfds, "Ville", "Lyon") changes its value
        /// and the field stays named "ville".
        /// </summary>
        private void AddFields(Dictionary<string, SplioUI.fields> dicfds, string Cle, string Valeur)
        {
            if (!dicfds.ContainsKey(Cle.ToLower()))
            {
                SplioUI.fields fds = new SplioUI.fields();
                fds.name = Cle;
                fds.value = Valeur;
                dicfds.Add(Cle.ToLower(), fds);
            }
            else
            {
                dicfds[Cle.ToLower()].value = Valeur;
            }
        }

        /// <summary>
        /// Checks the Minutes part of the time elapsed since _Datedeb: at 9 min 59 s it is 9 and
        /// nothing happens; at 10 min it is 10 and finexec is thrown. Only the member and sale
        /// passes call it, so the store pass has no time limit.
        /// </summary>
        void maxexecution()
        {
            if((DateTime.UtcNow - _Datedeb).Minutes >= 10){
                throw new finexec();                
            }
        }
    }
}
