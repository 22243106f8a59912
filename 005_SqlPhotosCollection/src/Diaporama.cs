#region Intro  -  Utilisation :
//SPC                           :   SqlPhotosCollection - C#
//Date                          :   18/02/2008
//Date modif déclaration évts   :   Aout 2016
//Date de dernière modification :   Avril 2020
//Description                   :   Défilement de diapos des produits rattachés à un énregistrement.

#endregion

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using DesignProgress;
using piu_Systeme.Utilitaire;

namespace SqlPhotosCollection
{
    /// <summary>
    /// Diaporama SPC
    /// </summary>
    public class Diaporama : UserControl
    {
        /// <summary>
        /// Last load percentage for which vTimerAnim_Tick requested a repaint; comparing it with
        /// _PercentageLoad limits these repaints to moments when the progress value has changed.
        /// </summary>
        private int _OldP100 = 0;
        /// <summary>
        /// Fallback value for PhotosSizeMax, used while no business object is attached, for example
        /// during a database read when LoadCollection has set _MetierSequencePhoto to null.
        /// </summary>
        private int _PhotosSizeMax;
        /// <summary>
        /// Fallback for OnePictureOnly; LienMetierSequencePhoto copies this field onto every
        /// business object it attaches.
        /// </summary>
        private bool _OnePictureOnly = false;



        /// <summary>
        /// Taille maximum des photos permises avant insertion dans la base (photos plus grande redimensionnée). 0 = selon l'utilisateur.
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Taille maximum des photos permises avant insertion dans la base (photos plus grande redimensionnée). 0 = selon l'utilisateur.")]
        public int PhotosSizeMax
        {
            // The attached business object's value wins, so the getter reports what that object
            // will use; the field answers only while none is attached.
            get { return _MetierSequencePhoto != null ? _MetierSequencePhoto.PhotosSizeMax : _PhotosSizeMax; }
            set
            {
                // Both are written so the value survives in the field while the business object is
                // null between a read's start and its completion.
                if (_MetierSequencePhoto != null)
                   _MetierSequencePhoto.PhotosSizeMax = value; 
                _PhotosSizeMax = value;
            }
        }

        [Category("Comportement"), Browsable(true), Description("Sauvegarde automatiquement après chaque modification sur les photos"), DefaultValue(true)]
        public bool AutoSauvegarde
        {
            // AutoSauve reads this after every edit; when false, menu and drag-drop changes stay
            // in the business object and this control starts no database save.
            get { return _AutoSauvegarde; }
            set
            {
                _AutoSauvegarde = value;
            }
        }
        
        [Browsable(false)]
        public string TitleDiaporama
        {
            get
            {
                // Empty while no business object is attached, which includes the whole time a
                // database read is running.
                if (_MetierSequencePhoto != null)
                    return _MetierSequencePhoto.GetSequencePhotoNom();

                return "";
            }
        }
        /// <summary>
        /// Name that LienMetierSequencePhoto gives each business object it attaches; changing it
        /// does not rename a sequence that is already attached.
        /// </summary>
        public string TitleDiaporamaByDefault
        {
            get
            {
                return _TitleDefaultNameDiaporama;
            }

            set
            {
                _TitleDefaultNameDiaporama = value;
            }
        }

        

        public RepCommon.Constantes.RepPriorities RepPriorities
        {
            get
            {
                return _RepPriorities;
            }

            set
            {
                // The stored value is also reapplied by LienMetierSequencePhoto to every business
                // object attached later.
                _RepPriorities = value;
                if (_MetierSequencePhoto != null)
                    _MetierSequencePhoto.SetRepPriorities(value);
            }
        }

        [Browsable(false)]
        public System.Drawing.Image CurrentImage
        {
            get
            {
                // Null both before any photo is positioned and when the collection is empty.
                if (_CurrentPhoto != null)
                    return _CurrentPhoto.Image;
                return null;
            }
        }

        [Browsable(false)]
        public int Length
        {
            get
            {
                // Zero while no business object is attached; navigation and PositionCurrentPhoto
                // depend on this to fall back to "no photo".
                if (_MetierSequencePhoto != null)
                    return _MetierSequencePhoto.CountPhoto();
                return 0;
            }
        }

        /// <summary>
        /// Indique si l'object est en lecture sur la base
        /// </summary>
        [Browsable(false)]
        public RepMetier.CMetier.SqlPCState ReadStatus
        {
            get
            {
                // Flag set; OnPaint and timer_Tick test only its CMP_READING_BINARY bit. It
                // returns the enum default while no business object is attached.
                if (_MetierSequencePhoto != null)
                    return _MetierSequencePhoto.ReadStatus;
                return default(RepMetier.CMetier.SqlPCState);
            }
        }

        /// <summary>
        /// Indique que le diaporama peut être modifié
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Indique si l'utilisateur final peut modifier ou non le diaporama")]
        public DiaporamaModifiableState Modifiable
        {
            get { return _Modifiable; }
            set
            {
                // Invalidate asks for a repaint with the new setting.
                _Modifiable = value;
                this.Invalidate(); 
            }
        }

        /// <summary>
        /// Retourne le status pour la modif et selon ce que l'on peut lire dans le status précédemment défini
        /// </summary>
        [Browsable(false)]
        public bool IsModifiable
        {
            get
            {
                // Always gives true, Never gives false, and UserSettings defers to the current
                // user's on-line modification parameter.
                if (Modifiable == DiaporamaModifiableState.Always || (Modifiable == DiaporamaModifiableState.UserSettings && Parametre.CurrentUser.Params.Comportement.DiaporamaModificationEnLigne))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Cadence de défilement du diaporama en milliseconde
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Indique en ms le temps d'affichage d'une photo")]
        public int SlideTime
        {
            get
            {
                // Mirrors the setter: an interval equal to the user default (seconds × 1000) reads
                // back as 0. With a 3 s default, setting 0 or 3000 both store 3000 ms and both
                // read back as 0.
                if (timer.Interval == Parametre.CurrentUser.Params.Comportement.DiaporamaDefaultSlideTime * 1000)
                    return 0;
                return timer.Interval;
            }

            set
            {
                int interval = value;

                // Zero stands for the user's default slide time, converted here from seconds to
                // milliseconds.
                if (interval == 0)
                    interval = Parametre.CurrentUser.Params.Comportement.DiaporamaDefaultSlideTime * 1000;

                timer.Interval = interval;
            }
        }
        [Category("Comportement"), Browsable(true), Description("Indique que le diaporama ne doit accepter qu'une seule photo"), DefaultValue(false)]
        public bool OnePictureOnly
        {
            // Same pattern as PhotosSizeMax: the attached object's value wins, and the field is
            // kept in step for the periods when no object is attached.
            get { return _MetierSequencePhoto != null ? _MetierSequencePhoto.OnePictureOnly : _OnePictureOnly; }
            set
            {
                if (_MetierSequencePhoto != null)
                    _MetierSequencePhoto.OnePictureOnly = value;
                _OnePictureOnly = value;
            }
        }

        /// <summary>
        /// Index de la photo affichée
        /// </summary>
        [Browsable(false)]
        public int PhotoIndex
        {
            // Zero-based index into the list returned by GetPhotos; PositionCurrentPhoto brings it
            // back to 0 when it is out of range.
            get { return _IndexPhoto; }
        }

        /// <summary>
        /// Numéro de la collection de photos à afficher
        /// </summary>
        [Category("Comportement"), Browsable(false), Description("Numéro de la collection de photos à afficher"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long? NoDiaporama
        {
            get
            {
                // While a read is running, _MetierSequencePhoto is null, so the number last
                // requested is returned from _NoDiaporama.
                if (_MetierSequencePhoto != null)
                    return _MetierSequencePhoto.GetSequencePhotoNoSequencePhoto();
                return _NoDiaporama;
            }
            set
            {
                // Ignored in design mode; otherwise every assignment reloads, even one with the
                // same value, which is why SetNoDiaporama compares first.
                if (!Parametre.Params.DesignMode)
                {
                    _NoDiaporama = value;
                    LoadCollection(value);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// UTC start of the current database read; OnPaint draws no photo area for 200 ms after it.
        /// MinValue, set for empty collections, makes that delay already elapsed.
        /// </summary>
        private DateTime _DebLecture = DateTime.MinValue;

        /// <summary>
        /// Evènement se produisant lors de la sélection d'un nouveau diaporama par l'utilisateur pour l'objet visionné
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Evènement se produisant lors de la sélection d'un nouveau diaporama par l'utilisateur pour l'objet visionné")]
        public event StdDiaporamaEvent DiaporamaBinded;

        /// <summary>
        /// Evènement se produisant à la fin du Load
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Evènement se produisant lorsque le chargement du diaporama depuis la base est terminé")]
        public event StdDiaporamaEvent DiaporamaLoaded;

        /// <summary>
        /// Evènement se produisant après la sauvegarde
        /// </summary>
        [Category("Comportement"), Browsable(true), Description("Evènement se produisant après la sauvegarde")]
        public event EventHandler<EventArgsSequencePhoto> DiaporamaSqlSauve;
        
        #region Proprtiétés PrivateProtected


        /// <summary>
        /// Business object that is displayed and edited; it stays null between the start of a
        /// database read and that read's successful completion.
        /// </summary>
        protected MetierSequencePhoto _MetierSequencePhoto = null;
        /// <summary>
        /// Most recent object created by LoadCollection, _CreateVideMetier or ClonePhoto. Read
        /// completions compare against it to drop superseded reads, OnPaint draws the photo area
        /// only when it is set, and _PercentageLoad reads its progress.
        /// </summary>
        protected MetierSequencePhoto _MetierSequencePhotoEncoursDeLecture = null;
        private long? _NoDiaporama = null;
        private int _IndexPhoto = 0;
        /// <summary>
        /// _bPlay is toggled from the menu; _bPause is raised during menus, dialogs and incoming
        /// drags. timer_Tick needs _bPlay true and _bPause false to advance.
        /// </summary>
        private bool _bPlay = true;
        private bool _bPause = false;
        /// <summary>
        /// _bMouseDown is true while the left button is held; _bDragOut is true while this control
        /// is the source of a drag. The drag handlers test _bDragOut to ignore the control's own
        /// drag.
        /// </summary>
        private bool _bMouseDown = false;
        private bool _bDragOut = false;

        /// <summary>
        /// _CurrentPhoto is the photo on screen; _DragImg is the photo captured at mouse-down and
        /// later written out as a file if a drag starts.
        /// </summary>
        private MetierSequencePhoto.Photo _CurrentPhoto = null;
        private MetierSequencePhoto.Photo _DragImg = null;

        /// <summary>
        /// _StrOut is the message PaintErrorProcess shows when it gets no explicit text; in
        /// PaintMenu's second line, a non-empty _StrDragDropTitle takes precedence over
        /// _StrImgTitle.
        /// </summary>
        private string _StrOut = "";
        private string _StrDragDropTitle = "";
        private string _StrImgTitle = "";
        private string _TitleDefaultNameDiaporama = LoadResources.LoadPack.Translate("Diaporama");

        /// <summary>
        /// _key_anim_transition counts cross-fade frames from 0 up to _key_anim_maxkeys.
        /// _key_anim_menu counts banner slide frames and advances by 2 per PaintMenu call up to
        /// _key_menu_maxkeys.
        /// </summary>
        private int _key_anim_transition = 0;
        private int _key_anim_maxkeys = 40;
        private int _key_anim_menu = 0;
        private int _key_menu_maxkeys = 30;

        private bool _showMenu = false;

        /// <summary>
        /// Raw images the fade runs from (_Source_Img) and to (_Dest_Img); the _cmp bitmaps are the
        /// same images scaled to the control by RecomputeImgs.
        /// </summary>
        private Image _Source_Img;
        private Image _Dest_Img;

        private Bitmap _cmpSrc_Img;
        private Bitmap _cmpDst_Img;

        /// <summary>
        /// One attribute set and one matrix are reused for every frame; PaintImages changes only
        /// Matrix33, the alpha multiplier, before each draw.
        /// </summary>
        ImageAttributes imgAttr = new ImageAttributes();

        private ColorMatrix clrMatrix;
        /// <summary>
        /// Photo that was current when the context menu opened; the menu actions work on it rather
        /// than on whatever is displayed when they run.
        /// </summary>
        private MetierSequencePhoto.Photo _SavePhoto = null;

        private bool _AutoSauvegarde = true;

        private RepCommon.Constantes.RepPriorities _RepPriorities = RepCommon.Constantes.RepPriorities.ReadLocalWriteAll;

        /// <summary>
        /// Editing is off by default; Modifiable must be changed before the menu or drag-drop
        /// allows any change.
        /// </summary>
        private DiaporamaModifiableState _Modifiable = DiaporamaModifiableState.Never;

        #endregion


        #region Proprietytés lien

        //--------------------------------------------------------
        //------- LIAISON BASE DE DONNES AUTOMATIQUE -------------
        //--------------------------------------------------------

        private string _TableLien = "";
        /// <summary>
        /// Link target set by SetLien; SauveSequencePhoto passes it to the business object before
        /// every save.
        /// </summary>
        private string _NomRefLien = "";
        private long _NoRefLien = 0;
        /// <summary>
        /// True from the start of SauveSequencePhoto until its completion handler runs; while it is
        /// set, the popup hides the editing items.
        /// </summary>
        private bool _SauveEnCours = false;

        #endregion

        #region Composants

        /// <summary>
        /// Only timer and toolTip1 are created with this container, so Dispose releases them;
        /// vTimerAnim is stopped separately by the Disposed handler.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolTip toolTip1;
        private VegaControl.VMenuItem vMI_DiapoLecture;
        private VegaControl.VMenuItem vMISep2;
        private VegaControl.VMenuItem vMISaveImg;
        private VegaControl.VTimer vTimerAnim;
        private VegaControl.VMenuItem vMISep1;
        private VegaControl.VMenuItem vMIDelPhoto;
        private VegaControl.VMenuItem vMIAddPhoto;
        private VegaControl.VMenuItem vMIClearDiapo;
        private VegaControl.VMenuItem vMILienDiapo;
        protected VegaControl.VContextMenu vContextMenuStripSPC;
        private VegaControl.VMenuItem vMiSep0;
        private VegaControl.VMenuItem vMIApres;
        private VegaControl.VMenuItem vMiAvant;
        private VegaControl.VMenuItem vZoom;
        private VegaControl.VMenuItem vRename;

        #endregion

        #region handles Form

        /// <summary>
        /// Sets up owner-drawn double-buffered painting and the fade matrix, builds the components,
        /// then loads an empty collection (outside design mode) and positions the first photo.
        /// </summary>
        public Diaporama()
        {
            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // Resizing does not force a repaint; the Resize handler below rebuilds the scaled
            // bitmaps instead.
            this.SetStyle(ControlStyles.ResizeRedraw, false);

            // Starting above the maximum keeps OnPaint from drawing the banner, and PaintMenu from
            // advancing, until the mouse enters.
            _key_anim_menu = _key_menu_maxkeys+1;

            clrMatrix = new ColorMatrix();
            // Unit diagonal, so colours pass through unchanged; only the alpha term is varied per
            // frame.
            clrMatrix.Matrix00 = clrMatrix.Matrix11 = clrMatrix.Matrix22 = clrMatrix.Matrix44 = 1.0f;

            // Must run before the handlers below, which use vTimerAnim and the timers it creates.
            InitializeComponent();

            BorderStyle = BorderStyle.None;

            // -- redimensionner les control, des images
            this.Resize += new EventHandler(delegate(object sender, EventArgs e) { RecomputeImgs(); });
            
            //On lit les photos s'il y en a
            if(!Parametre.Params.DesignMode)
                LoadCollection(0);

            //On affiche la première
            PositionCurrentPhoto();

            //On arrête l'animation à la destruction
            this.Disposed += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    // vTimerAnim belongs to no container, so it is stopped here to end repaints of
                    // a disposed control.
                    vTimerAnim.Stop();
                });
        }

        /// <summary>
        /// Libère les ressources utilisées
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void Diaporama_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the flag means the pending 250 ms timer from MouseDown will find the button
            // released and start no drag.
            _bMouseDown = false;
        }

        private void Diaporama_MouseDown(object sender, MouseEventArgs e)
        {
            //Si on drag
            if( (e.Button & MouseButtons.Left)>0)
            {
                // Only the left button arms a drag. A one-shot 250 ms timer then checks whether
                // the button is still down, so a short click never starts a drag.
                _bMouseDown = true;
                _DragImg = null;
                if (_CurrentPhoto != null)
                    _DragImg = _CurrentPhoto;
                //On lance le timer
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Tick += new EventHandler(timer_dragOut_Tick);
                t.Interval = 250;
                t.Start();
            }
        }
       
        /// <summary>
        /// One-shot: the timer stops itself first. If the button is still held on a photo with an
        /// image, the image is written to a temporary JPEG and offered as a file drop.
        /// </summary>
        private void timer_dragOut_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Stop();
            if(_bMouseDown && _DragImg!=null && _DragImg.Image!=null)
            {
                _bDragOut = true;

                // The file is named from the photo number in the system temp folder, so dragging
                // the same photo again overwrites the same file.
                string file = System.IO.Path.GetTempPath() + string.Format("photo-{0}.jpg",_DragImg.No_Photo);
                LoadResources.LoadPack.HiResSaveImg(LoadResources.LoadPack.RetailImg(_DragImg.Image), file,ImageFormat.Jpeg);

                DragDropEffects result = DragDropEffects.None;
				try
				{
					// DoDragDrop blocks until the drop ends; result stays None if it throws, so
					// the finally block removes the file in that case as well.
					result = DoDragDrop(new DataObject(DataFormats.FileDrop, new string[] { file }), DragDropEffects.Move);
				}
				finally 
				{
					//Si aucun effet alors ce n'a pas été dropé au bon endroit on met fin au souffrance et on efface le fichier
					if (result == DragDropEffects.None)
						System.IO.File.Delete(file);
					
					// Reset in finally so DragEnter and DragDrop accept external drops again
					// however the drag ended.
					_bDragOut = false;
				}

            }
        }

        /// <summary>
        /// Runs every 1 ms. It repaints when the load percentage has changed, and keeps
        /// invalidating while the menu counter has not passed _key_menu_maxkeys or the transition
        /// counter has not passed _key_anim_maxkeys; each PaintImages call advances the transition,
        /// so it stops after 41 frames (0 to 40).
        /// </summary>
        private void vTimerAnim_Tick(object sender, EventArgs e)
        {
            if (_OldP100 != _PercentageLoad)
            {
                _OldP100 = _PercentageLoad;
                Invalidate();
            }
            if (_key_anim_menu <= _key_menu_maxkeys || _key_anim_transition <= _key_anim_maxkeys)
                Invalidate(true);
        }

        private void Diaporama_MouseEnter(object sender, EventArgs e)
        {
            // Restarting the counter at 0 makes PaintMenu slide the banner in from the bottom
            // edge.
            _showMenu = true;
            _key_anim_menu = 0;
        }

        private void Diaporama_MouseLeave(object sender, EventArgs e)
        {
            _showMenu = false;
            // With _showMenu false, the restarted counter makes PaintMenu slide the banner back
            // out over the same frames.
            _key_anim_menu = 0;
        }

        private void Diaporama_DoubleClick(object sender, EventArgs e)
        {
            // Opens the zoom window only when a current photo with an image exists.
            Image img = null;
            if (_CurrentPhoto != null)
                img = _CurrentPhoto.Image;
            if (img != null)
                ZoomOn(img);
        }
       
        #endregion

        #region Dessin

        /// <summary>
        /// Draws the photo area, the banner and the border. The photo area is drawn only when a
        /// reading object exists and more than 200 ms have passed since the read began, so a quick
        /// load shows no progress bar; a paint 150 ms after the start draws only the banner and
        /// border.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Préparation à la lecture différé
            if (_MetierSequencePhotoEncoursDeLecture!=null && (System.DateTime.UtcNow - _DebLecture).TotalMilliseconds > 200)
            {
                // Non-zero sequence: the data comes from the database, so the binary-read flag
                // decides between the image, an error text and the progress bar.
                if ((_MetierSequencePhotoEncoursDeLecture.GetSequencePhotoNoSequencePhoto() != 0))
                {
                    // Binary read done. An image is shown if one is scaled; otherwise an empty
                    // collection shows _StrOut, and a collection with photos but no image shows a
                    // message chosen by _IsTLR.
                    if ((ReadStatus & RepMetier.CMetier.SqlPCState.CMP_READING_BINARY) > 0)
                    {
                        if (_cmpDst_Img != null)
                            PaintImages(e.Graphics);
                        else
                        {
                            if (_MetierSequencePhoto.CountPhoto() == 0)
                                PaintErrorProcess(e.Graphics);
                            else
                                PaintErrorProcess(e.Graphics, (_IsTLR ? "Photo non disponible !" : "La photo n'a pas encore été rappatriée du serveur central !"));
                        }
                    }
                    else
                    {
                        // Binary data still arriving: draw the text and the progress bar from
                        // _PercentageLoad.
                        PaintLoadingProcess(e.Graphics);
                    }
                }
                else if (Length == 0 && _cmpDst_Img == null)
                    PaintErrorProcess(e.Graphics);
                else
                {
                    if (_cmpDst_Img != null)
                        PaintImages(e.Graphics);
                    else
                        PaintErrorProcess(e.Graphics); 
                }
            }

            //Toile menu
            if (_showMenu || _key_anim_menu < _key_menu_maxkeys)
            {
                // Drawn while the mouse is over the control, and after it leaves until the
                // slide-out counter reaches its maximum.
                PaintMenu(e.Graphics);
            }

            // Width and height are reduced by one because DrawRectangle's outline covers one pixel
            // more than the rectangle size.
            Rectangle r = this.ClientRectangle;
            r.Height--;
            r.Width--;            
            e.Graphics.DrawRectangle(new Pen(SystemBrushes.ControlDark), r);
        }

        #region Chargement
        private int _PercentageLoad
        {
            get
            {
                // Zero without a reading object, so the progress bar is empty before a read
                // starts.
                if (_MetierSequencePhotoEncoursDeLecture != null)
                    return _MetierSequencePhotoEncoursDeLecture.PercentageLoad;
                return 0;
            }
        }


        /// <summary>
        /// An explicit message is drawn in crimson; otherwise _StrOut is drawn in ForeColor, or in
        /// ControlDark when ForeColor is the default ControlText. The text is centred in the client
        /// area.
        /// </summary>
        private void PaintErrorProcess(Graphics g, string errMsg = null)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Brush b = new SolidBrush(errMsg != null ? Color.Crimson : (ForeColor == SystemColors.ControlText ? SystemColors.ControlDark : ForeColor));
            g.DrawString(
                errMsg == null ? _StrOut : errMsg, Font, b, 
                ClientRectangle, sf);
        }

        private void PaintLoadingProcess(Graphics g)
        {            
            // The bar is a third of the width, centred, 12 px high; the text is centred in the
            // area above the bottom 32 px, the banner's height.
            Rectangle rects = new Rectangle( Width / 3, (Height - 12) / 2, Width / 3, 12);
            Rectangle rect = new Rectangle(0,0,Width, Height-32);
            StringFormat sf = new StringFormat();
            
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            Color fore = ForeColor;
            if(ForeColor == SystemColors.ControlText)
                fore = SystemColors.ControlDark;
            else
                fore = ForeColor;

            Brush b = new SolidBrush(fore);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.DrawString(LoadResources.LoadPack.Translate("Chargement en cours..."), Font, b, rect, sf);
            
            //Bordure de la barre de chargement
            g.DrawRectangle(new Pen(b), rects);
            //Contenu de la barre de chargement
            Rectangle rectfull = new Rectangle(rects.X + 2, rects.Y + 2, (rects.Width - 4) * _PercentageLoad / 100, rects.Height - 3);
            // Fill width and fill alpha both scale with the percentage. At a width of 176 the bar
            // is 58 px; at 50 % the fill is (58-4)*50/100 = 27 px wide with alpha 50*255/100 =
            // 127.
            b = new SolidBrush(Color.FromArgb(_PercentageLoad * 255 / 100, fore));
            g.FillRectangle(b, rectfull);
        }
        #endregion 

        #region Images
        /// <summary>
        /// Renvoi une image retaillée aux dimensions requises en rajoutant du noir si le ratio n'est pas respecté
        /// </summary>
        /// <param name="Img"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Bitmap GetScaledImg(Image Img, int width, int height)
        {
            // A null image or a zero dimension yields null, which OnPaint treats as "no image" and
            // answers with a message.
            if (Img == null || width == 0 || height == 0)
                return null;

            Bitmap BigImg = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics big = Graphics.FromImage(BigImg);
            try
            {
                // The ControlDark fill forms the bars left around an image whose ratio differs
                // from the control's.
                big.FillRectangle(SystemBrushes.ControlDark, new Rectangle(0, 0, width, height));
                if (Img != null)
                {
                    // Fit to width first, then to height if too tall. An 800×600 image in 176×206
                    // has ratio 1.333: width 176, height 132, centred at (0, 37).
                    float ratio = (float)Img.Width / (float)Img.Height;
                    int imgwidth = width;

                    int imgheight = (int)(imgwidth / ratio);

                    // Too tall at full width: fit to height and derive the width from the ratio
                    // instead.
                    if (imgheight > height)
                    {
                        imgheight = height;
                        imgwidth = (int)(imgheight * ratio);
                    }
                    Rectangle rectdestimg = new Rectangle((width - imgwidth) / 2, (height - imgheight) / 2, imgwidth, imgheight);
                    big.DrawImage(Img, rectdestimg);
                }
            }
            finally
            {
                big.Dispose();
            }

            return BigImg;
        }
        private void RecomputeImgs()
        {
            // When source and destination are the same Image, both fields get the same bitmap;
            // PaintImages tests that reference equality to skip the fade.
            this._cmpSrc_Img = GetScaledImg(_Source_Img, this.Width, this.Height);
            if (_Source_Img != _Dest_Img)
                this._cmpDst_Img =
                    GetScaledImg(_Dest_Img, this.Width, this.Height);
            else
                this._cmpDst_Img = this._cmpSrc_Img;
        }
        /// <summary>
        /// Affiche un image centré sur le control
        /// </summary>
        /// <param name="g"></param>
        private void PaintImages(Graphics g)
        {
            // Cross-fade while frames remain and the two bitmaps differ: source alpha falls as
            // destination alpha rises. At frame 10 of 40 the source is drawn at 0.75 and the
            // destination at 0.25.
            if (_key_anim_transition < _key_anim_maxkeys && this._cmpDst_Img != this._cmpSrc_Img)
            {                
                float opacitysrc = 1.0f - (float)_key_anim_transition / (float)_key_anim_maxkeys;
                float opacitydst = (float)_key_anim_transition / (float)_key_anim_maxkeys;

                if (this._cmpSrc_Img != null)
                {
                    // The shared attributes are reset before each draw, so the destination must be
                    // set after the source has been drawn.
                    this.clrMatrix.Matrix33 = opacitysrc;
                    this.imgAttr.SetColorMatrix(this.clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                    g.DrawImage(this._cmpSrc_Img, this.ClientRectangle, 0, 0, this._cmpSrc_Img.Width, this._cmpSrc_Img.Height, GraphicsUnit.Pixel, this.imgAttr);
                }
                this.clrMatrix.Matrix33 = opacitydst;
                this.imgAttr.SetColorMatrix(this.clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                g.DrawImage(this._cmpDst_Img, this.ClientRectangle, 0, 0, this._cmpDst_Img.Width, this._cmpDst_Img.Height, GraphicsUnit.Pixel, this.imgAttr);
                
                // One frame per paint; vTimerAnim keeps invalidating until the counter passes
                // _key_anim_maxkeys.
                _key_anim_transition++;                 
            }
            else
            {
                // The counter still advances here so that it passes the limit and vTimerAnim stops
                // requesting repaints. OnPaint calls this only when _cmpDst_Img is not null.
                _key_anim_transition++;
                g.DrawImage(this._cmpDst_Img, ClientRectangle);
            }
        }

        /// <summary>
        /// Dessine le menu lorsqu'on passe la souris dessus
        /// </summary>
        private void PaintMenu(Graphics g)
        {
            // Banner 32 px high; top is measured from the client area's bottom edge.
            int height = 32;
            int top = 0;

            if(_key_anim_menu<_key_menu_maxkeys)
            {
                // Advances 2 per paint, so a slide from 0 to 30 takes 15 paints.
                _key_anim_menu += 2;
            }            

            // Sliding in, top moves from the bottom edge up 32 px; at counter 16 of 30, top =
            // Height - (int)(32*16/30) = Height - 17. Sliding out runs the same frames in reverse.
            if (_showMenu)            
                top = ClientRectangle.Height - (int)(height * ((float)_key_anim_menu / (float)_key_menu_maxkeys));
            else
                top = ClientRectangle.Height - (int)(height * ((float)(_key_menu_maxkeys-_key_anim_menu) / (float)_key_menu_maxkeys));

            // Semi-transparent black band with semi-transparent white text (alpha 150) so the
            // photo stays visible under the banner.
            Brush b = new SolidBrush(Color.FromArgb(150, 0, 0, 0));
            Brush Bwhite = new SolidBrush(Color.FromArgb(150, 255, 255, 255));
            Font BoldF = new Font(Font, FontStyle.Bold);


            g.FillRectangle(b, new Rectangle(0, top, ClientRectangle.Width, height));

            

            StringFormat stringformat = new StringFormat();
            stringformat.FormatFlags = StringFormatFlags.NoWrap;
            stringformat.Trimming = StringTrimming.EllipsisCharacter;
            stringformat.Alignment = StringAlignment.Near;
            stringformat.LineAlignment = StringAlignment.Far;
            // The band is split into two lines: the upper half holds the sequence name aligned to
            // its bottom, the lower half holds the status text aligned to its top.
            Rectangle stringrole = new Rectangle(8, top, ClientRectangle.Width-16, height/2);
            String ss = (_MetierSequencePhoto != null ? _MetierSequencePhoto.GetSequencePhotoNom() : "");
            g.DrawString(ss, BoldF, Bwhite, stringrole, stringformat);

            stringformat.LineAlignment = StringAlignment.Near;
            stringrole.Y += height / 2;

            // A drag message replaces the "Image n sur m" text while a drag is over the control.
            if (_StrDragDropTitle != "")
                ss = _StrDragDropTitle;
            else
                ss = _StrImgTitle;

            g.DrawString(ss, Font, Bwhite, stringrole, stringformat);
        }
        #endregion

        #endregion

    
        #region Diaporama

        /// <summary>
        /// Resets the display state. A null or 0 number attaches an empty business object at once;
        /// any other number starts an asynchronous database read in a Traitment, and the result is
        /// attached only if no newer load has started in the meantime.
        /// </summary>
        public void LoadCollection(long? NoCollection)
        {
            // _IsTLR keeps its previous value when no replicator service is available.
            RepClient.RepMessaging.RepServerInfos ServiceRepInfos = LienSGBDM.SGBDM.Replicateur != null ? LienSGBDM.SGBDM.Replicateur.CurrentService : null;
            if (ServiceRepInfos != null)
                _IsTLR =  ServiceRepInfos.IsMasterRep;

            _StrOut = LoadResources.LoadPack.Translate("Aucune photo dans le diaporama !");
            _OldP100 = 0;
            // Clearing the scaled image and the current photo makes OnPaint show progress or a
            // message instead of the previous sequence.
            _cmpDst_Img = null;
            _IndexPhoto = 0;
            _CurrentPhoto = null;
            
            if (NoCollection == 0 || NoCollection==null)
            {
                // MinValue puts the 200 ms paint delay already in the past, so the empty state
                // shows immediately.
                _DebLecture = System.DateTime.MinValue;
                _CreateVideMetier();
            }
            else
            {
                //On vide les photos et on enregistre pour repasser dessus après le traitement
                _MetierSequencePhoto = null;
                //S'il y des photos on les lis depuis la base
                MetierSequencePhoto metierLecture = new MetierSequencePhoto(Parametre.CurrentUser.Params);
                // Recorded as the current read; the completion handler compares identity with this
                // field.
                _MetierSequencePhotoEncoursDeLecture = metierLecture;

                _DebLecture = System.DateTime.UtcNow;

                // The progress window is the hosting form, or the application's main window when
                // the control is not placed on one.
                Form w = this.FindForm();
                if (w == null)
                    w = AvForm.WindowsManager.Manager.MainWindow;
                Traitment t = new Traitment();
                t.QuietTime = -1;
                t.TraitmentProc +=delegate(Traitment Source, TemplateObjet.ProgressStats Stats) {
                        // Runs inside the Traitment with the sequence number passed as a string.
                        metierLecture.Load(new LienSGBDM.ContexteFrontEnd(Source), NoCollection.ToString());
                };

                // Appel sur fin de l'initialisation de données
                t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled) {
                    // A read superseded by a newer one is ignored.
                    if (metierLecture != _MetierSequencePhotoEncoursDeLecture)
                        return;
                    // On success the read object is attached, settings are reapplied, the first
                    // photo is positioned and DiaporamaLoaded is raised through
                    // LoadHaveBeenCompleted.
                    if (Error == null)
                    {
                        _MetierSequencePhoto = metierLecture;
                        _MetierSequencePhoto.PhotosSizeMax = PhotosSizeMax;
                        LienMetierSequencePhoto(_MetierSequencePhoto);
                        if (_MetierSequencePhoto.CountPhoto() == 0)
                            _StrOut = LoadResources.LoadPack.Translate("Aucune photo dans le diaporama !");
                        LoadHaveBeenCompleted();
                    }
                    else
                    {
                        // On failure the error text goes into _StrOut and an empty object is
                        // attached, so the control stays usable and shows the error.
                        _StrOut = LoadResources.LoadPack.StringFormat("Erreur dans le chargement du diaporama ({0}) !", Error);
                        _CreateVideMetier();
                    }
                });

                // Returns without waiting; both handlers above run later.
                t.BeginExecute(w);

            }
        }

        //Création d'un metier vide
        private void _CreateVideMetier()
        {
            // Both fields point to the new object, so any read still running fails the identity
            // check in its completion handler and is ignored.
            _MetierSequencePhotoEncoursDeLecture = new MetierSequencePhoto(Parametre.CurrentUser.Params);
            _MetierSequencePhoto = _MetierSequencePhotoEncoursDeLecture;
            _MetierSequencePhoto.PhotosSizeMax = PhotosSizeMax;
            LienMetierSequencePhoto(_MetierSequencePhoto);
            LoadHaveBeenCompleted();
        }

        /// <summary>
        /// Fonction de sélection d'un no sur le diaporama
        /// </summary>
        /// <param name="NoDiaporama"></param>
        public void SetNoDiaporama(long? NoDiaporama)
        {

            // A non-null number reloads only when it differs from the current one; null maps to 0,
            // which always reloads as an empty collection.
            if (NoDiaporama != null)
            {
                if (NoDiaporama != this.NoDiaporama)
                    this.NoDiaporama = Convert.ToInt64(NoDiaporama);
            }
            else
                this.NoDiaporama = 0;
        }
        /// <summary>
        /// Fonction de lecture du NoDiaporama transformé en string pour être envoyé dans la base avec paramétrage
        /// </summary>
        /// <returns></returns>
        public string GetNoDiaporama()
        {
            // 0 gives "%nil%"; a null number gives the empty string that a null Nullable's
            // ToString returns.
            if (NoDiaporama == 0)
                return "%nil%"; else
                return NoDiaporama.ToString();
        }

        /// <summary>
        /// Indique le No de critmod pour le lier dans la base
        /// </summary>
        /// <param name="No_Reference"></param>
        public void SetCritmodReference(String No_Reference)
        {
            // An empty reference is ignored; otherwise the string overload of SetLien parses it
            // with Convert.ToInt64, which throws on non-numeric text.
            if (No_Reference != "")
                SetLien("critmod", "no_critmod", No_Reference);
        }

        /// <summary>
        /// Lie avec sauvegarde du metier dans une réféfrence automatiquement     
        /// **Patch en compatibilité avec appel précédent
        ///<param name="Table">Nom de la table</param>
        ///<param name="NomNoRef">Nom de la colonne référence dans la table de liaison</param>
        ///<param name="NoRef"> Numéro de la référence dans la table de liaison</param>
        /// </summary>
        public void SetLien(string Table, string NomRef, long NoRef)
        {
            //Patch en compatibilité avec appel précédent
            _TableLien = Table;
            // Only stored here; SauveSequencePhoto applies the link before every save.
            _NomRefLien = NomRef;
            _NoRefLien = NoRef;
        }

        /// <summary>
        /// Lie avec sauvegarde du metier dans une réféfrence automatiquement
        /// </summary>
        public void SetLien(string Table, string NomRef, string NoRef)
        {
            //Patch en compatibilité avec appel précédent
            SetLien(Table, NomRef, Convert.ToInt64(NoRef));
        }

        /// <summary>
        /// Permet de cloner le diaporama s'il y aconnecté
        /// </summary>
        /// <param name="MetierSequencePhoto"></param>
        public void ClonePhoto(Traitment Source, MetierSequencePhoto MetierSequencePhoto)
        {

            // The clone becomes both the reading and the displayed object, so pending reads are
            // ignored. It is saved at once when AutoSauvegarde is on, and DiaporamaBinded is
            // queued through BeginInvoke to run later on the control's thread.
            _MetierSequencePhotoEncoursDeLecture = MetierSequencePhoto.Clone();
            _MetierSequencePhoto = _MetierSequencePhotoEncoursDeLecture;
            _MetierSequencePhoto.PhotosSizeMax = PhotosSizeMax;
            LienMetierSequencePhoto(_MetierSequencePhoto);
            AutoSauve();
            LoadHaveBeenCompleted();
            BeginInvoke(new ThreadStart(delegate { if (DiaporamaBinded != null) DiaporamaBinded(this); }));
        }


        public void ClonePhoto(Traitment Source, Diaporama Diaporama)
        {
            // Nothing happens when the other control has no attached object, for example while its
            // read is still running.
            MetierSequencePhoto met = Diaporama._MetierSequencePhoto;
            if (met != null)
                ClonePhoto(Source, met);
        }


        private void LienMetierSequencePhoto(MetierSequencePhoto MetierSequencePhoto)
        {
            // Applies the stored fallback settings and the default name to the newly attached
            // object.
            if (MetierSequencePhoto != null)
            {
                MetierSequencePhoto.SetRepPriorities(_RepPriorities);
                MetierSequencePhoto.OnePictureOnly = _OnePictureOnly;
                MetierSequencePhoto.SetSequencePhotoNom(_TitleDefaultNameDiaporama);
            }
        }

        /// <summary>
        /// Remise a jour de l'objet qui venait d'être remplie
        /// </summary>
        private void LoadHaveBeenCompleted()
        {
            // DiaporamaLoaded is not raised for sequence 0; a null number compares unequal to 0,
            // so the event is raised in that case.
            PositionCurrentPhoto();
            if (DiaporamaLoaded != null && NoDiaporama != 0)
                DiaporamaLoaded(this);
        }

        public void GoToNextPhoto()
        {
            // Wraps forward: with 3 photos at index 2, the next index is 0.
            _IndexPhoto++;
            if (_IndexPhoto >= Length)
                _IndexPhoto = 0;
            PositionCurrentPhoto();
        }


        public void GoToPreviousPhoto()
        {
            // Wraps backward to the last photo; with an empty collection this gives -1, which
            // PositionCurrentPhoto resets to 0.
            _IndexPhoto--;
            if (_IndexPhoto < 0)
                _IndexPhoto = Length - 1;
            PositionCurrentPhoto();
        }

        public void GoToPhoto(int Index)
        {
            // Any out-of-range index falls back to the first photo rather than throwing.
            _IndexPhoto = Index;
            if (_IndexPhoto < 0 || _IndexPhoto >= Length)
                _IndexPhoto = 0;
            PositionCurrentPhoto();
        }

        /// <summary>
        /// Non-modal window owned by the hosting form.
        /// </summary>
        public void ZoomOn(System.Drawing.Image Img)
        {
            (new PhotoZoomForm(Img) { Owner = FindForm() }).Show();
        }

        public void PositionCurrentPhoto()
        {
            //On reset l'anim
            _key_anim_transition = 0;

            // The photo shown so far becomes the fade source, and resetting the counter above
            // restarts the transition toward the newly positioned photo.
            if (_CurrentPhoto != null)            
                _Source_Img = _CurrentPhoto.Image;
            else
                _Source_Img = null;

            // Clamps the index; after this, index < Length holds whenever the collection is
            // non-empty.
            if (_IndexPhoto >= Length || _IndexPhoto < 0)
                _IndexPhoto = 0;
            if (_IndexPhoto < Length)
            {
                if (_MetierSequencePhoto != null)
                {
                    // Indexed directly; the index is in range because of the clamp above and
                    // Length being non-zero.
                    List<MetierSequencePhoto.Photo> phtos = _MetierSequencePhoto.GetPhotos();
                    _CurrentPhoto = phtos[_IndexPhoto];
                    _StrImgTitle = LoadResources.LoadPack.StringFormat("Image {0} sur {1}", _IndexPhoto + 1, Length);
                    _Dest_Img = _CurrentPhoto.Image;
                }
            }
            else
            {
                // Empty collection: the hint depends on IsModifiable, and the null destination
                // makes OnPaint show a message.
                if (IsModifiable)
                    _StrImgTitle = LoadResources.LoadPack.Translate("Déposez une photo ici pour l'ajouter au diaporama !");
                else
                    _StrImgTitle = LoadResources.LoadPack.Translate("Ce diaporama ne contient pas d'image.");

                _CurrentPhoto = null;
                _Dest_Img = null;
            }
            // Rebuilds both scaled bitmaps; they share one bitmap when source and destination are
            // the same image, which skips the fade.
            RecomputeImgs();
        }


        #endregion

        #region handles Components

        /// <summary>
        /// Advances only while playing, not paused, not dragging out, after the previous fade has
        /// finished, when the binary data is loaded or the sequence is 0, and when photos exist;
        /// the tick interval comes from SlideTime.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            //Si diaporama non lié, ou lecture binaire effectuée
            if (_bPlay && !_bPause && !_bDragOut && _key_anim_transition >= _key_anim_maxkeys && 
                ((NoDiaporama != 0 && (ReadStatus & RepMetier.CMetier.SqlPCState.CMP_READING_BINARY) > 0) || NoDiaporama == 0)
                && Length > 0)
            {
                GoToNextPhoto();
            }
        }
        /// <summary>
        /// Ouvrir le menu
        /// </summary>
        void vContextMenuStripSPC_Popup(object sender, EventArgs e)
        {
            // Pauses the slideshow while the menu is open. If the fade source differs from the
            // current photo, the source is reset to it and the control repainted at once.
            _bPause = true;
            if (_CurrentPhoto != null && _Source_Img != _CurrentPhoto.Image)
            {
                _Source_Img = _CurrentPhoto.Image;
                Refresh();
            }
            // Snapshot that the menu actions work on.
            this._SavePhoto = _CurrentPhoto;
            long? NoDiaporama = this.NoDiaporama;


            if (_bPlay)
                vMI_DiapoLecture.Text = LoadResources.LoadPack.Translate("&Arrêter le défilement");
            else
                vMI_DiapoLecture.Text = LoadResources.LoadPack.Translate("&Lecture du diaporama");

            if (OnePictureOnly)
                vMIAddPhoto.Text = LoadResources.LoadPack.Translate("&Remplacer la photo...");
            else
                vMIAddPhoto.Text = LoadResources.LoadPack.Translate("A&jouter une photo...");



            // A null number compares false here, so clear and rename stay disabled until a saved
            // sequence is attached.
            if (NoDiaporama > 0 && _MetierSequencePhoto != null)
            {
                vMIClearDiapo.Enabled = true;
                vRename.Enabled = true;
            }
            else
            {
                vMIClearDiapo.Enabled = false;
                vRename.Enabled = false;
            }

            // Reordering is offered only when there are at least two photos.
            if (Length > 1)
            {
                vMIApres.Visible = true;
                vMiAvant.Visible = true;
                vMiSep0.Visible = true;
            }
            else
            {
                vMIApres.Visible = false;
                vMiAvant.Visible = false;
                vMiSep0.Visible = false;
            }

            if (Length == 0)
                vMI_DiapoLecture.Enabled = false;
            else
                vMI_DiapoLecture.Enabled = true;


            if (_SavePhoto != null)
            {
                vMISaveImg.Enabled = true;
                vMIDelPhoto.Enabled = true;
                vZoom.Enabled = true;
            }
            else
            {
                vMISaveImg.Enabled = false;
                vMIDelPhoto.Enabled = false;
                vZoom.Enabled = false;
            }

            // Removing the link needs a non-zero sequence and an attached business object.
            if (NoDiaporama == 0 || _MetierSequencePhoto == null)
                vMILienDiapo.Enabled = false;
            else
                vMILienDiapo.Enabled = true;

            //Gestion des options de modif
            if (IsModifiable && !_SauveEnCours)
            {
                // Editing items are hidden when editing is not allowed or a save is running; the
                // enabled states set above still apply once they are shown again.
                vMILienDiapo.Visible = true;
                vMIDelPhoto.Visible = true;
                vMIAddPhoto.Visible = true;
                vMISep1.Visible = true;
                vMISep2.Visible = true;
                vMIClearDiapo.Visible = true;
                vMISaveImg.Visible = true;
            }
            else
            {
                vMILienDiapo.Visible = false;
                vMIDelPhoto.Visible = false;
                vMIAddPhoto.Visible = false;
                vMISep1.Visible = false;
                vMISep2.Visible = false;
                vMIClearDiapo.Visible = false;
                vMISaveImg.Visible = false;
            }
        }
        /// <summary>
        /// Ferme le menu
        /// </summary>
        void vContextMenuStripSPC_Collapse(object sender, EventArgs e)
        {
            // Resumes the slideshow when the menu closes.
            _bPause = false;

        }

        /// <summary>
        /// timer_Tick checks _bPlay on every tick, so the change applies from the next tick.
        /// </summary>
        private void lectureDuDiaporamaToolStripMenuItem_Click(object sender, EventArgs e)
        {

            //On active le défilement
            _bPlay = !_bPlay;
        }


        private void enregistrerLimageSousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Paused during the dialog; the finally block resumes even if saving throws.
            _bPause = true;
            try
            {
                if (_SavePhoto != null && _SavePhoto.Image != null)
                {
                    //Ouverture du fichier
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.RestoreDirectory = true;
                    // The default file name is built from the photo number, the same pattern used
                    // for drag-out files.
                    saveFileDialog1.FileName = "photo-" + _SavePhoto.No_Photo.ToString() + ".jpg";
                    saveFileDialog1.CheckPathExists = true;
                    saveFileDialog1.DefaultExt = ".jpg";
                    saveFileDialog1.Filter = @"Image JPEG|*.jpg";
                    saveFileDialog1.FilterIndex = 0;
                    saveFileDialog1.OverwritePrompt = true;
                    saveFileDialog1.Title = LoadResources.LoadPack.Translate("Enregistrer cette photo sous...");

                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        LoadResources.LoadPack.HiResSaveImg(LoadResources.LoadPack.RetailImg(_SavePhoto.Image), saveFileDialog1.FileName, ImageFormat.Jpeg);
                    }
                }
            }
            finally
            {
                _bPause = false;

            }
        }

        /// <summary>
        /// Moves the menu photo one place with +1 and increments the index along with it, so the
        /// same photo stays selected after the save refreshes the display.
        /// </summary>
        private void vMiAvant_Click(object sender, EventArgs e)
        {
            _bPause = true;
            if (_SavePhoto != null && _SavePhoto.Image != null && _MetierSequencePhoto != null)
            {
                _MetierSequencePhoto.SetSequencePhotoPhotoPosition(_SavePhoto.MagicRef, +1);
                _IndexPhoto++;
                AutoSauve();
            }
            _bPause = false;
        }

        /// <summary>
        /// Opposite direction with -1; here the index moves even when no business object is
        /// attached.
        /// </summary>
        private void vMIApres_Click(object sender, EventArgs e)
        {
            _bPause = true;
            if (_SavePhoto != null && _SavePhoto.Image != null)
            {
                if (_MetierSequencePhoto != null)
                    _MetierSequencePhoto.SetSequencePhotoPhotoPosition(_SavePhoto.MagicRef, -1);
                _IndexPhoto--;
                AutoSauve();
            }
            _bPause = false;
        }

        /// <summary>
        /// Adds every selected file. The index is set to the old count, just past the existing
        /// photos, so the display moves to the newly added position once ReStartAnime positions it.
        /// </summary>
        private void vMIAddPhoto_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (OnePictureOnly)
                dlg.Title = LoadResources.LoadPack.Translate("Remplacer l'image par...");
            else
                dlg.Title = LoadResources.LoadPack.Translate("Ajouter une image au diaporama...");
            dlg.RestoreDirectory = true;
            dlg.Multiselect = true;
            dlg.AddExtension = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".jpg";

            dlg.Filter = @"Image JPEG|*.jpg|Image BitMaP|*.bmp|Image PNG|*.png|Image GIF|*.gif";
            dlg.FilterIndex = 0;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string file = "";
                try
                {
                    if (_MetierSequencePhoto != null)
                    {
                        // The slide timer is off during the adds so a tick cannot move the index.
                        // ReStartAnime then shows the result without a fade before the timer
                        // resumes.
                        timer.Enabled = false;
                        _IndexPhoto = this.Length;
                        foreach (string filename in dlg.FileNames)
                        {
                            file = filename;
                            _MetierSequencePhoto.AddPhoto(filename);
                        }
                        ReStartAnime();
                        timer.Enabled = true;

                        AutoSauve();
                    }
                }
                catch
                {
                    // Any exception ends the loop, so files after the failing one are not added;
                    // the banner shows a message while the mouse is over the control.
                    _StrDragDropTitle = LoadResources.LoadPack.StringFormat("Photo incompatible!", System.IO.Path.GetFileName(file));
                }
            }
        }

        private void vMIDelPhoto_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, then deletes by MagicRef the photo captured when the menu
            // opened.
            if (_SavePhoto != null)
            {
                if (MessageBox.Show(LoadResources.LoadPack.Translate("Souhaitez-vous réellement effacer cette photo du diaporama ?"), 
                    LoadResources.LoadPack.Translate("Attention!"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    if (_MetierSequencePhoto != null)
                    {
                        _MetierSequencePhoto.DeletePhoto(_SavePhoto.MagicRef);
                        AutoSauve();
                    }
                }
            }
        }

       
        private void vMIClearDiapo_Click(object sender, EventArgs e)
        {
            // No null check on the business object; the popup enables this item only when an
            // object is attached to a non-zero sequence.
            if (MessageBox.Show(LoadResources.LoadPack.Translate("Vous êtes sur le point d'effacer toutes les photos du diaporama. Etes-vous sûr de vouloir continuer ?"), 
                LoadResources.LoadPack.Translate("Attention!"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                _MetierSequencePhoto.DeleteAllPhoto();
                AutoSauve();
            }
        }

        private void vMILienDiapo_Click(object sender, EventArgs e)
        {

            // The same popup guard applies: the item is enabled only with an attached object and a
            // non-zero sequence.
            if (MessageBox.Show(LoadResources.LoadPack.Translate("Vous êtes sur le point d'effacer le lien avec l'enregistrement. Etes-vous sûr de vouloir continuer ?"), 
                LoadResources.LoadPack.Translate("Attention!"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                _MetierSequencePhoto.DeleleSequencePhoto();
                AutoSauve();
            }
        }

        private void vRename_Click(object sender, EventArgs e)
        {
            // Non-modal dialog; the new name is applied and saved only when the dialog closes with
            // OK.
            SqlSequenceName form = new SqlSequenceName(_MetierSequencePhoto.GetSequencePhotoNom());
            form.ApresParentReactive += new EventHandler(delegate(object sender2, EventArgs e2)
            {
                if (form.DialogResult == DialogResult.OK)
                {
                    _MetierSequencePhoto.SetSequencePhotoNom(form.CollectionName);
                    AutoSauve();
                }
            });
            form.ShowOwned(this.FindForm());

        }

        private void vZoom_Click(object sender, EventArgs e)
        {
            // Paused only for the moment the zoom window opens, because ZoomOn does not block.
            _bPause = true;
            if (_SavePhoto != null && _SavePhoto.Image != null)
            {
                ZoomOn(_SavePhoto.Image);
            }
            _bPause = false;
        }


        #endregion


        #region movie photo sur control

        /// <summary>
        /// EndDragDrop runs first to restore the state changed by the drag preview. The drop is
        /// then ignored when editing is not allowed or the control is dropping onto itself.
        /// </summary>
        private void Diaporama_DragDrop(object sender, DragEventArgs e)
        {
            EndDragDrop();
            if (!IsModifiable || _bDragOut)
                return;

            string file="";
            try
            {
                if (_MetierSequencePhoto != null)
                {
                    timer.Enabled = false;
                    _IndexPhoto = this.Length;
                    // _GetNameFileDragDrop returns an empty array for non-file data, so the loop
                    // adds nothing in that case.
                    foreach (string filename in this._GetNameFileDragDrop(e))
                    {
                        file = filename;
                        _MetierSequencePhoto.AddPhoto(file);
                    }
                    ReStartAnime();
                    timer.Enabled = true;

                    AutoSauve();
                }
            }
            catch
            {
                _StrDragDropTitle = LoadResources.LoadPack.StringFormat("Photo incompatible!", System.IO.Path.GetFileName(file));
            }

        }



        /// <summary>
        /// Effect stays None, refusing the drop, unless an image loads; the slideshow pauses and
        /// the banner slides in to show the drag message.
        /// </summary>
        private void Diaporama_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            _bPause = true;

            _showMenu = true;
            _key_anim_menu = 0;

            // The control's own drag out: only a hint is shown and the drop stays refused.
            if (_bDragOut)
            {
                _StrDragDropTitle = LoadResources.LoadPack.Translate("Déplacer cette image vers...");
                return;
            }
            if (!IsModifiable)
            {
                _StrDragDropTitle = LoadResources.LoadPack.Translate("Ce diaporama n'est pas modifiable!");
                return;
            }

            string file;
            // Only the first dragged file is previewed; on drop, every file is added.
            Image img = this._GetImageFromDragDrop(e, out file);
            if (img != null)
            {
                if(OnePictureOnly)
                    _StrDragDropTitle = LoadResources.LoadPack.StringFormat("Remplace par {0} ({1} x {2})", System.IO.Path.GetFileName(file), img.Width, img.Height);
                else
                    _StrDragDropTitle = LoadResources.LoadPack.StringFormat("Ajoute {0} ({1} x {2})", System.IO.Path.GetFileName(file), img.Width, img.Height);

                // Copy is accepted and the display fades from the current image to the dragged one
                // as a preview.
                e.Effect = DragDropEffects.Copy;
                _Source_Img = _Dest_Img;
                _Dest_Img = img;
                RecomputeImgs();
                _key_anim_transition = 0;
            }
            else
                _StrDragDropTitle = LoadResources.LoadPack.StringFormat("Photo incompatible!", System.IO.Path.GetFileName(file));


        }

        private void Diaporama_DragLeave(object sender, EventArgs e)
        {
            // Leaving without a drop restores the same state as a completed drop.
            EndDragDrop();
        }

        /// <summary>
        /// Continue au DragDrop du control diaporama
        /// </summary>
        private void EndDragDrop()
        {
            _bPause = false;
            _StrDragDropTitle = "";
            _showMenu = false;
            _key_anim_menu=0;

            // When a preview is shown, source and destination are swapped so the display fades
            // back. After DragEnter set source to the current photo and destination to the
            // preview, the swap fades from the preview back to the photo.
            if (_CurrentPhoto == null || _Dest_Img != _CurrentPhoto.Image)
            {
                Image tmp = _Source_Img;
                _Source_Img = _Dest_Img;
                _Dest_Img = tmp;
                RecomputeImgs();
                _key_anim_transition = 0;
            }

        }



        /// <summary>
        /// Remise à zéro de l'anime pour le diaporama
        /// </summary>
        private void ReStartAnime()
        {
            // Positions the photo and then sets the counter to its maximum, so the new photo
            // appears without a fade.
            PositionCurrentPhoto();
            _key_anim_transition = _key_anim_maxkeys;
            Invalidate();
            // The getter's 0 maps back to the user default in the setter, so this round trip
            // leaves the interval value unchanged.
            SlideTime = SlideTime;
        }


        /// <summary>
        /// Charge une image en mémoire, dessus on peut effacer le fichier physique 
        /// </summary>
        /// <param name="Filename"></param>
        /// <returns></returns>
        private Image _LoadImageFromFile(string Filename)
        {
            // The image read from the file is disposed as soon as RetailImg returns; the control
            // keeps only RetailImg's result.
            using (Image imgsrc = Image.FromFile(Filename))
            {
                return LoadResources.LoadPack.RetailImg(imgsrc);
            }
        }

        /// <summary>
        /// Si un nom de fichiers image en cours d'appose
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private Image _GetImageFromDragDrop(DragEventArgs e,out string FilenameSent)
        {
            Image img = null;
            FilenameSent = "";
            try
            {
                // Files are read only when the source allows Copy, the effect that DragEnter
                // grants.
                if ((e.AllowedEffect & DragDropEffects.Copy) > 0)
                {

                    System.Array array = e.Data.GetData(DataFormats.FileDrop) as System.Array;

                    // The element type is checked on the first entry, and the array is then cast
                    // to string[] for the first name.
                    if (array != null && array.Length > 0 && array.GetValue(0) is string)
                    {
                        FilenameSent = ((string[])array)[0];
                        img = _LoadImageFromFile(FilenameSent);
                    }
                }
            }
            catch{}
            // Any failure, such as a file that is not an image, is swallowed and yields null,
            // which DragEnter reports as an incompatible photo.
            return img;
        }

        /// <summary>
        /// Si un nom de fichiers image en cours d'appose
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string[] _GetNameFileDragDrop(DragEventArgs e)
        {
            // Every string element is collected and non-string elements are skipped; any
            // exception, or data that is not a file list, gives an empty array.
            try
            {
                if ((e.AllowedEffect & DragDropEffects.Copy) > 0)
                {

                    System.Array array = e.Data.GetData(DataFormats.FileDrop) as System.Array;

                    if (array != null && array.Length > 0 && array.GetValue(0) is string)
                    {
                        List<string> arrstring = new List<string>();
                        foreach (object o in array)
                            if (o is string)
                                arrstring.Add((string)o);
                        return arrstring.ToArray();
                    }

                }
            }
            catch{}

            return new string[0];
        }
        #endregion

        private void AutoSauve()
        {
            // This switch is the only path to SauveSequencePhoto.
            if (_AutoSauvegarde)
                SauveSequencePhoto();
        }



        #region Base de données


        /// <summary>
        /// Set in LoadCollection from the replicator service's IsMasterRep; OnPaint uses it to pick
        /// the missing-photo message.
        /// </summary>
        private bool _IsTLR = false;

        /// <summary>
        /// Sauvegarde la séquence photo en base de données
        /// </summary>
        private void SauveSequencePhoto()
        {
            // Captured in a local so that the object saved and reported stays the same even if a
            // reload attaches another one meanwhile.
            MetierSequencePhoto metier = _MetierSequencePhoto;
         
            _SauveEnCours = true;


             
			// The link set by SetLien is applied before every save.
			metier.SetLien(_TableLien, _NomRefLien, _NoRefLien);

            //Lancement barre de progression
            Traitment t = new Traitment();
            // The save runs inside a Traitment with its progress window, and the method returns at
            // once.
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
                {
                    metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(Source));
                   };
            t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled) {
                    // On success the display is refreshed and DiaporamaSqlSauve is raised with the
                    // sequence number as a string.
                    if (Error == null)
                    {
                        ReStartAnime();
                        if (DiaporamaSqlSauve != null)
                            DiaporamaSqlSauve(this,new EventArgsSequencePhoto(metier.GetSequencePhotoNoSequencePhoto().ToString(),"",false));
                    }
                    else if (Error is RepGestionBase.RepException && ((RepGestionBase.RepException)Error).RepError.BaseTypeRawError == "23505")
                    {
                        // The error with this raw code is treated as a photo already present in
                        // the sequence: the sequence is reloaded from the database, the user is
                        // told, and the exception is marked handled.
                        LoadCollection(this.NoDiaporama);
                        MessageBox.Show(this, LoadResources.LoadPack.Translate("Une photo ne peut être affectée deux fois à la même séquence"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ExceptionHandled = true;
                    }
                    // DiaporamaBinded is raised after every completion, whether the save succeeded
                    // or failed.
                    if (DiaporamaBinded != null)
                        DiaporamaBinded(this);


                    // Cleared last, so editing items reappear only after the completion steps
                    // above.
                    _SauveEnCours = false;
                });
            // The same progress-window choice as LoadCollection: the hosting form, otherwise the
            // main window.
            Form w = this.FindForm(); 
            if (w==null )
                w = AvForm.WindowsManager.Manager.MainWindow;


            t.BeginExecute(w);

        }

        #endregion

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Configures the 2000 ms slide timer, the context menu with its popup and collapse
        /// handlers, the 1 ms vTimerAnim that drives repaints, and the mouse and drag handlers;
        /// AllowDrop enables external file drops.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.vContextMenuStripSPC = new VegaControl.VContextMenu();
            this.vMI_DiapoLecture = new VegaControl.VMenuItem();
            this.vMiSep0 = new VegaControl.VMenuItem();
            this.vMiAvant = new VegaControl.VMenuItem();
            this.vMIApres = new VegaControl.VMenuItem();
            this.vMISep1 = new VegaControl.VMenuItem();
            this.vMIAddPhoto = new VegaControl.VMenuItem();
            this.vMIDelPhoto = new VegaControl.VMenuItem();
            this.vMIClearDiapo = new VegaControl.VMenuItem();
            this.vMILienDiapo = new VegaControl.VMenuItem();
            this.vMISep2 = new VegaControl.VMenuItem();
            this.vMISaveImg = new VegaControl.VMenuItem();
            this.vTimerAnim = new VegaControl.VTimer();
            this.vZoom = new VegaControl.VMenuItem();
            this.vRename = new VegaControl.VMenuItem();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // vContextMenuStripSPC
            // 
            this.vContextMenuStripSPC.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContextMenuStripSPC.IconMenu = null;
            this.vContextMenuStripSPC.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vMI_DiapoLecture,
            this.vZoom,
            this.vMiSep0,
            this.vMiAvant,
            this.vMIApres,
            this.vMISep1,
            this.vMIAddPhoto,
            this.vMIDelPhoto,
            this.vMIClearDiapo,
            this.vMILienDiapo,
            this.vRename,
            this.vMISep2,
            this.vMISaveImg});
            this.vContextMenuStripSPC.Popup += new System.EventHandler(this.vContextMenuStripSPC_Popup);
            this.vContextMenuStripSPC.Collapse += new System.EventHandler(this.vContextMenuStripSPC_Collapse);
            // 
            // vMI_DiapoLecture
            // 
            this.vMI_DiapoLecture.Image = null;
            this.vMI_DiapoLecture.ImageFromIconPack = null;
            this.vMI_DiapoLecture.Index = 0;
            this.vMI_DiapoLecture.OwnerDraw = true;
            this.vMI_DiapoLecture.Text = "Lecture du diaporama";
            this.vMI_DiapoLecture.Click += new System.EventHandler(this.lectureDuDiaporamaToolStripMenuItem_Click);
            // 
            // vMiSep0
            // 
            this.vMiSep0.Image = null;
            this.vMiSep0.ImageFromIconPack = null;
            this.vMiSep0.Index = 2;
            this.vMiSep0.OwnerDraw = true;
            this.vMiSep0.Text = "-";
            // 
            // vMiAvant
            // 
            this.vMiAvant.Image = null;
            this.vMiAvant.ImageFromIconPack = null;
            this.vMiAvant.Index = 3;
            this.vMiAvant.OwnerDraw = true;
            this.vMiAvant.Text = "Éloigner la photo du début de la séquence";
            this.vMiAvant.Click += new System.EventHandler(this.vMiAvant_Click);
            // 
            // vMIApres
            // 
            this.vMIApres.Image = null;
            this.vMIApres.ImageFromIconPack = null;
            this.vMIApres.Index = 4;
            this.vMIApres.OwnerDraw = true;
            this.vMIApres.Text = "Rapprocher la photo du début de la séquence";
            this.vMIApres.Click += new System.EventHandler(this.vMIApres_Click);
            // 
            // vMISep1
            // 
            this.vMISep1.Image = null;
            this.vMISep1.ImageFromIconPack = null;
            this.vMISep1.Index = 5;
            this.vMISep1.OwnerDraw = true;
            this.vMISep1.Text = "-";
            // 
            // vMIAddPhoto
            // 
            this.vMIAddPhoto.Image = null;
            this.vMIAddPhoto.ImageFromIconPack = null;
            this.vMIAddPhoto.Index = 6;
            this.vMIAddPhoto.OwnerDraw = true;
            this.vMIAddPhoto.Text = "Ajouter une photo...";
            this.vMIAddPhoto.Click += new System.EventHandler(this.vMIAddPhoto_Click);
            // 
            // vMIDelPhoto
            // 
            this.vMIDelPhoto.Image = null;
            this.vMIDelPhoto.ImageFromIconPack = null;
            this.vMIDelPhoto.Index = 7;
            this.vMIDelPhoto.OwnerDraw = true;
            this.vMIDelPhoto.Text = "Supprimer la photo du diaporama";
            this.vMIDelPhoto.Click += new System.EventHandler(this.vMIDelPhoto_Click);
            // 
            // vMIClearDiapo
            // 
            this.vMIClearDiapo.Image = null;
            this.vMIClearDiapo.ImageFromIconPack = null;
            this.vMIClearDiapo.Index = 8;
            this.vMIClearDiapo.OwnerDraw = true;
            this.vMIClearDiapo.Text = "Supprimer toutes les photos du diaporama";
            this.vMIClearDiapo.Click += new System.EventHandler(this.vMIClearDiapo_Click);
            // 
            // vMILienDiapo
            // 
            this.vMILienDiapo.Image = null;
            this.vMILienDiapo.ImageFromIconPack = null;
            this.vMILienDiapo.Index = 9;
            this.vMILienDiapo.OwnerDraw = true;
            this.vMILienDiapo.Text = "Plus de diaporama pour cet enregistrement";
            this.vMILienDiapo.Click += new System.EventHandler(this.vMILienDiapo_Click);
            // 
            // vMISep2
            // 
            this.vMISep2.Image = null;
            this.vMISep2.ImageFromIconPack = null;
            this.vMISep2.Index = 11;
            this.vMISep2.OwnerDraw = true;
            this.vMISep2.Text = "-";
            // 
            // vMISaveImg
            // 
            this.vMISaveImg.Image = null;
            this.vMISaveImg.ImageFromIconPack = null;
            this.vMISaveImg.Index = 12;
            this.vMISaveImg.OwnerDraw = true;
            this.vMISaveImg.Text = "&Enregistrer l'image sous...";
            this.vMISaveImg.Click += new System.EventHandler(this.enregistrerLimageSousToolStripMenuItem_Click);
            // 
            // vTimerAnim
            // 
            this.vTimerAnim.Enabled = true;
            this.vTimerAnim.Interval = 1;
            this.vTimerAnim.Tick += new System.EventHandler(this.vTimerAnim_Tick);
            // 
            // vZoom
            // 
            this.vZoom.Image = null;
            this.vZoom.ImageFromIconPack = null;
            this.vZoom.Index = 1;
            this.vZoom.OwnerDraw = true;
            this.vZoom.Text = "Zoom";
            this.vZoom.Click += new System.EventHandler(this.vZoom_Click);
            // 
            // vRename
            // 
            this.vRename.Image = null;
            this.vRename.ImageFromIconPack = null;
            this.vRename.Index = 10;
            this.vRename.OwnerDraw = true;
            this.vRename.Text = "Renommer la séquence";
            this.vRename.Click += new System.EventHandler(this.vRename_Click);
            // 
            // Diaporama
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ContextMenu = this.vContextMenuStripSPC;
            this.Name = "Diaporama";
            this.Size = new System.Drawing.Size(176, 206);
            this.DoubleClick += new System.EventHandler(this.Diaporama_DoubleClick);
            this.MouseLeave += new System.EventHandler(this.Diaporama_MouseLeave);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Diaporama_DragDrop);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Diaporama_MouseDown);
            this.DragLeave += new System.EventHandler(this.Diaporama_DragLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Diaporama_MouseUp);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Diaporama_DragEnter);
            this.MouseEnter += new System.EventHandler(this.Diaporama_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
