// Additions for 003 to the replacement of the product's RepGestionSQL library: a query of a batch with the title and explanation shown while it runs.
namespace RepGestionSQL
{
    public partial class SQLQuery
    {
        /// <summary>Titre et explication de l'étape, montrés pendant la requête.</summary>
        public readonly string Titre = "", Explication = "";

        public SQLQuery(int UID, string Query, string Titre, string Explication) : this(UID, TypeQuery.Reader, Query)
        {
            this.Titre = Titre ?? "";
            this.Explication = Explication ?? "";
        }
    }
}
