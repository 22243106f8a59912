/*
 * Cashier row built on CParamAvTextBox: it reports that it needs an SQL connection and points the
 * search box at the vendeur table before calling AffichageLibelle.
 */
using System;
using System.Collections.Generic;

using TemplateObjet.ParamsControl;

namespace Parametrage.Controls
{
    class CParamCaissier : CParamAvTextBox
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

        public CParamCaissier(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        {
        }

        #endregion

        #region Override CParamAvTextBox

        protected override void UpdateControl(AvTextBox.AvRechFile AvRechFile)
        {
            // A null box leaves everything unset; there is no empty-value branch here, so
            // AffichageLibelle runs even for an empty value.
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvTextBox.AvRechFile.table.vendeur;
                this.AffichageLibelle();
            }
        }

        #endregion
    }
}
