// Additions for 018 to the replacement of the product's LienSGBDM library (not in this repository): the link states that the settings editor tests.
using RepClient.Constantes;

namespace LienSGBDM
{
    /// <summary>Etats de la liaison (bits de SGBDM.Replicateur.LinkState).</summary>
    public static partial class LinkState
    {
        /// <summary>Les lectures SQL passent : la liaison est authentifiée.</summary>
        public const RepLinkStatus SelectedSQLOK = RepLinkStatus.LinkAuthentificated;
    }

    public static partial class SGBDM
    {
        public static partial class LinkStates
        {
            /// <summary>Travail hors ligne.</summary>
            public const RepLinkStatus WorkOffLine = RepLinkStatus.WorkOffLine;
        }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Lance Traitement avec un contexte du service, dans une fenêtre de progression au-dessus de Form.</summary>
        public static void Action(System.Windows.Forms.Form Form, System.Action<ContexteFrontEnd> Traitement) { Action(Form, Traitement, null); }
    }
}

// Plain stand-in for the product's Port library (device ports: serial ports, cash drawers, ticket and label printers): the chosen port is kept, no device is driven.
namespace Port
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public enum TypeDePort
    {
        [Description("Aucun"), TemplateObjet.OptionAttribut(typeof(OptionAucun))] Aucun,
        [Description("Port série"), TemplateObjet.OptionAttribut(typeof(OptionSerie))] Serie,
    }

    /// <summary>Réglage d'un port ; Param le fait modifier à l'utilisateur puis lève ApresParentReactive.</summary>
    [System.Xml.Serialization.XmlInclude(typeof(OptionAucun)), System.Xml.Serialization.XmlInclude(typeof(OptionSerie))]
    public abstract partial class TOptionPort
    {
        public event EventHandler ApresParentReactive;
        public abstract TypeDePort TypeDePort { get; }
        public virtual bool IsParametrage { get { return false; } }
        public virtual string ParamToString() { return ""; }
        public virtual void Param(Form Parent) { ApresParentReactive?.Invoke(this, EventArgs.Empty); }
        /// <summary>Aucun appareil n'est piloté ici : l'essai est seulement noté au journal.</summary>
        private void _Essai(string Quoi) { logger.ULog.AppLog.Info("{0} : {1} (aucun appareil piloté)", Quoi, ParamToString()); }
        public void OpenTiroir(LienSGBDM.ContexteFrontEnd Contexte) { _Essai("Ouverture du tiroir"); }
        public void TestImpressionTicket(LienSGBDM.ContexteFrontEnd Contexte) { _Essai("Essai d'impression de ticket"); }
        public void TestImpressionEltron(LienSGBDM.ContexteFrontEnd Contexte) { _Essai("Essai d'impression d'étiquette"); }
    }

    public partial class OptionAucun : TOptionPort
    {
        public override TypeDePort TypeDePort { get { return TypeDePort.Aucun; } }
    }

    public partial class OptionSerie : TOptionPort
    {
        public string NomPort = "COM1";
        public int Bauds = 9600;
        public override TypeDePort TypeDePort { get { return TypeDePort.Serie; } }
        public override bool IsParametrage { get { return true; } }
        public override string ParamToString() { return NomPort + " " + Bauds + " bauds"; }

        public override void Param(Form Parent)
        {
            using (Form F = new Form { Text = "Port série", Width = 260, Height = 110, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox T = new TextBox { Text = NomPort, Dock = DockStyle.Top };
                NumericUpDown B = new NumericUpDown { Maximum = 921600, Value = Bauds, Dock = DockStyle.Top };
                Button O = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                F.Controls.AddRange(new Control[] { B, T, O });
                F.AcceptButton = O;
                if (F.ShowDialog(Parent) == DialogResult.OK) { NomPort = T.Text; Bauds = (int)B.Value; }
            }
            base.Param(Parent);
        }
    }

    /// <summary>Le réglage d'un port tel qu'il est enregistré dans les paramètres.</summary>
    [Serializable, TypeConverter(typeof(TemplateObjet.TypeConverterXml<SerialiseurOption>))]
    public partial class SerialiseurOption : TemplateObjet.SerializableXml<SerialiseurOption>
    {
        public TOptionPort OptionPort = new OptionAucun();
    }
}

// Namespace that the pairing windows import; they use none of its types.
namespace LienSGBDM.SGBDERP { internal static partial class Marqueur { } }

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Droits du profil connecté.</summary>
        public static IOLicence.Rights CurrentRights() { return Replicateur.CurrentRights; }
    }
}
