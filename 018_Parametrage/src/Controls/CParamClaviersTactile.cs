/*
 * Keyboard parameter built on the CParamAvTextBox search box: it asks for a SQL connection and
 * points the search at the claviers table, and an empty value gets a fixed default choice.
 */
namespace Parametrage.Controls
{
    using AvTextBox;
    using piu_Systeme.Parametre;
    using System.Collections.Generic;

    internal class CParamClaviersTactile : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        public CParamClaviersTactile(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            // Base
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.claviers;

                // An empty string sets Choix to the fixed value "16384" and skips the label
                // lookup; a non-string value becomes null under the as-cast, is not equal to "",
                // and goes on to AffichageLibelle.
                if (ParamValue as string == "")
                {
                    AvRechFile.Choix = "16384";
                    return;
                }

                AffichageLibelle();
            }
        }
    }
}
