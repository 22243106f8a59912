// Additions for 021_mellaNia to the replacement of the product's RepCommon library (not in this repository).
namespace RepCommon.Constantes
{
    public enum ERROR_ID { No_param_fermeture_caisse, ERR_ULG_REPLICATION_COMMANDE_INVALIDE }
}
