/*
 * Creates, loads, checks, saves and prints invoices that bill either retail sale lines (ligvte) or
 * stock movements (mvtmagasin), from one emitter (store or company) to one receiver (member,
 * family, store, company, or a typed address only). Static entry points find or create the invoice
 * for one line or movement, batch-build periodic invoices from user parameters, and turn invoice
 * numbers into CustomReport objects grouped by report format. An instance keeps the facture row in
 * _Facture, with child tables for linked items, per-rate VAT totals and the seller's revision
 * record. _DicMvtMagasin and _DicLigVte mirror the link rows and must stay in step with them. The
 * pre-save handler fills the invoice type, numbering data, buyer address and tax totals; a signing
 * instruction is queued after the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepMetier;
using RepGestionBase;
using RepCommon;
using RepCommon.Constantes;
using TemplateObjet;
using TemplateObjet.API;
using logger;
using RepGestionBase.Replication;
using RepGestionSQL;
using piu_Systeme;
using torbeZo;
using MetierPays = ralrifen_Systeme.MetierPays;
using norteRo.Metier.BaseSetup;
using LoadResources;
using CustomReports;
using CustomReports.Description;

using ManagedReports.Elements;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Business object for one invoice. Its state lives in the TClassTable _Facture built by
    /// NewClass, and the constructor hooks load and save events that keep the link dictionaries and
    /// the computed columns consistent.
    /// </summary>
    public class MetierFacture : CMetier
    {
        /// <summary>
        /// Root row of table facture, created in NewClass. Every getter and setter reads or writes
        /// its columns, and its child tables (mvtmagasinfacture, ligvtefacture, tvafacture,
        /// rev_entite) come from Ref_Facture's construction handler.
        /// </summary>
        private TClassTable _Facture;
        /// <summary>
        /// Receiver kind. It is set after load from whichever receiver column is filled, and by
        /// SetTypeRecepteurFacture, which refuses a change outside creation or while replacing an
        /// invoice.
        /// </summary>
        private TypeRecepteurFacture _Type;
        public long SelectedAddr;
        /// <summary>
        /// True when this object replaces an existing invoice (no_last_facture set). ListCheckData
        /// then skips the rule that an invoice needs at least one linked item, and changes of
        /// receiver kind or invoice type are refused.
        /// </summary>
        private bool _Annulation;

        #region CustomReports
        /// <summary>
        /// Queues, rather than runs, an update that stamps dateimpression with the current time on
        /// the listed invoices whose stamp is null or earlier. The update goes to the replicator at
        /// Sql priority, and Nos are joined into an IN list by StringSQL.GenerationIN.
        /// </summary>
        public static void SetFacturesPrinted(ContexteMetier ctx, IEnumerable<string> Nos)
        {
            InstructionUpdateWithCondition iduc = new InstructionUpdateWithCondition("facture",
                new Field[] { new Field("dateimpression", DateTime.Now) },
                string.Format("no_facture IN ({0}) AND (dateimpression < '{1}' OR dateimpression IS NULL)", StringSQL.GenerationIN(Nos), StringSQL.FormatSQLDate(DateTime.Now)), false);
            iduc.Erreur = false;
            Instructions ins = new Instructions();
            ins.Add(iduc);
            ctx.SendToReplicateur(ins, RepPriorities.Sql, JobTypes.ReplicateDatabase);
        }

        #region outils de détermination du rapport à imprimer
        /// <summary>
        /// Finds the report name stored in user parameters for a format key, widening the key step
        /// by step, then loads that report's configuration. Example for "FACTURE_INT_TPS_2": no
        /// becomes "2", and the lookups try facture_int_tps_2, facture_tps_2, facture_detail_int_2
        /// and facture_detail_2. If all are empty, the method recurses with no "1" and ends at
        /// facture_detail_int_1 and facture_detail_1. It returns null when nothing is found.
        /// </summary>
        static CustomReportDesc ObtainFactureFormat(ContexteMetier ctx, string searchedFormatName, string no = null)
        {
            string factureFormatNameMagasin;
            if (no == null)
            {
                // When no is not given, it is the text after the last underscore of the key,
                // normally the NumFormatFacture suffix. With no underscore, LastIndexOf gives -1
                // and no becomes the whole key.
                int index = searchedFormatName.LastIndexOf('_');
                no = searchedFormatName.Substring(index + 1, searchedFormatName.Length - index - 1);
            }
            // Parameter names are looked up in lower case, so keys that callers build in upper
            // case still match.
            searchedFormatName = searchedFormatName.ToLower();
            factureFormatNameMagasin = ctx.UserParams.GetString(CustomReport.GetParamName(searchedFormatName));
            if (factureFormatNameMagasin == null || factureFormatNameMagasin == "")
            {
                string factFormatBaseName = searchedFormatName;
                // Removing the _int_ marker lets an international format fall back to the domestic
                // one for the same country and number, e.g. facture_int_tps_2 becomes
                // facture_tps_2.
                if (factFormatBaseName.Contains("_int_"))
                    factFormatBaseName = factFormatBaseName.Replace("_int_", "_");
                factureFormatNameMagasin = ctx.UserParams.GetString(CustomReport.GetParamName(factFormatBaseName));
                if (factureFormatNameMagasin == null || factureFormatNameMagasin == "")
                {
                    // Last step before changing the number: the detail format for this number,
                    // tried in its international form first when the key is international.
                    if (searchedFormatName.Contains("_int_"))
                    {
                        factureFormatNameMagasin = ctx.UserParams.GetString(CustomReport.GetParamName("facture_detail_int_" + no));
                        if (factureFormatNameMagasin == null || factureFormatNameMagasin == "")
                            factureFormatNameMagasin = ctx.UserParams.GetString(CustomReport.GetParamName("facture_detail_" + no));
                    }
                    else
                        factureFormatNameMagasin = ctx.UserParams.GetString(CustomReport.GetParamName("facture_detail_" + no));

                    if (factureFormatNameMagasin == null || factureFormatNameMagasin == "")
                    {
                        // Retries with number "1". The no != "1" test stops the recursion after
                        // one level, so at most two rounds of lookups run.
                        if (no != "1")
                            return ObtainFactureFormat(ctx, searchedFormatName, "1");
                    }
                }
            }
            // A found name is turned into a report description by
            // CustomReport.GetConfigurationFor. A missing or empty name yields null, which callers
            // treat as no configured template.
            if (factureFormatNameMagasin != null && factureFormatNameMagasin != "")
                return CustomReport.GetConfigurationFor(ctx, factureFormatNameMagasin, true);
            return null;
        }
        /// <summary>
        /// Chooses the report configuration for an unprinted invoice summarised by InfosFacture, as
        /// built by GetFacturesNotPrintedForType. As a side effect it marks that invoice printed
        /// through SetFacturesPrinted before the lookup runs. The key is the base name, plus "_INT"
        /// when International() is true, plus the country suffix, plus "_" and NumFormatFacture.
        /// Example: FACTURE_GROS_INT_TVH_2.
        /// </summary>
        public static CustomReportDesc GetCustomReportDescFromFactureInfo(ContexteMetier Contexte, InfosFacture Infos)
        {
            string searchedFormatName = "";
            string numformat = "_" + Contexte.UserParams.LocalComportement.NumFormatFacture;
            string strint = "";
            if (Infos.International()) strint = "_INT";

            // Member and family receivers give a retail or wholesale name, depending on linked
            // movements; store and company receivers fall to FACTURE_INTERNE.
            if (Infos.Type == TypeRecepteurFacture.Client || Infos.Type == TypeRecepteurFacture.Famille)
            {
                if (Infos.NbMvtMagasin > 0)     // Si des mouvements sont liés à la facture, c'est une facture de gros
                    searchedFormatName = "FACTURE_GROS";
                else                            // Sinon, c'est une facture de détail
                    searchedFormatName = "FACTURE_DETAIL";
            }
            else if (Infos.Type == TypeRecepteurFacture.Famille)
                searchedFormatName = "FACTURE_DETAIL";
            else
                searchedFormatName = "FACTURE_INTERNE";
            SetFacturesPrinted(Contexte, new string[] { Infos.NoFacture.ToString() });
            // Country used for the suffix: the receiver's, replaced by the emitter store's when
            // that is non-zero, replaced in turn by the emitter company's when that is non-zero. A
            // non-zero company country therefore wins.
            long NoPays = 0;
            if (Infos.NoPaysCli != 0)
                NoPays = Infos.NoPaysCli;
            if (Infos.NoPaysMag != 0)
                NoPays = Infos.NoPaysMag;
            if (Infos.NoPaysSoc != 0)
                NoPays = Infos.NoPaysSoc;
            // GetPaysNomFacture returns "" for unlisted countries, so the key then has no country
            // part between the marker and the number.
            string paysstr = GetPaysNomFacture(NoPays);
            searchedFormatName = searchedFormatName + strint + paysstr + numformat;
            return ObtainFactureFormat(Contexte, searchedFormatName);
        }
        #endregion

        /// <summary>
        /// Builds one CustomReport per distinct format key for the given invoice numbers. Each
        /// invoice is loaded and its ticket counter bumped. Its key comes from its stored type,
        /// from whether the buyer and seller country names differ, and from the emitter's country.
        /// Invoices sharing a key are built together in one report. A null list returns null and an
        /// empty list returns an empty array. ModeEcole ends true if any invoice was made in school
        /// mode.
        /// </summary>
        public static CustomReport[] GetFacturesReports(ContexteMetier ctx, IEnumerable<string> noFactures, ref bool ModeEcole, EMElementLibrary library = null)
        {
            if (noFactures == null)
                return null;
            // ModeEcole is reset only after the null check, so a null list leaves the caller's
            // value unchanged.
            ModeEcole = false;
            List<CustomReport> Reports = new List<CustomReport>();
            Dictionary<string, List<string>> FactsByReport = new Dictionary<string, List<string>>();
            foreach (string nofact in noFactures)
            {
                MetierFacture mf = MetierFacture.LoadFromNoFacture(ctx, nofact);
                // Runs for each invoice before grouping. It queues the ticket increment and, for
                // an invoice whose stored ticket is above zero, a duplicata record.
                CompteTicket(ctx, Convert.ToInt64(nofact));
                ModeEcole = mf.GetModeEcole().Value | ModeEcole;
                string numformat = "_" + ctx.UserParams.LocalComportement.NumFormatFacture;
                string strint = "";
                // Country names are compared after ToLower, so case does not matter. A buyer
                // country text that differs from the seller's revision-entity country adds the
                // _INT marker.
                if (mf.GetFactureAcPays().ToLower() != mf.GetFactureVdPays().ToLower())
                    strint = "_INT";
                string searchedFormatName = "";
                // Directe, or any value outside the three sale types, raises
                // NotImplementedException and stops the whole batch.
                switch (mf.GetFactureType())
                {
                    case TypeFacture.VteDetail:
                        searchedFormatName = "FACTURE_DETAIL";
                        break;
                    case TypeFacture.VteEnGros:
                        searchedFormatName = "FACTURE_GROS";
                        break;
                    case TypeFacture.VteInterne:
                        searchedFormatName = "FACTURE_INTERNE";
                        break;
                    default:
                        throw new NotImplementedException();
                }
                // GetNoPays returns the emitter company's country, or the emitter store's country
                // when no company emitter is set.
                string paysstr = GetPaysNomFacture(mf.GetNoPays(ctx));
                searchedFormatName = searchedFormatName + strint + paysstr + numformat;
                // Grouping example: invoices 7 and 9, both keyed FACTURE_DETAIL_TPS_1, end up in
                // one list, so one report is built carrying both numbers.
                if (!FactsByReport.ContainsKey(searchedFormatName))
                    FactsByReport.Add(searchedFormatName, new List<string>());
                FactsByReport[searchedFormatName].Add(nofact);
            }
            if (FactsByReport.Count > 0)
            {
                // The element library is built from the database only when the caller passed none
                // and there is something to print. One library is then shared by all reports built
                // in this call.
                if(library == null)
                library = EMElementLibrary.CreateFromBdd(ctx);
                foreach (KeyValuePair<string, List<string>> pair in FactsByReport)
                {
                    CustomReportDesc FactConfig = ObtainFactureFormat(ctx, pair.Key);
                    if (FactConfig != null)
                    {
                        CustomReport cr = new CustomReport(FactConfig);
                        cr.Build(ctx, library, null, pair.Value.ToArray());
                        Reports.Add(cr);
                    }
                    else
                    {
                        // A key with no configuration aborts the whole call with a translated
                        // message, so no invoice in the batch reaches SetFacturesPrinted below.
                        throw new Exception(LoadPack.Translate("Aucun modèle de document défini pour l'impression des factures !"));
                    }
                }
            }
            // Printed stamps are queued only after every report has been built.
            foreach (KeyValuePair<string, List<string>> pair in FactsByReport)
            {
                MetierFacture.SetFacturesPrinted(ctx, pair.Value);
            }
            return Reports.ToArray();
        }

        /// <summary>
        /// Maps a country number to the suffix used in report keys. The listed case values fall
        /// into the tax-named groups (_TPS, _TPSTVP, _TVH, _TPSTVQ) or the named-country groups
        /// shown. Any other number, including 0, yields an empty suffix.
        /// </summary>
        public static string GetPaysNomFacture(long no_pays)
        {
            string paysstr = "";
            switch (no_pays)
            {
                case 0x0008C000:
                case 0x000B4000:
                case 0x003E8000:
                case 0x003EC000:
                    paysstr = "_TPS";
                    break;
                case 0x00090000:
                case 0x00098000:
                case 0x000AC000:
                    paysstr = "_TPSTVP";
                    break;
                case 0x00094000:
                case 0x0009C000:
                case 0x000A0000:
                case 0x000A4000:
                case 0x000B0000:
                    paysstr = "_TVH";
                    break;
                case 0x000A8000:
                    paysstr = "_TPSTVQ";
                    break;
                case 0x00274000:
                    paysstr = "_LUXEMBOURG";
                    break;
                case 0x00050000:
                    paysstr = "_BELGIQUE";
                    break;
                case 0x00378000:
                    paysstr = "_SUISSE";
                    break;
                default:
                    paysstr = "";
                    break;
            }
            return paysstr;
        }

        /// <summary>
        /// Retourne le rapport prêt à l'impression
        /// </summary>
        /// <param name="ctx">Contexte metier global</param>
        /// <returns>Le rapport généré</returns>
        public CustomReport GetFactureReport(ContexteMetier ctx, ref bool ModeEcole, EMElementLibrary library = null)
        {
            // Wraps this invoice's number in a one-element list. The ticket counting and printed
            // stamp done by GetFacturesReports apply to this invoice as well.
            CustomReport[] report_list = GetFacturesReports(ctx, new string[] { Convert.ToString(GetFactureNoFacture()) }, ref ModeEcole, library);
            if (report_list.Length <= 0) return null;
            return report_list[0];
        }
        #endregion
        #region CreateOrFacture
        /// <summary>
        /// Turns an identifier string into a numeric SQL literal: the text is trimmed and
        /// re-printed from a long, e.g. " 42 " gives 42. Null or non-numeric text gives NULL, and a
        /// comparison such as no_ligvte = NULL matches no row in SQL, so the lookup then finds
        /// nothing.
        /// </summary>
        private static string SqlNo(string No)
        {
            long value;
            if (No != null && long.TryParse(No.Trim(), out value))
                return value.ToString();
            return "NULL";
        }
        /// <summary>
        /// Returns the invoice number linked to a sale line, or "" when there is none. With
        /// IgnoreCanceled, only invoices whose t_annulation is false count; otherwise any link
        /// does. The callback reads each result row without calling Read itself, so with several
        /// rows the last one read wins.
        /// </summary>
        public static string GetNoFactureFromLigVte(ContexteMetier ctx, string no_ligvte, bool IgnoreCanceled)
        {
            string no_facture = "";
            string sqlstr = "";
            if (IgnoreCanceled)
                sqlstr = string.Format("SELECT facture.no_facture FROM ligvtefacture LEFT JOIN facture ON (ligvtefacture.no_facture = facture.no_facture) WHERE t_annulation = false AND no_ligvte = {0}", SqlNo(no_ligvte));
            else
                sqlstr = string.Format("SELECT no_facture FROM ligvtefacture WHERE no_ligvte = {0}", SqlNo(no_ligvte));
            ctx.SQLReader(sqlstr, delegate(SQLReaderResult data)
             {
                 no_facture = data.DataReader.GetString(0);
             });
            return no_facture;
        }
        /// <summary>
        /// Returns the invoice for a sale line, creating it first when none exists. A new invoice
        /// has no receiver entity, only the typed address, and its emitter is the line's store or
        /// company as chosen by the FactCliMode parameter. It returns null for an empty line
        /// number, a missing store or company, an incomplete address, or any ListCheckData code. An
        /// existing invoice is returned without using the address arguments.
        /// </summary>
        public static MetierFacture CreateOrFacture(ContexteMetier ctx, string no_ligvte, string NomClient, string Addr1, string Addr2, string Addr3, string Ville, string CodePostal, string Pays, string RaisonSociale, string NAF, string siret, string tva_intra, bool IgnoreCanceled)
        {
            if (no_ligvte == null || no_ligvte == "")
                return null;
            string no_facture = GetNoFactureFromLigVte(ctx, no_ligvte, IgnoreCanceled);
            // Read before the existence test but used only when creating. Values other than
            // Societe or Magasin make creation throw NotImplementedException.
            ModeFacturationMembre ModeCli = (ModeFacturationMembre)ctx.UserParams.GetValue("FactCliMode");
            if (no_facture == "")
            {
                long no_magasin = 0;
                long no_societe = 0;
                // Reads the sale header's store and that store's company for the line. When no row
                // comes back, both stay 0 and the method returns null.
                SQLDirectReader sqlReader = new SQLDirectReader(ctx.Pool, string.Format("SELECT e.no_magasin, m.no_societe FROM ligvte AS l LEFT JOIN entvte AS e ON (e.no_entvte = l.no_entvte) LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) WHERE l.no_ligvte = {0}", SqlNo(no_ligvte)));
                sqlReader.OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                    {
                        while (result.DataReader.Read())
                        {
                            no_magasin = result.DataReader.GetInt64(0);
                            no_societe = result.DataReader.GetInt64(1);
                        }
                    });
                sqlReader.Execute(ctx.ProgressTraitment);
                // Address rule: a name or a company name, plus a postcode, city and country, all
                // non-empty. ListCheckData applies the same rule (code 4) to an invoice with no
                // receiver entity.
                if (no_magasin == 0 || no_societe == 0 || ((NomClient == "" && RaisonSociale == "") || CodePostal == "" || Ville == "" || Pays == ""))
                    return null;
                MetierFacture mfacture = new MetierFacture();

                // The due date is today; SetFactureDateExigibilite keeps only the date part.
                mfacture.SetFactureDateExigibilite(DateTime.Now);
                mfacture.SetFactureAcNom(NomClient);
                mfacture.SetFactureAcAddr1(Addr1);
                mfacture.SetFactureAcAddr2(Addr2);
                mfacture.SetFactureAcAddr3(Addr3);
                mfacture.SetFactureAcCodePoste(CodePostal);
                mfacture.SetFactureAcVille(Ville);
                mfacture.SetFactureAcPays(Pays);
                mfacture.SetFactureAcRaisonSociale(RaisonSociale);
                mfacture.SetFactureAcCodeNaf(NAF);
                mfacture.SetFactureAcSiret(siret);
                mfacture.SetFactureAcTvaintra(tva_intra);
                switch (ModeCli)
                {
                    case ModeFacturationMembre.Societe:
                        mfacture.SetFactureNoSocieteE(no_societe);
                        break;
                    case ModeFacturationMembre.Magasin:
                        mfacture.SetFactureNoMagasinE(no_magasin);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                // AddLigVte returns null without adding when the line is already on a live
                // invoice, or is canceled or reversed. It throws when the line has no billable
                // detail.
                mfacture.AddLigVte(ctx, Convert.ToInt64(no_ligvte));
                // ListCheckData runs before saving, so invalid data yields null rather than an
                // exception. For wholesale or internal types, or with a company name set, it also
                // refreshes the buyer fields through _ForceAC.
                if (mfacture.ListCheckData(ctx).Count > 0)
                    return null;
                // Sauvegarde fires the pre-save handler set in the constructor, which fills the
                // numbering data and totals. The new number is then read back, and the invoice is
                // reloaded from the database.
                mfacture.Sauvegarde(ctx, true);
                no_facture = mfacture.GetFactureNoFacture().ToString();
            }
            // Reloading through LoadFromNoFacture gives the caller the same kind of object whether
            // the invoice was found or just created.
            return LoadFromNoFacture(ctx, no_facture);
        }

        /// <summary>
        /// Same find-or-create flow, but the receiver is a member: the no_membre argument when
        /// given, otherwise the member of the card used on the sale line. Address arguments default
        /// to null and are written as given. _ForceAC later refills the buyer fields from the
        /// member, during validation or in the pre-save handler.
        /// </summary>
        public static MetierFacture CreateOrFacture(ContexteMetier ctx, string no_ligvte, bool IgnoreCanceled, string no_membre = null, string NomClient = null, string Addr1 = null, string Addr2 = null, string Addr3 = null, string Ville = null, string CodePostal = null, string Pays = null, string RaisonSociale = null, string NAF = null, string siret = null, string tva_intra = null)
        {
            if (no_ligvte == null || no_ligvte == "")
                return null;
            string no_facture = GetNoFactureFromLigVte(ctx, no_ligvte, IgnoreCanceled);
            ModeFacturationMembre ModeCli = (ModeFacturationMembre)ctx.UserParams.GetValue("FactCliMode");
            if (no_facture == "")
            {
                long no_magasin = 0;
                long no_societe = 0;
                SQLDirectReader sqlReader = new SQLDirectReader(ctx.Pool, string.Format("SELECT c.no_membre, e.no_magasin, m.no_societe FROM ligvte AS l LEFT JOIN carte AS c ON (c.no_carte = l.no_carte) LEFT JOIN entvte AS e ON (e.no_entvte = l.no_entvte) LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) WHERE l.no_ligvte = {0}", SqlNo(no_ligvte)));
                sqlReader.OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                {
                    while (result.DataReader.Read())
                    {
                        // A caller-supplied no_membre is kept; the card's member is used only when
                        // none was passed.
                        if (no_membre == null)
                            no_membre = result.DataReader.GetString(0);
                        no_magasin = result.DataReader.GetInt64(1);
                        no_societe = result.DataReader.GetInt64(2);
                    }
                });
                sqlReader.Execute(ctx.ProgressTraitment);
                // No address test here: the member supplies the receiver, so only a store, a
                // company and a member are required.
                if (no_magasin == 0 || no_societe == 0 || no_membre == null)
                    return null;
                MetierFacture mfacture = new MetierFacture();

                mfacture.SetFactureDateExigibilite(DateTime.Now);
                // Setting the member also sets the receiver kind to Client and, through
                // SetTypeRecepteurFacture, the invoice type to VteDetail.
                mfacture.SetFactureNoMembre(Convert.ToInt64(no_membre));
                mfacture.SetFactureAcNom(NomClient);
                mfacture.SetFactureAcAddr1(Addr1);
                mfacture.SetFactureAcAddr2(Addr2);
                mfacture.SetFactureAcAddr3(Addr3);
                mfacture.SetFactureAcCodePoste(CodePostal);
                mfacture.SetFactureAcVille(Ville);
                mfacture.SetFactureAcPays(Pays);
                mfacture.SetFactureAcRaisonSociale(RaisonSociale);
                mfacture.SetFactureAcCodeNaf(NAF);
                mfacture.SetFactureAcSiret(siret);
                mfacture.SetFactureAcTvaintra(tva_intra);
                switch (ModeCli)
                {
                    case ModeFacturationMembre.Societe:
                        mfacture.SetFactureNoSocieteE(no_societe);
                        break;
                    case ModeFacturationMembre.Magasin:
                        mfacture.SetFactureNoMagasinE(no_magasin);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                mfacture.AddLigVte(ctx, Convert.ToInt64(no_ligvte));
                if (mfacture.ListCheckData(ctx).Count > 0)
                    return null;
                mfacture.Sauvegarde(ctx, true);
                no_facture = mfacture.GetFactureNoFacture().ToString();
            }
            return LoadFromNoFacture(ctx, no_facture);
        }
        /// <summary>
        /// Returns the invoice number linked to a stock movement, creating an invoice when the
        /// movement has none. The first query has no t_annulation filter, so a link to a canceled
        /// invoice is still returned. EmissionStock movements give an internal invoice between
        /// stores or companies; VenteClient movements give a wholesale invoice to the movement's
        /// member. It returns null for an empty number, any other movement type, missing ids, or an
        /// exception from AddMvtMagasin.
        /// </summary>
        public static string CreateOrReturnNoFactureTra(ContexteMetier ctx, string no_mvtmagasin)
        {
            if (no_mvtmagasin == null || no_mvtmagasin == "")
                return null;
            string no_facture = null;
            SQLDirectReader sqlReader1 = new SQLDirectReader(ctx.Pool, string.Format("SELECT no_facture FROM mvtmagasinfacture WHERE no_mvtmagasin = {0}", SqlNo(no_mvtmagasin)));
            sqlReader1.OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
            {
                while (result.DataReader.Read())
                    no_facture = result.DataReader.GetString(0);
            });
            sqlReader1.Execute(ctx.ProgressTraitment);
            if (no_facture == null)
            {
                // FactTraMode picks store or company level for internal transfers;
                // FactTraMembreMode picks it for wholesale sales to members.
                ModeFacturationTra modeTra = (ModeFacturationTra)ctx.UserParams.GetValue("FactTraMode");
                ModeFacturationTra modeGros = (ModeFacturationTra)ctx.UserParams.GetValue("FactTraMembreMode");
                long no_emet = 0;
                long no_recept = 0;
                bool gros = false;
                // Only movements with maj equal to OpMaj.Stock are read; for any other movement no
                // row comes back, the ids stay 0 and the method returns null.
                string sqlstr = string.Format("SELECT mm.no_magasin, mage.no_societe, mm.typeent, mm.no_magasinlien, magr.no_societe, me.no_membre, mm.maj FROM mvtmagasin AS mm LEFT JOIN magasin AS mage ON (mm.no_magasin = mage.no_magasin) LEFT JOIN magasin AS magr ON (mm.no_magasinlien = magr.no_magasin) LEFT JOIN mvtent AS me ON (mm.no_mvtent = me.no_mvtent) WHERE mm.no_mvtmagasin = {0} AND mm.maj = {1}", SqlNo(no_mvtmagasin), (int)OpMaj.Stock);
                SQLDirectReader sqlReader = new SQLDirectReader(ctx.Pool, sqlstr);
                sqlReader.OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                {
                    while (result.DataReader.Read())
                    {
                        // Column map: 0 emitter store, 1 its company, 2 typeent, 3 linked store, 4
                        // its company, 5 member of the movement header. Example: EmissionStock
                        // with FactTraMode Magasin takes columns 0 and 3; with Societe it takes
                        // columns 1 and 4.
                        switch ((MetierMvt.TypeRealMvt)result.DataReader.GetInt32(2))
                        {
                            case MetierMvt.TypeRealMvt.EmissionStock:
                                if (modeTra == ModeFacturationTra.Magasin)
                                {
                                    no_emet = result.DataReader.GetInt64(0);
                                    no_recept = result.DataReader.GetInt64(3);
                                }
                                else
                                {
                                    no_emet = result.DataReader.GetInt64(1);
                                    no_recept = result.DataReader.GetInt64(4);
                                }
                                break;
                            case MetierMvt.TypeRealMvt.VenteClient:
                                // VenteClient: the receiver is the member in column 5 in both
                                // branches, and only the emitter level follows modeGros.
                                gros = true;
                                if (modeGros == ModeFacturationTra.Magasin)
                                {
                                    no_emet = result.DataReader.GetInt64(0);
                                    no_recept = result.DataReader.GetInt64(5);
                                }
                                else
                                {
                                    no_emet = result.DataReader.GetInt64(1);
                                    no_recept = result.DataReader.GetInt64(5);
                                }
                                break;
                        }
                    }
                });
                sqlReader.Execute(ctx.ProgressTraitment);
                if (no_emet == 0 || no_recept == 0)
                    return null;
                MetierFacture mfacture = new MetierFacture();

                mfacture.SetFactureDateExigibilite(DateTime.Now);
                if (gros)
                {
                    switch (modeGros)
                    {
                        case ModeFacturationTra.Societe:
                            mfacture.SetFactureNoSocieteE(no_emet);
                            break;
                        case ModeFacturationTra.Magasin:
                            mfacture.SetFactureNoMagasinE(no_emet);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    // Wholesale receiver: the context overload also loads the member's address
                    // into the buyer fields.
                    mfacture.SetFactureNoMembre(ctx, no_recept);
                }
                else
                {
                    switch (modeTra)
                    {
                        case ModeFacturationTra.Societe:
                            mfacture.SetFactureNoSocieteE(no_emet);
                            // Internal receiver set through the context overloads, which copy the
                            // receiving company's or store's data into the buyer fields.
                            mfacture.SetFactureNoSociete(ctx, no_recept);
                            break;
                        case ModeFacturationTra.Magasin:
                            mfacture.SetFactureNoMagasinE(no_emet);
                            mfacture.SetFactureNoMagasin(ctx, no_recept);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }
                // AddMvtMagasin throws when the movement row is missing. That case returns null,
                // and nothing is saved.
                try
                {
                    mfacture.AddMvtMagasin(ctx, Convert.ToInt64(no_mvtmagasin));
                }
                catch
                {
                    return null;
                }

                mfacture.Sauvegarde(ctx, true);
                no_facture = mfacture.GetFactureNoFacture().ToString();
            }
            return no_facture;
        }
        #endregion
        #region Load/Modify From No
        /// <summary>
        /// Loads the invoice with that number into a new object. A non-numeric number becomes NULL
        /// in the filter, so nothing matches.
        /// </summary>
        public static MetierFacture LoadFromNoFacture(ContexteMetier Contexte, string No_Facture)
        {
            MetierFacture facture = new MetierFacture();
            facture.Load(Contexte, new ChampWhere("facture", String.Format("facture.no_facture = {0}", SqlNo(No_Facture))));
            return facture;
        }
        /// <summary>
        /// Loads the non-canceled invoice that bills the given sale line.
        /// </summary>
        public static MetierFacture LoadFromNoLigVte(ContexteMetier Contexte, string No_LigVte)
        {
            MetierFacture facture = new MetierFacture();
            facture.Load(Contexte, new ChampWhere("facture", String.Format("facture.no_facture in (SELECT no_facture FROM LigVteFacture WHERE no_ligvte = {0}) AND facture.t_annulation = false", SqlNo(No_LigVte))));
            return facture;
        }
        /// <summary>
        /// Prepares a replacement for an existing invoice: loads it, clones it as a new record with
        /// CloneNew, and records the original number in no_last_facture. SetFactureNoLastFacture
        /// throws when the loaded invoice's modeecole differs from the context's school mode, and
        /// long.Parse throws on non-numeric text. The link checks in AddLigVte and AddMvtMagasin
        /// then ignore the original invoice, so its items can move to the copy.
        /// </summary>
        public static MetierFacture ModifyFromNoFacture(ContexteMetier Contexte, string No_Facture)
        {
            MetierFacture facture = new MetierFacture();
            facture.Load(Contexte, new ChampWhere("facture", String.Format("facture.no_facture = {0}", SqlNo(No_Facture))));
            facture.CloneNew();
            facture.SetFactureNoLastFacture(Contexte, long.Parse(No_Facture));
            facture._Annulation = true;
            return facture;
        }
        /// <summary>
        /// Same as ModifyFromNoFacture, but it starts from the live invoice of a sale line. The
        /// number is read before CloneNew, so no_last_facture receives the loaded invoice's number.
        /// _Annulation is set true afterwards, whatever SetFactureNoLastFacture did.
        /// </summary>
        public static MetierFacture ModifyFromNoLigVte(ContexteMetier Contexte, string No_LigVte)
        {
            MetierFacture facture = new MetierFacture();
            facture.Load(Contexte, new ChampWhere("facture", String.Format("facture.no_facture in (SELECT no_facture FROM LigVteFacture WHERE no_ligvte = {0}) AND facture.t_annulation = false", SqlNo(No_LigVte))));
            long? No_LastFacture = facture.GetFactureNoFacture();
            facture.CloneNew();
            facture.SetFactureNoLastFacture(Contexte, No_LastFacture);
            facture._Annulation = true;
            return facture;
        }
        #endregion
        #region Auto Facturation
        /// <summary>
        /// Runs the three periodic invoice jobs configured in user parameters: retail debit
        /// invoices, internal transfer invoices, and wholesale invoices to members. Each job
        /// computes its period from its interval parameters. With a daily interval it also replays
        /// the 59 previous days. Already-linked items are refused by AddLigVte and AddMvtMagasin,
        /// and filtered out of the transfer queries, so replays do not bill them twice. The numbers
        /// of created invoices are logged at the end.
        /// </summary>
        public static void AutoCreateAllFactures(ContexteMetier Contexte)
        {
            if (Contexte.IsolatedMode || Contexte.ModeEcoleCaisse)
                return;
            using (Contexte.UseLog("Facturation auto", true))
            {
                ULog l = Contexte.Logs;
                List<string> facggmagentete = new List<string>();
                // Today's date at midnight; every period in the first two jobs is computed
                // relative to it.
                DateTime now = DateTime.Today;

                if (Contexte.UserParams.GetBool("AutoFactDebit"))
                {
                    IntervaleFacturation intervalDebit = (IntervaleFacturation)Contexte.UserParams.GetValue("FactDebitInterval");
                    int debitDelay = Contexte.UserParams.GetInt32("FactDebitDelay");
                    bool debitCreditOnly = Contexte.UserParams.GetBool("FactDebitOnlyCredit");
                    ModeFacturationMembre debitMode = (ModeFacturationMembre)Contexte.UserParams.GetValue("FactCliMode");
                    DayOfWeek debitDay = (DayOfWeek)Contexte.UserParams.GetValue("FactDebitWeekStart");
                    int debitMonth = Contexte.UserParams.GetInt32("FactDebitMonthStart");

                    // Daily example: the first call covers yesterday from 00:00:00 to 23:59:59.
                    // The loop then covers each earlier day, back to the day 60 days before today.
                    Tuple<DateTime, DateTime> datesDebit = GetDatesWithIntervaleFacturation(intervalDebit, now, debitDay, debitMonth);
                    facggmagentete.AddRange(AutoCreateFactDebits(Contexte, datesDebit.Item1, datesDebit.Item2, debitCreditOnly, debitMode, debitDelay));
                    if (intervalDebit == IntervaleFacturation.Journaliere)
                    {
                        for (int i = 1; i < 60; i++)
                        {
                            datesDebit = GetDatesWithIntervaleFacturation(intervalDebit, now.AddDays(-i), debitDay, debitMonth);
                            facggmagentete.AddRange(AutoCreateFactDebits(Contexte, datesDebit.Item1, datesDebit.Item2, debitCreditOnly, debitMode, debitDelay));
                        }
                    }
                    Contexte.Logs.Debug("Création de {0} factures de ventes au détail", facggmagentete.Count);
                }
                List<string> facmagtete = new List<string>();
                // The local named AutoFactVteInt holds the AutoFactTraNoCoef setting. In the calls
                // below, the AutoFactTra value goes into AutoCreateFactTra's AutoFactVteInt
                // argument, and this value into its AutoFactTraNoCoef argument.
                bool AutoFactVteInt = Contexte.UserParams.GetBool("AutoFactTraNoCoef");
                bool AutoFactTra = Contexte.UserParams.GetBool("AutoFactTra");
                // Either setting enables the internal job; AutoCreateFactTra picks its movement
                // filter from the pair of flags.
                if (AutoFactTra || AutoFactVteInt)
                {
                    IntervaleFacturation intervalTra = (IntervaleFacturation)Contexte.UserParams.GetValue("FactTraInterval");
                    ModeFacturationTra modeTra = (ModeFacturationTra)Contexte.UserParams.GetValue("FactTraMode");
                    DayOfWeek traDay = (DayOfWeek)Contexte.UserParams.GetValue("FactTraWeekStart");
                    int traMonth = Contexte.UserParams.GetInt32("FactTraMonthStart");
                    int traDelay = Contexte.UserParams.GetInt32("FactTraDelay");
                    Tuple<DateTime, DateTime> datesTra = GetDatesWithIntervaleFacturation(intervalTra, now, traDay, traMonth);
                    facmagtete.AddRange(AutoCreateFactTra(Contexte, datesTra.Item1, datesTra.Item2, modeTra, traDelay, false, AutoFactTra, AutoFactVteInt));
                    if (intervalTra == IntervaleFacturation.Journaliere)
                    {
                        for (int i = 1; i < 60; i++)
                        {
                            datesTra = GetDatesWithIntervaleFacturation(intervalTra, now.AddDays(-i), traDay, traMonth);
                            facmagtete.AddRange(AutoCreateFactTra(Contexte, datesTra.Item1, datesTra.Item2, modeTra, traDelay, false, AutoFactTra, AutoFactVteInt));
                        }
                    }
                    Contexte.Logs.Debug("Création de {0} factures de ventes internes", facmagtete.Count);
                }

                List<string> facmembretete = new List<string>();
                if(Contexte.UserParams.GetBool("AutoFactTraMembre"))
                {
                    IntervaleFacturation intervalTra = (IntervaleFacturation)Contexte.UserParams.GetValue("FactTraMembreInterval");
                    ModeFacturationTra modeTra = (ModeFacturationTra)Contexte.UserParams.GetValue("FactTraMembreMode");
                    int traDelay = Contexte.UserParams.GetInt32("FactTraMembreDelay");
                    DayOfWeek traDay = (DayOfWeek)Contexte.UserParams.GetValue("FactTraMembreWeekStart");
                    int traMonth = Contexte.UserParams.GetInt32("FactTraMembreMonthStart");
                    // This overload uses DateTime.Now and keeps only its date, which gives the
                    // same period as passing today.
                    Tuple<DateTime, DateTime> datesTra = GetDatesWithIntervaleFacturation(intervalTra, traDay, traMonth);
                    // Membre set to true selects VenteClient movements. The two flag arguments are
                    // false, and that path does not use them.
                    facmembretete.AddRange(AutoCreateFactTra(Contexte, datesTra.Item1, datesTra.Item2, modeTra, traDelay, true, false, false));
                    if (intervalTra == IntervaleFacturation.Journaliere)
                    {
                        for (int i = 1; i < 60; i++)
                        {
                            datesTra = GetDatesWithIntervaleFacturation(intervalTra, DateTime.Today.AddDays(-i), traDay, traMonth);
                            facmembretete.AddRange(AutoCreateFactTra(Contexte, datesTra.Item1, datesTra.Item2, modeTra, traDelay, true, false, false));
                        }
                    }
                    Contexte.Logs.Debug("Création de {0} factures de ventes en gros", facmembretete.Count);
                }
                // The summary is written only when at least one invoice was created;
                // GenerationINCote joins the numbers into one list string.
                if (facggmagentete.Count > 0 || facmagtete.Count > 0 || facmembretete.Count > 0)
                {
                    l.Info(LoadPack.Translate("Génération automatique de factures"));
                    if (facggmagentete.Count > 0)
                        l.Info(LoadPack.StringFormat("Création de {0} factures de ventes au détail : {1}", facggmagentete.Count, StringSQL.GenerationINCote(facggmagentete)));
                    if (facmagtete.Count > 0)
                        l.Info(LoadPack.StringFormat("Création de {0} factures de ventes internes : {1}", facmagtete.Count, StringSQL.GenerationINCote(facmagtete)));
                    if (facmembretete.Count > 0)
                        l.Info(LoadPack.StringFormat("Création de {0} factures de ventes en gros : {1}", facmembretete.Count, StringSQL.GenerationINCote(facmembretete)));
                }
            }
        }
        /// <summary>
        /// Bills card sales dated within [Debut, Fin]. It finds non-canceled sale lines that have a
        /// card and at least one detail and lack the TransactionSensee flag, groups them by
        /// receiver and emitter, and saves one invoice per group that accepted a line. Members
        /// whose family has flag &gt; 0 are billed at family level, the others individually.
        /// Returns the printed numbers of created invoices, or an empty list in isolated or school
        /// mode or when Fin is after now.
        /// </summary>
        public static List<string> AutoCreateFactDebits(ContexteMetier Contexte, DateTime Debut, DateTime Fin, bool OnlyCredit, ModeFacturationMembre Mode, int PaymentDelay)
        {
            if (Contexte.IsolatedMode || Contexte.ModeEcoleCaisse)
                return new List<string>();
            DateTime now = DateTime.Now;

            if (Fin > now)
                return new List<string>();

            // Keys are (family or member number, store or company number), so a receiver gets a
            // separate invoice for each emitter.
            Dictionary<Tuple<long, long>, List<long>> debitsForFamille = new Dictionary<Tuple<long, long>, List<long>>();
            Dictionary<Tuple<long, long>, List<long>> debitsForMembre = new Dictionary<Tuple<long, long>, List<long>>();
            StringBuilder sql = new StringBuilder();
            // Column 3 separates family billing from member billing; column 4 is the emitter, a
            // store or a company depending on Mode.
            sql.Append("SELECT l.no_ligvte, me.no_membre, me.no_familleclient, f.flag > 0, ");
            if (Mode == ModeFacturationMembre.Magasin)
                sql.Append("e.no_magasin ");
            else
                sql.Append("mag.no_societe ");
            sql.Append("FROM entvte AS e LEFT JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) LEFT JOIN carte AS c ON (l.no_carte = c.no_carte) ");
            sql.Append("LEFT JOIN detvte AS d ON (l.no_ligvte = d.no_ligvte)");
            if (Mode == ModeFacturationMembre.Societe)
                sql.Append("LEFT JOIN magasin AS mag ON (e.no_magasin = mag.no_magasin) ");
            sql.Append("LEFT JOIN membre AS me ON (c.no_membre = me.no_membre) LEFT JOIN familleclient AS f ON (me.no_familleclient = f.no_familleclient) ");
            // With OnlyCredit, the line needs a payment whose reglement has both the SoumisTaxe
            // and CompteEnPoints flags; the HAVING clause below also requires at least one
            // matching payment.
            if (OnlyCredit)
                sql.Append("LEFT JOIN modreg AS m ON (l.no_ligvte = m.no_ligvte) LEFT JOIN reglement AS r ON (m.no_reglement = r.no_reglement)");
            sql.AppendFormat(" WHERE (not l.annulation AND l.no_ligvteann is null) and e.date_vte >= '{0}' AND e.date_vte <= '{1}' AND c.no_carte IS NOT NULL AND l.flag & {2} != {2} ", StringSQL.FormatSQLDate(Debut), StringSQL.FormatSQLDate(Fin), (int)LigVteFlag.TransactionSensee);
            if (OnlyCredit)
                sql.AppendFormat("AND r.flag & {0} = {0} AND r.flag & {1} = {1} ", (int)ReglementFlag.SoumisTaxe, (int)ReglementFlag.CompteEnPoints);
            // Grouping by line gives one row per sale line, even though the joins to details and
            // payments multiply rows. The HAVING clause keeps only lines with at least one detail.
            sql.Append("GROUP BY l.no_ligvte, me.no_membre, me.no_familleclient, f.flag > 0");
            if (Mode == ModeFacturationMembre.Magasin)
                sql.Append(", e.no_magasin ");
            else
                sql.Append(", mag.no_societe ");
            if (OnlyCredit)
                sql.AppendFormat("HAVING COUNT(m.no_modreg) > 0 AND COUNT(d.no_detvte) > 0");
            else
                sql.AppendFormat("HAVING COUNT(d.no_detvte) > 0");
            SQLDirectReader sqlReader = new SQLDirectReader(Contexte.Pool, sql.ToString());
            sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    bool Client = SqlDataResult.DataReader.GetBoolean(3);
                    long no_ligvte = SqlDataResult.DataReader.GetInt64(0);
                    long no_entite = SqlDataResult.DataReader.GetInt64(4);
                    if (Client)
                    {
                        Tuple<long, long> objname = new Tuple<long, long>(SqlDataResult.DataReader.GetInt64(2), no_entite);
                        if (debitsForFamille.ContainsKey(objname))
                            debitsForFamille[objname].Add(no_ligvte);
                        else
                        {
                            List<long> no_ligvtes = new List<long>();
                            no_ligvtes.Add(no_ligvte);
                            debitsForFamille.Add(objname, no_ligvtes);
                        }
                    }
                    else
                    {
                        Tuple<long, long> objname = new Tuple<long, long>(SqlDataResult.DataReader.GetInt64(1), no_entite);
                        if (debitsForMembre.ContainsKey(objname))
                            debitsForMembre[objname].Add(no_ligvte);
                        else
                        {
                            List<long> no_ligvtes = new List<long>();
                            no_ligvtes.Add(no_ligvte);
                            debitsForMembre.Add(objname, no_ligvtes);
                        }
                    }
                }
            };
            sqlReader.Execute(Contexte.ProgressTraitment);
            List<string> result = new List<string>();
            foreach (KeyValuePair<Tuple<long, long>, List<long>> pair in debitsForFamille)
            {
                bool ligvteIsUsed = false;
                MetierFacture mfacture = new MetierFacture();

                // The family receiver is set with the context, which loads the family head's data
                // into the buyer fields.
                mfacture.SetFactureNoFamilleClient(Contexte, pair.Key.Item1);
                if (Mode == ModeFacturationMembre.Magasin)
                    mfacture.SetFactureNoMagasinE(pair.Key.Item2);
                else
                    mfacture.SetFactureNoSocieteE(pair.Key.Item2);
                foreach (long no_ligvte in pair.Value)
                {
                    // A null return means the line was refused (already invoiced, canceled or
                    // reversed). An invoice is saved only if at least one of its lines was
                    // accepted.
                    if (mfacture.AddLigVte(Contexte, no_ligvte) != null)
                        ligvteIsUsed = true;
                }
                if (ligvteIsUsed)
                {
                    // Family invoices fall due PaymentDelay days after the period end; member
                    // invoices, below, fall due PaymentDelay days after the run time.
                    mfacture.SetFactureDateExigibilite(Fin.AddDays(PaymentDelay));
                    mfacture.SetFactureNote(Contexte.UserParams.GetString("FactDebitNote"));
                    mfacture.Sauvegarde(Contexte, true);
                    result.Add(mfacture.GetFactureNumero());
                }
            }
            foreach (KeyValuePair<Tuple<long, long>, List<long>> pair in debitsForMembre)
            {
                bool ligvteIsUsed = false;
                MetierFacture mfacture = new MetierFacture();

                mfacture.SetFactureNoMembre(Contexte, pair.Key.Item1);
                if (Mode == ModeFacturationMembre.Magasin)
                    mfacture.SetFactureNoMagasinE(pair.Key.Item2);
                else
                    mfacture.SetFactureNoSocieteE(pair.Key.Item2);
                foreach (long no_ligvte in pair.Value)
                {
                    if (mfacture.AddLigVte(Contexte, no_ligvte) != null)
                        ligvteIsUsed = true;
                }
                if (ligvteIsUsed)
                {
                    mfacture.SetFactureDateExigibilite(now.AddDays(PaymentDelay));
                    mfacture.SetFactureNote(Contexte.UserParams.GetString("FactDebitNote"));
                    mfacture.Sauvegarde(Contexte, true);
                    result.Add(mfacture.GetFactureNumero());
                }
            }
            return result;
        }
        /// <summary>
        /// Bills stock movements within [Debut, Fin] that have maj = Stock, are not canceled and
        /// are not yet on a live invoice. Membre selects VenteClient movements billed to the
        /// movement's member. Otherwise, movements matching the ReceptionRet filter are billed
        /// between the linked store (receiver) and the movement's store, or their companies. Rows
        /// are split into charges and credits, and each set goes through CreateFacture, so one
        /// receiver/emitter pair can get two invoices.
        /// </summary>
        public static List<string> AutoCreateFactTra(ContexteMetier Contexte, DateTime Debut, DateTime Fin, ModeFacturationTra Mode, int PaymentDelay, bool Membre, bool AutoFactVteInt, bool AutoFactTraNoCoef)
        {
            if (Contexte.IsolatedMode || Contexte.ModeEcoleCaisse)
                return new List<string>();
            // Internal billing needs at least one of the two flags; Membre alone is enough for
            // wholesale billing.
            if (!Membre && !AutoFactTraNoCoef && !AutoFactVteInt)
                return new List<string>();

            DateTime now = DateTime.Now;

            // A period ending after now is skipped, so an unfinished period is not billed.
            if (Fin > now)
                return new List<string>();

            Dictionary<Tuple<long, long>, List<long>> traForEntityFacture = new Dictionary<Tuple<long, long>, List<long>>();
            Dictionary<Tuple<long, long>, List<long>> traForEntityAvoir = new Dictionary<Tuple<long, long>, List<long>>();
            StringBuilder sql = new StringBuilder();
            // Select order is (receiver, emitter). For internal billing, the receiver is the
            // linked store no_magasinlien or its company, and the emitter is the movement's store
            // or its company.
            if (!Membre)
            {
                if (Mode == ModeFacturationTra.Societe)
                    sql.AppendFormat("SELECT mag.no_societe, mage.no_societe ", MetierMvt.TypeUniversalMvt.EmissionRet);
                else
                    sql.AppendFormat("SELECT m.no_magasinlien, m.no_magasin ", MetierMvt.TypeUniversalMvt.EmissionRet);
            }
            else
            {
                if (Mode == ModeFacturationTra.Societe)
                    sql.Append("SELECT me.no_membre, mag.no_societe");
                else
                    sql.Append("SELECT me.no_membre, m.no_magasin");
            }
            sql.Append(", m.no_mvtmagasin, m.soustype, m.typeent  ");
            sql.Append("FROM mvtmagasin AS m ");
            if (Membre)
            {
                sql.Append("LEFT JOIN mvtent AS me ON (m.no_mvtent = me.no_mvtent) ");
                if (Mode == ModeFacturationTra.Societe)
                    sql.Append("LEFT JOIN magasin AS mag ON (m.no_magasin = mag.no_magasin) ");
            }
            else
            {
                if (Mode == ModeFacturationTra.Societe)
                {
                    sql.Append("LEFT JOIN magasin AS mag ON (m.no_magasinlien = mag.no_magasin) ");
                    sql.Append("LEFT JOIN magasin AS mage ON (m.no_magasin = mage.no_magasin) ");
                }
            }
            sql.Append(" LEFT JOIN mvtmagasinfacture AS mmf ON(mmf.no_mvtmagasin = m.no_mvtmagasin) LEFT JOIN facture AS f ON(mmf.no_facture = f.no_facture) ");
            // The live-invoice subquery below excludes movements already billed, so the 60-day
            // replay in AutoCreateAllFactures does not bill them twice.
            sql.AppendFormat("WHERE datevaleur >= '{0}' AND datevaleur <= '{1}' AND maj = {2} AND annulation = false ", StringSQL.FormatSQLDate(Debut), StringSQL.FormatSQLDate(Fin), (int)OpMaj.Stock);
            if (Membre)
            {
                sql.AppendFormat("AND typeent = {0} ", (long)MetierMvt.TypeRealMvt.VenteClient);
                sql.Append("AND (SELECT COUNT(*) FROM facture LEFT JOIN mvtmagasinfacture USING(no_facture) WHERE facture.t_annulation = false AND mvtmagasinfacture.no_mvtmagasin = m.no_mvtmagasin) = 0 ");
                // Movements whose soustype low byte is 0xFF are kept only when exactly one live
                // invoice is linked to the canceled movement they reference through
                // mvtmagasinlien.
                sql.Append("AND ((soustype & x'FF'::integer) <> x'FF'::integer OR ((soustype & x'FF'::integer) = x'FF'::integer AND (SELECT count(*) FROM mvtmagasinlien AS maglien LEFT JOIN mvtmagasin AS m1 " +
                    " ON (m1.no_mvtmagasin = maglien.no_mvtmagasinref and m1.annulation) LEFT JOIN mvtmagasinfacture ON (mvtmagasinfacture.no_mvtmagasin = m1.no_mvtmagasin) " +
                    "LEFT JOIN facture ON(facture.no_facture = mvtmagasinfacture.no_facture) " +
                    "WHERE m.no_mvtmagasin = maglien.no_mvtmagasinvers and facture.t_annulation = false) = 1))");
            }
            else
            {
                // The three variants differ only in bit 0x1000 of soustype for ReceptionRet rows.
                // With both flags the bit is ignored; with AutoFactTraNoCoef alone it must be
                // clear; with AutoFactVteInt alone it must be set.
                if (AutoFactVteInt && AutoFactTraNoCoef)
                {
                    sql.AppendFormat(" AND (SELECT COUNT(*) FROM facture LEFT JOIN mvtmagasinfacture USING(no_facture) WHERE facture.t_annulation = false AND mvtmagasinfacture.no_mvtmagasin = m.no_mvtmagasin) = 0 AND ((m.typeent = {0} and m.soustype <> {1}) or (m.soustype = {2})) " +
                    "AND ((m.typeent = {0} and m.soustype <> {1}) or (m.soustype = {2})) "
                    + "AND ((soustype & x'FF'::integer) <> x'FF'::integer OR ((soustype & x'FF'::integer) = x'FF'::integer AND (SELECT count(*) FROM mvtmagasinlien AS maglien LEFT JOIN mvtmagasin AS m1 " +
                    "ON (m1.no_mvtmagasin = maglien.no_mvtmagasinref and m1.annulation) LEFT JOIN mvtmagasinfacture ON (mvtmagasinfacture.no_mvtmagasin = m1.no_mvtmagasin) " +
                    "LEFT JOIN facture ON(facture.no_facture = mvtmagasinfacture.no_facture) " +
                    "WHERE m.no_mvtmagasin = maglien.no_mvtmagasinvers and facture.t_annulation = false) = 1))",
                       (long)MetierMvt.TypeRealMvt.ReceptionRet, (long)MetierMvt.TypeUniversalMvt.SortieInventaireArrivee, (long)(MetierMvt.TypeUniversalMvt.ReceptionTraAller | MetierMvt.TypeUniversalMvt.AnnulationEmissionRet));
                }
                else if (AutoFactTraNoCoef)
                {
                    sql.AppendFormat(" AND (SELECT COUNT(*) FROM facture LEFT JOIN mvtmagasinfacture USING(no_facture) WHERE facture.t_annulation = false AND mvtmagasinfacture.no_mvtmagasin = m.no_mvtmagasin) = 0 AND ((m.typeent = {0} and m.soustype <> {1} and (soustype & x'1000'::integer) <> x'1000'::integer) or (m.soustype = {2})) " +
                    "AND ((m.typeent = {0} and m.soustype <> {1}) or (m.soustype = {2})) "
                    + "AND ((soustype & x'FF'::integer) <> x'FF'::integer OR ((soustype & x'FF'::integer) = x'FF'::integer AND (SELECT count(*) FROM mvtmagasinlien AS maglien LEFT JOIN mvtmagasin AS m1 " +
                    "ON (m1.no_mvtmagasin = maglien.no_mvtmagasinref and m1.annulation) LEFT JOIN mvtmagasinfacture ON (mvtmagasinfacture.no_mvtmagasin = m1.no_mvtmagasin) " +
                    "LEFT JOIN facture ON(facture.no_facture = mvtmagasinfacture.no_facture) " +
                    "WHERE m.no_mvtmagasin = maglien.no_mvtmagasinvers and facture.t_annulation = false) = 1))",
                        (long)MetierMvt.TypeRealMvt.ReceptionRet, (long)MetierMvt.TypeUniversalMvt.SortieInventaireArrivee, (long)(MetierMvt.TypeUniversalMvt.ReceptionTraAller | MetierMvt.TypeUniversalMvt.AnnulationEmissionRet));
                }
                else
                {
                    sql.AppendFormat(" AND (SELECT COUNT(*) FROM facture LEFT JOIN mvtmagasinfacture USING(no_facture) WHERE facture.t_annulation = false AND mvtmagasinfacture.no_mvtmagasin = m.no_mvtmagasin) = 0 AND ((m.typeent = {0} and m.soustype <> {1} and (soustype & x'1000'::integer) = x'1000'::integer) or (m.soustype = {2})) " +
                    "AND ((m.typeent = {0} and m.soustype <> {1}) or (m.soustype = {2})) "
                    + "AND ((soustype & x'FF'::integer) <> x'FF'::integer OR ((soustype & x'FF'::integer) = x'FF'::integer AND (SELECT count(*) FROM mvtmagasinlien AS maglien LEFT JOIN mvtmagasin AS m1 " +
                    "ON (m1.no_mvtmagasin = maglien.no_mvtmagasinref and m1.annulation) LEFT JOIN mvtmagasinfacture ON (mvtmagasinfacture.no_mvtmagasin = m1.no_mvtmagasin) " +
                    "LEFT JOIN facture ON(facture.no_facture = mvtmagasinfacture.no_facture) " +
                    "WHERE m.no_mvtmagasin = maglien.no_mvtmagasinvers and facture.t_annulation = false) = 1))",
                       (long)MetierMvt.TypeRealMvt.ReceptionRet, (long)MetierMvt.TypeUniversalMvt.SortieInventaireArrivee, (long)(MetierMvt.TypeUniversalMvt.ReceptionTraAller | MetierMvt.TypeUniversalMvt.AnnulationEmissionRet));
                }
            }

            Contexte.SQLReader(sql.ToString(), delegate(SQLReaderResult SqlDataResult)
            {
                //no embetteur, no_entitefacture, no_mvt, soustype, typeent
                long no_embetteur = SqlDataResult.DataReader.GetInt64(0);
                long no_entitefacture = SqlDataResult.DataReader.GetInt64(1);
                // Internal rows whose receiver equals the emitter are dropped, so an entity is not
                // billed by itself. Member rows are kept in every case.
                if (no_embetteur != no_entitefacture || Membre)
                {
                    Tuple<long, long> objname = new Tuple<long, long>(no_embetteur, no_entitefacture);
                    int soustype = SqlDataResult.DataReader.GetInt32(3);
                    int typeent = SqlDataResult.DataReader.GetInt32(4);
                    // Credit test: a low byte of 0xFF, or a soustype equal to one of the three
                    // listed flag combinations, sends the movement to traForEntityAvoir;
                    // everything else is a charge. The two sets give separate invoices, and
                    // ListCheckData separately rejects (code 8) mixed sens values among the linked
                    // movements.
                    if (
                        ((soustype & 0xFF) == 0xFF) ||
                        soustype == ((int)MetierMvt.TypeUniversalMvt.ReceptionTraAller | (int)MetierMvt.TypeUniversalMvt.AnnulationEmissionRet) ||
                        soustype == (int)MetierMvt.TypeUniversalMvt.SortieInventaireArrivee ||
                        soustype == ((int)MetierMvt.TypeUniversalMvt.AnnulationEmissionRet | (int)MetierMvt.TypeUniversalMvt.ReceptionTraAller | (int)MetierMvt.TypeUniversalMvt.SortieInventaireArrivee))
                    {
                        if (traForEntityAvoir.ContainsKey(objname))
                            traForEntityAvoir[objname].Add(SqlDataResult.DataReader.GetInt64(2));
                        else
                        {
                            List<long> no_mvtmags = new List<long>();
                            no_mvtmags.Add(SqlDataResult.DataReader.GetInt64(2));
                            traForEntityAvoir.Add(objname, no_mvtmags);
                        }
                    }
                    else
                    {
                        if (traForEntityFacture.ContainsKey(objname))
                            traForEntityFacture[objname].Add(SqlDataResult.DataReader.GetInt64(2));
                        else
                        {
                            List<long> no_mvtmags = new List<long>();
                            no_mvtmags.Add(SqlDataResult.DataReader.GetInt64(2));
                            traForEntityFacture.Add(objname, no_mvtmags);
                        }
                    }
                }
            });
            List<string> result = new List<string>();
            // Charge invoices are created first, then credit invoices; the two lists of numbers
            // are concatenated.
            result.AddRange(CreateFacture(Contexte, Membre, Mode, now, PaymentDelay, traForEntityFacture));
            result.AddRange(CreateFacture(Contexte, Membre, Mode, now, PaymentDelay, traForEntityAvoir));
            return result;
        }
        /// <summary>
        /// Creates and saves one invoice for each (receiver, emitter) key from its movement list.
        /// The receiver is set with the context overloads, so the buyer data is loaded. Movements
        /// refused by AddMvtMagasin are skipped, and a key with none accepted creates nothing. The
        /// due date is the run start's date plus PaymentDelay, and the note comes from
        /// FactTraMembreNote or FactTraNote.
        /// </summary>
        private static List<string> CreateFacture(ContexteMetier Contexte, bool Membre, ModeFacturationTra Mode, DateTime traitmentStart, int PaymentDelay, Dictionary<Tuple<long, long>, List<long>> traForEntity)
        {
            List<string> result = new List<string>();
            foreach (KeyValuePair<Tuple<long, long>, List<long>> pair in traForEntity)
            {
                MetierFacture mfacture = new MetierFacture();
                if (!Membre)
                {
                    if (Mode == ModeFacturationTra.Societe)
                        mfacture.SetFactureNoSociete(Contexte, pair.Key.Item1);
                    else
                        mfacture.SetFactureNoMagasin(Contexte, pair.Key.Item1);
                }
                else
                    mfacture.SetFactureNoMembre(Contexte, pair.Key.Item1);
                // The emitter level follows Mode for both internal and member billing.
                if (Mode == ModeFacturationTra.Societe)
                    mfacture.SetFactureNoSocieteE(pair.Key.Item2);
                else
                    mfacture.SetFactureNoMagasinE(pair.Key.Item2);
                bool mvtIsUsed = false;
                foreach (long no_mvtmag in pair.Value)
                {
                    if (mfacture.AddMvtMagasin(Contexte, no_mvtmag) != null)
                        mvtIsUsed = true;
                }
                if (mvtIsUsed)
                {
                    mfacture.SetFactureDateExigibilite(traitmentStart.Date.AddDays(PaymentDelay));
                    if (Membre)
                        mfacture.SetFactureNote(Contexte.UserParams.GetString("FactTraMembreNote"));
                    else
                        mfacture.SetFactureNote(Contexte.UserParams.GetString("FactTraNote"));
                    mfacture.Sauvegarde(Contexte, true);
                    result.Add(mfacture.GetFactureNumero());
                }
            }
            return result;
        }

        /// <summary>
        /// Builds, without running it, a query text that selects stock movement numbers within
        /// [Debut, Fin] with maj = Stock and not canceled. It filters VenteClient movements for
        /// Membre and ReceptionRet movements otherwise. Bit 0x2000 of soustype must be clear in the
        /// Membre and both-flags cases. Bit 0x1000 is tested per flag as in AutoCreateFactTra: it
        /// must be clear with AutoFactTraNoCoef and set otherwise, unless the movement references a
        /// billed one.
        /// </summary>
        public static string RetourSQlMvtBon(DateTime Debut, DateTime Fin, bool Membre, bool AutoFactVteInt, bool AutoFactTraNoCoef)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT no_mvtmagasin ");
            sql.Append("FROM mvtmagasin ");
            sql.AppendFormat("WHERE maj = {0} AND annulation = false ", (int)OpMaj.Stock);
            sql.AppendFormat("AND datevaleur >= '{0}' AND datevaleur <= '{1}' ", StringSQL.FormatSQLDate(Debut), StringSQL.FormatSQLDate(Fin));
            if (Membre)
            {
                sql.AppendFormat("AND typeent = {0} AND (soustype & x'2000') <> x'2000' ", (long)MetierMvt.TypeRealMvt.VenteClient);
                sql.Append("AND ((soustype & x'FF') <> x'FF' OR ((soustype & x'FF') = x'FF' AND maglien.no_mvtmagasinref IS NOT NULL " +
                    "AND maglien.no_mvtmagasinref IN (SELECT no_mvtmagasin FROM facture LEFT JOIN mvtmagasinfacture ON (facture.no_facture = mvtmagasinfacture.no_facture) WHERE facture.t_annulation = false)))");
            }
            else
            {
                if (AutoFactVteInt && AutoFactTraNoCoef)
                {
                    sql.AppendFormat("AND typeent = {0} AND (soustype & x'2000') <> x'2000' ", (long)MetierMvt.TypeRealMvt.ReceptionRet);
                    sql.Append("AND ((soustype & x'FF') <> x'FF' OR ((soustype & x'FF') = x'FF' AND maglien.no_mvtmagasinref IS NOT NULL " +
                    "AND maglien.no_mvtmagasinref IN (SELECT no_mvtmagasin FROM facture LEFT JOIN mvtmagasinfacture ON (facture.no_facture = mvtmagasinfacture.no_facture) WHERE facture.t_annulation = false)))");
                }
                else
                {
                    string typeEntCond = "";
                    if (AutoFactTraNoCoef)
                        typeEntCond = string.Format("((soustype & x'1000') <> x'1000' OR ((soustype & x'FF') = x'FF' AND maglien.no_mvtmagasinref IS NOT NULL " +
                    "AND maglien.no_mvtmagasinref IN (SELECT no_mvtmagasin FROM facture LEFT JOIN mvtmagasinfacture ON (facture.no_facture = mvtmagasinfacture.no_facture) WHERE facture.t_annulation = false))) ", "");
                    else
                        typeEntCond = string.Format("((soustype & x'1000') = x'1000' OR ((soustype & x'FF') = x'FF' AND maglien.no_mvtmagasinref IS NOT NULL " +
                    "AND maglien.no_mvtmagasinref IN (SELECT no_mvtmagasin FROM facture LEFT JOIN mvtmagasinfacture ON (facture.no_facture = mvtmagasinfacture.no_facture) WHERE facture.t_annulation = false))) ", "");
                    sql.AppendFormat(" AND typeent = {0} AND {1} ", (long)MetierMvt.TypeRealMvt.ReceptionRet, typeEntCond);
                }
            }
            return sql.ToString();
        }
        #region Generations
        /// <summary>
        /// Creates wholesale invoices from prepared groups keyed (member, emitter). The member
        /// receiver is set with the context, so its data is loaded. Movements refused by
        /// AddMvtMagasin are skipped, and a group with none accepted is not saved. No note is set,
        /// and the due date is today plus PaymentDelay.
        /// </summary>
        public static List<string> GenerateFacturesMembre(ContexteMetier Contexte, int PaymentDelay, Dictionary<Tuple<long, long>, List<long>> Tras, ModeFacturationTra Mode)
        {
            List<string> facturesnos = new List<string>();
            foreach (KeyValuePair<Tuple<long, long>, List<long>> pair in Tras)
            {
                MetierFacture mfacture = new MetierFacture();
                mfacture.SetFactureNoMembre(Contexte, pair.Key.Item1);
                if (Mode == ModeFacturationTra.Magasin)
                    mfacture.SetFactureNoMagasinE(pair.Key.Item2);
                else
                    mfacture.SetFactureNoSocieteE(pair.Key.Item2);
                bool usegoodmagids = false;
                foreach (long no_mvtmag in pair.Value)
                {
                    if (mfacture.AddMvtMagasin(Contexte, no_mvtmag) != null)
                        usegoodmagids = true;
                }
                if (usegoodmagids)
                {
                    mfacture.SetFactureDateExigibilite(DateTime.Now.AddDays(PaymentDelay));
                    mfacture.Sauvegarde(Contexte, true);
                    facturesnos.Add(mfacture.GetFactureNumero());
                }
            }
            return facturesnos;
        }
        /// <summary>
        /// Creates one invoice per SaisieFactureArgsTra entry. Store or company receivers are set
        /// at the level given by ModeTra, not by Type, together with an emitter at the same level.
        /// Client receivers get a member, and other kinds get a family, again with the emitter
        /// level taken from ModeTra. Nos holds movement numbers, and long.Parse throws on
        /// non-numeric text. Returns the numbers of the saved invoices.
        /// </summary>
        public static List<string> GenerateFacturesTra(ContexteMetier Contexte, int PaymentDelay, IEnumerable<SaisieFactureArgsTra> Tras, ModeFacturationTra Mode)
        {
            List<string> facturesnos = new List<string>();
            foreach (SaisieFactureArgsTra sfat in Tras)
            {
                MetierFacture mfacture = new MetierFacture();
                if (sfat.Type == TypeRecepteurFacture.Magasin || sfat.Type == TypeRecepteurFacture.Societe)
                {
                    if (sfat.ModeTra == ModeFacturationTra.Societe)
                    {
                        mfacture.SetFactureNoSociete(Contexte, sfat.NoRecept);
                        mfacture.SetFactureNoSocieteE(sfat.NoEmet);
                    }
                    else
                    {
                        mfacture.SetFactureNoMagasin(Contexte, sfat.NoRecept);
                        mfacture.SetFactureNoMagasinE(sfat.NoEmet);
                    }
                }
                else
                {
                    if (sfat.ModeTra == ModeFacturationTra.Societe)
                        mfacture.SetFactureNoSocieteE(sfat.NoEmet);
                    else
                        mfacture.SetFactureNoMagasinE(sfat.NoEmet);
                    if (sfat.Type == TypeRecepteurFacture.Client)
                        mfacture.SetFactureNoMembre(Contexte, sfat.NoRecept);
                    else
                        mfacture.SetFactureNoFamilleClient(Contexte, sfat.NoRecept);
                }
                bool usegoodmvtmagids = false;
                foreach (string no_mvt in sfat.Nos)
                {
                    if (mfacture.AddMvtMagasin(Contexte, long.Parse(no_mvt)) != null)
                        usegoodmvtmagids = true;
                }
                if (usegoodmvtmagids)
                {
                    mfacture.SetFactureDateExigibilite(DateTime.Now.Date.AddDays(PaymentDelay));
                    mfacture.Sauvegarde(Contexte, true);
                    facturesnos.Add(mfacture.GetFactureNumero());
                }
            }
            return facturesnos;
        }
        #endregion Generations
        #endregion

        #region Outils
        /// <summary>
        /// Computes the period relative to the current time; only its date part is used.
        /// </summary>
        public static Tuple<DateTime, DateTime> GetDatesWithIntervaleFacturation(IntervaleFacturation Interval, DayOfWeek DoW, int DayOfMonth)
        {
            return GetDatesWithIntervaleFacturation(Interval, DateTime.Now, DoW, DayOfMonth);
        }
        /// <summary>
        /// Returns (start, end) of a billing period, where end is the last second before the next
        /// period starts. Daily: start is the day before PeriodEnd at 00:00, and end is that same
        /// day at 23:59:59. Any interval other than the three handled cases throws
        /// NotImplementedException.
        /// </summary>
        public static Tuple<DateTime, DateTime> GetDatesWithIntervaleFacturation(IntervaleFacturation Interval, DateTime PeriodEnd, DayOfWeek DoW, int DayOfMonth)
        {
            DateTime now = PeriodEnd.Date;
            DateTime start = new DateTime();
            DateTime end = now;

            switch (Interval)
            {
                case IntervaleFacturation.Hebdomadaire:
                    // Weekly: end becomes the date GetPrevDateForDay returns for DoW, start is
                    // seven days before that date, and end is then moved to that date's 23:59:59.
                    end = end.GetPrevDateForDay(DoW);
                    start = end.AddDays(-7);
                    end = end.AddDays(1);
                    end = end.AddSeconds(-1);
                    break;
                case IntervaleFacturation.Journaliere:
                    end = end.AddSeconds(-1);
                    start = now.AddDays(-1);
                    break;
                // Monthly, DayOfMonth 10: on the 15th, end is the 1st of this month plus 10 days
                // (the 11th at 00:00), start is the 11th of the previous month, and end becomes
                // the 10th at 23:59:59. On the 5th, 10 > 5, so end first moves to the last day of
                // the previous month and the same steps run in that month. If a month has fewer
                // days than DayOfMonth, e.g. 30 days with 31, end is the 1st plus 30 days, the
                // first of the next month.
                case IntervaleFacturation.Mensuelle:
                    if (DayOfMonth > end.Day)
                    {
                        end = end.FirstDayOfMonth();
                        end = end.AddDays(-1);
                    }
                    int numbofd = DateTime.DaysInMonth(end.Year, end.Month);
                    if (numbofd < DayOfMonth)
                    {
                        end = end.FirstDayOfMonth();
                        end = end.AddDays(numbofd);
                    }
                    else
                    {
                        end = end.FirstDayOfMonth();
                        end = end.AddDays(DayOfMonth);
                    }
                    start = end.AddMonths(-1);
                    end = end.AddSeconds(-1);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return new Tuple<DateTime, DateTime>(start, end);
        }
        #endregion

        #region Données Facture

        /// <summary>
        /// Summary of an unprinted invoice built by GetFacturesNotPrintedForType and read by
        /// GetCustomReportDescFromFactureInfo. NoPaysCli and MailCli are filled by a second query
        /// for each receiver kind.
        /// </summary>
        public class InfosFacture
        {
            /// <summary>
            /// Invoice number (facture.no_facture).
            /// </summary>
            public long NoFacture;
            /// <summary>
            /// Receiver kind, taken from the first filled column among family, member, company and
            /// store.
            /// </summary>
            public TypeRecepteurFacture Type;
            /// <summary>
            /// Country of the emitter store, from the magasin joined on no_magasine.
            /// </summary>
            public long NoPaysMag;
            /// <summary>
            /// Country of the emitter company, from the societe joined on no_societee.
            /// </summary>
            public long NoPaysSoc;
            /// <summary>
            /// Number of the receiver in the table chosen by Type; the follow-up queries match on
            /// it.
            /// </summary>
            public long NoEntity;
            /// <summary>
            /// Receiver's country, filled by the follow-up query for its kind.
            /// </summary>
            public long NoPaysCli;
            /// <summary>
            /// Count of linked stock movements; above 0 marks a movement invoice, which IsVteTra
            /// reports.
            /// </summary>
            public int NbMvtMagasin;
            /// <summary>
            /// Receiver e-mail. For family and member receivers it stays "" when the lookup returns
            /// an empty address.
            /// </summary>
            public string MailCli = "";

            public bool IsVteTra()
            {
                return NbMvtMagasin > 0;
            }

            /// <summary>
            /// Compares the receiver's country with the emitter store's when that is positive, and
            /// with the emitter company's otherwise. Example: NoPaysMag 0, NoPaysSoc 5 and
            /// NoPaysCli 5 give false; NoPaysMag 7 with NoPaysCli 5 gives true.
            /// </summary>
            public bool International()
            {
                if (NoPaysMag > 0)
                    return (NoPaysMag != NoPaysCli);
                return (NoPaysSoc != NoPaysCli);
            }
        }
        /// <summary>
        /// Lists invoices without a print date, optionally limited to one emitter store or company
        /// (an empty string means no limit) and to some receiver kinds. Results come in codefsoc,
        /// year, then sequence order. A first query classifies each invoice by its receiver column.
        /// Up to four follow-up queries, one for each receiver kind present, fill the receiver's
        /// country and e-mail by matching Type and NoEntity.
        /// </summary>
        public static List<InfosFacture> GetFacturesNotPrintedForType(ContexteMetier Contexte, TypeRecepteurFacture[] WantedTypes, string NoMagasinE, string NoSocieteE)
        {
            List<InfosFacture> noFacts = new List<InfosFacture>();
            StringBuilder sql = new StringBuilder();
            // LEFT JOINs with a COUNT of movements. A count above 0 marks a wholesale or internal
            // invoice.
            sql.Append("SELECT f.no_facture, f.no_familleclient, f.no_membre, f.no_societe, f.no_magasin, se.no_pays, me.no_pays, COUNT(mvt.no_mvtmagasin) FROM facture AS f ");
            sql.Append("LEFT JOIN societe AS se ON (f.no_societee = se.no_societe) ");
            sql.Append("LEFT JOIN magasin AS me ON (me.no_magasin = f.no_magasine) ");
            sql.Append("LEFT JOIN mvtmagasinfacture AS mvt ON (mvt.no_facture = f.no_facture) ");
            sql.Append("WHERE f.dateimpression IS NULL ");
            if (NoMagasinE != "")
                sql.AppendFormat("AND f.no_magasine = {0} ", SqlNo(NoMagasinE));
            if (NoSocieteE != "")
                sql.AppendFormat("AND f.no_societee = {0} ", SqlNo(NoSocieteE));
            // When WantedTypes lists fewer entries than Enum.GetValues returns for
            // TypeRecepteurFacture, an OR of "column IS NOT NULL" conditions is added. Each column
            // comes from the value's FieldAttribute; e.g. Famille gives f.no_familleclient IS NOT
            // NULL.
            if (Enum.GetValues(typeof(TypeRecepteurFacture)).Length > WantedTypes.Length)
            {
                int i = 0;
                sql.AppendFormat("and (");
                foreach (TypeRecepteurFacture Type in WantedTypes)
                {
                    System.Type type = Type.GetType();
                    string monchamp = ((MetierFacture.FieldAttribute)type.GetField(Enum.GetName(type, Type)).GetCustomAttributes(typeof(MetierFacture.FieldAttribute), false)[0]).Field;
                    if (i > 0)
                        sql.AppendFormat(" OR ");
                    sql.AppendFormat("f.{0} IS NOT NULL", monchamp);
                    i++;
                }
                sql.AppendFormat(") ");
            }
            // Sorts by codefsoc and year, then by the low 14 bits of codefacture, then by the bits
            // above. GetFactureNumero uses the same split to print the number.
            sql.Append("GROUP BY f.no_facture, f.no_familleclient, f.no_membre, f.no_societe, f.no_magasin, se.no_pays, me.no_pays, f.annee, f.codefacture ORDER BY f.codefsoc, f.annee, f.codefacture & 0x3FFF, f.codefacture >> 14 ");
            List<long> magsFamille = new List<long>();
            List<long> magsMembre = new List<long>();
            List<long> magsSoc = new List<long>();
            List<long> magsMag = new List<long>();

            SQLDirectReader sqlReader1 = new SQLDirectReader(Contexte.Pool, sql.ToString());
            sqlReader1.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    InfosFacture ifact = new InfosFacture();
                    // Remplissage des données de la facture
                    ifact.NoFacture = SqlDataResult.DataReader.GetInt64(0);
                    long no_famille = SqlDataResult.DataReader.GetInt64(1);
                    long no_membre = SqlDataResult.DataReader.GetInt64(2);
                    // no_magasin receives column 3, which is f.no_societe, and no_mag receives
                    // column 4, f.no_magasin. The branches below set Type from these columns.
                    long no_magasin = SqlDataResult.DataReader.GetInt64(3);
                    long no_mag = SqlDataResult.DataReader.GetInt64(4);
                    ifact.NoPaysSoc = SqlDataResult.DataReader.GetInt64(5);
                    ifact.NoPaysMag = SqlDataResult.DataReader.GetInt64(6);
                    ifact.NbMvtMagasin = SqlDataResult.DataReader.GetInt32(7);
                    // Ajout dans la bonne liste de type pour continuer à remplir les infos
                    if (no_famille > 0)
                    {
                        // Receiver precedence: family, then member, then company, then store. An
                        // invoice with none of them keeps the default Type (Client) and NoEntity
                        // 0.
                        magsFamille.Add(no_famille);
                        ifact.Type = TypeRecepteurFacture.Famille;
                        ifact.NoEntity = no_famille;
                    }
                    else if (no_membre > 0)
                    {
                        magsMembre.Add(no_membre);
                        ifact.Type = TypeRecepteurFacture.Client;
                        ifact.NoEntity = no_membre;
                    }
                    else if (no_magasin > 0)
                    {
                        magsSoc.Add(no_magasin);
                        ifact.Type = TypeRecepteurFacture.Societe;
                        ifact.NoEntity = no_magasin;
                    }
                    else if (no_mag > 0)
                    {
                        magsMag.Add(no_mag);
                        ifact.Type = TypeRecepteurFacture.Magasin;
                        ifact.NoEntity = no_mag;
                    }
                    noFacts.Add(ifact);
                }
            };
            sqlReader1.Execute(Contexte.ProgressTraitment);
            if (magsFamille.Count > 0)
            {
                // Récupération du no_pays et de l'email pour chaque famille contenu dans une facture  
                SQLDirectReader sqlReader = new SQLDirectReader(Contexte.Pool, string.Format("SELECT fc.no_familleclient, a.no_pays, m.mail FROM familleclient AS fc LEFT JOIN adresses AS a ON (fc.no_adresses = a.no_adresses) LEFT JOIN membre AS m ON (fc.no_familleclient = m.no_familleclient AND m.chef = true) WHERE fc.no_familleclient IN ({0})", StringSQL.GenerationIN(magsFamille)));
                sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        long famid = SqlDataResult.DataReader.GetInt64(0);
                        long nopays = SqlDataResult.DataReader.GetInt64(1);
                        string mail = SqlDataResult.DataReader.GetString(2);
                        // Each row updates every matching invoice, so several invoices to the same
                        // family share one lookup.
                        foreach (InfosFacture infos in noFacts)
                        {
                            if (infos.Type == TypeRecepteurFacture.Famille && infos.NoEntity == famid)
                            {
                                infos.NoPaysCli = nopays;
                                if (mail != "")
                                    infos.MailCli = mail;
                            }
                        }
                    }
                };
                sqlReader.Execute(Contexte.ProgressTraitment);
            }

            if (magsMembre.Count > 0)
            {
                // Récupération du no_pays et de l'email pour chaque membre contenu dans une facture
                SQLDirectReader sqlReader = new SQLDirectReader(Contexte.Pool, string.Format("SELECT m.no_membre, a.no_pays, m.mail FROM membre AS m LEFT JOIN familleclient AS fc ON (m.no_familleclient = fc.no_familleclient) LEFT JOIN adresses AS a ON (fc.no_adresses = a.no_adresses) WHERE m.no_membre IN ({0})", StringSQL.GenerationIN(magsMembre)));
                sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        long memid = SqlDataResult.DataReader.GetInt64(0);
                        long pays = SqlDataResult.DataReader.GetInt64(1);
                        string mail = SqlDataResult.DataReader.GetString(2);
                        foreach (InfosFacture infos in noFacts)
                        {
                            if (infos.Type == TypeRecepteurFacture.Client && infos.NoEntity == memid)
                            {
                                infos.NoPaysCli = pays;
                                if (mail != "")
                                    infos.MailCli = mail;
                            }
                        }
                    }
                };
                sqlReader.Execute(Contexte.ProgressTraitment);
            }
            if (magsSoc.Count > 0)
            {
                // Récupération du no_pays et de l'email pour chaque société contenu dans une facture 
                SQLDirectReader sqlReader = new SQLDirectReader(Contexte.Pool, string.Format("SELECT s.no_societe, s.no_pays, s.mail1 FROM societe AS s WHERE s.no_societe IN ({0})", StringSQL.GenerationIN(magsSoc)));
                sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        long sid = SqlDataResult.DataReader.GetInt64(0);
                        long pays = SqlDataResult.DataReader.GetInt64(1);
                        foreach (InfosFacture infos in noFacts)
                        {
                            if (infos.Type == TypeRecepteurFacture.Societe && infos.NoEntity == sid)
                            {
                                infos.NoPaysCli = pays;
                                // Company and store rows copy mail1 as it is, even when it is
                                // empty.
                                infos.MailCli = SqlDataResult.DataReader.GetString(2);
                            }
                        }
                    }
                };
                sqlReader.Execute(Contexte.ProgressTraitment);
            }
            if (magsMag.Count > 0)
            {
                // Récupération du no_pays et de l'email pour chaque magasin contenu dans une facture 
                SQLDirectReader sqlReader = new SQLDirectReader(Contexte.Pool, string.Format("SELECT m.no_magasin, m.no_pays, m.mail1 FROM magasin AS m WHERE m.no_magasin IN ({0})", StringSQL.GenerationIN(magsMag)));
                sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        long mid = SqlDataResult.DataReader.GetInt64(0);
                        long pays = SqlDataResult.DataReader.GetInt64(1);
                        foreach (InfosFacture infos in noFacts)
                        {
                            if (infos.Type == TypeRecepteurFacture.Magasin && infos.NoEntity == mid)
                            {
                                infos.NoPaysCli = pays;
                                infos.MailCli = SqlDataResult.DataReader.GetString(2);
                            }
                        }
                    }
                };
                sqlReader.Execute(Contexte.ProgressTraitment);
            }
            return noFacts;
        }
        #endregion
        #region Ticket
        /// <summary>
        /// Cast to int, so the column must hold a boxed int. Ref_Facture registers 0 for ticket
        /// through SetLecture.
        /// </summary>
        public int GetFactureTicket()
        {
            return (int)_Facture["ticket"];
        }
        /// <summary>
        /// Increments the in-memory ticket counter, starting at 1 when it is unset; the change
        /// stays in _Facture until the invoice is saved.
        /// </summary>
        public void CompteTicket()
        {
            if (_Facture["ticket"] == null)
                _Facture["ticket"] = 1;
            else
                _Facture["ticket"] = GetFactureTicket() + 1;
        }
        /// <summary>
        /// Queues an increment of facture.ticket for the invoice in the database. When the ticket
        /// value read directly is above 0, it also queues a duplicata row (that ticket value, the
        /// invoice, the time, print type 1 and the profile's no_rev_user), followed by a signing
        /// instruction for it. All of this goes to the replicator as one batch.
        /// </summary>
        public static void CompteTicket(ContexteMetier ContexteMetier, long no_facture)
        {
            Instructions InsWashingMachine = new Instructions();
            InsWashingMachine.Add(new InsUpdateMagic("facture", new Field[] { new UField("ticket", 1, "+", "") }, no_facture.ToString()));

            // Example: with ticket 0 in the database, only the increment is queued; with ticket 2,
            // a duplicata carrying 2 is queued as well.
            long ticket = Convert.ToInt64(ContexteMetier.SQLReader(string.Format("SELECT ticket FROM facture WHERE no_facture = {0}", no_facture)));
            if (ticket > 0)
            {
                long no_rev_user = Convert.ToInt64(ContexteMetier.SQLReader(string.Format("SELECT no_rev_user FROM profil WHERE no_profil = {0}", ContexteMetier.UserParams.No_Profil)));
                // The same MagicField instance is passed to the insert and to InsSignerVente, so
                // the signing instruction names the row the insert creates.
                MagicField No_Duplicata = new MagicField("no_duplicata");
                InsWashingMachine.Add(new InsInsertMagic("duplicata", No_Duplicata,
                                                                            new Field("ticket", ticket),
                                                                            new Field("no_facture", no_facture),
                                                                            new Field("heure", StringSQL.FormatSQLDateTime(DateTime.Now)),
                                                                            new Field("type_impression", 1),
                                                                            new Field("no_rev_user", no_rev_user)));

                InsWashingMachine.Add(new InsSignerVente("duplicata", No_Duplicata));
            }
            ContexteMetier.SendToReplicateur(InsWashingMachine, RepPriorities.Sql, JobTypes.ReplicateDatabase);
        }
        #endregion
        public bool Annulation { get { return _Annulation; } }
        /// <summary>
        /// Maps a movement number to the magic number of its mvtmagasinfacture child row. It is
        /// rebuilt after load and in CloneNew, and updated by AddMvtMagasin, DeleteMvtMagasin and
        /// ClearMvtMagasin. Its count drives the invoice type and the movement totals at save.
        /// </summary>
        Dictionary<long, MagicNumber> _DicMvtMagasin = new Dictionary<long, MagicNumber>();
        /// <summary>
        /// Maps a sale-line number to the magic number of its ligvtefacture child row, kept the
        /// same way as _DicMvtMagasin. A non-empty map makes the invoice retail and selects the
        /// detvte totals at save.
        /// </summary>
        Dictionary<long, MagicNumber> _DicLigVte = new Dictionary<long, MagicNumber>();
        /// <summary>
        /// Sets replication settings and wires three handlers: after load (rebuild the link maps
        /// and the receiver kind), before save (creation data, type, emitter data, buyer data and
        /// tax totals), and after save before commit (queue the signature).
        /// </summary>
        public MetierFacture()
        {
            TransactionClient = true;
            RepPriorities = RepPriorities.Sql;
            EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
            {
                _DicLigVte.Clear();
                _DicMvtMagasin.Clear();
                // The maps are cleared first, so reloading the same object does not raise
                // duplicate-key errors in Add.
                foreach (TClassTable mfacts in _Facture.GetTables("mvtmagasinfacture"))
                {
                    _DicMvtMagasin.Add(long.Parse(mfacts["no_mvtmagasin"].ToString()), mfacts.MagicNumber);
                }
                foreach (TClassTable lfacts in _Facture.GetTables("ligvtefacture"))
                {
                    _DicLigVte.Add(long.Parse(lfacts["no_ligvte"].ToString()), lfacts.MagicNumber);
                }
                // Receiver kind from the first filled column: family, member, store, company. When
                // none is filled, it defaults to Client.
                if (GetFactureNoFamilleClient() != null)
                    _Type = TypeRecepteurFacture.Famille;
                else if (GetFactureNoMembre() != null)
                    _Type = TypeRecepteurFacture.Client;
                else if (GetFactureNoMagasin() != null)
                    _Type = TypeRecepteurFacture.Magasin;
                else if (GetFactureNoSociete() != null)
                    _Type = TypeRecepteurFacture.Societe;
                else
                    _Type = TypeRecepteurFacture.Client;
            };
            EvAvantSauvegarde += delegate(object sender, ContexteMetierEventArgs e)
            {
                // Everything in this block runs only for a new invoice; an existing one only gets
                // nolien recomputed at the end. Creation is refused in isolated mode.
                if (IsCreation())
                {
                    if (e.ContexteMetier.IsolatedMode)
                    {
                        throw new UEG_Exception(150995096);
                    }
                    _Facture["datecreation"] = DateTime.Now;
                    _Facture["modeecole"] = e.ContexteMetier.ModeEcoleCaisse;
                    SetVersionProgramme();
                    string No_Profil = e.ContexteMetier.UserParams.No_Profil;
                    if (No_Profil == "")
                        No_Profil = "16384";
                    _Facture["heure"] = DateTime.Now;
                    long no_rev_user = Convert.ToInt64(e.ContexteMetier.SQLReader(string.Format("SELECT no_rev_user FROM profil WHERE no_profil = {0}", No_Profil)));

                    _Facture["no_rev_profil"] = no_rev_user;
                    // annee comes from the datecreation just set. Together with codefsoc it feeds
                    // the AutoCode calculation that Ref_Facture registers for codefacture.
                    _Facture["annee"] = GetFactureDateCreation().Year;
                    // Type rule: any linked sale line makes a retail invoice. Otherwise, movements
                    // make a wholesale invoice when a member or family receives it, and an
                    // internal one otherwise. With no links, the stored type is left as it was.
                    if (_DicLigVte.Count > 0)
                    {
                        _Facture["type"] = (int)TypeFacture.VteDetail;
                    }
                    else if (_DicMvtMagasin.Count > 0)
                    {
                        if (GetFactureNoMembre() != null || GetFactureNoFamilleClient() != null)
                        {
                            _Facture["type"] = (int)TypeFacture.VteEnGros;
                        }
                        else
                        {
                            _Facture["type"] = (int)TypeFacture.VteInterne;
                        }
                    }
                    // Emitter data: a store emitter gives its own revision entity and its
                    // company's codefsoc, and a company emitter gives both from the company. With
                    // neither, the save throws NotImplementedException.
                    if (GetFactureNoMagasinE() != null)
                    {
                        MetierMagasin mmag = MetierMagasin.LoadFromMagasin(e.ContexteMetier, GetFactureNoMagasinE().ToString());
                        _Facture["no_rev_entite"] = mmag.GetMagasinNoRevEntiter();
                        MetierSociete ms = MetierSociete.LoadFromSocietes(e.ContexteMetier, mmag.GetMagasinNoSociete().ToString());
                        _Facture["codefsoc"] = ms.GetSocieteCodeFSoc();
                    }
                    else if (GetFactureNoSocieteE() != null)
                    {
                        MetierSociete ms = MetierSociete.LoadFromSocietes(e.ContexteMetier, GetFactureNoSocieteE().ToString());
                        _Facture["no_rev_entite"] = ms.GetSocietesNoRevEntiter();
                        _Facture["codefsoc"] = ms.GetSocieteCodeFSoc();
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    // School-mode invoices use codefsoc #ECO#, so they sort under their own prefix
                    // in GetFacturesNotPrintedForType, and GetFactureNumero prints that prefix.
                    if (e.ContexteMetier.ModeEcoleCaisse)
                        _Facture["codefsoc"] = "#ECO#";

                    // Buyer fields are reloaded from the receiver record before the totals are
                    // computed, so the saved buyer data matches the receiver at save time.
                    _ForceAC(e.ContexteMetier);
                    // Existing tvafacture rows are deleted and new ones added, so the per-rate
                    // totals are recomputed from the linked items on this save.
                    TClassTables tvafactures = _Facture.GetTables("tvafacture");
                    foreach (TClassTable tv in tvafactures)
                        tv.Delete();
                    // One tvafacture row per distinct taxe1 rate; the dictionary finds the row for
                    // a rate already seen.
                    Dictionary<decimal, TClassTable> dictvafacture = new Dictionary<decimal, TClassTable>();
                    decimal pvtht = 0;
                    decimal pvtttc = 0;
                    decimal ecotaxeht = 0;
                    decimal ecotaxettc = 0;
                    _Facture["n_ligne"] = 0;
                    if (_DicLigVte.Count > 0)
                    {
                        int cpt = 0;
                        int cptdif = 0;
                        // Sale-line totals: each detvte row of the linked lines adds its prices,
                        // discounts, VAT and eco-tax to the invoice and to its rate's row.
                        // Example: details at rate 20 with 10.00 and 5.00 TTC and one at 5.5 with
                        // 3.00 give two rows with pvtttc 15.00 and 3.00, and an invoice pvtttc of
                        // 18.00.
                        e.ContexteMetier.SQLReader(string.Format(
                        "SELECT d.pvtht, d.pvtttc, d.taxe1, d.code_tva, d.remise, d.remiseht, d.remiseartttc, d.remiseartht, d.tva,  d.ecotaxeht, d.ecotaxettc, l.modeecole FROM detvte as d LEFT JOIN ligvte as l USING(no_ligvte) WHERE d.no_ligvte IN({0})",
                        StringSQL.GenerationIN(_DicLigVte.Keys)), delegate(SQLReaderResult data)
                        {
                            cpt++;
                            pvtht += data.DataReader.GetDecimal(0);
                            pvtttc += data.DataReader.GetDecimal(1);
                            ecotaxeht += data.DataReader.GetDecimal(9);
                            ecotaxettc += data.DataReader.GetDecimal(10);
                            TClassTable ttv = null;
                            decimal taxe1 = data.DataReader.GetDecimal(2);
                            if (!dictvafacture.ContainsKey(taxe1))
                            {
                                ttv = tvafactures.AddNewClassTable();
                                ttv["taxe1"] = taxe1;
                                ttv["code_tva"] = data.DataReader.GetInt32(3);
                                dictvafacture.Add(taxe1, ttv);
                            }
                            else
                                ttv = dictvafacture[taxe1];
                            // These casts expect a decimal already present in each column;
                            // Ref_TvaFacture registers 0M for all of them with SetLecture.
                            ttv["remisettc"] = (decimal)ttv["remisettc"] + data.DataReader.GetDecimal(4);
                            ttv["remiseht"] = (decimal)ttv["remiseht"] + data.DataReader.GetDecimal(5);
                            ttv["remiseartttc"] = (decimal)ttv["remiseartttc"] + data.DataReader.GetDecimal(6);
                            ttv["remiseartht"] = (decimal)ttv["remiseartht"] + data.DataReader.GetDecimal(7);
                            ttv["tva"] = (decimal)ttv["tva"] + data.DataReader.GetDecimal(8);
                            ttv["ecotaxeht"] = (decimal)ttv["ecotaxeht"] + data.DataReader.GetDecimal(9);
                            ttv["ecotaxettc"] = (decimal)ttv["ecotaxettc"] + data.DataReader.GetDecimal(10);
                            ttv["pvtttc"] = (decimal)ttv["pvtttc"] + data.DataReader.GetDecimal(1);
                            ttv["pvtht"] = (decimal)ttv["pvtht"] + data.DataReader.GetDecimal(0);
                            // Counts lines whose school-mode flag differs from the context's. Any
                            // mismatch aborts the save with code 150995097 after all rows are
                            // read.
                            if (data.DataReader.GetBoolean(11) != e.ContexteMetier.ModeEcoleCaisse)
                            {
                                cptdif++;
                            }
                        });
                        if (cptdif != 0)
                            throw new UEG_Exception(150995097);
                        _Facture["n_ligne"] = cpt;
                    }
                    // Movement amounts are multiplied by the quantity and signed by -t_sens.
                    // Example: quantity 3 at pvht 10 with t_sens 1 adds -30 HT; with t_sens -1 it
                    // adds +30. In school mode, movement invoices are refused with code 150995097.
                    if (_DicMvtMagasin.Count > 0)
                    {
                        if (e.ContexteMetier.ModeEcoleCaisse)
                            throw new UEG_Exception(150995097);
                        int cpt = 0;
                        e.ContexteMetier.SQLReader(string.Format(
                        @"SELECT pvht * qt_mvt * -t_sens, pvttc * qt_mvt * -t_sens, t_taxe1, t_code_tva, t_tva * qt_mvt * -t_sens
                                        FROM mvtdet 
                                        LEFT JOIN mvtlig USING(no_mvtlig)                                         
                                        WHERE no_mvtmagasin IN({0})", StringSQL.GenerationIN(_DicMvtMagasin.Keys)), delegate(SQLReaderResult data)
                        {
                            cpt++;
                            pvtht += data.DataReader.GetDecimal(0);
                            pvtttc += data.DataReader.GetDecimal(1);
                            TClassTable ttv = null;
                            decimal taxe1 = data.DataReader.GetDecimal(2);
                            if (!dictvafacture.ContainsKey(taxe1))
                            {
                                ttv = tvafactures.AddNewClassTable();
                                ttv["taxe1"] = taxe1;
                                ttv["code_tva"] = data.DataReader.GetInt32(3);
                                dictvafacture.Add(taxe1, ttv);
                            }
                            else
                                ttv = dictvafacture[taxe1];
                            // Discount columns are set to zero for movement rows, and eco-tax is
                            // not summed for movements.
                            ttv["remisettc"] = 0M;
                            ttv["remiseht"] = 0M;
                            ttv["remiseartttc"] = 0M;
                            ttv["remiseartht"] = 0M;
                            ttv["tva"] = (decimal)ttv["tva"] + data.DataReader.GetDecimal(4);
                            ttv["pvtttc"] = (decimal)ttv["pvtttc"] + data.DataReader.GetDecimal(1);
                            ttv["pvtht"] = (decimal)ttv["pvtht"] + data.DataReader.GetDecimal(0);
                        });
                        // n_ligne counts the detail rows read by the query, not the linked lines
                        // or movements.
                        _Facture["n_ligne"] = cpt;
                    }
                    // Rates are sorted in ascending order, so code_ligne numbers 1 to n follow the
                    // rate order and montantpartaux lists the rates in that order.
                    tvafactures.Sort(delegate(TClassTable x, TClassTable y)
                    {
                        return ((decimal)x["taxe1"]).CompareTo((decimal)y["taxe1"]);
                    });
                    int j = 0;
                    StringBuilder sb = new StringBuilder();
                    foreach (TClassTable ttv in tvafactures)
                    {
                        ttv["code_ligne"] = ++j;
                        // Builds "rate:amount|rate:amount" from taxe1 and the rate's pvtttc using
                        // the FormatNF525 helpers; the trailing separator is trimmed when the text
                        // is stored.
                        sb.AppendFormat("{0}:{1}|", RepGestionBase.Signature.FormatNF525DocumentTaxe((decimal)ttv["taxe1"]), RepGestionBase.Signature.FormatNF525DocumentDecimal((decimal)ttv["pvtttc"]));
                    }
                    _Facture["pvtht"] = pvtht;
                    _Facture["pvtttc"] = pvtttc;
                    _Facture["ecotaxeht"] = ecotaxeht;
                    _Facture["ecotaxettc"] = ecotaxettc;
                    _Facture["montantpartaux"] = sb.ToString().TrimEnd(new char[] { '|' });
                }
                // nolien counts the live links and is recomputed on every save, new or not;
                // IsFactureAllLien compares it with t_nolien.
                _Facture["nolien"] = GetFactureNoLien();
            };
            // Runs after the save, inside the transaction. It queues an InsSignerVente for this
            // invoice's no_facture at the object's RepPriorities (Sql).
            EvApresSauvegardeAvantCommit += delegate(object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                Instructions InsWashingMachine = new Instructions();
                InsWashingMachine.Add(new InsSignerVente("facture", _Facture.GetMagicField("no_facture")));

                e.ContexteMetier.SendToReplicateur(InsWashingMachine, this.RepPriorities, JobTypes.ReplicateDatabase);
            };
        }

        /// <summary>
        /// Reloads the buyer fields from the receiver record chosen by the invoice type: member or
        /// family for retail and wholesale, store or company for internal. Both checks of a pair
        /// run, but the receiver setters keep only one receiver column filled. With no receiver
        /// set, the typed address stays.
        /// </summary>
        void _ForceAC(ContexteMetier ContexteMetier)
        {
            switch (GetFactureType())
            {
                case TypeFacture.VteEnGros:
                case TypeFacture.VteDetail:
                    if (GetFactureNoMembre() != null)
                        SetAcFromMembre(ContexteMetier, GetFactureNoMembre().ToString());
                    if (GetFactureNoFamilleClient() != null)
                        SetAcFromFamilleClient(ContexteMetier, GetFactureNoFamilleClient().ToString());
                    break;
                case TypeFacture.VteInterne:
                    if (GetFactureNoMagasin() != null)
                        SetAcFromMagasin(ContexteMetier, GetFactureNoMagasin().ToString());
                    if (GetFactureNoSociete() != null)
                        SetAcFromSociete(ContexteMetier, GetFactureNoSociete().ToString());
                    break;
            }
        }

        /// <summary>
        /// After the base clone, rebuilds both link maps from the child rows, so later Add and
        /// Delete calls find the rows through the magic numbers they now carry.
        /// </summary>
        public override void CloneNew()
        {
            base.CloneNew();
            _DicLigVte.Clear();
            _DicMvtMagasin.Clear();
            foreach (TClassTable mfacts in _Facture.GetTables("mvtmagasinfacture"))
            {
                _DicMvtMagasin.Add(long.Parse(mfacts["no_mvtmagasin"].ToString()), mfacts.MagicNumber);
            }
            foreach (TClassTable lfacts in _Facture.GetTables("ligvtefacture"))
            {
                _DicLigVte.Add(long.Parse(lfacts["no_ligvte"].ToString()), lfacts.MagicNumber);
            }
        }

        /// <summary>
        /// Creates the root facture row with Ref_Facture, whose construction handler adds the child
        /// tables. _Facture is the handle used by every other member.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Facture = new TClassTable(Parent, new Ref_Facture(), ContexteCMetier);
            return new TClassTable[] { _Facture };
        }

        #region Classe traitement BDD
        /// <summary>
        /// Describes table facture: child tables for linked movements, linked sale lines, the
        /// seller's revision entity (read/add under alias rev_entite) and per-rate VAT. It sets
        /// defaults of 0 for nolien, t_nolien and ticket and 1 for sens, registers AutoCode on
        /// codefacture with codefsoc and annee, and forces ticket to ReadAdd.
        /// </summary>
        private class Ref_Facture : TRefTable
        {
            public Ref_Facture()
                : base("facture")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_MvtMagasinFacture());
                    new TClassTables(e.Parent, new Ref_LigVteFacture());
                    new TClassTable(e.Parent, new Ref_Rev_Entite(TypeRW.ReadAdd, "rev_entite"));
                    new TClassTables(e.Parent, new Ref_TvaFacture());
                    e.Parent.SetLecture("nolien", 0);
                    e.Parent.SetLecture("t_nolien", 0);
                    e.Parent.AddAutoCalcul(new AutoCode("codefacture", "codefsoc", "annee", ""));
                    e.Parent.SetLecture("ticket", 0);
                    e.Parent.SetLecture("sens", 1);
                    e.Parent.Comportement.Force(TypeRW.ReadAdd, "ticket");
                };
            }
        }
        /// <summary>
        /// Table rev_entite under a given alias, with a read/write mode chosen by the caller; the
        /// Vd getters read the seller's data from it.
        /// </summary>
        internal class Ref_Rev_Entite : TRefTable
        {
            public Ref_Rev_Entite(TypeRW TypeRW, string Alias)
                : base("rev_entite", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                };
            }
        }
        /// <summary>
        /// tvafacture with 0M defaults for every amount column, which the pre-save accumulation
        /// casts to decimal.
        /// </summary>
        internal class Ref_TvaFacture : TRefTable
        {
            public Ref_TvaFacture()
                : base("tvafacture")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    e.Parent.SetLecture("remisettc", 0M);
                    e.Parent.SetLecture("remiseht", 0M);
                    e.Parent.SetLecture("tva", 0M);
                    e.Parent.SetLecture("taxe1", 0M);
                    e.Parent.SetLecture("pvtttc", 0M);
                    e.Parent.SetLecture("pvtht", 0M);
                    e.Parent.SetLecture("remiseartttc", 0M);
                    e.Parent.SetLecture("remiseartht", 0M);
                    e.Parent.SetLecture("ecotaxeht", 0M);
                    e.Parent.SetLecture("ecotaxettc", 0M);
                };
            }
        }
        /// <summary>
        /// Link table between an invoice and its sale lines; no extra column settings.
        /// </summary>
        private class Ref_LigVteFacture : TRefTable
        {
            public Ref_LigVteFacture()
                : base("ligvtefacture")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                };
            }
        }
        /// <summary>
        /// Link table between an invoice and its stock movements; no extra column settings.
        /// </summary>
        private class Ref_MvtMagasinFacture : TRefTable
        {
            public Ref_MvtMagasinFacture()
                : base("mvtmagasinfacture")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                };
            }
        }
        #endregion
        #region Donnée public de la Facture
        [ErreurAttribut("1 : Il n'est pas possible de modifier une facture\r\n" +
                         "                         2 : Vous devez définir une Date Exigibilité\r\n" +
                         "                         3 : La facture doit être lier à une vente ou à un mouvement\r\n" +
                         "                         4 : Il n'y pas de destinataire\r\n" +
                         "                         5 : Il a trop de destinataire\r\n" +
                         "                         6 : Il n'y pas d'emetteur\r\n" +
                         "                         7 : Il a trop d'emetteur\r\n" +
                         "                         8 : La facture ne peut comporter les avoirs\r\n" +
                         "                         17 : Le code NAF est obligatoire pour les personnes morales\r\n" +
                         "                         18 : Le SIRET est obligatoire pour les personnes morales\r\n" +
                         "                         19 : Le Numéro TVA Intracommunautaire est obligatoire pour les personnes morales\r\n" +
                         "                         20 : La raison socicale n'est pas saisie\r\n" +
                         "                         21 : l'adresse est obligatoire pour les personnes morales ")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Returns the error codes listed in the attribute above; an empty list means the
            // invoice is valid. The checks have side effects: _ForceAC may rewrite the buyer
            // fields, and sens may be written from the linked movements.
            List<int> liste = new List<int>();
            // An existing invoice may only have its note changed. Any other modified field, or
            // more than one modified field, gives code 1.
            if (!IsCreation() && IsModification())
            {
                HashSet<string> ChampsModifies = _Facture.GetModifiedFields();
                if (ChampsModifies.Count == 1)
                {
                    if (ChampsModifies.First() != "note")
                        liste.Add(1);
                }
                else
                    liste.Add(1);
            }
            if (_Facture["dateexigibilite"] == null)
                liste.Add(2);
            // Code 3 (no live link) is skipped for a replacement invoice (_Annulation).
            if (!_Annulation && GetFactureNoLien() <= 0)
                liste.Add(3);
            int datas = 0;
            if (_Facture["no_societe"] != null)
                datas++;
            if (_Facture["no_magasin"] != null)
                datas++;
            if (_Facture["no_familleclient"] != null)
                datas++;
            if (_Facture["no_membre"] != null)
                datas++;
            // Receiver count: with none, a full typed address is required (name or company name,
            // postcode, city, country), else code 4; more than one receiver gives code 5.
            if (datas == 0)
            {
                int Entities = 0;
                if (_Facture["ac_nom"] == null || (string)_Facture["ac_nom"] == "")
                {
                    if (_Facture["ac_raisonsociale"] == null || (string)_Facture["ac_raisonsociale"] == "")
                        Entities++;
                }
                if (_Facture["ac_code_poste"] == null || (string)_Facture["ac_code_poste"] == "") Entities++;
                if (_Facture["ac_ville"] == null || (string)_Facture["ac_ville"] == "") Entities++;
                if (_Facture["ac_pays"] == null || (string)_Facture["ac_pays"] == "") Entities++;
                if (Entities > 0)
                    liste.Add(4);
            }
            else if (datas > 1)
                liste.Add(5);
            // Evaluated as (links exist and a company name is set) or (type is wholesale or
            // internal), since && binds tighter than ||. Buyer fields are then reloaded, and the
            // TVA number, company name and first address line become mandatory (codes 19, 20, 21).
            if ((_DicMvtMagasin.Count > 0 || _DicLigVte.Count > 0) &&
                _Facture["ac_raisonsociale"] != null && (string)_Facture["ac_raisonsociale"] != "" ||
                (GetFactureType() == TypeFacture.VteEnGros || GetFactureType() == TypeFacture.VteInterne))
            {
                _ForceAC(ContexteMetier);
                if (_Facture["ac_tva_intra"] == null || (string)_Facture["ac_tva_intra"] == "")
                    liste.Add(19);
                if (_Facture["ac_raisonsociale"] == null || (string)_Facture["ac_raisonsociale"] == "")
                    liste.Add(20);
                if (_Facture["ac_adresse1"] == null || (string)_Facture["ac_adresse1"] == "")
                    liste.Add(21);
            }
            // Exactly one emitter, store or company, is required: none gives code 6, two give code
            // 7.
            datas = 0;
            if (_Facture["no_societee"] != null)
                datas++;
            if (_Facture["no_magasine"] != null)
                datas++;
            if (datas == 0)
                liste.Add(6);
            else if (datas > 1)
                liste.Add(7);
            // For an invoice that replaces none, all linked movements must share one sens: the
            // first one sets it, and any differing one adds code 8 once. The invoice takes the
            // negated value, e.g. movements with sens 1 give sens -1. Without movements, sens
            // keeps its default.
            if (GetFactureNoLastFacture() == null)
            {
                List<long> idmvts = new List<long>();
                foreach (TClassTable lvt in _Facture.GetTables("mvtmagasinfacture"))
                {
                    if (!lvt.A_Supprimer)
                        idmvts.Add((long)lvt["no_mvtmagasin"]);
                }
                int? sens = null;
                ContexteMetier.SQLReader(string.Format("SELECT sens FROM mvtmagasin WHERE no_mvtmagasin IN({0})", StringSQL.GenerationIN(idmvts)), delegate(SQLReaderResult data)
                    {
                        if (sens != null)
                        {
                            if (sens != -data.DataReader.GetInt32(0) && !liste.Contains(8))
                                liste.Add(8);
                        }
                        sens = -data.DataReader.GetInt32(0);
                    });
                if (sens.HasValue)
                    _Facture["sens"] = sens;
            }
            return liste;
        }
        /// <summary>
        /// Packs LoadPack.ProductVersion into one long: Major shifted by 56 bits, MajorRevision by
        /// 48, Minor by 40, and Revision added in the low bits.
        /// </summary>
        public void SetVersionProgramme()
        {
            Version version = LoadPack.ProductVersion;
            _Facture["version"] = ((long)version.Major << 56) + ((long)version.MajorRevision << 48) + ((long)version.Minor << 40) + version.Revision;
        }
        /// <summary>
        /// Unpacks the stored value, writing the current version first when none is stored. For a
        /// value packed from Major M, MajorRevision R, Minor N and Revision V, the result is
        /// Version(M, R, N, V &amp; 0x7FFFFFFF), with each of the first three masked to 8 bits.
        /// </summary>
        public Version GetVersionProgramme()
        {
            if (_Facture["version"] == null)
                SetVersionProgramme();
            long version = (long)_Facture["version"];
            return new Version((int)(version >> 56) & 0xFF, (int)(version >> 48) & 0xFF, (int)(version >> 40) & 0xFF, (int)(version & 0x7FFFFFFF));
        }
        /// <summary>
        /// Wraps the visible (A_Afficher) tvafacture rows and returns them sorted by rate.
        /// </summary>
        public List<TVAFacture> GetTVAFactures()
        {
            List<TVAFacture> tvas = new List<TVAFacture>();
            foreach (TClassTable tv in _Facture.GetTables("tvafacture").A_Afficher)
            {
                tvas.Add(new TVAFacture(this, tv));
            }
            tvas.Sort(delegate(TVAFacture x, TVAFacture y)
            {
                return x.Taxe.CompareTo(y.Taxe);
            });
            return tvas;
        }
        /// <summary>
        /// For an invoice still being created in the same school mode as the context: removes all
        /// links, saves, reloads when asked, and returns true. Otherwise it returns false, or
        /// throws code 150995097 when the stored school mode differs from the context's.
        /// </summary>
        public bool AnnulationFacture(ContexteMetier ContexteMetier, bool reload = false)
        {
            if (IsCreation() && GetModeEcole() == ContexteMetier.ModeEcoleCaisse)
            {
                ClearLigVte();
                ClearMvtMagasin();
                Sauvegarde(ContexteMetier, true);
                if (reload)
                    Load(ContexteMetier, new ChampWhere("facture", string.Format("facture.no_facture = {0}", GetFactureNoFacture())));
                return true;
            }
            if ((bool)_Facture["modeecole"] != ContexteMetier.ModeEcoleCaisse)
                throw new UEG_Exception(150995097);
            return false;
        }
        #region Y a quoi sur une Facture ?
        /// <summary>
        /// Receiver kind as set after load or by the receiver setters.
        /// </summary>
        public TypeRecepteurFacture GetFactureTypeRecepteur()
        {
            return _Type;
        }
        public long? GetFactureNoRevEntite()
        {
            return (long?)_Facture["no_rev_entite"];
        }
        public long? GetFactureNoSociete()
        {
            return (long?)_Facture["no_societe"];
        }
        public long? GetFactureNoSocieteE()
        {
            return (long?)_Facture["no_societee"];
        }
        public long? GetFactureNoMembre()
        {
            return (long?)_Facture["no_membre"];
        }
        public long? GetFactureNoFamilleClient()
        {
            return (long?)_Facture["no_familleclient"];
        }
        public long? GetFactureNoMagasin()
        {
            return (long?)_Facture["no_magasin"];
        }
        public long? GetFactureNoMagasinE()
        {
            return (long?)_Facture["no_magasine"];
        }
        public long? GetFactureNoFacture()
        {
            return (long?)_Facture["no_facture"];
        }
        public long? GetFactureNoLastFacture()
        {
            return (long?)_Facture["no_last_facture"];
        }
        public long? GetFactureNoNewFacture()
        {
            return (long?)_Facture["t_no_new_facture"];
        }
        public DateTime GetFactureDate()
        {
            return (DateTime)_Facture["date"];
        }
        public DateTime GetFactureDateExigibilite()
        {
            return (DateTime)_Facture["dateexigibilite"];
        }
        public DateTime GetFactureDateCreation()
        {
            return (DateTime)_Facture["datecreation"];
        }
        public DateTime? GetFactureDateImpression()
        {
            return (DateTime?)_Facture["dateimpression"];
        }
        public long GetFactureCodeFacture()
        {
            return (long)_Facture["codefacture"];
        }
        public string GetFactureCodeFSoc()
        {
            return _Facture["codefsoc"] as string;
        }
        public int GetFactureAnnee()
        {
            return Convert.ToInt32(_Facture["annee"]);
        }
        /// <summary>
        /// Printed number: codefsoc and year, then the low 14 bits of codefacture padded to 4
        /// digits and the higher bits padded to 6. Example: codefacture 49177 = 3 × 16384 + 25
        /// gives "-0025-000003" after the prefix and year.
        /// </summary>
        public string GetFactureNumero()
        {
            return string.Format("{0}{1}-{2:0000}-{3:000000}", GetFactureCodeFSoc(), GetFactureAnnee(), GetFactureCodeFacture() & 0x3FFF, GetFactureCodeFacture() >> 14);
        }
        public int GetFactureNLigne()
        {
            return (int)_Facture["n_ligne"];
        }
        /// <summary>
        /// signature holds tab-separated fields: [0] a flag compared with "O", [1] the previous
        /// signature, [2] this invoice's signature. The code getters pass one field to
        /// Crypte.CodeCleDebit.
        /// </summary>
        public string GetCodeCleFacture()
        {
            return Crypte.CodeCleDebit(((string)_Facture["signature"]).Split('\t')[2]);
        }
        public string GetCodeCleAvantFacturet()
        {
            return Crypte.CodeCleDebit(((string)_Facture["signature"]).Split('\t')[1]);
        }
        public string GetSignatureFacture()
        {
            return ((string)_Facture["signature"]).Split('\t')[2];
        }
        public string GetSignatureAvantFacture()
        {
            return ((string)_Facture["signature"]).Split('\t')[1];
        }
        public bool GetCodeCleFirstFacture()
        {
            return ((string)_Facture["signature"]).Split('\t')[0] == "O";
        }
        /// <summary>
        /// Drops carriage returns and splits on line feeds, so CRLF and LF notes give the same
        /// lines.
        /// </summary>
        public string[] GetFactureNote()
        {
            return (((string)_Facture["note"]).Replace("\r", "")).Split('\n');
        }
        public decimal GetFacturePVTTC()
        {
            return (decimal)_Facture["pvtttc"];
        }
        public decimal GetFacturePVHT()
        {
            return (decimal)_Facture["pvtht"];
        }
        public bool GetFactureAnnulation()
        {
            return (bool)_Facture["t_annulation"];
        }
        /// <summary>
        /// Returns the stored type when present. For an unsaved invoice without a type, it applies
        /// the same rule as the pre-save handler, except that no links at all gives VteInterne.
        /// </summary>
        public TypeFacture GetFactureType()
        {
            if (_Facture["type"] != null)
                return (TypeFacture)_Facture["type"];
            else if (IsCreation())
            {
                if (_DicLigVte.Count > 0)
                {
                    return TypeFacture.VteDetail;
                }
                else if (_DicMvtMagasin.Count > 0)
                {
                    if (GetFactureNoMembre() != null || GetFactureNoFamilleClient() != null)
                    {
                        return TypeFacture.VteEnGros;
                    }
                    else
                    {
                        return TypeFacture.VteInterne;
                    }
                }
                return TypeFacture.VteInterne;
            }
            else
                return (TypeFacture)_Facture["type"];
        }
        public bool? GetModeEcole()
        {
            return (bool?)_Facture["modeecole"];
        }

        /// <summary>
        /// Counts movement and sale-line links not marked for deletion; this feeds code 3 in
        /// ListCheckData and the nolien column.
        /// </summary>
        public int GetFactureNoLien()
        {
            int nbmvtmagfact = 0;
            foreach (TClassTable mfacts in _Facture.GetTables("mvtmagasinfacture"))
            {
                if (!mfacts.A_Supprimer)
                    nbmvtmagfact++;
            }
            foreach (TClassTable lfacts in _Facture.GetTables("ligvtefacture"))
            {
                if (!lfacts.A_Supprimer)
                    nbmvtmagfact++;
            }
            return nbmvtmagfact;
        }
        public string GetFactureAcAddr1()
        {
            return (string)_Facture["ac_adresse1"];
        }
        public string GetFactureAcAddr2()
        {
            return (string)_Facture["ac_adresse2"];
        }
        public string GetFactureAcAddr3()
        {
            return (string)_Facture["ac_adresse3"];
        }
        public string GetFactureAcCodePoste()
        {
            return (string)_Facture["ac_code_poste"];
        }
        public string GetFactureAcPays()
        {
            return (string)_Facture["ac_pays"];
        }
        public string GetFactureAcVille()
        {
            return (string)_Facture["ac_ville"];
        }
        public string GetFactureAcNom()
        {
            return (string)_Facture["ac_nom"];
        }
        public string GetFactureAcRaisonSociale()
        {
            return (string)_Facture["ac_raisonsociale"];
        }
        public string GetFactureAcCodeNaf()
        {
            return (string)_Facture["ac_code_naf"];
        }
        public string GetFactureAcSiret()
        {
            return (string)_Facture["ac_siret"];
        }
        public string GetFactureAcTvaintra()
        {
            return (string)_Facture["ac_tva_intra"];
        }
        /// <summary>
        /// Seller (Vd) fields come from the rev_entite child table; buyer (Ac) fields come from
        /// facture itself.
        /// </summary>
        public string GetFactureVdRaisonSociale()
        {
            return (string)_Facture.GetTable("rev_entite")["raisonsociale"];
        }
        public string GetFactureVdCodeNaf()
        {
            return (string)_Facture.GetTable("rev_entite")["code_naf"];
        }
        public string GetFactureVdTvaintra()
        {
            return (string)_Facture.GetTable("rev_entite")["tva_intra"];
        }
        public string GetFactureVdSiret()
        {
            return (string)_Facture.GetTable("rev_entite")["siret"];
        }
        public string GetFactureVdAddr1()
        {
            return (string)_Facture.GetTable("rev_entite")["adresse1"];
        }
        public string GetFactureVdAddr2()
        {
            return (string)_Facture.GetTable("rev_entite")["adresse2"];
        }
        public string GetFactureVdAddr3()
        {
            return (string)_Facture.GetTable("rev_entite")["adresse3"];
        }
        public string GetFactureVdCodePoste()
        {
            return (string)_Facture.GetTable("rev_entite")["code_poste"];
        }
        public string GetFactureVdPays()
        {
            return (string)_Facture.GetTable("rev_entite")["pays"];
        }
        public string GetFactureVdVille()
        {
            return (string)_Facture.GetTable("rev_entite")["ville"];
        }
        public string GetFactureVdNom()
        {
            return (string)_Facture.GetTable("rev_entite")["nom"];
        }
        /// <summary>
        /// True when nolien equals t_nolien. Both are cast to int, and Ref_Facture gives both a
        /// default of 0.
        /// </summary>
        public bool IsFactureAllLien()
        {
            return (int)_Facture["nolien"] == (int)_Facture["t_nolien"];
        }
        #endregion
        #region Set
        #region LRDB_NoMagasin/LRDB_NoSociete
        /// <summary>
        /// Sets the emitter store and clears the emitter company column. Null does nothing, and a
        /// non-long value throws code 16777378. Changing the store is allowed only while creating,
        /// and it drops all links when a store was already set. On an existing invoice, a different
        /// store throws 33554455; the same store is accepted.
        /// </summary>
        public void SetFactureNoMagasinE(object No_Magasin)
        {
            if (No_Magasin != null)
            {
                if (No_Magasin is long)
                {
                    _Facture["no_societee"] = null;
                    if (_Facture["no_magasine"] == null || (long)_Facture["no_magasine"] != (long)No_Magasin)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_magasine"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_magasine"] = No_Magasin;
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de magasin doit être un long ou null"));
                }
            }
        }
        /// <summary>
        /// Mirror of SetFactureNoMagasinE for the emitter company: it clears no_magasine and
        /// follows the same null, type, creation and link-clearing rules.
        /// </summary>
        public void SetFactureNoSocieteE(object No_Societe)
        {
            if (No_Societe != null)
            {
                if (No_Societe is long)
                {
                    _Facture["no_magasine"] = null;
                    if (_Facture["no_societee"] == null || (long)_Facture["no_societee"] != (long)No_Societe)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_societee"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_societee"] = No_Societe;
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de société doit être un long ou null"));
                }
            }
        }
        #endregion
        #region LRDB_NoSociete/LRDB_NoFamilleClient/LRDB_NoMembre/LRDB_NoMagasin
        /// <summary>
        /// Changing the receiver kind is allowed only while creating, and not when replacing an
        /// invoice. The invoice type follows: member or family gives VteDetail unless the type is
        /// already VteEnGros, and store or company gives VteInterne. Passing the current kind skips
        /// the guards but still aligns the type.
        /// </summary>
        public void SetTypeRecepteurFacture(TypeRecepteurFacture Type)
        {
            if (Type != _Type)
            {
                if (!IsCreation())
                {
                    throw new NotSupportedException(LoadPack.Translate("Impossible de choisir le type de facture en modification !"));
                }
                if (_Annulation)
                {
                    throw new NotSupportedException(LoadPack.Translate("Impossible de choisir le type de facture en annulation !"));
                }

                _Type = Type;
            }
            switch (Type)
            {
                case TypeRecepteurFacture.Client:
                case TypeRecepteurFacture.Famille:
                    if (GetFactureType() != Mouvement.MetierFacture.TypeFacture.VteEnGros)
                    {
                        _SetTypeFacture(TypeFacture.VteDetail);
                    }
                    break;
                case TypeRecepteurFacture.Magasin:
                case TypeRecepteurFacture.Societe:
                    _SetTypeFacture(TypeFacture.VteInterne);
                    break;
            }
        }
        /// <summary>
        /// Writes the invoice type when it is unset or different, with the same creation and
        /// replacement guards; an equal value changes nothing.
        /// </summary>
        public void _SetTypeFacture(TypeFacture Type)
        {
            if (_Facture["type"] == null || (_Facture["type"] != null && (int)_Facture["type"] != (int)Type))
            {
                if (!IsCreation())
                {
                    throw new NotSupportedException(LoadPack.Translate("Impossible de choisir le type de facture en modification !"));
                }
                if (_Annulation)
                {
                    throw new NotSupportedException(LoadPack.Translate("Impossible de choisir le type de facture en annulation !"));
                }

                _Facture["type"] = (int)Type;
            }
        }
        /// <summary>
        /// Sets a company receiver: clears the store, family and member receiver columns, then,
        /// while creating, stores the company and sets the receiver kind to Societe (type
        /// VteInterne). A different previous company drops all links. On an existing invoice a
        /// change throws 33554455, and null does nothing.
        /// </summary>
        public void SetFactureNoSociete(long? No_Societe)
        {
            if (No_Societe != null)
            {
                if (No_Societe is long)
                {
                    _Facture["no_magasin"] = null;
                    _Facture["no_familleclient"] = null;
                    _Facture["no_membre"] = null;
                    if (_Facture["no_societe"] == null || (long)_Facture["no_societe"] != No_Societe)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_societe"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_societe"] = No_Societe;
                            SetTypeRecepteurFacture(TypeRecepteurFacture.Societe);
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de société doit être un long ou null"));
                }
            }
        }
        /// <summary>
        /// Context overload: it also copies the company's data into the buyer fields; null clears
        /// the buyer address through ClearAc.
        /// </summary>
        public void SetFactureNoSociete(ContexteMetier ContextMetier, long? No_Societe)
        {
            SetFactureNoSociete(No_Societe);
            if (No_Societe != null)
            {
                SetAcFromSociete(ContextMetier, No_Societe.ToString());
            }
            else
            {
                ClearAc();
            }
        }
        /// <summary>
        /// Store receiver, same rules as SetFactureNoSociete: it clears the other receiver columns,
        /// drops links when replacing a different store during creation, and sets the receiver kind
        /// to Magasin.
        /// </summary>
        public void SetFactureNoMagasin(object No_Magasin)
        {
            if (No_Magasin != null)
            {
                if (No_Magasin is long)
                {
                    _Facture["no_societe"] = null;
                    _Facture["no_familleclient"] = null;
                    _Facture["no_membre"] = null;
                    if (_Facture["no_magasin"] == null || (long)_Facture["no_magasin"] != (long)No_Magasin)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_magasin"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_magasin"] = No_Magasin;
                            SetTypeRecepteurFacture(TypeRecepteurFacture.Magasin);
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de magasin doit être un long ou null"));
                }
            }
        }
        /// <summary>
        /// Context overload: it also copies the store's and its company's data into the buyer
        /// fields; null calls ClearAc.
        /// </summary>
        public void SetFactureNoMagasin(ContexteMetier ContextMetier, long? No_Magasin)
        {
            SetFactureNoMagasin(No_Magasin);
            if (No_Magasin != null)
            {
                SetAcFromMagasin(ContextMetier, No_Magasin.ToString());
            }
            else
            {
                ClearAc();
            }
        }
        /// <summary>
        /// Family receiver, same rules as the other receiver setters, with receiver kind Famille
        /// and type VteDetail unless the type is already VteEnGros.
        /// </summary>
        public void SetFactureNoFamilleClient(long? No_FamilleClient)
        {
            if (No_FamilleClient != null)
            {
                if (No_FamilleClient is long)
                {
                    _Facture["no_societe"] = null;
                    _Facture["no_magasin"] = null;
                    _Facture["no_membre"] = null;
                    if (_Facture["no_familleclient"] == null || (long)_Facture["no_familleclient"] != No_FamilleClient)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_familleclient"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_familleclient"] = No_FamilleClient;
                            SetTypeRecepteurFacture(TypeRecepteurFacture.Famille);
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de familleclient doit être un long ou null"));
                }
            }
        }
        /// <summary>
        /// Context overload: it also loads the family head's data into the buyer fields; null calls
        /// ClearAc.
        /// </summary>
        public void SetFactureNoFamilleClient(ContexteMetier ContextMetier, long? No_FamilleClient)
        {
            SetFactureNoFamilleClient(No_FamilleClient);
            if (No_FamilleClient != null)
            {
                SetAcFromFamilleClient(ContextMetier, No_FamilleClient.ToString());
            }
            else
            {
                ClearAc();
            }
        }
        /// <summary>
        /// Member receiver, same rules as the other receiver setters, with receiver kind Client and
        /// type VteDetail unless the type is already VteEnGros.
        /// </summary>
        public void SetFactureNoMembre(long? No_Membre)
        {
            if (No_Membre != null)
            {
                if (No_Membre is long)
                {
                    _Facture["no_societe"] = null;
                    _Facture["no_magasin"] = null;
                    _Facture["no_familleclient"] = null;
                    if (_Facture["no_membre"] == null ||
                        (long)_Facture["no_membre"] != No_Membre)
                    {
                        if (IsCreation())
                        {
                            if (_Facture["no_membre"] != null)
                            {
                                ClearLigVte();
                                ClearMvtMagasin();
                            }
                            _Facture["no_membre"] = No_Membre;
                            SetTypeRecepteurFacture(TypeRecepteurFacture.Client);
                        }
                        else
                        {
                            throw new UEG_Exception(33554455, LoadPack.Translate("Impossible de modifier une facture ! Erreur de développement !"));
                        }
                    }
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de membre doit être un long ou null"));
                }
            }
        }
        /// <summary>
        /// Context overload: it also loads the member's data into the buyer fields; null calls
        /// ClearAc.
        /// </summary>
        public void SetFactureNoMembre(ContexteMetier ContextMetier, long? No_Membre)
        {
            SetFactureNoMembre(No_Membre);
            if (No_Membre != null)
            {
                SetAcFromMembre(ContextMetier, No_Membre.ToString());
            }
            else
            {
                ClearAc();
            }
        }
        #endregion
        #region LRDB_LastNoFacture
        /// <summary>
        /// Marks this object as a replacement of invoice No_LastFacture. The stored modeecole must
        /// match the context's school mode, else code 150995097 is thrown. Null clears the
        /// replacement flag without touching no_last_facture.
        /// </summary>
        private void SetFactureNoLastFacture(ContexteMetier ContexteMetier, long? No_LastFacture)
        {
            if (No_LastFacture != null)
            {
                if ((bool)_Facture["modeecole"] != ContexteMetier.ModeEcoleCaisse)
                {
                    throw new UEG_Exception(150995097);
                }
                if (No_LastFacture is long)
                {
                    _Facture["no_last_facture"] = No_LastFacture;
                    _Annulation = true;
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Le numéro de dernière facture doit être un long ou null"));
                }
            }
            else
            {
                _Annulation = false;
            }
        }
        #endregion
        /// <summary>
        /// Both date setters keep only the date part, so due and print dates compare by day.
        /// </summary>
        public void SetFactureDateExigibilite(DateTime Date)
        {
            _Facture["dateexigibilite"] = Date.Date;
        }
        public void SetFactureDateImpression(DateTime Date)
        {
            _Facture["dateimpression"] = Date.Date;
        }
        public void SetFactureNote(string Note)
        {
            _Facture["note"] = Note.Trim();
        }
        /// <summary>
        /// Buyer setters trim their input. Name, postcode, company name and city are lower-cased;
        /// NAF, SIRET and TVA numbers are upper-cased; addresses and country keep their case. Null
        /// is stored as null.
        /// </summary>
        public void SetFactureAcNom(string Nom)
        {
            if (Nom != null)
                Nom = Nom.ToLower().Trim();
            _Facture["ac_nom"] = Nom;
        }
        public void SetFactureAcAddr1(string Addr1)
        {
            if (Addr1 != null)
                Addr1 = Addr1.Trim();
            _Facture["ac_adresse1"] = Addr1;
        }
        public void SetFactureAcAddr2(string Addr2)
        {
            if (Addr2 != null)
                Addr2 = Addr2.Trim();
            _Facture["ac_adresse2"] = Addr2;
        }
        public void SetFactureAcAddr3(string Addr3)
        {
            if (Addr3 != null)
                Addr3 = Addr3.Trim();
            _Facture["ac_adresse3"] = Addr3;
        }
        public void SetFactureAcCodePoste(string CodePoste)
        {
            if (CodePoste != null)
                CodePoste = CodePoste.ToLower().Trim();
            _Facture["ac_code_poste"] = CodePoste;
        }
        public void SetFactureAcRaisonSociale(string AcRaisonSociale)
        {
            if (AcRaisonSociale != null)
                AcRaisonSociale = AcRaisonSociale.ToLower().Trim();
            _Facture["ac_raisonsociale"] = AcRaisonSociale;
        }
        public void SetFactureAcCodeNaf(string CodeNaf)
        {
            if (CodeNaf != null)
                CodeNaf = CodeNaf.ToUpper().Trim();
            _Facture["ac_code_naf"] = CodeNaf;
        }
        public void SetFactureAcSiret(string Siret)
        {
            if (Siret != null)
                Siret = Siret.ToUpper().Trim();
            _Facture["ac_siret"] = Siret;
        }
        public void SetFactureAcTvaintra(string Tva_intra)
        {
            if (Tva_intra != null)
                Tva_intra = Tva_intra.ToUpper().Trim();
            _Facture["ac_tva_intra"] = Tva_intra;
        }
        public void SetFactureAcVille(string Ville)
        {
            if (Ville != null)
                Ville = Ville.ToLower().Trim();
            _Facture["ac_ville"] = Ville;
        }
        public void SetFactureAcPays(string Pays)
        {
            if (Pays != null)
                Pays = Pays.Trim();
            _Facture["ac_pays"] = Pays;
        }
        #endregion
        #region TClassTables
        #region MvtMagasin
        /// <summary>
        /// Links a stock movement and returns the magic number of its link row, or null when the
        /// movement is refused. It is refused when it is already on a live invoice other than the
        /// one being replaced, when its type is neither VenteClient nor EmissionStock and its
        /// soustype is not ReceptionRet, or when maj is not Stock. A movement unlinked earlier in
        /// this object is restored instead of added again. A missing movement throws code 16777378.
        /// </summary>
        public MagicNumber AddMvtMagasin(ContexteMetier ContexteMetier, long No_MvtMagasin)
        {
            long existe = 0;
            string msgsql = "";
            // For a replacement, links held by the invoice being replaced do not count, so its
            // movements can move to the new invoice.
            if (GetFactureNoLastFacture() != null)
                msgsql = "AND facture.no_facture != " + GetFactureNoLastFacture();
            SQLDirectReader sqlReaderExiste = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT count(*) FROM mvtmagasinfacture LEFT JOIN facture ON (mvtmagasinfacture.no_facture = facture.no_facture) WHERE no_mvtmagasin = {0} AND facture.t_annulation = false {1}", No_MvtMagasin, msgsql));
            sqlReaderExiste.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                if (Result.DataReader.Read())
                {
                    existe = Result.DataReader.GetInt64(0);
                }
            };
            sqlReaderExiste.Execute(ContexteMetier.ProgressTraitment);
            if (existe > 0)
                return null;
            TClassTables tables = _Facture.GetTables("mvtmagasinfacture");
            // Restore reuses the existing child row. The existence check above has already run, so
            // a movement invoiced elsewhere in the meantime is not restored.
            if (_DicMvtMagasin.ContainsKey(No_MvtMagasin))
            {
                tables[_DicMvtMagasin[No_MvtMagasin]].Restore();
                return _DicMvtMagasin[No_MvtMagasin];
            }
            MetierMvt.TypeRealMvt TypeRealMvt = MetierMvt.TypeRealMvt.Aucune;
            MetierMvt.TypeUniversalMvt universalmvt = MetierMvt.TypeUniversalMvt.Aucun;
            OpMaj opmaj = 0;
            long nomagasin = 0;
            SQLDirectReader sqlReaderMvt = new SQLDirectReader(ContexteMetier.Pool, string.Format("SELECT no_magasin, typeent, maj, soustype FROM mvtmagasin WHERE no_mvtmagasin = {0}", No_MvtMagasin));
            sqlReaderMvt.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                if (Result.DataReader.Read())
                {
                    nomagasin = Result.DataReader.GetInt64(0);
                    TypeRealMvt = (MetierMvt.TypeRealMvt)Result.DataReader.GetInt32(1);
                    opmaj = (OpMaj)Result.DataReader.GetInt32(2);
                    universalmvt = (MetierMvt.TypeUniversalMvt)Result.DataReader.GetInt32(3);
                }
                else
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("La ligne MvtMagasin n'existe pas ou n'est pas compatible"));
                }
            };
            sqlReaderMvt.Execute(ContexteMetier.ProgressTraitment);

            switch (TypeRealMvt)
            {
                case MetierMvt.TypeRealMvt.VenteClient:
                case MetierMvt.TypeRealMvt.EmissionStock:
                    break;
                default:
                    if (universalmvt != MetierMvt.TypeUniversalMvt.ReceptionRet)
                        return null;
                    break;
            }

            switch (opmaj)
            {
                case OpMaj.Stock:
                    break;
                default:
                    return null;
            }

            TClassTable mfacts = tables.AddNewClassTable();
            mfacts["no_mvtmagasin"] = No_MvtMagasin;
            mfacts["no_magasin"] = nomagasin;
            // The map entry and the child row are added together, so DeleteMvtMagasin can find the
            // row later.
            _DicMvtMagasin.Add(No_MvtMagasin, mfacts.MagicNumber);
            return mfacts.MagicNumber;
        }

        /// <summary>
        /// Marks the link row for deletion and removes it from the map; unknown numbers are
        /// ignored.
        /// </summary>
        public void DeleteMvtMagasin(long No_MvtMagasin)
        {
            if (_DicMvtMagasin.ContainsKey(No_MvtMagasin))
            {
                _Facture.GetTables("mvtmagasinfacture")[_DicMvtMagasin[No_MvtMagasin]].Delete();
                _DicMvtMagasin.Remove(No_MvtMagasin);
            }
        }
        /// <summary>
        /// Calls Delete on every movement link row and empties the map.
        /// </summary>
        public void ClearMvtMagasin()
        {
            foreach (TClassTable mfacts in _Facture.GetTables("mvtmagasinfacture"))
            {
                mfacts.Delete();
            }
            _DicMvtMagasin.Clear();
        }
        #endregion
        #region LigVte
        /// <summary>
        /// Links a sale line and returns its link row's magic number. It returns null when the line
        /// is on a live invoice other than the one replaced, or is canceled or reversed. A line
        /// unlinked earlier is restored. Otherwise the row is added and the line's store is read. A
        /// line with no detail that has flag bit 1 clear and quarantine 0 throws code 16777378 with
        /// a translated message.
        /// </summary>
        public MagicNumber AddLigVte(ContexteMetier ContexteMetier, long No_LigVte)
        {
            long existe = 0;
            string msgsql = "";
            if (GetFactureNoLastFacture() != null)
                msgsql = "AND facture.no_facture != " + GetFactureNoLastFacture();
            existe += (long)ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM ligvtefacture LEFT JOIN facture ON (ligvtefacture.no_facture = facture.no_facture) WHERE no_ligvte = {0} AND facture.t_annulation = false {1}", No_LigVte, msgsql));
            existe += (long)ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM ligvte WHERE no_ligvte = {0} AND (annulation or no_ligvteann IS NOT null)", No_LigVte));
            if (existe > 0)
                return null;
            TClassTables tables = _Facture.GetTables("ligvtefacture");
            if (_DicLigVte.ContainsKey(No_LigVte))
            {
                tables[_DicLigVte[No_LigVte]].Restore();
                return _DicLigVte[No_LigVte];
            }
            TClassTable ligvteFacture = tables.AddNewClassTable();
            ligvteFacture["no_ligvte"] = No_LigVte;
            string msg = "";
            // Example: a line with two details, one of them in quarantine, counts 1 and is
            // accepted. If both are in quarantine, no row comes back and the "cannot be invoiced"
            // message is raised.
            SQLDirectReader sqlReader = new SQLDirectReader(ContexteMetier.Pool,
                string.Format("SELECT e.no_magasin, COUNT(d.no_detvte) FROM ligvte AS l LEFT JOIN detvte AS d ON (l.no_ligvte = d.no_ligvte) LEFT JOIN entvte AS e ON(l.no_entvte = e.no_entvte) WHERE l.no_ligvte = {0} AND l.flag & 1 = 0 AND d.quarantaine = 0 GROUP BY e.no_magasin",
                No_LigVte));
            sqlReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
             {
                 if (Result.DataReader.Read())
                 {
                     ligvteFacture["no_magasin"] = Result.DataReader.GetInt64(0);
                     if (Result.DataReader.GetInt32(1) <= 0)
                     {
                         msg = LoadPack.Translate("La ligne LigVte n'existe pas ou n'est pas compatible");
                     }
                 }
                 else
                 {
                     msg = LoadPack.Translate("Le débit sélectionné ne peut pas être facturé !");
                 }
             };
            sqlReader.Execute(ContexteMetier.ProgressTraitment);
            if (msg != "")
                throw new UEG_Exception(16777378, msg);
            _DicLigVte.Add(No_LigVte, ligvteFacture.MagicNumber);
            return ligvteFacture.MagicNumber;
        }

        public void DeleteLigVte(long No_LigVte)
        {
            if (_DicLigVte.ContainsKey(No_LigVte))
            {
                _Facture.GetTables("ligvtefacture")[_DicLigVte[No_LigVte]].Delete();
                _DicLigVte.Remove(No_LigVte);
            }
        }

        public void ClearLigVte()
        {
            foreach (TClassTable lfacts in _Facture.GetTables("ligvtefacture"))
            {
                lfacts.Delete();
            }
            _DicLigVte.Clear();
        }
        #endregion

        /// <summary>
        /// Empties the buyer address, name and country. The receiver setters return without change
        /// for null, so the receiver columns are kept.
        /// </summary>
        public void ClearAc()
        {
            SetFactureAcAddr1("");
            SetFactureAcAddr2("");
            SetFactureAcAddr3("");
            SetFactureAcCodePoste("");
            SetFactureAcNom("");
            SetFactureAcPays("");
            SetFactureAcVille("");
            SetFactureNoMembre(null);
            SetFactureNoSociete(null);
            SetFactureNoMagasin(null);
            SetFactureNoFamilleClient(null);
        }

        /// <summary>
        /// Live movement links, wrapped as MvtMagasinFacture views.
        /// </summary>
        public List<MvtMagasinFacture> GetMvtMagasinFactures()
        {
            List<MvtMagasinFacture> mvts = new List<MvtMagasinFacture>();
            foreach (TClassTable mfacts in _Facture.GetTables("mvtmagasinfacture"))
            {
                if (!mfacts.A_Supprimer)
                    mvts.Add(new MvtMagasinFacture(mfacts));
            }
            return mvts;
        }
        /// <summary>
        /// Live sale-line links, wrapped as LigVteFacture views.
        /// </summary>
        public List<LigVteFacture> GetLigVteFactures()
        {
            List<LigVteFacture> ligs = new List<LigVteFacture>();
            foreach (TClassTable lfacts in _Facture.GetTables("ligvtefacture"))
            {
                if (!lfacts.A_Supprimer)
                    ligs.Add(new LigVteFacture(lfacts));
            }
            return ligs;
        }
        /// <summary>
        /// Copies the member's name, address, company name (the member's own, or the address's when
        /// the member's is empty), TVA, NAF, SIRET, city and country name into the buyer fields.
        /// </summary>
        public void SetAcFromMembre(ContexteMetier ctx, string NoMembre)
        {
            MetierClient mcli = MetierClient.LoadFromClient(ctx, Convert.ToInt64(NoMembre));
            _Facture["ac_nom"] = mcli.GetMembreFullName();
            _Facture["ac_adresse1"] = mcli.GetAdressesAdresse1();
            _Facture["ac_adresse2"] = mcli.GetAdressesAdresse2();
            _Facture["ac_adresse3"] = mcli.GetAdressesAdresse3();
            _Facture["ac_code_poste"] = mcli.GetAdressesCodePostal();
            _Facture["ac_raisonsociale"] = mcli.GetMembreRaisonSocial() == "" ? mcli.GetAdressesRaisonSociale() : mcli.GetMembreRaisonSocial();
            _Facture["ac_tva_intra"] = mcli.GetMembreTVAIntra();
            _Facture["ac_code_naf"] = mcli.GetMembreNAF();
            _Facture["ac_siret"] = mcli.GetMembreSIRET();
            _Facture["ac_ville"] = mcli.GetAdressesVille();
            MetierPays mpays = MetierPays.LoadFromPays(ctx, mcli.GetAdressesNoPays().ToString());
            _Facture["ac_pays"] = mpays.GetPaysPays();
        }
        /// <summary>
        /// Same fields as SetAcFromMembre, taken from the family head returned by
        /// LoadChefFromFamille.
        /// </summary>
        public void SetAcFromFamilleClient(ContexteMetier ctx, string NoFamilleClient)
        {
            MetierClient mcli = MetierClient.LoadChefFromFamille(ctx, Convert.ToInt64(NoFamilleClient));
            _Facture["ac_nom"] = mcli.GetMembreFullName();
            _Facture["ac_adresse1"] = mcli.GetAdressesAdresse1();
            _Facture["ac_adresse2"] = mcli.GetAdressesAdresse2();
            _Facture["ac_adresse3"] = mcli.GetAdressesAdresse3();
            _Facture["ac_code_poste"] = mcli.GetAdressesCodePostal();
            _Facture["ac_raisonsociale"] = mcli.GetMembreRaisonSocial() == "" ? mcli.GetAdressesRaisonSociale() : mcli.GetMembreRaisonSocial();
            _Facture["ac_tva_intra"] = mcli.GetMembreTVAIntra();
            _Facture["ac_code_naf"] = mcli.GetMembreNAF();
            _Facture["ac_siret"] = mcli.GetMembreSIRET();
            _Facture["ac_ville"] = mcli.GetAdressesVille();
            MetierPays mpays = MetierPays.LoadFromPays(ctx, mcli.GetAdressesNoPays().ToString());
            _Facture["ac_pays"] = mpays.GetPaysPays();
        }
        /// <summary>
        /// Buyer fields from a store: the address from the store, the company name from the store's
        /// company field, and TVA, NAF and SIRET from its company. It also sets no_rev_client to
        /// the store's revision entity.
        /// </summary>
        public void SetAcFromMagasin(ContexteMetier ctx, string NoMagasin)
        {
            MetierMagasin mag = MetierMagasin.LoadFromMagasin(ctx, NoMagasin);
            MetierSociete msoc = MetierSociete.LoadFromSocietes(ctx, mag.GetMagasinNoSociete().ToString());
            _Facture["no_rev_client"] = mag.GetMagasinNoRevEntiter();
            _Facture["ac_nom"] = mag.GetMagasinNom();
            _Facture["ac_adresse1"] = mag.GetMagasinAdresse1();
            _Facture["ac_adresse2"] = mag.GetMagasinAdresse2();
            _Facture["ac_adresse3"] = mag.GetMagasinAdresse3();
            _Facture["ac_code_poste"] = mag.GetMagasinCodePostal();
            _Facture["ac_raisonsociale"] = mag.GetMagasinSociete();
            _Facture["ac_tva_intra"] = msoc.GetSocietesCodeTVAIntraCommunautaire();
            _Facture["ac_code_naf"] = msoc.GetSocietesCodeNAF();
            _Facture["ac_siret"] = msoc.GetSocietesSiret();
            _Facture["ac_ville"] = mag.GetMagasinVille();
            MetierPays mpays = MetierPays.LoadFromPays(ctx, mag.GetMagasinNoPays().ToString());
            _Facture["ac_pays"] = mpays.GetPaysPays();
        }
        /// <summary>
        /// Buyer fields from a company: ac_nom is emptied, the company name goes to
        /// ac_raisonsociale, and no_rev_client takes the company's revision entity.
        /// </summary>
        public void SetAcFromSociete(ContexteMetier ctx, string NoSociete)
        {
            MetierSociete msoc = MetierSociete.LoadFromSocietes(ctx, NoSociete);
            _Facture["no_rev_client"] = msoc.GetSocietesNoRevEntiter();
            _Facture["ac_nom"] = "";
            _Facture["ac_adresse1"] = msoc.GetSocietesAdresse1();
            _Facture["ac_adresse2"] = msoc.GetSocietesAdresse2();
            _Facture["ac_adresse3"] = msoc.GetSocietesAdresse3();
            _Facture["ac_code_poste"] = msoc.GetSocietesCodePostal();
            _Facture["ac_raisonsociale"] = msoc.GetSocietesNom();
            _Facture["ac_tva_intra"] = msoc.GetSocietesCodeTVAIntraCommunautaire();
            _Facture["ac_code_naf"] = msoc.GetSocietesCodeNAF();
            _Facture["ac_siret"] = msoc.GetSocietesSiret();
            _Facture["ac_ville"] = msoc.GetSocietesVille();
            MetierPays mpays = MetierPays.LoadFromPays(ctx, msoc.GetSocietesNoPays().ToString());
            _Facture["ac_pays"] = mpays.GetPaysPays();
        }
        /// <summary>
        /// Country of the emitter: the company's when no_societee is set, else the store's from
        /// no_magasine.
        /// </summary>
        public long GetNoPays(ContexteMetier ContexteMetier)
        {
            if (_Facture["no_societee"] != null)
            {
                return MetierSociete.LoadFromSocietes(ContexteMetier, _Facture["no_societee"].ToString()).GetSocietesNoPays();
            }
            return MetierMagasin.LoadFromMagasin(ContexteMetier, _Facture["no_magasine"].ToString()).GetMagasinNoPays();
        }
        #endregion
        #region Classe Fils
        /// <summary>
        /// Separate business object over table facture that exposes only action rows. All columns
        /// are read-only except no_facture (read/add) and action (read/modify). New rows take
        /// no_facture and action from a two-item object array.
        /// </summary>
        public class MetierActionFacture : MetierAction<MetierActionFacture.Ref_Action_Fact>
        {
            protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
            {
                TClassTables classTableAction = new TClassTables(Parent, new Ref_Action_Fact(), ContexteCMetier);
                return new TClassTable[] { classTableAction };
            }

            public class Ref_Action_Fact : TRefTable
            {
                public Ref_Action_Fact()
                    : base("facture")
                {
                    EvConstruction += delegate(object sender, EventArgsConstruction e)
                    {
                        e.Parent.Comportement.ForceAll(TypeRW.Read);
                        e.Parent.Comportement.Force(TypeRW.ReadAdd, new string[] { "no_facture" });
                        e.Parent.Comportement.Force(TypeRW.ReadModif, "action");
                    };
                    EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e)
                    {
                        e.ClassTable["no_facture"] = ((object[])e.Champs)[0];
                        e.ClassTable["action"] = ((object[])e.Champs)[1];
                    };
                }
            }
        }
        /// <summary>
        /// Periods handled by GetDatesWithIntervaleFacturation; each of the three members has a
        /// case there.
        /// </summary>
        public enum IntervaleFacturation
        {
            [System.ComponentModel.Description("Journalière")]
            Journaliere,
            [System.ComponentModel.Description("Hebdomadaire")]
            Hebdomadaire,
            [System.ComponentModel.Description("Mensuelle")]
            Mensuelle,
        }
        /// <summary>
        /// Emitter level for retail invoices (FactCliMode); Point_Vente is an alias of Magasin.
        /// CreateOrFacture accepts only Societe and Magasin, while AutoCreateFactDebits treats
        /// every value other than Magasin as company level.
        /// </summary>
        public enum ModeFacturationMembre
        {
            [System.ComponentModel.Description("Facturation depuis les sociétés")]
            Societe,
            [System.ComponentModel.Description("Facturation depuis les magasins")]
            Magasin,
            Point_Vente = Magasin,
            [System.ComponentModel.Description("Facturation des membres au terminal")]
            MembreTerminal,
            [System.ComponentModel.Description("Facturation des transferts terminés")]
            TransfertTermine
        }
        /// <summary>
        /// Store or company level for movement invoices; Reference and Traiter are aliases of
        /// Magasin and Societe.
        /// </summary>
        public enum ModeFacturationTra
        {
            [System.ComponentModel.Description("Facturation inter-sociétés")]
            Societe,
            [System.ComponentModel.Description("Facturation inter-magasins")]
            Magasin,
            Reference = Magasin,
            Traiter = Societe
        }
        /// <summary>
        /// Names the facture column that holds a receiver kind; GetFacturesNotPrintedForType reads
        /// it through reflection to build IS NOT NULL filters.
        /// </summary>
        public class FieldAttribute : Attribute
        {
            string _Field;
            public string Field { get { return _Field; } }
            public FieldAttribute(string Field)
            {
                _Field = Field;
            }
        }
        /// <summary>
        /// Membre and Tiers are aliases sharing the values of Client and Magasin.
        /// </summary>
        public enum TypeRecepteurFacture
        {
            [System.ComponentModel.Description("Factures clients"), Field("no_membre")] Client,
            [System.ComponentModel.Description("Factures clubs / familles"), Field("no_familleclient")] Famille,
            [System.ComponentModel.Description("Factures société"), Field("no_societe")] Societe,
            [System.ComponentModel.Description("Factures magasins"), Field("no_magasin")] Magasin,
            Membre = Client,
            Tiers = Magasin
        }
        /// <summary>
        /// Directe has its own value after VteInterne, and the report path throws
        /// NotImplementedException for it; the other aliases share existing values.
        /// </summary>
        public enum TypeFacture
        {
            [System.ComponentModel.Description("Ventes au détail")]
            VteDetail,
            [System.ComponentModel.Description("Ventes en gros")]
            VteEnGros,
            [System.ComponentModel.Description("Ventes internes")]
            VteInterne,
            Membre = VteDetail,
            Pro4D = VteEnGros,
            Proforma = VteEnGros,
            Transfert = VteInterne,
            [System.ComponentModel.Description("Factures directes")]
            Directe
        }
        #region Gestion Factures
        /// <summary>
        /// Input for manual retail billing: receiver kind and number, emitter number and level, and
        /// sale-line numbers in Nos (empty by default).
        /// </summary>
        public class SaisieFactureArgsDet
        {
            public TypeRecepteurFacture Type;
            public ModeFacturationMembre ModeMembre;
            public long NoEmet;
            public long NoRecept;
            public string[] Nos = new string[0];

            public SaisieFactureArgsDet() { }
            public SaisieFactureArgsDet(TypeRecepteurFacture TypeFact, ModeFacturationMembre ModeMembre, long NoEmet, long NoRecept, params string[] NosLigVte)
            {
                this.Type = TypeFact;
                this.ModeMembre = ModeMembre;
                this.NoEmet = NoEmet;
                this.NoRecept = NoRecept;
                this.Nos = NosLigVte;
            }
        }
        /// <summary>
        /// Input for GenerateFacturesTra: Type selects the receiver setter, ModeTra the store or
        /// company level, and Nos holds stock movement numbers.
        /// </summary>
        public class SaisieFactureArgsTra
        {
            public TypeRecepteurFacture Type;
            public ModeFacturationTra ModeTra;
            public long NoEmet;
            public long NoRecept;
            public string[] Nos = new string[0];

            public SaisieFactureArgsTra() { }
            public SaisieFactureArgsTra(TypeRecepteurFacture TypeFact, ModeFacturationTra ModeTra, long NoEmet, long NoRecept, params string[] NosMvtMag)
            {
                this.Type = TypeFact;
                this.ModeTra = ModeTra;
                this.NoEmet = NoEmet;
                this.NoRecept = NoRecept;
                this.Nos = NosMvtMag;
            }
        }
        #endregion
        /// <summary>
        /// View over one mvtmagasinfacture child row, as returned by GetMvtMagasinFactures; the
        /// setter writes the row directly.
        /// </summary>
        public class MvtMagasinFacture : MetierData
        {
            private TClassTable _MvtMagasinFacture;
            public long No_MvtMagasin
            {
                get
                {
                    return (long)_MvtMagasinFacture["no_mvtmagasin"];
                }
                set
                {
                    _MvtMagasinFacture["no_mvtmagasin"] = value;
                }
            }
            public MagicNumber InfoMagicNumberMagasin
            {
                get
                {
                    return _MvtMagasinFacture.MagicNumber;
                }
            }
            internal MvtMagasinFacture(TClassTable MvtMagasinFacture)
                : base(MvtMagasinFacture)
            {
                _MvtMagasinFacture = MvtMagasinFacture;
            }
        }
        /// <summary>
        /// View over one ligvtefacture child row, as returned by GetLigVteFactures; the setter
        /// writes the row directly.
        /// </summary>
        public class LigVteFacture : MetierData
        {
            private TClassTable _LigVteFacture;
            public long No_LigVte
            {
                get
                {
                    return (long)_LigVteFacture["no_ligvte"];
                }
                set
                {
                    _LigVteFacture["no_ligvte"] = value;
                }
            }
            public MagicNumber InfoMagicNumberMagasin
            {
                get
                {
                    return _LigVteFacture.MagicNumber;
                }
            }
            internal LigVteFacture(TClassTable LigVteFacture)
                : base(LigVteFacture)
            {
                _LigVteFacture = LigVteFacture;
            }
        }
        /// <summary>
        /// Read-only view over one tvafacture row. The values come from the pre-save totals, and
        /// Code_Ligne is the 1-based rank by rate.
        /// </summary>
        public class TVAFacture : MetierData
        {
            internal TVAFacture(MetierFacture MetierFacture, TClassTable TVAFacture)
                : base(TVAFacture)
            {
            }
            public int Code_Ligne
            {
                get
                {
                    return (int)ParentClassTable["code_ligne"];
                }

            }
            public int CodeTVA
            {
                get
                {
                    return (int)ParentClassTable["code_tva"];
                }
            }
            public decimal Taxe
            {
                get
                {
                    return (decimal)ParentClassTable["taxe1"];
                }
            }
            public decimal PvtHT
            {
                get
                {
                    return (decimal)ParentClassTable["pvtht"];
                }
            }
            public decimal PvtTTC
            {
                get
                {
                    return (decimal)ParentClassTable["pvtttc"];
                }
            }
            public decimal TVA
            {
                get
                {
                    return (decimal)ParentClassTable["tva"];
                }
            }
            public decimal RemiseTTC
            {
                get
                {
                    return (decimal)ParentClassTable["remisettc"];
                }
            }
            public decimal RemiseHT
            {
                get
                {
                    return (decimal)ParentClassTable["remiseht"];
                }
            }
            public decimal RemiseArtTTC
            {
                get
                {
                    return (decimal)ParentClassTable["remiseartttc"];
                }
            }
            public decimal RemiseArtHT
            {
                get
                {
                    return (decimal)ParentClassTable["remiseartht"];
                }
            }
        }
        #endregion
    }
    #endregion
}
