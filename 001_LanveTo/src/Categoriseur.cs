/*
 * Wraps an icon list of categorized items with a breadcrumb bar and a search box. When the list is
 * about to navigate, the handler rebuilds _Arborescence from the target category up through its
 * parents and redraws one button per entry in vPanelArbo. Clicking a breadcrumb navigates with
 * GoDir and trims the path after it, while the root button empties the path. The search box
 * matches titles of every item under Root after case and accent folding, and picking a result
 * selects that item. The list's selection, double-click, edit and refresh events are relayed to
 * SelectedChange, DoubleClic, OnModify and OnRefreshListe.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using TemplateObjet.Interfaces;
using VegaControl;
using System.Drawing.Text;
using System.Diagnostics.CodeAnalysis;

namespace LanveTo
{
	public partial class Categoriseur : VUserControl
	{
		public Categoriseur()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// Keeps the breadcrumb bar in step with every navigation of the list.
			vListViewIcones1.BeforeNavigationChanged += new VListViewIcones.NavigationEventHandler(vListViewIcones1_BeforeNavigationChanged);

			vListViewIcones1.SelectedChanged += delegate(object sender, EventArgs e)
			{
				if (SelectedChange != null)
				{
					SelectedChange(sender, e);
				}
			};

			vListViewIcones1.SelectedChangedDoubleClick += delegate(object Source, EventArgs e)
			{
				if (this.DoubleClic != null)
				{
					DoubleClic(Source, e);
				}
			};

			// OnModify is empty here, so a subclass overrides it to react to items edited in the
			// list.
			vListViewIcones1.ModifiedElement += delegate(VListViewIcones Source, VListViewIcones.ModificationEventArgs Args)
			{
				OnModify(Args.EditedItems);

			};

			vListViewIcones1.RefreshRequested += delegate(object sender, EventArgs e)
			{
				OnRefreshListe();
			};
		}

		#region Evenements et Proprietes publiques

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void ClearItems()
		{
			vListViewIcones1.GoRoot();
			vListViewIcones1.ClearItems();
		}

		public void RefreshListe()
		{
			OnRefreshListe();
		}

		protected virtual void OnRefreshListe()
		{
			vListViewIcones1.GenListe();
		}

		public event EventHandler SelectedChange;
		public event EventHandler DoubleClic;

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		private void vListViewIcones1_BeforeNavigationChanged(VListViewIcones Source, VListViewIcones.NavigationEventArgs Args)
		{
			// Args.To is read before any null check, so the do-while needs a non-null target.
			CategoryPath cat = Args.To;
			_Arborescence.Clear();
			do
			{
				// Categories with an empty Nom get no button, yet the walk still passes through
				// them to their parents.
				if (cat.Nom != "")
					_Arborescence.Add(cat);
				cat = cat.Parent;
			} while (cat != null);
			// The walk collects innermost first, so reversing puts it root-first: for C under B
			// under A, it collects C, B, A and stores A, B, C.
			_Arborescence.Reverse();
			DrawButtons();
		}

		[DefaultValue(false)]
		public bool MultiSelect
		{
			get { return vListViewIcones1.MultiSelect; }
			set { vListViewIcones1.MultiSelect = value; }
		}

		public string ImgDefaultDossier

		{
			get
			{
				return vListViewIcones1.ImgDossier;
			}
			set
			{
				vListViewIcones1.ImgDossier = value;
			}
		}

		public ListView.ListViewItemCollection Items
		{
			get 
			{
				return vListViewIcones1.Items;
			}
		}

		/// <summary>
		/// Breadcrumb path ordered from the outermost category down, one entry per button drawn in
		/// vPanelArbo.
		/// </summary>
		List<CategoryPath> _Arborescence = new List<CategoryPath>();

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		private void vButtonRoot_Click(object sender, EventArgs e)
		{
			_Arborescence.Clear();
			DrawButtons();
			vListViewIcones1.GoRoot();
		}

		public CategoryPath Root
		{
			get
			{
				return vListViewIcones1.Root;
			}
		}

		public ICategorizableItem SelectedItem
		{
			get
			{
				return vListViewIcones1.SelectedItem;
			}
			set
			{
				vListViewIcones1.SelectedItem = value;
			}
		}

		public List<ICategorizableItem> SelectedItems
		{
			get
			{
				return vListViewIcones1.MultiSelectedItems; ;
			}
		}

		public Boolean SelectedEntry(String EntryName)
		{
			return vListViewIcones1.SelectedEntry(EntryName);
		}

		public void GenListe()
		{
			vListViewIcones1.GenListe();
		}

		public void AddItem(IOLicence.Rights CurrentRights, ICategorizableItem Item)
		{
			vListViewIcones1.AddItem(CurrentRights, Item);
		}

		public void AddItems(IOLicence.Rights CurrentRights, List<ICategorizableItem> Items)
		{
			vListViewIcones1.AddItems(CurrentRights, Items);
		}

		#endregion

		#region Gestion arbo
		/// <summary>
		/// Gap in pixels left between breadcrumb buttons and counted once more for the panel edge.
		/// </summary>
		private static int _MargeBouttons = 4;

		private void DrawButtons()
		{
			if (_Arborescence.Count > 0)
			{
				double pos = 0;
				// Both operands are int, so the division truncates: a 296-pixel panel with 3
				// entries gives (296 - 4*4) / 3 = 93 pixels per button at most.
				double sizeBouton = (vPanelArbo.Size.Width - (_Arborescence.Count + 1) * _MargeBouttons) / _Arborescence.Count;

				Graphics g = CreateGraphics();
				List<VButton> l = new List<VButton>();
				foreach (CategoryPath path in _Arborescence)
				{
					VButton button = new VButton();
					button.Text = path.Nom;
					button.Tag = path;
					// A name narrower than the cap gets its measured width plus 6, so later
					// buttons start further left; a longer name is cut to the cap and shown with
					// an ellipsis.
					float taillenom = g.MeasureString(path.Nom, button.Font).Width + 6;
					if (taillenom > sizeBouton)
					{
						button.Size = new Size((int)Math.Floor(sizeBouton), 23);
						button.Location = new Point((int)pos, 0);
						pos += sizeBouton + _MargeBouttons;
					}
					else
					{
						button.Size = new Size((int)taillenom, 23);
						button.Location = new Point((int)pos, 0);
						pos += taillenom + _MargeBouttons;
					}
					button.AutoEllipsis = true;
					button.Click += new EventHandler(bouton_Click);
					l.Add(button);
				}
				// Disposing a child removes it from the panel's Controls, which is why this loop
				// reaches zero.
				while (vPanelArbo.Controls.Count > 0)
					vPanelArbo.Controls[0].Dispose();
				vPanelArbo.Controls.AddRange(l.ToArray());
			}
			else
			{
				while (vPanelArbo.Controls.Count > 0)
					vPanelArbo.Controls[0].Dispose();
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private void bouton_Click(object sender, EventArgs e)
		{
			// Each breadcrumb button's Tag holds the CategoryPath it was drawn for.
			CategoryPath cat = (CategoryPath)((VButton)sender).Tag;

			vListViewIcones1.GoDir(cat);
			int index = _Arborescence.IndexOf(cat);
			if (index >= 0)
			{
				// Keeps entries up to and including the clicked one: with A, B, C, D and B
				// clicked, index 1 gives RemoveRange(2, 2), leaving A, B.
				_Arborescence.RemoveRange(index + 1, (_Arborescence.Count - index) - 1);
				DrawButtons();
			}
		}
		#endregion

		protected virtual void OnModify(ICategorizableItem[] ModifiedItems)
		{
			// Method intentionally left empty.
		}

		#region FindItem
		/// <summary>
		/// Lowercasing runs before the replacements, so accented capitals are folded too; letters
		/// outside the listed ones stay as they are.
		/// </summary>
		string RemoveAccents(string Original)
		{
			if (Original == null)
				return "";
			string originalsansaccents = Original.Trim().ToLower().Replace('é', 'e').Replace('è', 'e').Replace('ê', 'e').Replace('î', 'i').Replace('ô', 'o').Replace('ï', 'i').Replace('ë', 'e');
			return originalsansaccents;
		}

		private void vAutoCompleteSearch1_Search(VAutoCompleteSearch Source, VAutoCompleteSearch.SearchEventArgs Args)
		{
			string SearchString = RemoveAccents(Args.SearchString);

			// Matching is a substring test, so an empty or all-space search string matches every
			// item under Root.
			foreach (ICategorizableItem item in vListViewIcones1.Root.GetAllItems())
			{
				if (RemoveAccents(item.Titre).Contains(SearchString))
				{
					Args.FoundObjects.Add(new VAutoCompleteSearch.FoundableObject(item.Titre, item));
				}
			}
		}

		private void vAutoCompleteSearch1_FoundSelected(VAutoCompleteSearch Source, VAutoCompleteSearch.FoundSelectedEventArgs Args)
		{
			if (Args.SelectedItem != null && Args.SelectedItem.Ref != null)
			{
				this.vListViewIcones1.SelectedItem = (ICategorizableItem)Args.SelectedItem.Ref;
				// Raised here with the search control as sender, so listeners learn of a selection
				// made from the search box.
				if (SelectedChange != null)
				{
					SelectedChange(Source, EventArgs.Empty);
				}
			}
		}
		#endregion

        #region Composants Windows Forms

		private VListViewIcones vListViewIcones1;
        #endregion
    }
}
