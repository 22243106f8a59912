// Additions for 003 to the replacement of the product's LienSGBDM library (not in this repository): a report built on a worker thread, then handed to the preview (a plain stand-in: nothing is rendered).
using System;
using System.Globalization;
using System.Windows.Forms;

namespace LienSGBDM.Impressions
{
    public static partial class VReporter
    {
        /// <summary>Dernier état construit pour l'aperçu.</summary>
        public static VReport.VReport LastReport { get; private set; }

        /// <summary>Construit l'état (ses données lues par le service) sur un fil à part, puis le passe à l'aperçu.</summary>
        public static void BuildAndPreview(Form Owner, VReport.VReport Report, CultureInfo Culture = null)
        {
            _Construit(Owner, c => new System.Collections.Generic.List<VReport.VReport> { Report }, Culture ?? CultureInfo.CurrentCulture);
        }
    }
}

namespace LienSGBDM
{
    /// <summary>Lot de requêtes lues par le service sur un fil à part, chacune sous son titre d'étape ; chaque résultat passe à DatasTraitment.</summary>
    public partial class SQLReader
    {
        private readonly RepGestionSQL.SQLQuery[] _Queries;

        public SQLReader(string Titre, params RepGestionSQL.SQLQuery[] Queries) : this(RepGestionSQL.TypeQuery.Reader, "") { this.Title = Titre ?? ""; _Queries = Queries; }
    }
}

namespace LienSGBDM.UIs
{
    public partial class SchemaNumericUpDown
    {
        /// <summary>Valeur entière du champ.</summary>
        public int ValueInt
        {
            get { return (int)Value; }
            set { Value = System.Math.Max(Minimum, System.Math.Min(Maximum, value)); }
        }

        /// <summary>La valeur a changé.</summary>
        public event System.EventHandler DataChanged;

        protected override void OnValueChanged(System.EventArgs e)
        {
            base.OnValueChanged(e);
            if (DataChanged != null) DataChanged(this, e);
        }
    }

    public partial class SchemaTextBox
    {
        /// <summary>Casse du texte saisi.</summary>
        public enum TAffichage { Normal, Capitalize, Upper, Lower, Alphanumerique_sur_4, Aucun = Normal, Non = Normal, Format = Normal, Q = Normal, NomConcatPrenom = Capitalize }
        private TAffichage _Affichage;

        public TAffichage Affichage
        {
            get { return _Affichage; }
            set { _Affichage = value; CharacterCasing = value == TAffichage.Upper ? CharacterCasing.Upper : value == TAffichage.Lower ? CharacterCasing.Lower : CharacterCasing.Normal; }
        }

        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
            if (_Affichage == TAffichage.Capitalize && Text.Length > 0) Text = char.ToUpper(Text[0]) + Text.Substring(1);
            // Code douanier : lettres et chiffres seuls, par groupes de 4.
            if (_Affichage == TAffichage.Alphanumerique_sur_4)
            {
                string c = System.Text.RegularExpressions.Regex.Replace(Text, "[^0-9A-Za-z]", "");
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                for (int i = 0; i < c.Length; i += 4) b.Append(i == 0 ? "" : " ").Append(c.Substring(i, System.Math.Min(4, c.Length - i)));
                Text = b.ToString();
            }
        }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Le magasin du poste (Parametre.ParamsUser.No_Magasin) est celui du service auquel la liaison est identifiée.</summary>
        private static readonly bool _MagasinDuPoste = _PoseMagasinDuPoste();

        private static bool _PoseMagasinDuPoste()
        {
            global::Parametre.ParamsUser.MagasinDuPoste = delegate { RepClient.RepMessaging.RepServerInfos s = Replicateur.CurrentService; return s == null ? "" : s.NoMagasin; };
            return true;
        }
    }
}
