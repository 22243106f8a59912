// Additions for 002 to the replacement of the product's Browse library: the open record windows that a list can send a model to.
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;

namespace Browse
{
    /// <summary>Fenêtre ouverte qui peut montrer un modèle.</summary>
    public partial interface IFormLier
    {
        bool IsDisposed { get; }
        void SelectModele(string No_CritMod);
    }

    /// <summary>Les fiches ouvertes (inscrites à leur ouverture, ôtées à leur fermeture).</summary>
    public static partial class Fiches
    {
        public static readonly List<IFormLier> FicheEncours = new List<IFormLier>();

        public static void Add(IFormLier Fiche)
        {
            lock (FicheEncours) if (!FicheEncours.Contains(Fiche)) FicheEncours.Add(Fiche);
        }

        public static void Remove(IFormLier Fiche)
        {
            lock (FicheEncours) FicheEncours.Remove(Fiche);
        }

        /// <summary>Ôte les fiches fermées sans s'être désinscrites.</summary>
        public static void ControlList()
        {
            lock (FicheEncours) FicheEncours.RemoveAll(F => F.IsDisposed);
        }
    }
}

namespace Browse
{
    public partial class Browse
    {
        /// <summary>Le bouton de modification de la liste (un bouton : PerformClick).</summary>
        public new Button BModifier
        {
            get { return (Button)base.BModifier; }
            set { base.BModifier = value; }
        }

        /// <summary>Numéro de l'enregistrement d'une ligne (champ de référence).</summary>
        public object GetNoReference(BListViewItem Item)
        {
            return GetChampDeReference(Item);
        }

        /// <summary>Champ Position de SqlAddColSelect d'une ligne.</summary>
        public object GetCustomData(BListViewItem Item, int Position)
        {
            int i = CustomDatasIndex + Position;
            return Item != null && i < Item.data.Length ? Item.data[i].donnee : null;
        }

        /// <summary>Remplace le champ Position de SqlAddColSelect de la ligne Ligne.</summary>
        public void SetCustomData(int Position, int Ligne, object Valeur)
        {
            Items[Ligne].data[CustomDatasIndex + Position].donnee = Valeur;
        }
    }
}
