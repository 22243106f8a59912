// Replaces the product's Parametre library (not in this repository): the user's display and behaviour settings.
using System.Drawing;

namespace Parametre
{
    public partial class Params
    {
        /// <summary>Vrai dans le concepteur de fenêtres : les contrôles n'y lisent aucun réglage.</summary>
        public static bool DesignMode;
    }

    public partial class CurrentUser
    {
        public static ParamsUser Params = new ParamsUser();
    }

    /// <summary>Accès par Parametre.Parametre.CurrentUser / .Params.</summary>
    public partial class Parametre
    {
        public partial class CurrentUser : global::Parametre.CurrentUser { }
        public partial class Params : global::Parametre.Params { }
    }

    public partial class ParamsUser
    {
        public ParamsTheme Theme = new ParamsTheme();
        public ParamsComportement Comportement = new ParamsComportement();
    }

    public partial class ParamsTheme
    {
        public Color ParamsCouleurLigne1 = Color.FromArgb(220, 232, 255);
        public Color ParamsCouleurLigne2 = SystemColors.Window;
        public bool ParamsUneligneSur2 = true;
        public Color ParamsCouleurSelect = Color.FromArgb(189, 219, 248);
        public Color ParamsCouleurFondTotal = SystemColors.Window;
        public Color ParamsCouleurGrille = Color.LightGray;
        public Color ParamsCouleurEcriture = SystemColors.WindowText;
        public Color ParamsCouleurTextTotal = SystemColors.WindowText;
        public Color ParamsCouleurText = SystemColors.ControlText;
        public Font ParamsFontEntete = new Font(FontFamily.GenericSansSerif, 8.25f);
        public Font ParamsFontLigne = new Font(FontFamily.GenericSansSerif, 8.25f);
    }

    public partial class ParamsComportement
    {
        public int LatenceDeChangementDeLigne;
        public int LatenceDeSaisie;
        public bool ActiveRechercheAvancer = true;
        public int LantenceRechercheAvancer = 1000;
        public int TailleDecimal = 2;
    }
}
