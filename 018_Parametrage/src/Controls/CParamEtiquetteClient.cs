/*
 * Customer-label parameter built on CParamAvTextBox: it asks for a SQL connection, searches the
 * etiquette_client table and shows a label only for a non-empty value.
 */
namespace Parametrage.Controls
{
    using AvTextBox;
    using piu_Systeme.Parametre;
    using System.Collections.Generic;

    internal class CParamEtiquetteClient : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        public CParamEtiquetteClient(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            // Base
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvRechFile.table.etiquette_client;
                // An empty string leaves Choix untouched; null passes the test and goes to
                // AffichageLibelle, while a non-string value throws on the cast.
                if ((string)ParamValue != "")
                {
                    AffichageLibelle();
                }
            }
        }
    }
}
