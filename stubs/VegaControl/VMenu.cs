// Replaces the product's VegaControl library (not in this repository): menus of the lists, real WinForms menus.
using System.Collections;
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VMenuItem : MenuItem
    {
        public VMenuItem() { }
        public VMenuItem(string text) : base(text) { }
    }

    /// <summary>Les entrées d'un menu : ajouts et retraits passent au menu lui-même.</summary>
    public partial class VMenuItemCollection : IEnumerable
    {
        private readonly Menu _Menu;

        public VMenuItemCollection(Menu owner)
        {
            _Menu = owner;
        }

        public int Count
        {
            get { return _Menu.MenuItems.Count; }
        }

        public MenuItem this[int index]
        {
            get { return _Menu.MenuItems[index]; }
        }

        public int Add(MenuItem item)
        {
            return _Menu.MenuItems.Add(item);
        }

        public void AddRange(MenuItem[] items)
        {
            _Menu.MenuItems.AddRange(items);
        }

        public void Remove(MenuItem item)
        {
            _Menu.MenuItems.Remove(item);
        }

        public int IndexOf(MenuItem item)
        {
            return _Menu.MenuItems.IndexOf(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _Menu.MenuItems.GetEnumerator();
        }
    }

    public partial class VContextMenu : ContextMenu
    {
        public new VMenuItemCollection MenuItems
        {
            get { return new VMenuItemCollection(this); }
        }
    }
}
