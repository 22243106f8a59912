// Replaces the product's AvForm menu entries (library not in this repository): plug-in entries shown as menu items, opening a window or running their class.
// In the PlugIns project, beside PluginEntry: PlugIns references stubs/AvForm, which so cannot reference PlugIns.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IOLicence;
using PlugIns;
using VegaControl;

namespace AvForm
{
    /// <summary>Entrée de menu : Title est le chemin du menu ("&amp;Stock|&amp;Fiche"), placée après l'entrée InsertAfter si elle existe.</summary>
    public partial class PluginMenuEntry : PluginEntry
    {
        public readonly string InsertAfter;
        /// <summary>Nom de l'icône de l'entrée, null sans icône.</summary>
        public readonly string pIcon;
        public readonly bool Multiple;

        public PluginMenuEntry(string InsertAfter, string MenuPath, string Icon, Type PlugType, params CSTRights[] NeededRights) : base(MenuPath, PlugType, NeededRights)
        {
            this.InsertAfter = InsertAfter ?? "";
            pIcon = string.IsNullOrEmpty(Icon) ? null : Icon;
        }

        public PluginMenuEntry(string InsertAfter, string MenuPath, Type PlugType, bool Multiple, params CSTRights[] NeededRights) : this(InsertAfter, MenuPath, "", PlugType, NeededRights)
        {
            this.Multiple = Multiple;
        }

        /// <summary>Ouvre la fenêtre de l'entrée, ou lance sa classe IPluggable.</summary>
        public override object Launch(object Param = null)
        {
            if (PlugType != null && typeof(Form).IsAssignableFrom(PlugType))
                return PlugIns.PluginSelectList.OuvreFenetre(PlugType, Param);
            return base.Launch(Param);
        }

        public override bool IsDirectLaunchable()
        {
            return Enabled && PlugType != null && (typeof(Form).IsAssignableFrom(PlugType) || base.IsDirectLaunchable());
        }

        /// <summary>Ajoute aux menus Items les entrées de menu des plug-ins du gestionnaire (un sous-menu par niveau du chemin).</summary>
        public static void AlterMenuUI(PluginManager Manager, Menu.MenuItemCollection Items)
        {
            foreach (PluginEntry E in Manager.GetAllEntries())
            {
                PluginMenuEntry Entry = E as PluginMenuEntry;
                if (Entry == null || Entry.Title == "")
                    continue;
                string[] Path = Entry.Title.Split('|');
                Menu.MenuItemCollection Parent = Items;
                for (int i = 0; i < Path.Length - 1; i++)
                {
                    MenuItem Sub = _Find(Parent, Path[i]);
                    if (Sub == null)
                        Parent.Add(Sub = new VMenuItem(Path[i]));
                    Parent = Sub.MenuItems;
                }
                string Leaf = Path[Path.Length - 1];
                if (Leaf == "")
                    continue;
                VMenuItem Item = new VMenuItem(Entry is PluginMenuSeparator ? "-" : Leaf) { Tag = Entry };
                if (!(Entry is PluginMenuSeparator))
                    Item.Click += delegate { Entry.Launch(); };
                string[] After = Entry.InsertAfter.Split('|');
                MenuItem Previous = Entry.InsertAfter == "" ? null : _Find(Parent, After[After.Length - 1]);
                if (Previous != null)
                    Parent.Add(Previous.Index + 1, Item);
                else
                    Parent.Add(Item);
            }
        }

        /// <summary>Menu contextuel général (icône de notification) : les mêmes entrées, reconstruites.</summary>
        public static void GetGeneralContextMenu(PluginManager Manager, Menu.MenuItemCollection Items)
        {
            Items.Clear();
            AlterMenuUI(Manager, Items);
        }

        /// <summary>Active les entrées que la licence et les droits permettent ; un sous-menu sans entrée active est caché.</summary>
        public static bool SecurityRecurCheckMenuItem(Menu.MenuItemCollection Items, IOLicence.IOLicence Licence, Rights Rights)
        {
            bool AnyVisible = false;
            foreach (MenuItem Item in Items)
            {
                PluginEntry Entry = Item.Tag as PluginEntry;
                if (Entry != null)
                    Item.Visible = Item.Enabled = Entry.ControlLicence(Licence) && Entry.ControlRights(Rights);
                else if (Item.MenuItems.Count > 0)
                    Item.Visible = SecurityRecurCheckMenuItem(Item.MenuItems, Licence, Rights);
                AnyVisible |= Item.Visible && Item.Text != "-";
            }
            return AnyVisible;
        }

        /// <summary>Bouton de barre d'outils de l'entrée (image de Taille pixels), null pour un séparateur.</summary>
        public VToolStripButton GetToolStripItem(int Taille)
        {
            if (this is PluginMenuSeparator) return null;
            string[] Path = Title.Split('|');
            VToolStripButton B = new VToolStripButton(Path[Path.Length - 1].Replace("&", ""), LoadResources.LoadPack.Images(pIcon ?? "", Taille)) { Tag = this, Enabled = Enabled };
            B.Click += delegate { Launch(); };
            return B;
        }

        private static MenuItem _Find(Menu.MenuItemCollection Items, string Text)
        {
            foreach (MenuItem M in Items)
                if (M.Text == Text)
                    return M;
            return null;
        }

        /// <summary>Tri par titre (sans les "&amp;").</summary>
        public partial class SortByTitle : IComparer<PluginMenuEntry>
        {
            public int Compare(PluginMenuEntry x, PluginMenuEntry y)
            {
                return string.Compare(x.Title.Replace("&", ""), y.Title.Replace("&", ""), StringComparison.CurrentCulture);
            }
        }
    }

    /// <summary>Entrée de menu qui ouvre une fenêtre.</summary>
    public partial class VFormPluginEntry : PluginMenuEntry
    {
        public VFormPluginEntry(string InsertAfter, string MenuPath, string Icon, Type FormType, params CSTRights[] NeededRights) : base(InsertAfter, MenuPath, Icon, FormType, NeededRights) { }
    }

    /// <summary>Séparateur ajouté au bout du menu MenuPath ("&amp;Stock|").</summary>
    public partial class PluginMenuSeparator : PluginMenuEntry
    {
        public PluginMenuSeparator(string MenuPath, params CSTRights[] NeededRights) : base("", MenuPath + "-", "", null, NeededRights) { }
    }
}
