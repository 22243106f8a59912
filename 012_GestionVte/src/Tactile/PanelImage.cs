/*
 * Picture box that takes an image from a single dropped file, or from a path given to LectureFile.
 * The image is passed through LoadPack.RetailImg with Commun.MaxImage and stored in Picture. The
 * Picture setter displays a copy processed with the control's smaller side and raises DataChanged,
 * so every change notifies listeners, including clearing from the context menu. Both drag enter
 * and drop open the file to check that it holds an image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VegaControl;
using System.ComponentModel;
using System.Drawing;
using logger;

namespace GestionVte.Tactile
{
    internal sealed class PanelImage : VPictureBox, IHotModifiableCtrl
    {
        private System.ComponentModel.IContainer components;
        bool _bDragOut;
        Image _Picture;

        [Description("Evénement produit lorsque la valeur principale du contrôle change")]
        [Category("Rensaren Event")]
        [Browsable(true)]
        public new event EventHandler DataChanged;


        #region Propriétés
        /// <summary>
        /// The given image is kept as is and only the processed copy is displayed, so Picture and
        /// Image differ. DataChanged fires on every set, even when the value is the same.
        /// </summary>
        public Image Picture
        {
            get { return _Picture; }
            set 
            {
                _Picture = value;
                if (_Picture != null)
                    Image = (Image)LoadResources.LoadPack.RetailImg(_Picture, Math.Min(Width, Height)) ;
                else
                    Image = _Picture;
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);
            }
        }
        #endregion
        VContextMenu vContext;
        VMenuItem vmSupImage;
        /// <summary>
        /// InitializeComponent must run first because it creates the menu and the item wired here.
        /// </summary>
        public PanelImage()
        {
            InitializeComponent();
            ContextMenu = vContext;
            vmSupImage.Click += new EventHandler(vmSupImage_Click);
        }

        private void vmSupImage_Click(object sender, EventArgs e)
        {
            Picture = null;
        }

        private void InitializeComponent()
        {
            this.vContext = new VegaControl.VContextMenu();
            this.vmSupImage = new VegaControl.VMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // vContext
            // 
            this.vContext.ColorBar = System.Drawing.SystemColors.Highlight;
            this.vContext.IconMenu = null;
            this.vContext.MenuItems.AddRange(new VegaControl.VMenuItem[] {
            this.vmSupImage});
            // 
            // vmSupImage
            // 
            this.vmSupImage.Image = null;
            this.vmSupImage.ImageFromIconPack = null;
            this.vmSupImage.Index = 0;
            this.vmSupImage.OwnerDraw = true;
            this.vmSupImage.Text = "Supprimer l\'image";
            // 
            // PanelImage
            // 
            this.AllowDrop = true;
            this.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PanelImage_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PanelImage_DragEnter);
            this.DragLeave += new System.EventHandler(this.PanelImage_DragLeave);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void PanelImage_DragDrop(object sender, DragEventArgs e)
        {
            EndDragDrop();
            if (_bDragOut) return;
            string Filename;
            Image img = GetImageFromDragDrop(e, out Filename);
            if (img != null)
                lock (this)
                {
                    Picture = (Image)LoadResources.LoadPack.RetailImg(img, Commun.MaxImage);
                }
        }


        /// <summary>
        /// Copy is offered only when GetImageFromDragDrop can load the file, so the file is read
        /// here and read again on drop.
        /// </summary>
        private void PanelImage_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            string Filename;
            Image img = GetImageFromDragDrop(e, out Filename);
            if (img != null)
                e.Effect = DragDropEffects.Copy;
        }

        private void PanelImage_DragLeave(object sender, EventArgs e)
        {
            EndDragDrop();
        }

        void EndDragDrop()
        {
        }
        /// <summary>
        /// Returns null unless Copy is allowed and the data holds exactly one file name that
        /// Image.FromFile can open. Every exception is swallowed. FilenameSent is set as soon as
        /// the name is read, even if loading fails afterwards.
        /// </summary>
        Image GetImageFromDragDrop(DragEventArgs e, out string FilenameSent)
        {
            Image img = null;
            FilenameSent = "";
            try
            {
                if ((e.AllowedEffect & DragDropEffects.Copy) > 0)
                {
                    Array ar = e.Data.GetData(DataFormats.FileDrop) as Array;
                    if (ar != null && ar.Length == 1 && ar.GetValue(0) is string)
                    {
                        FilenameSent = ((string[])ar)[0];
                        img = Image.FromFile(FilenameSent);
                    }
                }
            }
            catch
            { }

            return img;
        }
        /// <summary>
        /// A file that cannot be read leaves Picture unchanged and raises no event.
        /// </summary>
        public void LectureFile(string Filename)
        {
            try
            {
                Image img = Image.FromFile(Filename);
                Picture = (Image)LoadResources.LoadPack.RetailImg(img, Commun.MaxImage);
            }
            catch
            {
            }
        }

        public void SelectToCorrect()
        {
        }

        /// <summary>
        /// Raises DataChanged without changing the picture.
        /// </summary>
        public void OnDataChanged()
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}
