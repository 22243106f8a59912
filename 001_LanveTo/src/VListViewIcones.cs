/*
 * Shows a tree of categories one folder at a time in a list view. AddItem splits each item's
 * category path into nested CategoryPath directories under _Root, and GenListe rebuilds the
 * visible items, image lists, breadcrumb menu and selection from _CurrentPosition. DirUp, DirDown,
 * GoRoot and GoDir change _CurrentPosition and then call GenListe; DirUp and DirDown first raise
 * BeforeNavigationChanged, whose Cancel flag can stop the move. Drag and drop and label editing
 * change the tree in place, call SaveChanges on a CategoryPath and raise ModifiedElement. View
 * mode, icon size and text size are picked in the context menu built in Init and stored per form
 * type through the form's XML save and load events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;

using VegaControl;
using LoadResources;
using TemplateObjet.Interfaces;
using AvForm;

namespace LanveTo
{
	/// <summary>
	/// VControl, Explorateur lié a l'arborescence des "catégorie" des fichier
	/// Savoir si le fichier est un dossier ou une feuille.
	/// Savoir si On peut glisser le fichier ou pas
	/// Savoir naviguer d'une catégory a l'autre.
	/// 
	/// Savoir scanner l'arborescence (parcourir tous les éléments de l'arbo pour changer l'info d'un type !).
	/// 
	/// Pour savoir si c'est des dossiers(cliquable pour aller dedans) ou des fichier (non cliquable)
	/// 
	/// 1 - Pour la navigation :
	///		® Besoin de savoir quelle cathégory est demandée -> CurrentPosition
	///		® Besoin de synthétiser la liste des fichier sous la cathégory demandée 
	///		® Besoin de remonter d'un niveau (double click sur le ..)
	///		® Besoin de savoir si le fichier ou cathégorie est active.
	/// 
	/// 2 - Pour la DragnDrop :
	///		® Déplacement des éléments modifiables d'un dossier à l'autre.
	/// </summary>
	internal class VListViewIcones: VegaControl.VListView
	{
		#region Variables

		/// <summary>
		/// Payload of BeforeNavigationChanged; a handler can read From and To and set Cancel to
		/// stop DirUp or DirDown.
		/// </summary>
		public class NavigationEventArgs
		{
			/// <summary>
			/// True when DirDown enters a child folder, false for DirUp and GoRoot, including the
			/// jumps to an arbitrary parent made by the selection methods.
			/// </summary>
			public bool Sens; 
			public CategoryPath							From;
			public CategoryPath							To;
			public bool									Cancel;	// True si l'opération est annulée.
			public NavigationEventArgs ()
			{
			}

		}

		/// <summary>
		/// Payload of ModificationEventArgs: the objects whose category or name was changed by a
		/// drop or a rename.
		/// </summary>
		public class ModificationEventArgs
		{
			public ICategorizableItem[ ]			EditedItems;
			public ModificationEventArgs(ICategorizableItem[ ] Items)
			{
				EditedItems = Items;
			}
		}

		// Spécifique 

		// Tout fonctionne par répertoire ! Par d'arbo présente, mais naivgation ou le double click + Bouton ..
		// ==> Objet list view.

		static private string			LibelleNiveauSuperieur = LoadResources.LoadPack.Translate("..");
		/// <summary>
		/// Resource name of the folder icon; GenListe loads it into slot 0 of both image lists.
		/// </summary>
		public string					ImgDossier = "Dossier";
		/// <summary>
		/// Resource name of the ".." icon; GenListe loads it into slot 1, which the ".." item uses.
		/// </summary>
		public string					ImgParent  = "defaulticon";
		

		/// <summary>
		/// Resource name of the default leaf icon, loaded into slot 2; changed by SetDefautItemImg
		/// or DefaultItemImage and applied on the next GenListe.
		/// </summary>
		private string						_ImgItem = "Traitement16";
									
		/// <summary>
		/// Folder whose children are listed; every navigation method sets it before calling
		/// GenListe.
		/// </summary>
		private CategoryPath				_CurrentPosition;
					
		/// <summary>
		/// Unnamed top directory holding the whole tree; replaced by ClearItems, so a reference
		/// taken earlier through Root no longer matches the displayed tree after a clear.
		/// </summary>
		private CategoryPath				_Root = CategoryPath.CreateDirectory("","");

		/// <summary>
		/// CompleteId of the entry to select; GenListe reselects the first listed item with this id
		/// after each rebuild, and OnSelect resets it on every click.
		/// </summary>
		private string						_CurrentSelectedId = "";

		/// <summary>
		/// Icon edge in pixels: 15, 25 or 35 from the menu; the same three values are recognised
		/// when settings are read back.
		/// </summary>
		private int						_IconSize = 25;
		/// <summary>
		/// Font size in points: 7, 8 or 9 from the menu, matched the same way when settings are
		/// read back.
		/// </summary>
		private int						_TextSize = 8;

		#endregion

		#region Attributs

		public VListViewIcones()
		{
			// Init builds the context menu items that GenListe and the handlers use, so it has to
			// run before any of them.
			Init();
		}
		#endregion
		#region Méthodes
		/// <summary>
		/// Moves up, or jumps to any given folder. With To null it targets the current folder's
		/// parent, so at the root (no parent) nothing happens. A cancelled BeforeNavigationChanged
		/// leaves position and list unchanged.
		/// </summary>
		public void DirUp(CategoryPath To)
		{
			CategoryPath	From = _CurrentPosition;
			CategoryPath	theTo;

			theTo = (To==null) ? theTo =_CurrentPosition.Parent: theTo = To;

			if (theTo==null) return;

			if (BeforeNavigationChanged!=null)
			{
				NavigationEventArgs Args = new NavigationEventArgs();
				Args.From	= From;
				Args.To		= theTo;
				Args.Sens = false;
				BeforeNavigationChanged(this, Args);
				if (Args.Cancel == true) return;
			}
			_CurrentPosition=theTo;
			GenListe();
		}
		/// <summary>
		/// Enters the given folder; a null target does nothing, and a handler can cancel the move
		/// through BeforeNavigationChanged.
		/// </summary>
		public void DirDown(CategoryPath To)
		{
			CategoryPath	From = _CurrentPosition;

			if (To==null) return;

			if (BeforeNavigationChanged!=null)
			{
				NavigationEventArgs Args = new NavigationEventArgs();
				Args.From	= From;
				Args.To		= To;
				Args.Sens = true;
				BeforeNavigationChanged(this, Args);
				if (Args.Cancel == true) return;
			}
			_CurrentPosition=To;
			GenListe();
		}

		/// <summary>
		/// Starts at the root and builds the context menu: icon size, text size, view mode, the
		/// "back to folder" breadcrumb (filled later by GenContextMenu), and Rename and New folder,
		/// which stay hidden until an editable entry shows up.
		/// </summary>
		private void Init()
		{
			_CurrentPosition = _Root;

			VContextMenu contextMenu = new VContextMenu();

			mitemSmallIcons = new VMenuItem( LoadResources.LoadPack.Translate("Petite"));
			mitemSmallIcons.Click += new EventHandler(mitemSmallIcons_Click);
			mitemMediumIcons = new VMenuItem( LoadResources.LoadPack.Translate("Moyenne"));
			mitemMediumIcons.Click += new EventHandler(mitemMediumIcons_Click);
			mitemBigIcons = new VMenuItem( LoadResources.LoadPack.Translate("Grande"));
			mitemBigIcons.Click += new EventHandler(mitemBigIcons_Click);
			tailleIcones = new VMenuItem(  LoadResources.LoadPack.Translate("Tailles des icones"), new VMenuItem[]{mitemSmallIcons, mitemMediumIcons, mitemBigIcons} );
			contextMenu.MenuItems.Add( tailleIcones );

			mitemSmallText = new VMenuItem( LoadResources.LoadPack.Translate("Petit") );
			mitemSmallText.Click += new EventHandler(mitemSmallText_Click);
			mitemMediumText = new VMenuItem(  LoadResources.LoadPack.Translate("Moyen"));
			mitemMediumText.Click += new EventHandler(mitemMediumText_Click);
			mitemBigText = new VMenuItem( LoadResources.LoadPack.Translate("Grand"));
			mitemBigText.Click += new EventHandler(mitemBigText_Click);
			tailleTexte = new VMenuItem(  LoadResources.LoadPack.Translate("Taille du texte"), new VMenuItem[]{mitemSmallText, mitemMediumText, mitemBigText} );
			contextMenu.MenuItems.Add( tailleTexte);

			ModeLargeIcons	= new VMenuItem( LoadResources.LoadPack.Translate("Grande icones") );
			ModeLargeIcons.Click += new EventHandler(ModeLargeIcons_Click);
			ModeListe		= new VMenuItem( LoadResources.LoadPack.Translate("Liste") );
			ModeListe.Click += new EventHandler(ModeListe_Click);
			ModeTile	    = new VMenuItem(LoadResources.LoadPack.Translate("Mosaïque") ); 
			ModeTile.Click += new EventHandler(ModeTile_Click);

			VMenuItem mitemMode = new VMenuItem(LoadResources.LoadPack.Translate("Mode d'affichage"), new VMenuItem[] {ModeLargeIcons, ModeListe, ModeTile} );
			contextMenu.MenuItems.Add(mitemMode);


			RetourArbo		= new VMenuItem(LoadResources.LoadPack.Translate("Retour au dossier"));
			RetourArbo.Enabled = false;
			contextMenu.MenuItems.Add(RetourArbo);

			Renomage = new VMenuItem(LoadResources.LoadPack.Translate("Renommer"));
			Renomage.Visible = false;
			Renomage.Click +=new EventHandler(Renomage_Click);
			contextMenu.MenuItems.Add(Renomage);

			newDir = new VMenuItem(LoadResources.LoadPack.Translate("Créer un dossier"));
			newDir.Visible = false;
			newDir.Click +=new EventHandler(newDir_Click);
			contextMenu.MenuItems.Add(newDir);

			this.ContextMenu = contextMenu;
			// Single selection is the default, so the Ctrl+A handling in ProcessCmdKey has no
			// effect unless a caller enables MultiSelect.
			MultiSelect			 = false;

			// Label editing is on for the whole list; BeforeLabelEdit then cancels it for entries
			// that IsEditable rejects.
			LabelEdit			 = true;

			this.AllowDrop		     = true;
			this.DragDrop			+= new System.Windows.Forms.DragEventHandler(VListViewIcones_DragDrop);
			this.DragOver			+= new System.Windows.Forms.DragEventHandler(VListViewIcones_DragOver);
			this.ItemDrag			+= new System.Windows.Forms.ItemDragEventHandler(VListViewIcones_ItemDrag);
			this.AfterLabelEdit		+= new System.Windows.Forms.LabelEditEventHandler(VListViewIcones_AfterLabelEdit);
			this.BeforeLabelEdit	+= new System.Windows.Forms.LabelEditEventHandler(VListViewIcones_BeforeLabelEdit);
			this.DoubleClick		+=new EventHandler(VListViewIcones_DoubleClick);
			this.Click				+=new EventHandler(VListViewIcones_Click);
			this.KeyDown			+=new KeyEventHandler(VListViewIcones_KeyDown);
			this.ParentChanged		+= new EventHandler(VListViewIcones_ParentChanged);

			this.Font = new Font("Verdanna", 8);
		}

		/// <summary>
		/// The three text-size handlers set _TextSize to 9, 8 or 7, keep exactly one menu item
		/// checked and rebuild the list, because GenListe is where the font is applied.
		/// </summary>
		private void mitemBigText_Click(object sender, EventArgs e)
		{
			_TextSize = 9;
			mitemBigText.Checked = true;
			mitemMediumText.Checked = false;
			mitemSmallText.Checked = false;
			GenListe();
		}

		private void mitemMediumText_Click(object sender, EventArgs e)
		{
			_TextSize = 8;
			mitemBigText.Checked = false;
			mitemMediumText.Checked = true;
			mitemSmallText.Checked = false;

			GenListe();
		}

		private void mitemSmallText_Click(object sender, EventArgs e)
		{
			_TextSize = 7;
			mitemBigText.Checked = false;
			mitemMediumText.Checked = false;
			mitemSmallText.Checked = true;
			GenListe();
		}

		/// <summary>
		/// The three icon-size handlers work the same way with 15, 25 and 35; GenListe recreates
		/// the image lists at the new size.
		/// </summary>
		private void mitemSmallIcons_Click(object sender, EventArgs e)
		{
			_IconSize = 15;
			mitemSmallIcons.Checked = true;
			mitemMediumIcons.Checked = false;
			mitemBigIcons.Checked = false;

			GenListe();
		}

		private void mitemMediumIcons_Click(object sender, EventArgs e)
		{
			_IconSize = 25;
			mitemSmallIcons.Checked = false;
			mitemMediumIcons.Checked = true;
			mitemBigIcons.Checked = false;

			GenListe();
		}

		private void mitemBigIcons_Click(object sender, EventArgs e)
		{
			_IconSize = 35;
			mitemSmallIcons.Checked = false;
			mitemMediumIcons.Checked = false;
			mitemBigIcons.Checked = true;

			GenListe();
		}

		/// <summary>
		/// The view-mode handlers only switch View and the check marks; no rebuild is needed
		/// because the items do not change.
		/// </summary>
		private void ModeTile_Click(object sender, EventArgs e)
		{
			View = System.Windows.Forms.View.Tile;
			ModeLargeIcons.Checked = false;
			ModeListe.Checked = false;
			ModeTile.Checked = true;
		}

		private void ModeListe_Click(object sender, EventArgs e)
		{
			View = System.Windows.Forms.View.List;
			ModeLargeIcons.Checked = false;
			ModeListe.Checked = true;
			ModeTile.Checked = false;
		}

		private void ModeLargeIcons_Click(object sender, EventArgs e)
		{
			View = System.Windows.Forms.View.LargeIcon;
			ModeLargeIcons.Checked = true;
			ModeListe.Checked = false;
			ModeTile.Checked = false;
		}

		/// <summary>
		/// Clic sur l'item du menu d'une direction.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menu_Click(object sender, EventArgs e)
		{
			// The breadcrumb item carries its target folder in Tag, set by GenContextMenu.
			System.Windows.Forms.MenuItem menu = (System.Windows.Forms.MenuItem)sender; 

			DirUp((CategoryPath)menu.Tag);
			GenListe();
		}

		/// <summary>
		/// Breadcrumb entry for the root; GoRoot already resets the position and regenerates, so
		/// this handler repeats that work.
		/// </summary>
		private void menuPrincipal_Click(object sender, EventArgs e)
		{
			_CurrentPosition = _Root;
			GoRoot();
			GenListe();
		}

		// Lance l'édition du nom de l'objet sélectionné
		private void Renomage_Click(object sender, EventArgs e)
		{
			// Rename acts only on the first selected entry; BeforeLabelEdit still refuses entries
			// that are not editable.
			if (SelectedItems.Count == 0) return;
			SelectedItems[0].BeginEdit();
		}

		private void newDir_Click(object sender, EventArgs e)
		{
			// Adds a directory named "Nouveau dossier" with no image under the current folder and
			// redraws so it appears at once.
			CategoryPath NewDir = CategoryPath.CreateDirectory("Nouveau dossier","");
			_CurrentPosition.AddChild(NewDir);
			GenListe();
		}

		/// <summary>
		/// Refresh de la liste
		/// </summary>
		public void RefreshListe()
		{
			// Only raises RefreshRequested; reloading the items is left to the handler, typically
			// through ClearItems and AddItems.
			if (RefreshRequested != null) RefreshRequested(this, EventArgs.Empty);
		}

		#region Gestion de la liste des elements
		/// <summary>
		/// Ajout d'un eleement dans la liste.
		/// </summary>
		/// <param name="objet"></param>
		public void AddItem(IOLicence.Rights CurrentRights,  TemplateObjet.Interfaces.ICategorizableItem objet)
		{
			// Walks the category path from the root, creating missing folders. Segments are split
			// on '|' or '/', and each may carry an image in braces. Example: "Outils/Calcul{Ico}"
			// finds or creates "Outils" under the root, then "Calcul" with image "Ico" under it,
			// and the item goes into "Calcul". Empty segments (as in "A//B") give an empty folder
			// name and are skipped.
			CategoryPath Actuel = _Root;
			foreach(string CatName in objet.CategoryPath.Split('|', '/'))
			{
				string imgName = GetImgName(CatName);
				string FolderName = GetFolderName(CatName);
				if ( FolderName != "")
				{
					CategoryPath NewDir = Actuel.SearchDirectory(FolderName);
					if ( NewDir == null)
					{
						NewDir = CategoryPath.CreateDirectory(FolderName, imgName);
						Actuel.AddChild(NewDir);
					}
					else if (imgName!="")
						NewDir.Image = imgName;
					Actuel = NewDir;
				}
			}
			// The item's enabled state is fixed here from the rights passed in, so a change of
			// rights only shows after the items are reloaded.
			Actuel.AddChild( CategoryPath.CreateItem(objet, objet.IsEnabled(CurrentRights)) );
			// Any editable item makes New folder visible; GenListe hides it again and shows it
			// only when the listed folder holds an editable item.
			if (objet.IsEditable) newDir.Visible=true;
		}

		/// <summary>
		/// On ajoute une liste d'objet
		/// </summary>
		public void AddItems(IOLicence.Rights CurrentRights, List<ICategorizableItem> Items)
		{
			// Each item is added with the same rights; the list is not redrawn, so call GenListe
			// afterwards.
			foreach ( ICategorizableItem s in Items)
			{
				AddItem(CurrentRights, s);
			} 
		}

		/// <summary>
		/// On positionne l'image par defaut.
		/// </summary>
		public void SetDefautItemImg(string Img)
		{
			_ImgItem = Img;
		}

		
		public void ClearItems()
		{
			// A fresh root drops the whole tree and returns to the top; the displayed items are
			// cleared, but _CurrentSelectedId is kept.
			_Root = CategoryPath.CreateDirectory("","");
			_CurrentPosition = _Root;
			Items.Clear();
		}
		#endregion

		#region Gestion de la sélection et le déplacement

		/// <summary>
		///  Renvoi l'objet selectionné.
		/// </summary>
		public TemplateObjet.Interfaces.ICategorizableItem SelectedItem
		{
			get
			{
				// Returns null for no selection, for the ".." item (its Tag is null), for a folder
				// and for a disabled item, so callers only ever get an enabled leaf object.
				if(SelectedItems.Count==0) return null;
				CategoryPath CurObject = (CategoryPath)SelectedItems[0].Tag;
				if (CurObject==null) return null;
				if ( CurObject.IsDirectory || CurObject.IsEnabled == false) return null;
				return CurObject.Object;
			}
			set
			{
				// Selecting by object: the entry is found anywhere in the tree by Id, the view
				// moves to its parent folder and the entry is highlighted by the rebuild. Unknown
				// ids and entries with no parent are ignored.
				if (value == null) return;
				CategoryPath cat = _Root.SearchRecursiveEntryById(value.Id);
				if (cat != null && cat.Parent != null)
				{
					SelectedItems.Clear();
					DirUp(cat.Parent);
					if (cat != null) _CurrentSelectedId = cat.CompleteId;
					GenListe();
				}

			}
		}

		/// <summary>
		/// Same filter as SelectedItem, applied to every selected row: folders, disabled entries
		/// and ".." are left out, and the result is empty rather than null when nothing qualifies.
		/// </summary>
		public List<ICategorizableItem> MultiSelectedItems
		{
			get
			{
				List<ICategorizableItem>	liste = new List<ICategorizableItem>();

				if(SelectedItems.Count == 0) return liste;

				foreach(ListViewItem s in SelectedItems)
				{
					CategoryPath CurObject = (CategoryPath)s.Tag;
				
					if (CurObject != null && CurObject.IsDirectory == false && CurObject.IsEnabled)
						liste.Add(CurObject.Object);
				}
				return liste;
			}
		}

		/// <summary>
		/// Recherche une entré specifique.
		/// </summary>
		/// <param name="EntryName"></param>
		/// <returns></returns>
		public bool SelectedEntry(string EntryName)
		{
			
			// Same search as the SelectedItem setter, but the id is stored before DirUp so the
			// rebuild inside DirUp highlights the entry. Returns true once the entry is found,
			// even if a navigation handler cancels the move.
			CategoryPath cat = _Root.SearchRecursiveEntryById(EntryName);
			if (cat != null && cat.Parent != null)
			{
				SelectedItems.Clear();
				if (cat != null) _CurrentSelectedId = cat.CompleteId;

				DirUp(cat.Parent);
				return true;
			}
			else
			{
				return false;
			}
		}
        #endregion

		#region Navigation en tant que telle
		/// <summary>
		/// Va a la racine.
		/// </summary>
		public void GoRoot()
		{
			// Handlers are told about the move, but unlike DirUp and DirDown the Cancel flag is
			// not read, so the move to the root always happens.
			if (BeforeNavigationChanged!=null)
			{
				NavigationEventArgs Args = new NavigationEventArgs();
				Args.Sens = false;
				Args.From = _CurrentPosition;
				Args.To = _Root;
				BeforeNavigationChanged(this, Args);
			}
			_CurrentPosition = _Root;
			GenListe();
			// At the root there are no ancestors, so the breadcrumb menu is emptied and disabled.
			RetourArbo.MenuItems.Clear();
			RetourArbo.Enabled = false;
		}


		/// <summary>
		/// Va directement dans la catégorie demandée
		/// </summary>
		/// <param name="Dir"></param>
		public void GoDir(CategoryPath Dir)
		{
			// Jumps without raising BeforeNavigationChanged; the caller must pass a folder of this
			// tree, since GenListe lists its children and walks its parents.
			_CurrentPosition = Dir;
			GenListe();
		}

		#endregion

		#region Properties
		/// <summary>
		/// Image par defaut des items.
		/// </summary>
		public string DefaultItemImage
		{
			get { return _ImgItem; }
			set { _ImgItem = value;}
		}

		/// <summary>
		/// Retourne la racine.
		/// </summary>
		public CategoryPath Root
		{
			get
			{
				return _Root; 
			}
		}
		#endregion
		#endregion

		#region Drag

		/// <summary>
		/// Permet le début du Drag
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VListViewIcones_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Only rows backed by a CategoryPath start a drag: folders (no Object) always, leaves
			// only if their object is editable. The payload is the selected-items collection
			// itself, which DragOver looks up by type name.
			if (e.Item is ListViewItem)
			{
				CategoryPath Description = (e.Item as ListViewItem).Tag as CategoryPath;
				if (Description!=null)
				{
					if(Description.Object==null) 
						DoDragDrop(SelectedItems,DragDropEffects.Move );
					else
					{
						if ( Description.Object.IsEditable ) 
							DoDragDrop(SelectedItems,DragDropEffects.Move );
					}
				}
			}
		}

		/// <summary>
		/// Set by DragOver when the dragged data came from this same list; DragDrop refuses the
		/// drop otherwise.
		/// </summary>
		private bool _DropOk = false;
		/// <summary>
		/// Row currently highlighted as the drop target, so the next DragOver can clear its colour
		/// first.
		/// </summary>
		private ListViewItem _HoverItem = null;
		/// <summary>
		/// Acre le drag sur l'unité visée.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VListViewIcones_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// On vérifie ou on est.

			Point		pt	= this.PointToClient(new Point(e.X,e.Y));
			// Converts screen coordinates to find the row under the cursor; null means empty
			// space.
			ListViewItem uv	= this.GetItemAt(pt.X, pt.Y);

			if (_HoverItem != null)
				_HoverItem.BackColor = Color.Transparent;

			_HoverItem = uv;

			// On vérifie que c'est un objet de la liste.
			ListView.SelectedListViewItemCollection SrcItems = (ListView.SelectedListViewItemCollection)e.Data.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");
			_DropOk = false;
			if (SrcItems != null && SrcItems.Count>0)
			{
				if(SrcItems[0].ListView == this)
				{
					_DropOk = true;
				}
			}

			// On vérifie que c'est un dossier
			if (uv == null) 
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			// Only folders and the ".." row (Tag null) accept a Move and are highlighted; a leaf
			// row or empty space shows no drop effect.
			CategoryPath FDitem      = (CategoryPath)uv.Tag;
			if (FDitem == null || FDitem.IsDirectory)
			{
				e.Effect = DragDropEffects.Move;
				_HoverItem.BackColor = Color.LightBlue;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Drop effectué
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VListViewIcones_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The drop works on this list's own current selection, not on the data carried by the
			// drag, which is why DragOver checks that the source is this list.
			if (SelectedItems.Count == 0) return;
			if (_DropOk == false) return;
			Point		pt	= this.PointToClient(new Point(e.X,e.Y));
			ListViewItem uv	= this.GetItemAt(pt.X, pt.Y);
			if (uv == null) return;

			// The selection is copied into an array so the loop runs over a fixed set while
			// entries are moved between folders.
			ListViewItem[] Items = new ListViewItem[SelectedItems.Count];
			int i;
			for(i=0; i<=(SelectedItems.Count-1); i++) 
				Items[i] = SelectedItems[i];

			for ( i = 0; i < Items.GetLength(0); i++)
			{
				ListViewItem STD = Items[i];
				CategoryPath FDitem = (CategoryPath)STD.Tag;
                // Only enabled leaf entries with an editable object are moved; a dragged folder
                // passes the drag checks but is not moved here.
                if (((CategoryPath)STD.Tag).Object!=null && ((CategoryPath)STD.Tag).Object.IsEditable
					&& ((CategoryPath)STD.Tag).IsEnabled)
				{
					// Previous is the folder the entry is leaving; the entry is attached to the
					// new folder before it is removed from the old one.
					CategoryPath Previous = FDitem.Parent;
					if (uv.Tag == null)
					{
						// On veut envoyer l'élément au niveau au dessus
						CategoryPath TotP = Previous.Parent;
						if (TotP !=null)
						{
							TotP.AddChild( (CategoryPath)STD.Tag );
							Previous.RemoveChild((CategoryPath)STD.Tag);
							TotP.SaveChanges();
							if (ModifiedElement != null)
							{
								if (FDitem.Object!=null)
									ModifiedElement(this, new ModificationEventArgs(new ICategorizableItem[]{FDitem.Object}));
								else
									ModifiedElement(this, new ModificationEventArgs(TotP.GetAllItems()));
							}
						}
					}
					else
					{
						((CategoryPath)uv.Tag).AddChild( (CategoryPath)STD.Tag );
						Previous.RemoveChild((CategoryPath)STD.Tag);
						Previous.SaveChanges();
						if (ModifiedElement != null)
						{
							if (FDitem.Object!=null)
								ModifiedElement(this, new ModificationEventArgs(new ICategorizableItem[]{FDitem.Object}));
							else
								ModifiedElement(this, new ModificationEventArgs(Previous.GetAllItems()));
						}
					}
                }
			}
			// One rebuild after every entry has moved, so the list shows the folder without the
			// moved entries.
			GenListe();
		}
		#endregion
		#region Raccourci clavier
		private void VListViewIcones_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				// F2 opens rename only for an editable first selection, mirroring the checks in
				// BeforeLabelEdit.
				case Keys.F2:
					if (SelectedIndices.Count > 0 && IsEditable(SelectedItems[0]) )
						Renomage_Click(this, null);
					break;
				// F5 only raises RefreshRequested, like RefreshListe.
				case Keys.F5:
					if (RefreshRequested!=null) 	RefreshRequested(this, EventArgs.Empty);
					break;
				default:
					break;
			}
		}

		#endregion
		#region Gestion Modification de nom
		private void VListViewIcones_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// On renome !

			CategoryPath obj;
			// e.Item is the row index in Items; its Tag is the CategoryPath being renamed.
			obj = (CategoryPath) Items[e.Item].Tag;

			// A null label means the edit was cancelled or left unchanged, so nothing is saved or
			// reported.
			if (e.Label == null) return;
			obj.Nom = e.Label;
			// The renamed entry lives in the current folder, so that folder is the one saved.
			_CurrentPosition.SaveChanges();

			if (ModifiedElement != null)
			{
				ModifiedElement(this, new ModificationEventArgs(obj.GetAllItems()));
			}

			// The rebuild is posted back to the UI thread from a short worker thread, so GenListe
			// runs only after this label-edit event has returned and the control has applied the
			// new text.
			new Thread(delegate()
							   {
								   this.BeginInvoke(new ThreadStart(GenListe)); 
							   }).Start();
		}

		/// <summary>
		/// Editable means a row with a CategoryPath, enabled, and with an editable object behind
		/// it; the ".." row and folders never qualify.
		/// </summary>
		private bool IsEditable( ListViewItem item )
		{
			CategoryPath obj = (CategoryPath) item.Tag;
			if ( obj == null || obj.IsEnabled == false) return false;
			if (obj.Object == null || obj.Object.IsEditable == false) return false;
			return true;
		}

		private void VListViewIcones_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			e.CancelEdit = IsEditable(Items[e.Item]) == false;
		}
		#endregion

		/// <summary>
		/// Quand on vient d'affecter le parent, on peut permetre le bind event pour cacher ou afficher des menu selon la présence ou non du form attaché !
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VListViewIcones_ParentChanged(object sender, EventArgs e)
		{
			// Looks for the top-level control. If it is a form, the XML save and load events are
			// hooked. If the chain is not yet attached to a form, the same handler is hooked on
			// the topmost ancestor so it runs again once that ancestor gets a parent. Either way
			// the handler is removed from this control so the form events are hooked once.
			if (this.Parent!=null)
			{
				Control Form = this.Parent;
				while (Form.Parent != null) Form = Form.Parent;
				if ( Form is Form )
				{
					VForm vForm = (VForm)Form;
					((ThemeForm)vForm).AvantSauvegardXml += new EventHandler(VListViewIcones_AvantSauvegardXml);
					((ThemeForm)vForm).ApresLectureXml += new EventHandler(VListViewIcones_ApresLectureXml);
				}
				else
				{
					Form.ParentChanged +=new EventHandler(VListViewIcones_ParentChanged);
				}
				this.ParentChanged -= new EventHandler(VListViewIcones_ParentChanged);
			}
		}

		private void VListViewIcones_ApresLectureXml(object sender, EventArgs e)
		{
			// Restores the settings saved under the form's type name; missing keys give large-icon
			// view, text size 8 and icon size 25.
			VForm vForm = (VForm)this.FindForm();

			if (vForm != null)
			{
				string key = vForm.GetType().ToString();
				// The stored value is the numeric View; anything other than List or Tile falls
				// back to LargeIcon.
				switch ((View)(int)Parametre.CurrentUser.ConfortParams.GetParam(key, "ModeListe", 0))
				{
					case View.List:
						View = View.List;
						ModeListe.Checked = true;
						break;
					case View.Tile:
						View = View.Tile;
						ModeTile.Checked = true;
						break;
					default:
						View = View.LargeIcon;
						ModeLargeIcons.Checked = true;
						break;
				}

				_TextSize = (int)Parametre.CurrentUser.ConfortParams.GetParam(key, "TailleTexte", 8);
				// Any text size other than 7 or 8 checks the large item, so an unexpected stored
				// value shows as "big".
				if (_TextSize == 7)
				{
					mitemSmallText.Checked = true;
				}
				else if (_TextSize == 8)
				{
					mitemMediumText.Checked = true;
				}
				else
				{
					mitemBigText.Checked = true;
				}

				_IconSize = (int)Parametre.CurrentUser.ConfortParams.GetParam(key, "TailleIcones", 25);
				// Same rule for icons: any size other than 15 or 25 checks the large item.
				if (_IconSize == 15)
				{
					mitemSmallIcons.Checked = true;
				}
				else if (_IconSize == 25)
				{
					mitemMediumIcons.Checked = true;
				}
				else
				{
					mitemBigIcons.Checked = true;
				}

				// Rebuild so the restored font and icon size take effect.
				GenListe();
			}
		}

		private void VListViewIcones_AvantSauvegardXml(object sender, EventArgs e)
		{
			VForm vForm = (VForm)this.FindForm();

			if (vForm != null)
			{
				// Keys are per form type, so every form of the same type shares one set of view
				// settings.
				string key = vForm.GetType().ToString();
				Parametre.CurrentUser.ConfortParams.SetParam(key, "ModeListe", (int)View);
				Parametre.CurrentUser.ConfortParams.SetParam(key, "TailleIcones", _IconSize);
				Parametre.CurrentUser.ConfortParams.SetParam(key, "TailleTexte", _TextSize);
			}
		}

        #region Gestion affichage

		/// <summary>
		/// Génère le contextMenu principal.
		/// </summary>
		private void GenContextMenu()
		{
			// Menu sup
			CategoryPath Prev = _CurrentPosition;
			// Rebuilds the breadcrumb under "back to folder" from the ancestors of the current
			// folder, root first. Example: at Root/A/B the parents collected are B's parent A and
			// then Root, reversed to Root, A.
			RetourArbo.MenuItems.Clear();
			List<CategoryPath> Parents = new List<CategoryPath>();
			while ( (Prev = Prev.Parent) != null) { Parents.Add(Prev); }
			if (Parents.Count > 1) Parents.Reverse();

			if (Parents.Count > 0)
			{
				foreach(CategoryPath Path in Parents)
				{
					MenuItem m = new MenuItem();
					// Only the root has no parent; it gets the "main menu" label and goes through
					// GoRoot, while the other ancestors use DirUp with the folder stored in Tag.
					if (Path.Parent != null)
					{
						m.Click +=new EventHandler(menu_Click);
						m.Text = Path.Nom;
					}
					else
					{ // Menu principal
						m.Click += new EventHandler(menuPrincipal_Click);
						m.Text = LoadResources.LoadPack.Translate("Menu principal");
					}
					m.Tag = Path;
					RetourArbo.MenuItems.Add(m);
				}
				RetourArbo.Enabled = true;
			}
			else
			{
				RetourArbo.MenuItems.Clear();
				RetourArbo.Enabled = false;
			}
			
		}

		/// <summary>
		/// Génère la liste du répertoire.
		/// </summary>
		public void GenListe()
		{

			// Rebuilds everything from scratch: New folder is hidden until an editable entry is
			// listed, the breadcrumb is regenerated and the font follows _TextSize.
			Items.Clear();
			newDir.Visible = false;
			GenContextMenu();

			this.Font			= new Font("Verdanna", _TextSize);

			// Fresh image lists at the chosen icon size. The first three images are added in a
			// fixed order: 0 folder, 1 parent, 2 default item. The ".." row and the fallback in
			// CreateListViewItemFromCategoryPath depend on those indices.
			LargeImageList		= new ImageList();
			SmallImageList		= new	ImageList();
			LargeImageList.ColorDepth	= ColorDepth.Depth32Bit;
			SmallImageList.ColorDepth	= ColorDepth.Depth32Bit;

			LargeImageList.ImageSize	= new Size(_IconSize, _IconSize);

			Image defImgDir = LoadResources.LoadPack.GetImage(ImgDossier);
			LargeImageList.Images.Add( defImgDir);
			SmallImageList.Images.Add( defImgDir);

			Image defImgParent = LoadResources.LoadPack.GetImage(ImgParent);
			LargeImageList.Images.Add( defImgParent);
			SmallImageList.Images.Add( defImgParent);

			Image defImgItem = LoadResources.LoadPack.GetImage(_ImgItem);
			LargeImageList.Images.Add( defImgItem );
			SmallImageList.Images.Add( defImgItem );

			// The ".." row is added only below the root and has no Tag; other handlers use the
			// null Tag to recognise it.
			if (_CurrentPosition!=_Root)
			{
				ListViewItem mitemlv		   = new ListViewItem();
				mitemlv.Text = LibelleNiveauSuperieur;
				mitemlv.ImageIndex = 1; // L'icone de l'icone parent !
				Items.Add(mitemlv);
			}
			if (_CurrentPosition.HaveChilds() )
			{
				foreach(CategoryPath Path in _CurrentPosition)
				{
					// Ajout du repertoire
					Items.Add( CreateListViewItemFromCategoryPath(Path));
				}
			}

			// Restores the remembered selection: the first row whose CompleteId matches
			// _CurrentSelectedId is selected and the scan stops.
			foreach(ListViewItem i in Items)
			{
				CategoryPath path = (CategoryPath)i.Tag;
				
				if (path != null)
				{
					if (path.CompleteId == _CurrentSelectedId)
					{
						SelectedIndices.Add(i.Index);
						break;
					}
				}
				else
					i.Selected = false;
			}

		}

		private ListViewItem CreateListViewItemFromCategoryPath(CategoryPath path)
		{
			// Listing an editable leaf shows New folder for this folder.
			if (path.Object!=null && path.Object.IsEditable) newDir.Visible=true;

			ListViewItem mitemlv		   = new ListViewItem();
			string ImageSrc	= path.Image;
			// A named image is loaded once per rebuild into both lists under its own key, after
			// the three fixed images, and the row uses its index.
			if (ImageSrc != null && ImageSrc != "")
			{
				if (LargeImageList.Images.ContainsKey(ImageSrc) == false)
				{
					LargeImageList.Images.Add(ImageSrc, LoadResources.LoadPack.GetImage(ImageSrc));
					SmallImageList.Images.Add(ImageSrc, LoadResources.LoadPack.GetImage(ImageSrc));
				}

				mitemlv.ImageIndex = LargeImageList.Images.IndexOfKey(ImageSrc);
			}
			// A new row has image index -1, so a path without a usable image falls back to slot 0
			// for folders or slot 2 for leaves.
			if (mitemlv.ImageIndex < 0)
			{
				// Icone par defaut.
				if (path.IsDirectory)
					mitemlv.ImageIndex = 0;
				else
					mitemlv.ImageIndex = 2;
			}

			mitemlv.Text = path.Nom;

			mitemlv.Tag = path;
			// Disabled entries stay listed but greyed; SelectedItem and IsEditable ignore them.
			if (path.IsEnabled == false)
				mitemlv.ForeColor = Color.DarkGray;

			return mitemlv;
		}

		#endregion

		#region Gestion du click n specificité
		private void VListViewIcones_Click(object sender, System.EventArgs e)
		{
			// A single click only updates the selection state and raises SelectedChanged.
			OnSelect(false);
		}

		private void VListViewIcones_DoubleClick(object sender, EventArgs e)
		{
			if (SelectedIndices.Count>0)
			{
				CategoryPath itemCat = (CategoryPath)SelectedItems[0].Tag;

				// Double click on ".." goes up, on a folder goes into it, and on a leaf reports
				// the selection through SelectedChangedDoubleClick.
				if (itemCat==null) 
					DirUp(null);
				else if (itemCat.IsDirectory) // Double click sur un élément.
					DirDown(itemCat);
				else
					OnSelect(true);
			}
		}

		private void OnSelect(bool DoubleClick)
		{
            string oldValue = "";

			// The selection id is recomputed from the first selected row, and Rename is shown only
			// when that row is editable.
			_CurrentSelectedId = "";
			if (SelectedItems.Count > 0)
			{
				if (IsEditable(SelectedItems[0]))
					Renomage.Visible = true;
				else
					Renomage.Visible = false;

				CategoryPath itemCat = (CategoryPath) SelectedItems[0].Tag;
				if (itemCat!=null)
					_CurrentSelectedId = itemCat.CompleteId;
			}
			else
				Renomage.Visible = false;

			if ( oldValue != _CurrentSelectedId)
			{
				// A double click raises SelectedChangedDoubleClick instead of SelectedChanged.
				if (DoubleClick == false)
				{
					if (this.SelectedChanged != null)
						SelectedChanged(this, EventArgs.Empty);
				}
				else if ( this.SelectedChangedDoubleClick != null)
					SelectedChangedDoubleClick(this, EventArgs.Empty);
			}
        }
        #endregion

        /// <summary>
        /// Raised before DirUp, DirDown and GoRoot change folder.
        /// </summary>
        public event NavigationEventHandler BeforeNavigationChanged;
		public delegate void NavigationEventHandler(VListViewIcones Source, NavigationEventArgs Args);
		/// <summary>
		/// Raised after a drop or a rename has changed and saved part of the tree.
		/// </summary>
		public event ElementModification ModifiedElement;
		public delegate void ElementModification(VListViewIcones Source, ModificationEventArgs Args);
		/// <summary>
		/// Raised by F5 and RefreshListe; the list does not reload itself.
		/// </summary>
		public event EventHandler RefreshRequested;
		

		public event System.EventHandler SelectedChanged;
		public event System.EventHandler SelectedChangedDoubleClick;

		/// <summary>
		/// Context menu items created in Init; the handlers and GenListe use them to keep check
		/// marks and visibility in step with the state.
		/// </summary>
		private VMenuItem mitemSmallIcons;
		private VMenuItem mitemMediumIcons;
		private VMenuItem mitemBigIcons;
		private VMenuItem tailleIcones;

		private VMenuItem mitemSmallText;
		private VMenuItem mitemMediumText;
		private VMenuItem mitemBigText;
		private VMenuItem tailleTexte;

		private VMenuItem newDir;
		private VMenuItem ModeLargeIcons;
		private VMenuItem ModeListe;
		private VMenuItem ModeTile;
		private VMenuItem RetourArbo;
		private VMenuItem Renomage;


		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+A selects every row, including "..", and is consumed; without MultiSelect the
			// key goes to the base handling.
			if (keyData == (Keys.Control | Keys.A) && MultiSelect)
			{
				foreach (object i in Items)
				{
					((ListViewItem)i).Selected = true;
				}
				return true;
			}
			else
				return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Returns the text between the first '{' and the next '}'. Example: "Outils{Ico}" gives
		/// "Ico". A '{' in first position gives "", so "{Ico}" alone names no image; once a '{'
		/// follows the name, a closing '}' must come after it.
		/// </summary>
		static private string GetImgName( string CategoryName )
		{
			int deb = CategoryName.IndexOf('{');
			if (deb > 0)
			{
				int fin = CategoryName.IndexOf('}', deb);
				return CategoryName.Substring(deb + 1, fin - deb - 1);
			}
			else
				return "";
		}

		/// <summary>
		/// Returns the text before the first '{', or the whole segment without one. Example:
		/// "Outils{Ico}" gives "Outils", and "{Ico}" gives "", which AddItem skips.
		/// </summary>
		static private string GetFolderName( string catFolder )
		{
			int deb = catFolder.IndexOf('{');
			if (deb < 0)
				return catFolder;
			else
				return catFolder.Substring(0,deb);
		}
	}
}
