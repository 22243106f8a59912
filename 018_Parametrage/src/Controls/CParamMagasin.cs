/*
 * Specializes CParamAvTextBox for a parameter whose NeedSQLConnection always returns true,
 * inheriting the base lookup-box layout, event wiring and value storage.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using piu_Systeme.Parametre;
using TemplateObjet.ParamsControl;
using VegaControl;

namespace Parametrage.Controls
{
    class CParamMagasin : CParamAvTextBox
    {
        /// <summary>
        /// Always true, so this parameter declares that it requires a SQL connection.
        /// </summary>
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }

        public CParamMagasin(Param Definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(Definition, MetierParametre, ListDesControlParametre)
        {
        }
        protected override void UpdateControl(AvRechFile AvRechFile)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
