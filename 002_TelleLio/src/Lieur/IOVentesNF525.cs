/*
 * Plugin entry taking a form and sale day; list, line number, clone flag and label stay optional.
 */
using System.Windows.Forms;
using piu_Ventes;
using Listes;

namespace TelleLio.Lieur
{
    public interface IOVentesNF525
    {
        void PluginRun(Form Form,
                       MetierJourneeVente MetierJourneeVente,
                       ListeAvecBouton Liste = null,
                       long? No_LigVte = null,
                       bool clone = false,
                       string libelle = "");
    }
}
