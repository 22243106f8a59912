/*
 * Settings dialog around a ParamsUsers editor. When shown, the dialog loads the parameters. Apply
 * and OK both save them in a background Traitment running the same procedure, and OK also closes
 * the window once the save succeeds. Cancel closes without saving.
 */
using System;
using System.Windows.Forms;
using AvForm;
using VegaControl;
using LoadResources;
using TemplateObjet.ParamsControl;

namespace Parametrage
{
    /// <summary>
    /// Fenêtre de paramétrage des utilisateurs
    /// </summary>
    public partial class WinParams : VForm
    {
		/// <summary>
		/// Constructeur
		/// </summary>
		public WinParams()
		{
			InitializeComponent();
		}

		private void vButtonTemplateApply_Click(object sender, EventArgs e)
		{
			DesignProgress.Traitment aExecTraitment = new DesignProgress.Traitment();
			aExecTraitment.Title = LoadPack.Translate("Sauvegarde des paramètres...");
			// No completion handler is attached here, so the window stays open after applying.
			aExecTraitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(SaveParamTraitment_TraitmentProc);
			aExecTraitment.BeginExecute(this);
		}

		private void vButtonTemplateOk_Click(object sender, EventArgs e)
        {
			DesignProgress.Traitment aExecTraitment = new DesignProgress.Traitment();
			aExecTraitment.Title = LoadPack.Translate("Sauvegarde des paramètres...");
			aExecTraitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(SaveParamTraitment_TraitmentProc);

			aExecTraitment.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(SaveParamTraitment_TraitmentComplete);
			aExecTraitment.BeginExecute(this);
        }

		private void SaveParamTraitment_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
		{
			// Records one unit of progress before the save, which runs on the Traitment passed as
			// source.
			Stats.ChangeToStep(0, 3);
			Stats.CurrentNbMade++;

			ParamsUsers.SaveParams(Source);
		}

		void SaveParamTraitment_TraitmentComplete(DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				this.Close();
			}
		}

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void WinParams_Shown(object sender, EventArgs e)
        {
            // When the offline flag is set in the link state, this loads for the current store and
            // user profile from all locations. Otherwise it loads with empty identifiers from the
            // database only.
            if ((LienSGBDM.SGBDM.Replicateur.LinkState & LienSGBDM.SGBDM.LinkStates.WorkOffLine) > 0)
                ParamsUsers.Chargement(LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin, LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil, ParamLocation.All);
            else
                ParamsUsers.Chargement("", "", ParamLocation.Bdd);
        }

    }
}
