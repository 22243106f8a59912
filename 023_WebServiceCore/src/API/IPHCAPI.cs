namespace WebServiceCore.API
{
    /// <summary>
    /// Marque une classe dont les méthodes [PHCAPI] sont publiées par HttpComponentAPIManager sous /core/api/&lt;Classe&gt;.&lt;Méthode&gt;
    /// </summary>
    public interface IPHCAPI
    {
    }
}

// Espace de noms que les fichiers de la politique de sécurité importent ; ils n'en utilisent aucun type.
namespace RepGestionBase.Member
{
}
