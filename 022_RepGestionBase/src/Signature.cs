/*
 * Builds the comma-separated strings that are signed for sales tickets, duplicates, invoices,
 * daily and period grand totals and grand tickets, and chains each record to the signature of the
 * record before it. Each ...ASigner method reads its record through ContexteMetier.SQLReader and
 * appends the fields, formatted by the FormatNF525Document helpers. It then reads the previous
 * record's signature column and splits it on tab. When the third field is not empty, it appends
 * "O," and that signature; otherwise it appends "N," and writes a chain break to the NF525 audit
 * log. The matching GetChaine... wrapper passes the string to Crypte.Signer and returns
 * "flag<tab>previous signature<tab>new signature", the same three-field layout that the next
 * record's lookup splits. The private overloads fill an optional list with the flag and the
 * previous signature so the wrappers can build that result.
 */
using logger;
using RepCommon;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase
{
    public class Signature
    {
        /// <summary>
        /// Builds the sale string without collecting the chaining flag and the previous signature.
        /// </summary>
        public static String GetChaineVenteASigner(ContexteMetier contextemetier, long No_LigVte)
        {
            return GetChaineVenteASigner(contextemetier, No_LigVte, null);
        }

        /// <summary>
        /// Maps the debit type read from ligvte.typevente to the operation label written into the
        /// sale string; a value not listed gives an empty label.
        /// </summary>
        public static String GetTypeOperation(RepCommon.TypeDebit typedebit, bool annulation)
        {
            switch (typedebit)
            {
                case RepCommon.TypeDebit.Vente:
                    return "Vente";
                case RepCommon.TypeDebit.FraisDeCaisse:
                    return "FraisDeCaisse";
                case RepCommon.TypeDebit.Annulation:
                    return "Annulation";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Fields are appended in this order: per-tax totals, payment total, sale time, ticket
        /// number, operation label, then the chaining part. No_LigVte is written straight into the
        /// SQL text as a number.
        /// </summary>
        private static String GetChaineVenteASigner(ContexteMetier contextemetier, long No_LigVte, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            // One row per tax rate, in ascending rate order. Each row appends its cents total
            // followed directly by the four-digit rate code, with no separator inside a row or
            // between rows. Example: 12.50 at rate 1.20 gives "12502000".
            contextemetier.SQLReader($@"SELECT sum(pvt-remise), taxe1 FROM detvte WHERE no_ligvte = {No_LigVte} GROUP BY taxe1 ORDER BY taxe1", delegate(SQLReaderResult data)
            {
                chaine.Append(String.Format("{0}", FormatNF525DocumentDecimal(data.DataReader.GetDecimal(0))));
                chaine.Append(FormatNF525DocumentTaxe(data.DataReader.GetDecimal(1)));
            });
            // With no detail rows the amount part becomes "0, ", which carries a comma and a
            // space.
            if (chaine.Length == 0)
            {
                chaine.Append(FormatNF525DocumentDecimal(0) + ", ");
            }
            // test records whether a payment total was appended. The sum of positive payments is
            // NULL when there are none, and the IsDBNull check then lets control fall through to
            // the next query.
            bool test = false;
            contextemetier.SQLReader($@"SELECT sum(rg) FROM modreg WHERE no_ligvte = {No_LigVte} and rg > 0", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(0))},");
                    test = true;
                }
            });
            // The sum of negative payments is used only when no positive payment exists.
            if (!test)
            {
                contextemetier.SQLReader($@"SELECT sum(rg) FROM modreg WHERE no_ligvte = {No_LigVte} and rg < 0", delegate (SQLReaderResult data)
                {
                    chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(0))},");
                    test = true;
                });
            }
            // When no payment total was appended at all, "0," takes its place.
            if (!test)
            {
                chaine.Append(FormatNF525DocumentDecimal(0) + ",");
            }
            // Appends the sale time, the formatted ticket number and the operation label, each
            // followed by a comma; typevente is cast to TypeDebit before the label is chosen.
            contextemetier.SQLReader($@"SELECT l.heure, typevente, annulation
                                    FROM ligvte as l                                   
                                    WHERE no_ligvte = {No_LigVte}", delegate (SQLReaderResult data)
            {
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(0))},{FormatNF525DocumentTicket(No_LigVte)},{GetTypeOperation((RepCommon.TypeDebit)data.DataReader.GetInt32(1), data.DataReader.GetBoolean(2))},");
                test = true;
            });
            // first stays "N" unless the previous ticket carries a signature; oldsigne keeps that
            // signature for the caller's list.
            String first = "N";
            string oldsigne = "";
            // The predecessor id is No_LigVte minus 16384, which is 1 << 14. This lowers by one
            // the part above the low 14 bits, the same split that FormatTicketNF525Document
            // rebuilds as n << 14 plus s. Example: id 737403 looks up 721019.
            contextemetier.SQLReader($@"SELECT signature FROM ligvte WHERE no_ligvte = {(No_LigVte - 16384)}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    // The stored value is split into the "flag<tab>previous
                    // signature<tab>signature" layout that GetChaineVente returns. A value counts
                    // as a link only if it has exactly three fields and its last field is not
                    // empty.
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            // This branch is also taken when no previous row exists at all, so the first ticket
            // also gets a chain-break audit entry.
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage ticket '{0}'", (No_LigVte)));
            }
            // The list receives exactly two items, the flag and then the previous signature, and
            // the public wrapper reads them by index.
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// Signs the string built by the private overload and joins flag, previous signature and
        /// new signature with tabs, in the three-field layout that the chaining lookup splits.
        /// </summary>
        public static String GetChaineVente(ContexteMetier contextemetier, long No_LigVte)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineVenteASigner(contextemetier, No_LigVte, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }

        public static String GetChaineDuplicataASigner(ContexteMetier contextemetier, long No_Duplicata)
        {
            return GetChaineDuplicataASigner(contextemetier, No_Duplicata, null);
        }

        /// <summary>
        /// Appends the duplicate number, the document kind, the user code, the print time and the
        /// linked document number, each followed by a comma. COALESCE takes the sale id when it is
        /// set, otherwise the invoice id.
        /// </summary>
        private static String GetChaineDuplicataASigner(ContexteMetier contextemetier, long No_Duplicata, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            long no_duplicata = 0;
            contextemetier.SQLReader($@"SELECT d.no_duplicata, d.type_impression, d.no_duplicata, ru.code_user, d.heure, COALESCE(d.no_ligvte, d.no_facture)
                    FROM duplicata as d 
                    LEFT JOIN rev_user as ru USING(no_rev_user) 
                    LEFT JOIN ligvte as l USING(no_ligvte) 
                    LEFT JOIN rev_entite as re USING(no_rev_entite)
                    LEFT JOIN entvte as e USING(no_entvte) 
                    WHERE no_duplicata = {No_Duplicata} ", delegate (SQLReaderResult data)
            {
                // no_duplicata is captured outside the callback because the predecessor lookup
                // below uses the value read here; if no row matches, it stays 0.
                no_duplicata = data.DataReader.GetInt64(0);
                long no_user = data.DataReader.GetInt64(2);
                long code_user = data.DataReader.GetInt64(3);
                chaine.Append($@"{FormatNF525DocumentNoInterne(no_duplicata)},");
                // A type_impression of 0 means a ticket; any other value means an invoice.
                chaine.Append($@"{(data.DataReader.GetInt32(1) == 0 ? "TICKET" : "FACTURE")},");
                chaine.Append($@"{FormatNF525DocumentNoInterne(code_user)},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(4))},");
                chaine.Append($@"{FormatNF525DocumentTicket(data.DataReader.GetInt64(5))},");
            });
            String first = "N";
            string oldsigne = "";
            // Same chaining rule as for sales: the predecessor is the duplicate whose id is 16384
            // lower.
            contextemetier.SQLReader($@"SELECT signature FROM duplicata WHERE no_duplicata = {(no_duplicata - 16384)}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage duplicata '{0}'", (no_duplicata)));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// Returns the signed duplicate string in the flag, previous signature, signature tab
        /// layout.
        /// </summary>
        public static String GetChaineDuplicata(ContexteMetier contextemetier, long No_Duplicata)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineDuplicataASigner(contextemetier, No_Duplicata, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }

        /// <summary>
        /// Builds the daily string without the chaining list; the parameter order differs from the
        /// overload it calls.
        /// </summary>
        public static String GetChaineGrandTotalJournalierASigner(ContexteMetier contextemetier, int nur, DateTime DateTraitement)
        {
            return GetChaineGrandTotalJournalierASigner(contextemetier, DateTraitement, nur, null);
        }

        public static String GetChaineGrandTotalJournalierASigner(ContexteMetier contextemetier, DateTime DateTraitement, int nur, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            // The daily key is the processing date as yyyyMMdd followed by the digits of nur, so
            // nur 3 gives the eight-digit date with 3 appended. montantpartaux is appended as
            // stored, then gt and gtr in cents, the closing time and the key itself.
            long code_grandtotal = Convert.ToInt64(String.Format("{0:yyyyMMdd}{1}", DateTraitement, nur));
            contextemetier.SQLReader($@"SELECT montantpartaux, gt, gtr, heurecloture   
                                                    FROM grandtotal as e                                                    
                                                    WHERE code_grandtotal = '{code_grandtotal}' ", delegate (SQLReaderResult data)
            {
                chaine.Append(data.DataReader.GetString(0));
                chaine.Append($@",{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(1))},");
                chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(2))},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(3))},");
                chaine.Append($@"{FormatNF525DocumentGrandTotalTicket(code_grandtotal)},");
            });
            String first = "N";
            string oldsigne = "";
            // The predecessor is found in SQL as the row whose no_grandtotal is 16384 below that
            // of the current key.
            contextemetier.SQLReader($@"SELECT signature FROM grandtotal WHERE no_grandtotal IN(SELECT no_grandtotal - 16384 FROM grandtotal WHERE code_grandtotal = {code_grandtotal})", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage code_grandtotal '{0}'", (code_grandtotal)));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// Returns the signed daily grand total string in the flag, previous signature, signature
        /// tab layout.
        /// </summary>
        public static String GetChaineGrandTotalJournalier(ContexteMetier contextemetier, DateTime DateTraitement, int nur)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineGrandTotalJournalierASigner(contextemetier, DateTraitement, nur, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }

        public static String GetChaineFactureASigner(ContexteMetier contextemetier, long No_Facture)
        {
            return GetChaineFactureASigner(contextemetier, No_Facture, null);
        }

        /// <summary>
        /// Appends the stored per-rate amounts, the total including tax in cents, the invoice time,
        /// then the fields of the five-placeholder format.
        /// </summary>
        private static String GetChaineFactureASigner(ContexteMetier contextemetier, long No_Facture, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            contextemetier.SQLReader($@"SELECT f.montantpartaux, f.pvtttc, f.heure, f.codefsoc, f.annee, f.codefacture, re.raisonsociale, re.code_postal, re.tva_intra
                                                    FROM facture as f 
                                                    LEFT JOIN rev_entite as re USING(no_rev_entite)
                                                    WHERE no_facture = {No_Facture} ", delegate (SQLReaderResult data)
            {
                chaine.Append($@"{ data.DataReader.GetString(0)},");
                chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(1))},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(2))},");
                // The five placeholders take, in order, company code, year, formatted invoice
                // number, company name and postal code.
                chaine.Append(String.Format("{0},{1},{2},{3},{4},", data.DataReader.GetString(3), data.DataReader.GetString(4), FormatNF525DocumentNoInterne(data.DataReader.GetInt64(5)), data.DataReader.GetString(6), data.DataReader.GetString(7), data.DataReader.GetString(8)));
            });
            String first = "N";
            string oldsigne = "";
            // The predecessor invoice is No_Facture minus 16384.
            contextemetier.SQLReader($@"SELECT signature FROM facture WHERE no_facture = {(No_Facture - 16384)}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage facture '{0}'", (No_Facture)));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// Returns the signed invoice string in the flag, previous signature, signature tab layout.
        /// </summary>
        public static String GetChaineFacture(ContexteMetier contextemetier, long No_Facture)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineFactureASigner(contextemetier, No_Facture, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }

        public static String GetChaineGrandTotalPeriodeASigner(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur)
        {
            return GetChaineGrandTotalPeriodeASigner(contextemetier, MoisTraitement, nur, datevaleur, null);
        }

        /// <summary>
        /// datevaleur switches every amount column, and the signature column read for chaining, to
        /// its _dv variant. Value-date and entry-date totals therefore form two separate chains.
        /// </summary>
        private static String GetChaineGrandTotalPeriodeASigner(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            // The key is the month as yyyyMM followed by nur; the key column is appended exactly
            // as read.
            contextemetier.SQLReader($@"SELECT montantpartaux{(datevaleur ? "_dv" : "")}, gt{(datevaleur ? "_dv" : "")}, gtr{(datevaleur ? "_dv" : "")}, heurecloture, code_grandtotalperiode   
                                                    FROM grandtotalperiode as e 
                                                    WHERE code_grandtotalperiode = {MoisTraitement:yyyyMM}{nur} ", delegate (SQLReaderResult data)
            {
                chaine.Append(data.DataReader.GetString(0));
                chaine.Append($@",{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(1))},");
                chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(2))},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(3))},");
                chaine.Append($@"{data.DataReader.GetValue(4)},");
            });
            String first = "N";
            string oldsigne = "";
            // The predecessor is the same nur in the previous calendar month. AddMonths(-1)
            // handles the change of year, so a January total links to December of the year before.
            contextemetier.SQLReader($@"SELECT signature{(datevaleur ? "_dv" : "")} FROM grandtotalperiode WHERE code_grandtotalperiode = {MoisTraitement.AddMonths(-1):yyyyMM}{nur}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                // The log message states which date basis broke the chain.
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage grandtotalperiode {2} '{0:yyyyMM}{1}'", MoisTraitement, (nur), (datevaleur ? "en date de valeur" : "en date de saisie")));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// datevaleur defaults to false, so callers that omit it sign the entry-date chain.
        /// </summary>
        public static String GetChaineGrandTotalPeriode(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur = false)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineGrandTotalPeriodeASigner(contextemetier, MoisTraitement, nur, datevaleur, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }

        public static String GetChaineGrandTotalPeriodeExerciceASigner(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur = false)
        {
            return GetChaineGrandTotalPeriodeExerciceASigner(contextemetier, MoisTraitement, nur, datevaleur, null);
        }

        /// <summary>
        /// Same layout and monthly chaining as the period total, read from
        /// grandtotalperiodeexercice with its own key column.
        /// </summary>
        private static String GetChaineGrandTotalPeriodeExerciceASigner(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            contextemetier.SQLReader($@"SELECT montantpartaux{(datevaleur ? "_dv" : "")}, gt{(datevaleur ? "_dv" : "")}, gtr{(datevaleur ? "_dv" : "")}, heurecloture, code_grandtotalperiodeexercice   
                                                    FROM grandtotalperiodeexercice as e 
                                                    WHERE code_grandtotalperiodeexercice = {MoisTraitement:yyyyMM}{nur} ", delegate (SQLReaderResult data)
            {
                chaine.Append(data.DataReader.GetString(0));
                chaine.Append($@",{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(1))},");
                chaine.Append($@"{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(2))},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(3))},");
                chaine.Append($@"{data.DataReader.GetValue(4)},");
            });
            String first = "N";
            string oldsigne = "";
            contextemetier.SQLReader($@"SELECT signature{(datevaleur ? "_dv" : "")} FROM grandtotalperiodeexercice WHERE code_grandtotalperiodeexercice = {MoisTraitement.AddMonths(-1):yyyyMM}{nur}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage grandtotalperiodeexercice {2} '{0:yyyyMM}{1}'", MoisTraitement, (nur), (datevaleur ? "en date de valeur" : "en date de saisie")));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        public static String GetChaineGrandTotalPeriodeExercice(ContexteMetier contextemetier, DateTime MoisTraitement, int nur, bool datevaleur = false)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineGrandTotalPeriodeExerciceASigner(contextemetier, MoisTraitement, nur, datevaleur, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }


        /// <summary>
        /// Ticket numbers are formatted by the same procedure as internal numbers.
        /// </summary>
        public static String FormatNF525DocumentTicket(long numero)
        {
            return ProcedureFormatage.PFormatNF525DocumentNoInterne(null, null, new object[] { numero });
        }

        /// <summary>
        /// Reverses the ticket formatting. The last nine characters give n, everything before them
        /// gives s, and the id is n shifted left 14 bits plus s. Example: "123000000045" gives n 45
        /// and s 123, so 45 × 16384 + 123 = 737403. A string of nine characters or fewer leaves an
        /// empty prefix whose conversion throws, so it returns null, as do null and non-numeric
        /// text.
        /// </summary>
        public static long? FormatTicketNF525Document(string NF525Document)
        {
            if (NF525Document != null)
            {
                try
                {
                    var n = Convert.ToInt64(NF525Document.Substring(Math.Max(0, NF525Document.Length - 9), Math.Min(9, NF525Document.Length)));
                    var s = Convert.ToInt64(NF525Document.Substring(0, Math.Max(0, NF525Document.Length - 9)));
                    return (n << 14) + s;
                }
                catch
                {

                }
            }
            return null;
        }

        /// <summary>
        /// Grand-total keys are written as plain digits with no extra formatting.
        /// </summary>
        public static String FormatNF525DocumentGrandTotalTicket(long numero)
        {
            return numero.ToString();
        }

        public static String FormatNF525DocumentGDH(DateTime date)
        {
            return ProcedureFormatage.PFormatNF525DocumentGDH(null, null, new object[] { date });
        }
        public static String FormatNF525DocumentNoInterne(long no_interne)
        {
            return ProcedureFormatage.PFormatNF525DocumentNoInterne(null, null, new object[] { no_interne });
        }
        public static String FormatNF525DocumentNoInterne2(long no_interne)
        {
            return ProcedureFormatage.PFormatNF525DocumentNoInterne2(null, null, new object[] { no_interne });
        }
        /// <summary>
        /// Amounts become integer cents. Math.Round on a decimal rounds halves to even, so 12.345
        /// gives 1234 and 12.355 gives 1236.
        /// </summary>
        public static String FormatNF525DocumentDecimal(decimal valeur)
        {
            return $@"{(long)Math.Round(valeur * 100)}";
        }
        /// <summary>
        /// Takes a multiplier rate and keeps four digits of ten-thousandths of the part above 1:
        /// 1.20 gives 2000 and 1.055 gives 0550. A rate of 2 or more gives five or more digits.
        /// </summary>
        public static String FormatNF525DocumentTaxe(decimal valeur)
        {
            return $@"{(long)Math.Round((valeur - 1) * 10000):0000}";
        }
        /// <summary>
        /// Unlike FormatNF525DocumentTaxe, this takes the rate itself, without padding: 0.2 gives
        /// 2000.
        /// </summary>
        public static String FormatNF525DocumentTaux(decimal valeur)
        {
            return $@"{(long)Math.Round((valeur) * 10000)}";
        }
        public static String FormatNF525Version(long valeur)
        {
            return ProcedureFormatage.PFormatVersion(null, null, new object[] { valeur });
        }

        public static String GetChaineGrandTicketASigner(ContexteMetier contextemetier, long no_ligvte)
        {
            return GetChaineGrandTicketASigner(contextemetier, no_ligvte, null);
        }

        /// <summary>
        /// Reads the grand ticket of a sale line: the stored per-rate amounts, gt in cents, the
        /// closing time and the formatted sale id. The predecessor is no_ligvte minus 16384, and
        /// the break message shows the formatted id.
        /// </summary>
        public static String GetChaineGrandTicketASigner(ContexteMetier contextemetier, long no_ligvte, List<String> List = null)
        {
            StringBuilder chaine = new StringBuilder();
            contextemetier.SQLReader($@"SELECT montantpartaux, gt, heurecloture   
                                                    FROM grandticket as e                                                    
                                                    WHERE no_ligvte = {no_ligvte} ", delegate (SQLReaderResult data)
            {
                chaine.Append(data.DataReader.GetString(0));
                chaine.Append($@",{FormatNF525DocumentDecimal(data.DataReader.GetDecimal(1))},");
                chaine.Append($@"{FormatNF525DocumentGDH(data.DataReader.GetDateTime(2))},");
                chaine.Append($@"{FormatNF525DocumentNoInterne(no_ligvte)},");
            });
            String first = "N";
            string oldsigne = "";
            contextemetier.SQLReader($@"SELECT signature FROM grandticket WHERE no_ligvte = {(no_ligvte - 16384)}", delegate (SQLReaderResult data)
            {
                if (!data.DataReader.IsDBNull(0))
                {
                    String[] subs = data.DataReader.GetString(0).Split((char)9);
                    if (subs.Length == 3)
                    {
                        oldsigne = subs[2];
                        if (oldsigne != "")
                        {
                            first = "O";
                            chaine.Append($@"O,{oldsigne}");
                        }
                    }
                }
            });
            if (first == "N")
            {
                chaine.Append(@"N,");
                contextemetier.Logs.NF525.Audit90_DefautIntegrite(String.Format("Rupture de chaînage grandticket '{0}'", FormatNF525DocumentNoInterne(no_ligvte)));
            }
            if (List != null)
            {
                List.Add(first);
                List.Add(oldsigne);
            }
            return chaine.ToString();
        }
        /// <summary>
        /// Returns the signed grand ticket string in the flag, previous signature, signature tab
        /// layout.
        /// </summary>
        public static String GetChaineGrandTicket(ContexteMetier contextemetier, long no_ligvte)
        {
            List<String> List = new List<String>();
            String signature = Crypte.Signer(GetChaineGrandTicketASigner(contextemetier, no_ligvte, List));
            return List[0] + "\t" + List[1] + "\t" + signature;
        }
    }
}
