/*
 * Runs a search in the background through a Traitment and, when it completes without error and
 * leaves Informations empty, launches each PluginLectureCode plugin before calling the caller's
 * completion handler. Any plugin can hold that handler back by setting NoReturns to "Attendre".
 */
using System;
using System.Windows.Forms;
using RepCommon;
using Listes;
using LienSGBDM;
using VegaControl;
using norteRo;
using Parametre;
using TemplateObjet;
using RepGestionBase;
using RepClient.Lecture;
using DesignProgress;
using PlugIns;
using PlugIns.Addons.PluginComportement;

namespace LectureCodeBarres
{
	public class QueVeuxTuTA : QueVeuxTu
	{
		public decimal P100;
		public Control _Control;
		public Form Form;
		public Traitment.TraitmentCompleteEventHandler TraitmentCompleteEventHandler;

		public QueVeuxTuTA()
		{
		}

		public void Rechercher(Control Control, Traitment.TraitmentCompleteEventHandler TraitmentComplete, string CEstMoiQueTuRecherche)
		{
			this._Control= Control;
			if (Control != null)
				 this.Form = Control.FindForm();
			this.TraitmentCompleteEventHandler= TraitmentComplete;
			Traitment EnCours= new Traitment();
			EnCours.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
			{
				// Runs inside the background job, with the Traitment wrapped as the search
				// context.
				this.Rechercher(new LienSGBDM.ContexteFrontEnd(Source), CEstMoiQueTuRecherche);
			};
			EnCours.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				bool Poursuivre= true;
				if (Error == null && this.Informations.Count == 0)
				{
					//Vérifie les plugins
					var Plugins = PluginManager.DefaultManager.GetEntriesByType(typeof(PluginLectureCode), SGBDM.Replicateur.CurrentLicence);
					var Env = new PluginComportementEnvironment(new object[] { this });
					foreach (var Plugin in Plugins)
					{
						Plugin.Launch(Env);
						// Once any plugin asks to wait, the handler is skipped, but the remaining
						// plugins are still launched.
						if (Env.NoReturns == "Attendre")
							Poursuivre= false;
					}
				}
				// Set before the handler runs, so the handler can read this object from Source.
				Source.ContextReturnData = this;
				// The handler is not called if the control was disposed while the job ran.
				if (Poursuivre && !Control.IsDisposed && this.TraitmentCompleteEventHandler != null)
					 this.TraitmentCompleteEventHandler(Source, Error, ref ExceptionHandled);
			};
			if (!Control.IsDisposed)
				 EnCours.BeginExecute(Control.FindForm(), new object[] { this});
		}
	}

	public enum TypeRecherche
	{
		Toute,
		Article,
		Client,
		Bon,
		MajMouvement,
		CodeArticle
	}
}
