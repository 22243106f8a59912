/*
 * Input block for the rounding settings: when the block is reassigned, it loads the rounding value
 * from its business object into the embedded rounding control. AddBlockControl attaches the block
 * only when the parent's business object implements IOptionOArondi.
 */
using System;
using System.Windows.Forms;
using RepMetier;
using TemplateRecord.Block;
using norteRo.Metier;
using logger;


namespace Parametrage
{
    /// <summary>
    /// Bloc de saisie du paramétrage des arrondis.
    /// </summary>
    public partial class OArrondi : VBlockSaisie, IBlockSaisie<CMetier>
    {
        public OArrondi()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
            this.EvReAffectation += (sender, e) =>
            {
                // The cast assumes the business object implements IOptionOArondi, which
                // AddBlockControl checks before attaching.
                this.controlArrondi1.Arrondi = ((IOptionOArondi)(this.Metier)).GetArrondi();
            };
        }
        #region IBlockSaisie Members

        new public CMetier Metier
        {
            // Hides the base Metier and reads it through _GetMetier cast to CRecordBlock.
            get { return ((CRecordBlock)_GetMetier).Metier; }
        }
        public override void AddBlockControl(BlockSaisies Parent, Control Control)
        {
            // Any other business object raises UEG_Exception instead of attaching.
            if (Parent.GetMetier().Metier is IOptionOArondi)
                base.AddBlockControl(Parent, Control);
            else
                throw new UEG_Exception(16777219, new object[] { "Object metier doit être de d'interface IOptionOArondi" });
        }
        #endregion
    }
}
