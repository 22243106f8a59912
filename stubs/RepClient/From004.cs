// Additions for 004 to the replacement of the product's RepClient library: the way the running program is executed.
namespace RepClient.Utilitaires
{
    /// <summary>Paramètres des mises à jour</summary>
    public partial class UpdateParams
    {
        /// <summary>Programme qui s'exécute : le service, ou le client et le service</summary>
        public enum ExecutingMethod { Service, BothEnd }
    }
}
