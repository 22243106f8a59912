// Additions for 020_norteRo (restocking) to the replacement of the product's RepGestionSQL library (not in this repository): the time a long query may take.
namespace RepGestionSQL
{
    public partial class SQLDirectReader
    {
        /// <summary>Durée maximale d'une requête du lot, en millisecondes (0 : celle de la connexion).</summary>
        public int QueryTimeOut; // ms (1800000 for a restocking run)
    }
}
