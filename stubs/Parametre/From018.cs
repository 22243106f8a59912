// Additions for 018 to the replacement of the product's Parametre library (not in this repository).
namespace Parametre
{
    public partial class ParamsUser
    {
        /// <summary>Licence (IOLicence.IOLicence) sous laquelle les paramètres ont été lus, null sinon.</summary>
        public dynamic Licence;
    }

    public partial class CurrentUser
    {
        /// <summary>Applique les paramètres de l'utilisateur : les fenêtres ouvertes relisent leurs réglages.</summary>
        public static void AppliquerParams() { global::Parametre.Params.AppliquerTheme(); }
    }
}
