/*
 * Empty XML-serializable settings type that serves as the argument type of TacheCronGDefectueux.
 */
using RepGestionBase;
using logger;
using TemplateObjet;
using TemplateObjet.ParamsControl;

using RepGestionSQL;
using RepCommon;
using Filters;


using LoadResources;
using piu_Systeme.Utilitaire;
using norteRo.Metier.Mouvement;

namespace norteRo.Utilitaire
{
    public class ParametreDefectueux : SerializableXml<ParametreDefectueux>
    {

    }
}
