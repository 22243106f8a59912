/*
 * Movement kinds; COM is an alias, so it equals Commande (0).
 */
namespace TelleLio.Lieur
{
    public enum TypeMouvement
    {
        Commande = 0,
        COM = Commande,
        Transfert = 1,
        Reception = 2
    }
}
