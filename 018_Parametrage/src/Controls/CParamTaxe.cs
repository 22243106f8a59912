/*
 * Tax parameter built on CParamAvTextBox: it asks for a SQL connection, searches the taxe table
 * and gives an empty value a fixed default choice.
 */
namespace Parametrage.Controls
{
    using AvTextBox;
    using piu_Systeme.Parametre;
    using System.Collections.Generic;

    internal class CParamTaxe : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        public CParamTaxe(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {}


        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            // Base
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.taxe;

                // An empty string sets Choix to the fixed value "16384" and returns without a
                // label lookup; a non-string value turns null under as and goes on to
                // AffichageLibelle.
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
