/*
 * Builds an EPL2 command text from label options and sends it to an Eltron label printer on a
 * port. Both entry points go through _Data: LoadData only returns the text, using the current
 * user's parameters and the global connection list, while PrintEtiquetteBon takes these from the
 * business context. PrintEtiquetteBon checks the port, opens it, sends the whole text in one
 * Command and closes it even on failure. _Data writes one header, then one label block per line of
 * the configured sheet, and every printed field goes through _Texte.
 */
using System.Globalization;
using System.Text;
using EditionsSpec.Etiquettes;
using LienSGBDM;
using LoadResources;
using Port;
using RepGestionBase;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace ImpressionDirect.Eltron
{
    /// <summary>Imprimante d'étiquettes Eltron (langage EPL2) sur un port.</summary>
    public class EltronBon : CodePos
    {
        /// <summary>
        /// Code page 850 agrees with the code page set in the header that _Data writes, so accented
        /// text reaches the printer in the encoding it expects.
        /// </summary>
        public EltronBon(TOptionPort OptionPort) : base(OptionPort) { Encodage = Encoding.GetEncoding(850); }

        /// <summary>Les étiquettes des options en EPL2 (lues par la liaison du poste).</summary>
        public static string LoadData(ProgressTraitment Traitment, OptionBons Options)
        {
            return _Data(Traitment, Parametre.CurrentUser.Params, SGBDM.ListeConnexions, Options);
        }

        /// <summary>Imprime les étiquettes des options.</summary>
        public void PrintEtiquetteBon(ContexteMetier ContexteMetier, OptionBons Options)
        {
            // The port is checked before the label lines are built, so an unusable port fails
            // before any line is loaded.
            if (!IsPort())
                throw new logger.UEG_Exception(150994989, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));
            string Data = _Data(ContexteMetier.ProgressTraitment, ContexteMetier.UserParams, ContexteMetier.Pool, Options);
            // The whole text is built first and sent in one Command; Close is in finally, so the
            // port is released even when sending throws.
            Open();
            try { Command(Data); }
            finally { Close(); }
        }

        /// <summary>
        /// Quotes a field: backslashes are doubled first and quotes escaped second, so the escaping
        /// backslashes are not doubled again; null prints as an empty quoted field. Example: He
        /// said "hi" becomes "He said \"hi\"".
        /// </summary>
        private static string _Texte(string Texte) { return "\"" + (Texte ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

        private static string _Data(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPoolPrimaire Pool, OptionBons Options)
        {
            StringBuilder E = new StringBuilder();
            // Page de code 850, étiquette de 50 mm (400 points à 203 dpi).
            E.Append("I8,A,001\nq400\n");
            foreach (LigneEtiquette L in Options.ToConfigurationPlanche(Traitment, UserParams, Pool).LoadLignes(Traitment, Pool))
            {
                // Each sheet line gets its own label, which starts here and ends with the P line
                // below.
                E.Append("N\n");
                // A divider line prints only its caption, large and in the R style; any other line
                // prints brand, model, criterion, size, barcode and prices.
                if (L.Intercalaire)
                    E.Append("A20,60,0,4,2,2,R,").Append(_Texte(L.Libelle)).Append('\n');
                else
                {
                    E.Append("A20,10,0,3,1,1,N,").Append(_Texte(L.Marque)).Append('\n');
                    // Trim drops the joining space when one part is empty, e.g. an empty
                    // CodeModele with "Shirt" prints "Shirt".
                    E.Append("A20,40,0,2,1,1,N,").Append(_Texte((L.CodeModele + " " + L.Libelle).Trim())).Append('\n');
                    E.Append("A20,65,0,2,1,1,N,").Append(_Texte((L.Critere + " " + L.Taille).Trim())).Append('\n');
                    // An empty code prints no barcode. A 13-character code that IsEntier accepts
                    // uses symbology E30, and any other code uses symbology 1.
                    if (L.Code != "")
                        E.Append("B20,90,0,").Append(L.Code.Length == 13 && TemplateObjet.API.FormatString.IsEntier(L.Code) ? "E30" : "1").Append(",2,4,60,B,").Append(_Texte(L.Code)).Append('\n');
                    // The price prints with two decimals and the current culture's separator, e.g.
                    // 12.5 prints as 12,50 under a French culture.
                    E.Append("A260,10,0,4,1,1,N,").Append(_Texte(L.Prix.ToString("0.00", CultureInfo.CurrentCulture))).Append('\n');
                    if (L.PrixSolde != null)
                        E.Append("A260,50,0,4,1,1,R,").Append(_Texte(L.PrixSolde.Value.ToString("0.00", CultureInfo.CurrentCulture))).Append('\n');
                }
                // P followed by the line's quantity prints that many copies of the label.
                E.Append('P').Append(L.Qte).Append('\n');
            }
            return E.ToString();
        }
    }
}
