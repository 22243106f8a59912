/*
 * Company row built on CParamAvTextBox: it reports that it needs an SQL connection and points the
 * search box at the Societe table.
 */
using System;
using System.Collections.Generic;

using TemplateObjet.ParamsControl;
using AvTextBox;

namespace Parametrage.Controls
{
    class CParamSociete : CParamAvTextBox
    {
        #region Property

        public override Boolean NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Constructor

        public CParamSociete(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        #endregion

        #region Override CParamAvTextBox


        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            // A null box leaves the row untouched.
            if (AvRechFile == null)
                return;

            AvRechFile.TableToUse = AvTextBox.AvRechFile.table.Societe;
            // Example: with ParamValue "", Choix becomes the integer of Toujours as text and
            // AffichageLibelle is skipped; a non-empty string or null goes on to AffichageLibelle.
            if (this.ParamValue as string == "") { AvRechFile.Choix = ((int)SearchPluginsAv.TypeDefaultChoice.Toujours).ToString(); return; }
            this.AffichageLibelle();
        }

        #endregion
    }
}
