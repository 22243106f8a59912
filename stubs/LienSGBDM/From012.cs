// Additions for 012 to the replacement of the product's LienSGBDM library (not in this repository): fields bound to a column of a FileSchema table.
using System.Windows.Forms;

namespace LienSGBDM.UIs
{
    /// <summary>Nombre saisi pour la colonne Champs de la table de FileSchema.</summary>
    public partial class SchemaNumericUpDown : NumericUpDown
    {
        public string Champs { get; set; } = "";
        public FileSchema FileSchema { get; set; }

        /// <summary>Une valeur hors des bornes prend la borne la plus proche (012's promotion entry clears its quantity to 0 under a minimum of 1).</summary>
        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = System.Math.Max(Minimum, System.Math.Min(Maximum, value)); }
        }
    }

    /// <summary>Texte saisi pour la colonne Champs de la table de FileSchema ; TextInterieur s'affiche quand il est vide.</summary>
    public partial class SchemaTextBox : TextBox
    {
        public string Champs { get; set; } = "";
        public FileSchema FileSchema { get; set; }
        public bool ForceColor { get; set; }
        public bool SupportTransparency { get; set; }
        public string TextInterieur { get; set; } = "";
    }
}

// Namespaces of the product's libraries (not in this repository) that 012's UserPrixS imports without using anything from them.
namespace LienSGBDM.Requete { internal static partial class Marqueur { } }
namespace Donnees { internal static partial class Marqueur { } }

namespace LienSGBDM.UIs
{
    using System;

    public partial class FileSchema
    {
        public FileSchema() : this(null) { }
    }

    public partial class SchemaTextBox
    {
        private string _Charge = "";

        /// <summary>Le texte a changé (saisie ou valeur rechargée).</summary>
        public event EventHandler DataChanged;

        /// <summary>Valeur donnée par le programme (la saisie de l'utilisateur ne la change pas).</summary>
        public override string Text { get { return base.Text; } set { _Charge = value ?? ""; base.Text = value; } }

        /// <summary>Remet la dernière valeur donnée par le programme (la saisie en cours est abandonnée).</summary>
        public void OnDataChanged() { base.Text = _Charge; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DataChanged?.Invoke(this, e);
        }
    }
}

namespace LienSGBDM.Impressions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;

    public static partial class VReporter
    {
        /// <summary>Derniers états construits par BuildAndPreview (leur aperçu n'est pas rendu par ce remplaçant).</summary>
        public static List<VReport.VReport> LastReports { get; private set; } = new List<VReport.VReport>();

        /// <summary>Construit les états sur un fil à part avec les connexions du poste, puis les passe à l'aperçu.</summary>
        public static void BuildAndPreview(Form Owner, IEnumerable<VReport.VReport> Reports, CultureInfo Culture)
        {
            List<VReport.VReport> etats = new List<VReport.VReport>(Reports);
            _Construit(Owner, c => etats, Culture);
        }

        /// <summary>Crée l'état dans un contexte du poste, le construit, puis le passe à l'aperçu.</summary>
        public static void BuildAndPreview(Form Owner, Func<ContexteFrontEnd, VReport.VReport> Creation, CultureInfo Culture)
        {
            _Construit(Owner, c => new List<VReport.VReport> { Creation(c) }, Culture);
        }

        private static void _Construit(Form Owner, Func<ContexteFrontEnd, List<VReport.VReport>> Etats, CultureInfo Culture)
        {
            DesignProgress.Traitment T = new DesignProgress.Traitment(LoadResources.LoadPack.Translate("Construction de l'état"));
            List<VReport.VReport> construits = null;
            VReport.Formaters.IPrintableFormater formater = null;
            T.TraitmentProc += delegate
            {
                construits = Etats(new ContexteFrontEnd(T));
                foreach (VReport.VReport E in construits) formater = E.Build(SGBDM.ListeConnexions, T, Culture) as VReport.Formaters.IPrintableFormater;
            };
            T.TraitmentComplete += delegate (DesignProgress.Traitment S, Exception E, ref bool H)
            {
                if (E != null) return;
                LastReports = construits;
                LastReport = construits.Count == 0 ? null : construits[construits.Count - 1];
                LastFormater = formater;
                Launched?.Invoke(Owner, EventArgs.Empty);
            };
            T.BeginExecute(Owner);
        }
    }
}
