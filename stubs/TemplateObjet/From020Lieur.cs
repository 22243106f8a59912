// Additions for 001's report-definition picker to the stand-in of the product's TemplateObjet library.
namespace TemplateObjet.API
{
    public partial class FormatString
    {
        /// <summary>Texte qui suit l'UID entre accolades ("{uid}/texte" ou "{uid}texte" donnent "texte") ; l'UID seul sans texte.</summary>
        public static string ExtendedInfoInUID(string UID)
        {
            int Fin = UID == null ? -1 : UID.IndexOf('}');
            string Info = Fin < 0 ? "" : UID.Substring(Fin + 1).TrimStart('/').Trim();
            return Info == "" ? UID : Info;
        }
    }
}
