/*
 * Disconnects from the replication service behind a progress dialog, then shows the user
 * connection form again. RunPlug calls Quit and then raises EvPlugIn. Quit builds a Traitment with
 * one translated progress step. Its processing delegate closes the replicator with Reason, and its
 * completion delegate opens ConnectionUtilisateur.
 */
using System;
using System.Net.Sockets;
using DesignProgress;
using TemplateObjet;
using PlugIns;
using RepClient.Constantes;
using AvForm;
using logger;
using LoadResources;

namespace Rensaren
{
    /// <summary>
    /// Déconnexion du réplicateur
    /// </summary>
    public class DecoClass : IPluggable
    {
        /// <summary>
        /// Read inside the processing delegate and passed unchanged to Replicateur.Close, so set it
        /// before RunPlug or Quit starts the work.
        /// </summary>
        public RepBrokeReason Reason;

        public event EventHandler EvPlugIn;

        #region IPluggable Membres
        public void RunPlug(PluginEntry Options, object Param)
        {
            Quit();
            // EvPlugIn is raised once BeginExecute returns, not from TraitmentComplete, so
            // handlers are not tied to the end of the disconnection.
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }

        public void Quit()
        {
            Traitment LeTraitment = new Traitment();
            LeTraitment.Title = LoadPack.Translate("Déconnexion...");
            LeTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Déconnexion du service de réplication"), LoadPack.Translate("Le programme est en train de se déconnecter du service de réplication, merci de bien vouloir patienter..."), false));

            LeTraitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                LienSGBDM.SGBDM.Replicateur.Close(Reason);
            };
            // The connection form is shown whatever Error holds, and ExceptionHandled is left as
            // it is.
            LeTraitment.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                ConnectionUtilisateur CU = new ConnectionUtilisateur();
                CU.Show();
            };

            LeTraitment.BeginExecute(WindowsManager.Manager.MainWindow);
        }
        #endregion
    } // fin class
} // fin namespace
