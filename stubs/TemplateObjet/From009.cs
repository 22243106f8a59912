// Additions for 009 to the replacement of the product's TemplateObjet library (not in this repository).
namespace TemplateObjet
{
    public partial class CancelException
    {
        /// <summary>Vrai si le traitement s'est arrêté de lui-même, pas à la demande de l'utilisateur.</summary>
        public bool SystemAbort { get { return !ParUtilisateur; } }
    }

}

namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Le texte sans ses « et commercial » (&amp;) de raccourci clavier ; "&amp;&amp;" reste un &amp;.</summary>
        public static string FiltreEtCommercial(string Texte)
        {
            return (Texte ?? "").Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
        }
    }
}
