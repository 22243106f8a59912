/*
 * Purchase-plan parameter built on CParamAvTextBox: it asks for a SQL connection, searches the
 * Plan_das table and clears the choice when the value is empty.
 */
namespace Parametrage.Controls
{
    using AvTextBox;
    using piu_Systeme.Parametre;
    using System.Collections.Generic;

    internal class CParamPlanAchat : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        public CParamPlanAchat(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            // Base
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.Plan_das;

                // An empty string clears Choix and skips the label lookup; a non-string value
                // becomes null under as, so it falls through to AffichageLibelle.
                if (ParamValue as string == "")
                {
                    AvRechFile.Choix = "";
                    return;
                }

                AffichageLibelle();
            }
        }
    }
}
