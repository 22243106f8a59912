/*
 * Barcode edit cell that accepts empty text or a numeric code whose check digit passes.
 */
using AvForm;
using Listes;
using System.Windows.Forms;
using System;
using logger;
using TemplateObjet.API;

namespace TelleLio.Gencod
{
    public class SaisieGencod : EditBoxSaisie
    {
        public override bool OnValidating()
        {
            if (Text == "")
            {
                return true;   
            }
            // Surrounding spaces and leading zeros are removed, so " 00123 " becomes "123".
            string cb = Text.Trim().TrimStart(new[] { '0' });
            if (Ean13.Numeric(cb))
            {
                if (Ean13.VerificationKey(cb))
                {
                    Donnee = cb;
                    return true;
                }
                else
                {
                    // The error reports the key computed from every character but the last, and
                    // validation fails.
                    new VCtrlHotSpot(_Edit, new UEG_Error(150994960, new object[] { Ean13.CalCulKey(cb.Substring(0, cb.Length - 1)).ToString() }));
                }
            }
            else
            {
                // Non-numeric input is cleared and rejected.
                _Edit.Text = "";
            }
            return false;
        }
    }
}
