// Additions for 012 to the replacement of the product's Parametre library (not in this repository): the user's behaviour settings are one object under
// both names (ParamsUser.Comportement and IParamsValues.Comportement), so what the plug-ins apply (category names, uses) is what the windows read.
namespace Parametre
{
    public partial class ParamsComportement : TemplateObjet.ParamsControl.ParamsComportement
    {
    }

    public partial class ParamsUser
    {
        public ParamsUser() { base.Comportement = Comportement; }
    }

    public partial class ConfortParams
    {
        /// <summary>Réglage texte (Defaut s'il n'est pas enregistré).</summary>
        public string GetParam(string Section, string Nom, string Defaut) { return (string)GetParam(Section, Nom, (object)Defaut); }
    }
}
