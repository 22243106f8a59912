using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Parametre;
using TemplateObjet;
using Listes;

namespace LanveTo
{
    /// <summary>
    /// Liste de choix à multiple sélection
    /// </summary>
    public partial class ControlListSansOrdre : VegaControl.VUserControl
    {
        /// <summary>
        /// Timestamp of the last drag-scroll step; DragOver compares against it to allow at most
        /// one row of scrolling every 750 ms.
        /// </summary>
        DateTime _LastScroll = DateTime.Now;


        /// <summary>
        /// Description des niveaux structures
        /// </summary>
        string _Niveau1 = "";
        /// <summary>
        /// The four level labels are loaded together on first use, so an empty _Niveau1 means none
        /// of them has been read yet.
        /// </summary>
        string _Niveau2 = "";
        string _Niveau3 = "";
        string _Niveau4 = "";

        /// <summary>
        /// Evenement "CheckChanged" implementé
        /// </summary>
        public EventHandler CheckChanged;

        /// <summary>
        /// Retourne le tableau des objets correspondant aux éléments cochés
        /// </summary>
        public System.Array RawValue
        {
            // Returns the stored values (column 1), not the displayed labels, in list order; an
            // empty array when nothing is checked.
            get
            {
                List<object> retour = new List<object>();
                foreach (BListViewItem item in (ArrayList)bListView1.Items)
                {
                    if (item.data[0].Check == CheckState.Checked)
                    {
                        //Element coché, on le prend
                        retour.Add(item.data[1].donnee);
                    }
                }
                return retour.ToArray();
            }
            // Only checks matching items and never unchecks, so previously checked items stay
            // checked. Values with no matching item are ignored, and only the first equal item is
            // checked.
            set
            {
                //Parcours des valeurs, on cherche un libellé correspondant à la valeur
                foreach (object donnee in value)
                {
                    //Parcours de tous les items
                    foreach (BListViewItem item in (ArrayList)bListView1.Items)
                    {
                        // Equals on the stored value: for enums this is the enum value itself, for
                        // other data the string produced by the type converter, so a non-string
                        // object only matches here if it equals that string.
                        if (item.data[1].donnee.Equals(donnee))
                        {
                            item.data[0].Check = CheckState.Checked;
                            break;
                        }
                    }
                    //Invalide l'objet
                    bListView1.Invalidate();
                }
            }
        }

        /// <summary>
        /// Retourne les libellés sous la forme d'une chaine de libellés séparés par des sauts de ligne
        /// </summary>
        public string Value
        {
            // Each checked value is followed by "\n", so two checked items give "A\nB\n" and
            // nothing checked gives "".
            get
            {
                // The cast to string holds because non-enum items store their converted string;
                // enum items are read through their ToString() name.
                string retour = "";
                foreach (BListViewItem item in (ArrayList)bListView1.Items)
                {
                    if (item.data[0].Check == CheckState.Checked)
                    {
                        //Element coché, on le prend
                        retour += (item.data[1].donnee is Enum ? item.data[1].donnee.ToString() : (string)item.data[1].donnee) + "\n";
                    }
                }
                return retour;
            }
            // The trailing "\n" from the getter yields an empty last line, which matches nothing
            // unless an item's value is empty. As with RawValue, nothing is ever unchecked.
            set
            {
                //Parcours de chaque ligne
                foreach (string param in value.Split('\n'))
                {
                    foreach (BListViewItem item in (ArrayList)bListView1.Items)
                    {
                        if ((item.data[1].donnee is Enum ? item.data[1].donnee.ToString() : (string)item.data[1].donnee) == param)
                        {
                            item.data[0].Check = CheckState.Checked;
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Titre du controle
        /// </summary>
        public string Title
        {
            get { return this.vGroupBox1.Text; }
            set { this.vGroupBox1.Text = value; }
        }

        /// <summary>
        /// Liste des données à utiliser
        /// </summary>
        public object[] Datas
        {
            set
            {
                _BuildList(value);
            }
        }

        /// <summary>
        /// Constructeur qui crée le controle et la liste des objets passées en paramètre
        /// </summary>
        public ControlListSansOrdre()
        {
            InitializeComponent();

            //Evenement pour le redimensionnement de la colonne
            this.bListView1.Resize += new EventHandler(BrowseDynamique_Resize);
            this.bListView1.ChangeVisibleVScrollbar += new EventHandler(BrowseDynamique_Resize);
            // Runs once now so the column fits the initial width before any resize event arrives.
            BrowseDynamique_Resize(this.bListView1, new EventArgs());

            // Evenement souris survole
            this.bListView1.DragOver += new DragEventHandler(bListView1_DragOver);
        }

        /// <summary>
        /// Gere le scroll vertical a la souris
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bListView1_DragOver(object sender, DragEventArgs e)
        {
            TimeSpan Temp = DateTime.Now - _LastScroll;
            // DragOver fires continuously while hovering; without this throttle the list would
            // race to the end.
            if (Temp.TotalMilliseconds < 750)
            {
                // Ralenti le scroll
                return;
            }
            _LastScroll = DateTime.Now;

            // Recupere les coordonnées ou on survole
            Point Position = this.bListView1.PointToClient(new Point(e.X, e.Y));
            // Si au niveau de la premiere ligne, scroll
            if (Position.Y <= (this.bListView1.Tailleligne + this.bListView1.TailleHeader) / 1.4)
            {
                // scroll en haut
                if (this.bListView1.PremierVisible > 0)
                {
                    this.bListView1.EnsureVisible(this.bListView1.PremierVisible - 1);
                }
            }
            //Si au niveau de la derniere ligne, scroll
            else if (Position.Y >= bListView1.Height - bListView1.Tailleligne / 1.4)
            {
                // scroll en bas
                if (this.bListView1.DernierVisible < this.bListView1.Items.Count)
                {
                    this.bListView1.EnsureVisible(this.bListView1.DernierVisible + 1);
                }
            }
        }

        /// <summary>
        /// Evenement lors du redimensionnement ou de l'apparition du scroll vertical
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowseDynamique_Resize(object sender, EventArgs e)
        {
            // Largeur disponible pour la colonne
            int LargeurAvecScroll = 0;

            // Si le scrollbar vertical est actif
            if (this.bListView1.IsVScrollVisible())
            {
                // The 5-pixel margin keeps the single column slightly narrower than the list so no
                // horizontal scrollbar appears.
                LargeurAvecScroll = this.bListView1.Width - this.bListView1.HauteurScrollBarV - 5;
            }
            else
            {
                LargeurAvecScroll = this.bListView1.Width - 5;
            }

            //Auto-resize colonne
            this.bColumnHeader1.Width = LargeurAvecScroll;
        }

        #region Constructeurs supplémentaires

        // Liste avec le titre spécifié
        /// <summary>
        /// Constructeur avec le titre de la liste
        /// </summary>
        /// <param name="Title"></param>
        public ControlListSansOrdre(string Title)
            : this()
        {
            this.vGroupBox1.Text = Title;
        }

        // Pré-rempli la liste avec les données
        /// <summary>
        /// Constructeur avec le titre et les données devant apparaître dans la liste
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="Datas"></param>
        public ControlListSansOrdre(string Title, System.Array Datas)
            : this()
        {
            this.vGroupBox1.Text = Title;
            _BuildList(Datas);
        }

        #endregion

        #region Methodes publiques

        /// <summary>
        /// Remplit la liste avec les données transmises
        /// </summary>
        /// <param name="Datas"></param>
        public void SetDatas(System.Array Datas)
        {
            _BuildList(Datas);
        }
        #endregion

        #region Methodes privées

        /// <summary>
        /// Rempli le control avec le tableau transmis.
        /// </summary>
        /// <param name="Datas"></param>
        private void _BuildList(System.Array Datas)
        {
            //Objet temporaire
            BListViewItem item;

            //Parcourt de chaque objet
            bListView1.Items.Clear();
            // Clearing first makes every call replace the list, dropping all previous check
            // states.
            foreach (object Elem in Datas)
            {
                if (Elem is Enum)
                {
                    //Gestion spéciale pour les Enums
                    string Desc = EnumDescription.ReturnDescription(Elem);
                    // Enums show their description with level names substituted, but keep the enum
                    // value itself as data so RawValue returns the enum.
                    item = new BListViewItem(new BListViewModule(_FormatDesc(Desc)), new BListViewModule(Elem));
                }
                else
                {
                    // Non-enums show ToString() and store the converter's string form, which the
                    // Value property relies on.
                    item = new BListViewItem(new BListViewModule(Elem.ToString()), new BListViewModule(TypeDescriptor.GetConverter(Elem).ConvertTo(Elem, typeof(string))));
                }
                bListView1.Items.Add(item);
            }
            bListView1.Refresh();
        }

        /// <summary>
        /// Traçabilité des libéllés des niveaux structures
        /// </summary>
        /// <param name="Desc"></param>
        /// <returns></returns>
        private string _FormatDesc(string Desc)
        {
            // Cached per control instance, so changes to the user's parameters are not seen after
            // the first enum item is formatted.
            if (_Niveau1 == "")
            {
                _Niveau1 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv1");
                _Niveau2 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv2");
                _Niveau3 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv3");
                _Niveau4 = Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv4");
            }

            // Plain text replacement: "Niveau 10" would also be matched by "Niveau 1".
            return Desc.Replace("Niveau 1", _Niveau1).Replace("Niveau 2", _Niveau2)
                .Replace("Niveau 3", _Niveau3).Replace("Niveau 4", _Niveau4);
        }

        /// <summary>
        /// Evenement CheckChange pour la liste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bListView1_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            if (CheckChanged != null)
                CheckChanged(this, new EventArgs());
        }
        #endregion

        #region methodes obsolètes

        /// <summary>
        /// Retourne les libellés sélectionnés séparés par des sauts de ligne
        /// </summary>
        /// <returns></returns>
        public string GetSelected()
        {
            return this.Value;
        }

        #endregion

        /// <summary>
        /// Returns a new list of Source minus every element equal to any of Excepts; order is kept
        /// and duplicates not excluded are kept. Excepts entries must not be null, since Equals is
        /// called on them.
        /// </summary>
        static public List<object> ListRemove(System.Collections.IEnumerable Source, params object[] Excepts)
        {
            List<object> obj = new List<object>();
            foreach (object o in Source)
            {
                bool ajout = true;
                foreach (object exc in Excepts)
                {
                    if (exc.Equals(o))
                    {
                        ajout = false;
                        break;
                    }
                }
                if (ajout)
                {
                    obj.Add(o);
                }
            }
            return obj;
        }
    }
}
