using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using norteRo.Metier.Mouvement;
using DesignProgress;
using VegaControl;

namespace FicheStock.Modele
{
    /// <summary>
    /// Représenter un bloc photo sur la fenêtre Fiche de stock
    /// Un bloc photo peut être une photo mais cela peut aussi être un carré vide.
    /// Le carré vide est dans le cas ou le stock existe mais qu'il n'a pas de photo
    /// </summary>
    public partial class BlockPhoto : VUserControl
    {
        /// <summary>
        /// Shared by every tile and created on the first paint, so the visual style objects are
        /// built once rather than per tile.
        /// </summary>
        private static VisualStyleRenderer _RendererSelect;
        private static VisualStyleRenderer _RendererFocus;
        private static VisualStyleRenderer _RendererMFocus;

        private bool _MultiFocus;
        private List<BlockPhoto> _ListeSelect = null;
        private MetierModele.CritMod _CritMod;
        private MetierModele _MetierModele;

        /// <summary>
        /// Récupérer ou Affecter un état multisélect de ce block
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
           (System.ComponentModel.DesignerSerializationVisibility.Hidden)] 
        public bool MultiFocus
        {
            get
            {
                return _MultiFocus;
            }

            set
            {
                // Only a real change touches the list, so the same tile is never added twice or
                // removed when it is absent.
                if (_MultiFocus != value)
                {
                    _MultiFocus = value;

                    // A tile built with the parameterless constructor has no list, so only the
                    // flag changes.
                    if (_ListeSelect != null)
                    {
                        if (value == false)
                        {
                            if (_ListeSelect.IndexOf(this) >= 0)
                                _ListeSelect.Remove(this);
                        }
                        else
                        {
                            if (_ListeSelect.IndexOf(this) < 0)
                                _ListeSelect.Add(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// retourner ou affecter un libelle
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
           (System.ComponentModel.DesignerSerializationVisibility.Hidden)] 
        public string Libelle
        {
            get
            {
                return this.vName.Text;
            }

            set
            {
                this.vName.Text = value;
            }
        }

        /// <summary>
        /// Raised on a mouse press on either the photo or the caption, always with this tile as the
        /// sender.
        /// </summary>
        public event System.EventHandler EvMouseClique;

        /// <summary>
        /// Récupérer ou Affecter le numéro du Diaporama de Photo
        /// </summary>
        public Nullable<long> No_SequencePhoto
        {
            get
            {
                return this.diaporama1.NoDiaporama;
            }

            set
            {
                this.diaporama1.NoDiaporama = value;
            }
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public BlockPhoto() : base()
        {
            // Evenement selectable True
            this.SetStyle(ControlStyles.Selectable, true);

            // The Selectable style is set before the child controls are created so the tile itself
            // can take focus.
            InitializeComponent();
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public BlockPhoto(List<BlockPhoto> ListeSelect, 
                          MetierModele.CritMod CritMod, 
                          MetierModele MetierModele) : this()
        {
            // The list is shared with the other tiles; this tile only adds itself to it or removes
            // itself from it.
            _ListeSelect = ListeSelect;
            _CritMod = CritMod;
            _MetierModele = MetierModele;
        }

        /// <summary>
        /// Repaint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_RendererSelect == null)
                _RendererSelect = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Hot);

            if (_RendererFocus == null)
                _RendererFocus = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Pressed);

            if (_RendererMFocus == null)
                _RendererMFocus = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Default);

            // Drawing priority is focus first, then multi-selection, then hover, then the default
            // background.
            if (this.ContainsFocus)
            {
                _RendererFocus.DrawParentBackground(e.Graphics, this.DisplayRectangle, this);
                _RendererFocus.DrawBackground(e.Graphics, this.DisplayRectangle);
            }
            else if (_MultiFocus)
            {
                _RendererMFocus.DrawParentBackground(e.Graphics, this.DisplayRectangle, this);
                _RendererMFocus.DrawBackground(e.Graphics, this.DisplayRectangle);
            }
            else if (this.Bounds.Contains(this.Parent.PointToClient(Control.MousePosition)))
            {
                _RendererSelect.DrawParentBackground(e.Graphics, this.DisplayRectangle, this);
                _RendererSelect.DrawBackground(e.Graphics, this.DisplayRectangle);
            }
            else
            { 
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Evenement mouseleave
        /// </summary>
        private void BlockPhoto_MouseLeave(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Evenement mousemove
        /// </summary>
        private void BlockPhoto_MouseMove(object sender, MouseEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Evenement mouseEnter
        /// </summary>
        private void BlockPhoto_MouseEnter(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Evenement MouseDown
        /// </summary>
        private void diaporama1_MouseDown(object sender, MouseEventArgs e)
        {
            if (EvMouseClique != null)
                EvMouseClique(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// start focus du bloc
        /// </summary>
        private void BlockPhoto_Enter(object sender, EventArgs e)
        {
            // If Control, Shift or both are held, the multi-selection flag is left unchanged.
            // Otherwise the tile marks itself, and other tiles keep their own flags.
            if (ModifierKeys != Keys.Control &&
                ModifierKeys != Keys.Shift &&
                ModifierKeys != (Keys.Shift | Keys.Control))
                this.MultiFocus = true;

            this.Invalidate();
        }

        /// <summary>
        /// leave focus du bloc
        /// </summary>
        private void BlockPhoto_Leave(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// permet de forcer le select end sur ce block
        /// </summary>
        public void ForceSelectEnd()
        {
            // on replace le block en fin de liste
            if (_ListeSelect.IndexOf(this) >= 0)
            {
                // Moving the tile to the end makes it the last entry of the selection. A tile not
                // in the list is left unselected and nothing is drawn.
                _ListeSelect.Remove(this);
                _ListeSelect.Add(this);

                // on le place en select logique
                this.Select();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Evenement Diaporama Binded
        /// </summary>
        private void diaporama1_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
        {
            // Stores the bound photo set number on this tile's criterion. It needs the constructor
            // that supplies the criterion and the model.
            _MetierModele.SetCritModNoSequencePhoto(_CritMod.MagicCritMod, Source.GetNoDiaporama());
        }

        /// <summary>
        /// Cloner les données d'un block vers un autre block
        /// </summary>
        public void ClonePhoto(Traitment Source, 
                               BlockPhoto BlockPhoto)
        {
            // If the target tile is null, nothing is copied.
            if (BlockPhoto != null)
                this.diaporama1.ClonePhoto(Source, BlockPhoto.diaporama1);
        }

        /// <summary>
        /// Fermer le block utilisé
        /// </summary>
        public void Close()
        {
            // After Close, a later binding no longer writes the photo number back to the
            // criterion.
            this.diaporama1.DiaporamaBinded -= new SqlPhotosCollection.StdDiaporamaEvent(diaporama1_DiaporamaBinded);
        }
    }
}
