/*
 * Prints a voucher on the Epson ticket printer over its port, then records on the voucher that it
 * was printed. PrintBon refuses to run without a port and reads the shop before it opens the port.
 * It writes the ticket through the CodePos commands and closes the port in finally. FinTicket is
 * static and takes any CodePos, so the reservation ticket ends the same way.
 */
using System;
using LoadResources;
using norteRo.Metier.Vente;
using Port;
using RepGestionBase;
using TemplateObjet;

namespace ImpressionDirect.Ticket
{
    /// <summary>Imprimante de tickets Epson (ESC/POS) sur un port : bons d'achat, fin de ticket.</summary>
    public partial class TicketEpson : CodePos
    {
        /// <summary>Lignes d'avance pour que le texte passe le couteau avant la coupe.</summary>
        private const byte AvanceCouteau = 4;

        public TicketEpson(TOptionPort OptionPort) : base(OptionPort) { }

        /// <summary>Fin d'un ticket : le papier avance jusqu'au couteau.</summary>
        public static void FinTicket(ContexteMetier ContexteMetier, CodePos Ticket)
        {
            // The font drops to B and left alignment, then the raw feed advances AvanceCouteau
            // lines, so that CutTicket, called next, cuts below the printed text.
            Ticket.Command(FontBNormal, Gauche, new byte[] { 0x1B, 0x64, AvanceCouteau });
        }

        /// <summary>Imprime le bon (sorte, montant, validité, magasin, code barres) puis le note imprimé.</summary>
        public void PrintBon(ContexteMetier ContexteMetier, MetierBon Bon, string no_magasin, piu_Ventes.MetierDebit MetierDebit = null)
        {
            if (!IsPort())
                throw new logger.UEG_Exception(150994989, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));
            // The shop's code and name are read before the port opens, so a database error leaves
            // the port closed. Convert.ToString turns a null result into an empty string, and
            // Convert.ToInt64 throws on a non-numeric shop number.
            string Magasin = Convert.ToString(ContexteMetier.SQLReaderParam("SELECT code_magasin || ' ' || nom FROM magasin WHERE no_magasin = @p0", Convert.ToInt64(no_magasin)));
            int Largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA;
            Open();
            try
            {
                Command(InitPrint);
                CommandCodePage();
                Command(SelectTicket, Centrer, FontADouble);
                WriteLn(EnumDescription.ReturnDescription(Bon.GetBonTypeBon()).ToUpper());
                Command(FontANormal);
                WriteLn(Bon.GetLibelleEnteteVente(ContexteMetier));
                if (!string.IsNullOrEmpty(Bon.GetBonLibelle())) WriteLn(Bon.GetBonLibelle());
                Command(SautLigne, FontADouble);
                // A percentage voucher prints its rate, e.g. 12.5 as "12.5 %" and 10 as "10 %".
                // Any other voucher prints its amount in currency format with the voucher's
                // NumberFormatInfo.
                WriteLn(Bon.GetBonP100() != null ? string.Format("{0:0.##} %", Bon.GetBonP100()) : Bon.GetBonMontant().ToString("C", Bon.GetNumberFormatInfo(ContexteMetier)));
                Command(FontANormal);
                if (Bon.GetBonDateValidite() != null) WriteLn(LoadPack.StringFormat("Valable jusqu'au {0:d}", Bon.GetBonDateValidite()));
                // The shop line is cut to the ticket width in the same way as the reservation
                // lines.
                WriteLn(Magasin.PadRight(Largeur).Substring(0, Largeur).Trim());
                string Code = Bon.GetBonCode();
                // An empty code prints no barcode, but the blank line and the empty code line
                // below are still written.
                if (ParamIDirect.OptionIDirect.InformationEpson.SupportCodeBarre && Code != "")
                    Command(CodeBarres, Code.PadLeft(13, '0'), FinChaine);
                Command(SautLigne);
                // The code is also printed as text, without the zero padding used for the barcode.
                WriteLn(Code);
                FinTicket(ContexteMetier, this);
                CutTicket();
            }
            finally
            {
                Close();
            }
            // The print is counted only after the ticket was written and the port closed without
            // an exception.
            Bon.CompteImpression(ContexteMetier);
        }
    }
}
