/*
 * Parameter editor that points the base class's file search at the Clavie table and reports that
 * it needs a SQL connection.
 */
using System;
using System.Collections.Generic;
using AvTextBox;
using TemplateObjet.ParamsControl;
using piu_Systeme.Parametre;

namespace Parametrage.Controls
{
    internal class CParamTypeClaviers : CParamAvTextBox
    {
        public CParamTypeClaviers(Param definition, MetierParametre MetierParametre, Dictionary<String, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        public override Boolean NeedSQLConnection
        {
            get { return true; }
        }

        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.Clavie;
                // An empty string gets a fixed Choix and skips AffichageLibelle. A null or
                // non-string value fails this test and falls through to it.
                if ((ParamValue as String) == "")
                {
                    AvRechFile.Choix = 16384.ToString();
                    return;
                }
                AffichageLibelle();
            }
        }
    }
}
