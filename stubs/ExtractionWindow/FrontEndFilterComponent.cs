// Replaces the product's ExtractionWindow library (not in this repository): the filters of the signed-in user, read through the service, with the filters forced on the session.
using Filters;
using LienSGBDM;

namespace ExtractionWindow
{
    /// <summary>Composant de filtres du poste client : réserve du service, paramètres de l'utilisateur.</summary>
    public partial class FrontEndFilterComponent : UserFilterComponent
    {
        /// <summary>Filtres forcés sur la session (XML &lt;filters&gt; du profil, vide : aucun).</summary>
        public static string SessionForcedDataFilters { get; private set; } = "";

        /// <summary>Composant du poste : les filtres forcés sur la session lui sont imposés.</summary>
        public FrontEndFilterComponent() : base(SGBDM.ListeConnexions, global::Parametre.CurrentUser.Params, "") { ForceFilters(SessionForcedDataFilters); }

        /// <summary>Retient les filtres forcés du profil (XML) après les avoir lus dans Component (un XML illisible lève).</summary>
        public static void ApplySessionForcedDataFilters(FrontEndFilterComponent Component, string Xml)
        {
            Component.XMLFilter = Xml;
            SessionForcedDataFilters = Xml ?? "";
        }
    }
}
