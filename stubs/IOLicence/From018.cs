// Addition for 018 to the stand-in for the product's IOLicence library: no licence, so no passphrase either.
namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Phrase secrète de la licence : aucune.</summary>
        public string Passphrase { get { return ""; } }
    }
}

namespace IOLicence
{
    public partial class IOLicence
    {
        /// <summary>Nombre de services de réplication que la licence permet (aucune licence : aucun).</summary>
        public int Replicateurs { get { return 0; } }
    }

    /// <summary>
    /// Jeton de la licence, tel que le fichier de jetons et rep_token le gardent (&lt;orgtoken uid="" kind=""&gt;) : seule la licence
    /// qui l'a émis le rend valide ; sans licence aucun jeton ne l'est (DateExpire reste à DateTime.MinValue).
    /// </summary>
    public partial class OriginalToken
    {
        public string Uid = "";
        public TokenKind Kind;
        public System.DateTime DateExpire = System.DateTime.MinValue;
        /// <summary>Le XML du jeton.</summary>
        public string Xml = "";

        public static OriginalToken LoadFromXml(string Xml)
        {
            System.Xml.Linq.XElement E = System.Xml.Linq.XElement.Parse(Xml);
            TokenKind Kind;
            System.Enum.TryParse((string)E.Attribute("kind") ?? "", true, out Kind);
            return new OriginalToken { Uid = (string)E.Attribute("uid") ?? "", Kind = Kind, Xml = Xml };
        }
    }
}
