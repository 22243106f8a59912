/*
 * Prints one reservation ticket per customer order on the Epson ticket printer, with orders
 * grouped by order type. Without a usable port, it renders the INTERNET_CDE report for every order
 * number and returns that report. Otherwise it opens the port once, writes every ticket, closes
 * the port in finally and returns null. Each ticket follows the same command sequence as PrintBon:
 * reset, code page, title, lines, total, optional barcode, FinTicket, then the cut.
 */
using System.Collections.Generic;
using System.Linq;
using CustomReports;
using InfosReaders;
using LienSGBDM;
using LoadResources;
using piu_iCatalog.GestionCdes;
using RepCommon;
using TemplateObjet;

namespace ImpressionDirect.Ticket
{
    public partial class TicketEpson
    {
        /// <summary>
        /// Ticket de réservation de chaque commande (sorte, numéro, date, lignes, total, code barres) sur l'imprimante de tickets ; rien à
        /// lancer ensuite (null). Sans port réglé, la liasse des bons de commande (rapport "INTERNET_CDE") est rendue pour l'impression.
        /// </summary>
        public CustomReportFormater ImpressionReservation(ContexteFrontEnd Contexte, Dictionary<TypeCdeClient, List<string>> NosByType)
        {
            // The flattened list of numbers, in dictionary order, is needed only by the report
            // fallback.
            string[] Nos = NosByType.SelectMany(p => p.Value).ToArray();
            if (!IsPort())
                return new CustomReport(Contexte, "INTERNET_CDE").BuildAndRender(Contexte, null, null, null, false, Nos);
            // Lines are fitted to the character count of font A, 42 by default.
            int Largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA;
            Open();
            try
            {
                // The order type in P.Key titles the ticket, and CreateFromNoCdesClient loads the
                // orders for that type's numbers.
                foreach (KeyValuePair<TypeCdeClient, List<string>> P in NosByType)
                    foreach (CommandeClient Cde in CommandeClient.CreateFromNoCdesClient(Contexte, P.Value))
                    {
                        Command(InitPrint);
                        CommandCodePage();
                        Command(SelectTicket, Centrer, FontADouble);
                        WriteLn(EnumDescription.ReturnDescription(P.Key).ToUpper());
                        Command(FontANormal);
                        WriteLn(LoadPack.StringFormat("N° {0} du {1:d}", Cde.CodeCdeFormated, Cde.DateCde));
                        Command(SautLigne, Gauche);
                        foreach (DetailLigneCommandeClient D in Cde.SelectMany(l => l))
                        {
                            InfosProduit Pr = D.LigneCdeClient.Produit;
                            // PadRight followed by Substring cuts the description to exactly
                            // Largeur characters without throwing on short text, then Trim removes
                            // the padding; with 42, a 50-character description keeps its first 42.
                            WriteLn(string.Join(" ", Pr.CodeModele, Pr.Libelle, Pr.Critere, D.Taille.Libelle).PadRight(Largeur).Substring(0, Largeur).Trim());
                            // The quantity is ordered minus cancelled, right-aligned; e.g. 3
                            // ordered and 1 cancelled at 9.90 prints "2 x 9.90 = 19.80", using the
                            // culture's decimal separator.
                            WriteLn(string.Format("{0} x {1:0.00} = {2:0.00}", D.Qte_cde - D.Qte_annul, D.Pvuttc, D.Pvuttc * (D.Qte_cde - D.Qte_annul)).PadLeft(Largeur));
                        }
                        Command(FontAGras);
                        WriteLn(LoadPack.StringFormat("Total TTC {0:0.00}", Cde.TotalTTC).PadLeft(Largeur));
                        Command(FontANormal, Centrer);
                        if (ParamIDirect.OptionIDirect.InformationEpson.SupportCodeBarre)
                            Command(CodeBarres, Cde.NoCde.PadLeft(13, '0'), FinChaine);
                        FinTicket(Contexte, this);
                        CutTicket();
                    }
            }
            finally
            {
                // Close in finally releases the port even when loading or printing an order
                // throws.
                Close();
            }
            // Null means that no report is left for the caller to print.
            return null;
        }
    }
}
