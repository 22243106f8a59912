// Additions for 002 to the replacement of the product's VegaControl library: moving a menu entry by its position (Mono keeps the order of the collection).
using System.Windows.Forms;

namespace VegaControl
{
    public partial class VMenuItem
    {
        /// <summary>Position de l'entrée dans son menu ; la changer déplace l'entrée.</summary>
        public new int Index
        {
            get { return Parent == null ? base.Index : Parent.MenuItems.IndexOf(this); }
            set
            {
                Menu Parent = this.Parent;
                if (Parent == null || Parent.MenuItems.IndexOf(this) == value)
                    return;
                Parent.MenuItems.Remove(this);
                Parent.MenuItems.Add(value, this);
            }
        }
    }
}
