using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet.Interfaces;

namespace LanveTo
{
    /// <summary>
    /// Permet de gérer un arbre de categorie pour la recherche de ticket
    /// </summary>
    public class CategoryPath : IEnumerable<CategoryPath>
    {
        private bool _IsEnabled = true;//Activer l'objet actuel ? (par défaut oui)
        private string _Nom;//Nom de la catégorie
        private string _Image;//Nom de l'image
        private bool _IsChildSorted = false;//Faut il trier les enfants ?
        private ICategorizableItem _Object;//Reference de l'item stoké
        private CategoryPath _Parent ;//Parent
        private List<CategoryPath> _Childs;//Liste des enfants

        /// <summary>
        /// Accéder au parent
        /// </summary>
        public CategoryPath Parent { get { return _Parent; } }
        /// <summary>
        /// Nom de l'objet
        /// </summary>
        public string Nom {
            // A node holding an item takes its name from the item and keeps _Nom unused; a
            // directory uses _Nom.
            get { return _Object == null ? _Nom : _Object.Titre; }
            set 
            {
                // Renaming an item is ignored unless the item is editable. Any accepted rename
                // clears the parent's sorted flag so the next enumeration re-sorts siblings.
                if (_Object != null)
                {
                    if (_Object.IsEditable)
                    {
                        _Object.Titre = value;
                        if (_Parent != null)
                            _Parent._IsChildSorted = false;
                    }
                }
                else
                {
                    _Nom = value; 
                    if (_Parent != null)
                        _Parent._IsChildSorted = false;
                }
            }
        }
        /// <summary>
        /// Objet activé
        /// </summary>
        public bool IsEnabled
        {
            // Directories always report enabled; the flag only applies to item nodes.
            get
            {
                if (_Object != null)
                    return _IsEnabled;

                return true;
            }
            // Setting the flag on a directory is silently ignored.
            set {
                if (_Object != null)
                    _IsEnabled = value;    
            }
        }

        /// <summary>
        /// Image associée
        /// </summary>
        public string Image
        {
            get { return _Object == null ? _Image : _Object.Image; }   
            // Only directories store their own image; an item node always shows its item's image.
            set { 
                if (_Object == null) 
                    _Image = value;  
            }
        }

        /// <summary>
        /// Retourne si le noeud est un dossier ou une entrée directe
        /// </summary>
        public bool IsDirectory
        {
            get
            {
                return _Object == null;
            }
        }

        /// <summary>
        /// Identifiant complet du noeud (chemin depuis la racine)
        /// </summary>
        public string CompleteId
        {
            // Built by recursion up to the root, so cost grows with depth. For root "Root" > dir
            // "Shoes" > item with Id "42" this gives "Root/Shoes/42"; a root with an empty name
            // adds nothing, so its children start without a leading slash.
            get
            {
                string Id = "";
                if (_Parent != null)
                    Id += _Parent.CompleteId;

                if (Id != "")
                    Id += "/";

                if (_Object != null)
                    Id += _Object.Id;
                else if (_Nom != "")
                    Id += _Nom;

                return Id;
            }
        }

        /// <summary>
        /// Item stocké
        /// </summary>
        public ICategorizableItem Object
        {
            get { return _Object; }
        }

        /// <summary>
        /// Nodes are only made through CreateDirectory or CreateItem, which fix whether _Childs
        /// exists.
        /// </summary>
        private CategoryPath()
        {    
        }

        /// <summary>
        /// Contient des enfants ?
        /// </summary>
        /// <returns></returns>
        public bool HaveChilds()
        {
            return (_Childs == null || _Childs.Count == 0) ? false : true;
        }

        /// <summary>
        /// Tri des chemins
        /// </summary>
        /// <param name="A">Premier noeud</param>
        /// <param name="B">Second noeud</param>
        /// <returns>1 si A suit B, -1 si B suit A</returns>
        public static int SortingPath(CategoryPath A, CategoryPath B)
        {
            // Null nodes sort after all others, directories before items, then by name with a null
            // name treated as empty.
            if (A == null)
            {
                if (B == null)
                    return 0;

                return 1;
            }
            //B null donc A pas null
            if (B == null)
            {
                return -1;
            }

            if (A.IsDirectory && !B.IsDirectory)
                return -1;

            if (B.IsDirectory && !A.IsDirectory)
                return 1;

            if (A.Nom != null)
                return A.Nom.CompareTo(B.Nom == null ? "" : B.Nom);

            return "".CompareTo(B.Nom == null ? "" : B.Nom);
        }

        /// <summary>
        /// Recherche d'un enfant
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Directory"></param>
        /// <returns></returns>
        private CategoryPath SearchChild(string Name, bool Directory)
        {
            // Throws on an item node, since only directories get a child list. The first child
            // with the same name and kind wins.
            foreach (CategoryPath Child in _Childs)
                if (Child.Nom == Name && (Child._Object == null ? true : false)== Directory)
                    return Child;

            return null;
        }

        /// <summary>
        /// Lister tout les items fils
        /// </summary>
        /// <returns></returns>
        public ICategorizableItem[] GetAllItems()
        {
            List<ICategorizableItem> LookedItems = new List<ICategorizableItem>();
            _GetAllItems(this, LookedItems);
            return LookedItems.ToArray();
        }

        /// <summary>
        /// Fonction recursive pour list tout les items finals d'un arbre
        /// </summary>
        /// <param name="Entry"></param>
        /// <param name="LookedItems"></param>
        private void _GetAllItems(CategoryPath Entry, List<ICategorizableItem> LookedItems)
        {
            // Items are leaves; only directories are walked, in sorted order because the foreach
            // goes through GetEnumerator.
            if (Entry.Object != null)
            {
                LookedItems.Add(Entry.Object);
            }
            else
            {
                foreach (CategoryPath child in Entry)
                {
                    _GetAllItems(child, LookedItems);
                }
            }
        }

        /// <summary>
        /// Recherche un dossier
        /// </summary>
        /// <param name="DirectoryName"></param>
        /// <returns></returns>
        public CategoryPath SearchDirectory(string DirectoryName)
        {
            return SearchChild(DirectoryName, true);
        }
        /// <summary>
        /// Recherche un nom de fichier
        /// </summary>
        /// <param name="EntryName"></param>
        /// <returns></returns>
        public CategoryPath SearchEntry(string EntryName)
        {
            return SearchChild(EntryName, false);
        }
        /// <summary>
        /// Recherche recursive d'un element
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public CategoryPath SearchRecursiveEntryById(string Id)
        {
            // An item node compares its own Id; a directory searches its children depth first and
            // returns the first match.
            if (!IsDirectory)//Je suis un item, si on me recherche retournes moi
            {
                if (_Object.Id == Id)
                    return this;
            }
            else
            {
                foreach (CategoryPath child in _Childs)//Je suis un dossier je parcours mes enfants
                {
                    CategoryPath Searched = child.SearchRecursiveEntryById(Id);
                    if (Searched != null)
                        return Searched;
                }
            }

            return null;//Trouver nib
        }
        /// <summary>
        /// Ajoute un enfant
        /// </summary>
        /// <param name="ChildToAdd"></param>
        public void AddChild(CategoryPath ChildToAdd)
        {
            // A child already in the list is not added twice. The child is not detached from any
            // earlier parent, so its old parent still lists it.
            if (!_Childs.Contains(ChildToAdd))
            {
                ChildToAdd._Parent = this;
                _Childs.Add(ChildToAdd);
                _IsChildSorted = false;//Ils ne sont plus triés
            }
        }

        /// <summary>
        /// Enleve l'enfant spécifié
        /// </summary>
        /// <param name="ChildToRemove"></param>
        public void RemoveChild(CategoryPath ChildToRemove)
        {
            // The removed child keeps its _Parent reference.
            int index = _Childs.IndexOf(ChildToRemove);
            if (index >= 0)
                _Childs.RemoveAt(index);
        }

        /// <summary>
        /// Sauvegarde les modifications dans les bases de données
        /// </summary>
        public void SaveChanges()
        {
            //Gestion que pour le noeud entré
            if (_Object != null)
            {
               
                // Only item nodes are written; a directory just recurses into its children.
                if (_Object.IsEditable)//Je ne peux sauvegarder que ceux qui sont modifiable
                {
                    //Générer le chemin
                    StringBuilder s = new StringBuilder();///Enter/Child1/Child2 (dir)
                    // Walks up to the root, prepending each ancestor's name, so the item's own
                    // name is not included. For Root > Shoes > item this yields "Root/Shoes/".
                    for(CategoryPath current = this;current._Parent!=null;current = current.Parent)
                    {
                        s.Insert(0, '/');
                        s.Insert(0, current._Parent.Nom);
                    }
                    _Object.CategoryPath = s.ToString();
                }
            }
            else//recursif
            {
                foreach (CategoryPath child in _Childs)
                    child.SaveChanges();
            }
        }

        /// <summary>
        /// Créer un dossier
        /// </summary>
        /// <param name="Nom"></param>
        /// <param name="Image"></param>
        /// <returns></returns>
        public static CategoryPath CreateDirectory(string Nom, string Image)
        {
            // Only directories get a child list; calling child methods on an item node will throw.
            return new CategoryPath() { _Nom = Nom, _Image = Image, _Childs = new List<CategoryPath>() };
        }
        /// <summary>
        /// Creer un item
        /// </summary>
        /// <param name="Object"></param>
        /// <param name="IsEnabled"></param>
        /// <returns></returns>
        public static CategoryPath CreateItem(ICategorizableItem Object, bool IsEnabled)
        {
            return new CategoryPath() { _Object = Object, _IsEnabled = IsEnabled };
        }
        /// <summary>
        /// Accesseur du type d'enumeration pour pouvoir utiliser un foreach
        /// </summary>
        /// <returns></returns>
        public IEnumerator<CategoryPath> GetEnumerator()
        {
            // _IsChildSorted is never set to true here, so the list is re-sorted on every
            // enumeration.
            if (!_IsChildSorted)
                _Childs.Sort(SortingPath);
            return _Childs.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            if (!_IsChildSorted)
                _Childs.Sort(SortingPath);
            return _Childs.GetEnumerator();
        }


    }
}
