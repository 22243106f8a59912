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
