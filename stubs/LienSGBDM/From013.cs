// Additions for 013 to the replacement of the product's LienSGBDM library (not in this repository): a report built for the client on a worker thread; printing is a plain stand-in.
using System;
using System.Windows.Forms;
using VReport.Formaters;

namespace LienSGBDM.Impressions
{
    /// <summary>Ce qu'un état reçoit pour se construire : les connexions et l'avancement.</summary>
    public partial class PrintEnvironment
    {
        public object Pool;
        public TemplateObjet.ProgressTraitment ProgressTraitment;
    }

    public static partial class VReporter
    {
        /// <summary>Dernière mise en page construite (l'impression n'est pas faite par ce remplaçant).</summary>
        public static IPrintableFormater LastFormater { get; private set; }
        public static event EventHandler Launched;

        /// <summary>Construit l'état sur un fil à part avec les connexions du poste, puis le passe à l'impression.</summary>
        public static void LoadPrintEnvAndLaunch(Form Owner, Func<PrintEnvironment, IPrintableFormater> Build, object Options, object Callback)
        {
            DesignProgress.Traitment T = new DesignProgress.Traitment();
            PrintEnvironment Env = new PrintEnvironment { Pool = SGBDM.ListeConnexions, ProgressTraitment = T };
            T.TraitmentProc += delegate { LastFormater = Build(Env); };
            T.TraitmentComplete += delegate (DesignProgress.Traitment S, Exception E, ref bool H) { if (E == null && Launched != null) Launched(Owner, EventArgs.Empty); };
            T.BeginExecute(Owner);
        }
    }
}
