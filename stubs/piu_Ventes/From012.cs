// Additions for 012 to the replacement of the product's sales module (not in this repository): the notice that the touch keyboards changed.
namespace piu_ChangePrices
{
    /// <summary>Réglages de la vente sur le poste.</summary>
    public static partial class ParamVente
    {
        /// <summary>Les claviers tactiles ont changé : les caisses du poste relisent les leurs.</summary>
        public static event System.EventHandler ChangementDeClavier;

        public static void OnChangementDeClavier() { ChangementDeClavier?.Invoke(null, System.EventArgs.Empty); }
    }
}
