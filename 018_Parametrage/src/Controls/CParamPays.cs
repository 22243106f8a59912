/*
 * Specializes CParamAvTextBox for countries. UpdateControl points the lookup box at the Pays
 * table. With an empty stored code it shows the current culture's region name; otherwise it
 * displays the label of the stored code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using TemplateObjet.ParamsControl;
using VegaControl;
using piu_Systeme.Parametre;
using AvTextBox;
using LoadResources;

namespace Parametrage.Controls
{
    class CParamPays : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }
        public CParamPays(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(Definition, MetierParametre, ListDesControlParametre)
        {
        } 
        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.Pays;
                // Only an empty string takes this branch; null or any other value falls through to
                // AffichageLibelle, which acts on the AvRechFile field rather than on this
                // parameter.
                if (ParamValue as string == "")
                {
                    System.Globalization.RegionInfo myRI1 = new System.Globalization.RegionInfo(LoadPack.CurrentCulture.LCID);
                    AvRechFile.InitText(myRI1.DisplayName.ToLower());
                }
                else
                {
                    AffichageLibelle();
                }      
            }
        }
    }
}
