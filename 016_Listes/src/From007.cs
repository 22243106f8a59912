namespace Listes
{
    /// <summary>Looks of a cell (BListViewModule.Apparence): positions in the list's StyleCase.</summary>
    public static partial class BItemData
    {
        public static partial class BDataApparence
        {
            public const int NORMAL = 0;
            /// <summary>The bold style, second of the list's styles.</summary>
            public const int GRAS = 1;
        }
    }
}

namespace Listes
{
    public partial class ListeAvecBouton
    {
        /// <summary>Creation as Creer does it, EventCreation raised with this Sender (a window that picked the record's form relaunches it with null).</summary>
        public void AppelCreation(object Sender)
        {
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, _References());
            if (EventCreation != null)
                EventCreation(Sender, e);
            if (!e.Cancel)
                _Ouvre(null, e.BrowseContext, false, EventApresCreation);
        }
    }
}
