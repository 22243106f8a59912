using RepGestionBase;
using logger;
using TemplateObjet;
using TemplateObjet.ParamsControl;

using norteRo.Metier.Client.MetierClient;
using RepGestionSQL;
using RepCommon;
using Filters;


using LoadResources;
using ralrifen_Systeme.Utilitaire;
using norteRo.Metier.Mouvement;

namespace norteRo.Utilitaire
{
    /// <summary>
    /// Holds no options; the defective-items task needs only the type for its cron arguments.
    /// </summary>
    public class ParametreDefectueux : SerializableXml<ParametreDefectueux>
    {

    }
}
