/*
 * Specializes CParamAvTextBox for currencies. UpdateControl points the lookup box at the Devises
 * table. With an empty stored code it shows the current culture's currency name; otherwise it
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

namespace Parametrage.Controls
{
    class CParamMonnaie : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }
        public CParamMonnaie(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre) : base(Definition, MetierParametre, ListDesControlParametre)
        {
        } 
   
        
        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.Devises;
                // Only an empty string takes this branch; null or a non-string ParamValue falls
                // through to AffichageLibelle.
                if (ParamValue as string == "")
                {
                    System.Globalization.RegionInfo myRI1 = new System.Globalization.RegionInfo(LoadResources.LoadPack.CurrentCulture.LCID);
                    // For a culture such as fr-FR, this writes "euro" as plain text without a
                    // lookup.
                    AvRechFile.InitText(myRI1.CurrencyNativeName.ToLower());
                }
                else
                {
                    AffichageLibelle();
                }      
            }
        }
    }
}
