// Additions for 007_iCatalog to the replacement of the product's Parametre library (not in this repository): the user's default web site.
namespace Parametre
{
    public partial class ParamsComportement
    {
        /// <summary>Site internet par défaut de l'utilisateur (réglage ParamsWebsiteDefaut de 007), "" sans site.</summary>
        public string NoWebsiteDefaut = "";
    }
}

namespace Parametre
{
    public partial class ParamsComportement
    {
        /// <summary>Pays par défaut (no_pays) des réglages de l'utilisateur.</summary>
        public string PaysDefaut { get { return _Regles.PaysDefaut; } }
    }
}
