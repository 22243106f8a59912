// Replaces the product's Clients library (not in this repository): the address list of a customer's card (adresses of a member).
using System.Windows.Forms;
using LoadResources;

namespace Clients { internal static partial class Marqueur { } }

namespace Clients.TabForms
{
    /// <summary>Les adresses d'un membre (hors quarantaine) : libellé, adresse, code postal, ville ; la référence d'une ligne est no_adresses.</summary>
    public partial class GestionAdresses : VegaControl.VUserControl
    {
        public readonly Browse.Browse BrowseAdresses = new Browse.Browse { Dock = DockStyle.Fill, SqlAddTable = "adresses", SqlChampDeReference = "no_adresses", SqlAddWhere = "false" };

        /// <summary>Liste de la fiche qui porte les adresses (aucune : le contrôle est seul).</summary>
        public Browse.Browse BrowseParent { get; set; }
        /// <summary>Montre le bouton qui fait d'une adresse l'adresse principale du membre.</summary>
        public bool ShowButtonAdrPrincipale { get; set; }

        public GestionAdresses()
        {
            foreach (string[] c in new[] { new[] { "libelle", "Libellé" }, new[] { "adresse1", "Adresse" }, new[] { "code_postal", "Code postal" }, new[] { "ville", "Ville" } })
                BrowseAdresses.Columns.Add(new Browse.BrowseColumnHeader { ChampSQL = c[0], Text = LoadPack.Translate(c[1]), Width = 120 });
            Controls.Add(BrowseAdresses);
        }

        /// <summary>Lit les adresses du membre NoMembre (un numéro).</summary>
        public void LoadFromTabForm(string NoMembre)
        {
            long no;
            BrowseAdresses.SqlValeurs.Clear();
            BrowseAdresses.SqlAddWhere = "quarantaine = 0 AND no_membre = " + BrowseAdresses.SqlAddValeur(long.TryParse(NoMembre, out no) ? no : 0);
            BrowseAdresses.GeneListe();
        }
    }
}
