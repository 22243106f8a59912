/*
 * Small panel that marks the scope of a setting with a coloured dot near its right edge. The
 * constructor picks the brush and tooltip from the ParamLocation. OnPaint draws the dot only if a
 * brush was chosen, so the default constructor and unhandled locations draw nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parametrage.Controls
{
    internal class PanelIndicateur : VegaControl.VUserControl
    {
        /// <summary>
        /// Width reserved at the right edge for the dot.
        /// </summary>
        public const int PlaceForDrawing = 16;

        /// <summary>
        /// Diameter of the dot, in pixels.
        /// </summary>
        const int _Far = 8;

        /// <summary>
        /// Public, so callers can change the colour; null suppresses drawing.
        /// </summary>
        public Brush BrushToUse;

        private IContainer components;

        public PanelIndicateur()
        {
            InitializeComponent();
        }

        public PanelIndicateur(TemplateObjet.ParamsControl.ParamLocation TypeLocation, VegaControl.VTooltip ToolTip)
        {
            InitializeComponent();
            switch (TypeLocation)
            {
                case TemplateObjet.ParamsControl.ParamLocation.Profil:
                    BrushToUse = Brushes.LightSteelBlue;
                    // A tooltip is set only when one is passed in; the brush is chosen either way.
                    if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne ce profil d'utilisation uniquement"));
                    break;
                case TemplateObjet.ParamsControl.ParamLocation.Domaine:
                    BrushToUse = Brushes.Thistle;
                    if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne ce profil d'utilisation sur ce service de réplication"));
                    break;
                case TemplateObjet.ParamsControl.ParamLocation.Machine:
                    BrushToUse = Brushes.DarkSeaGreen;
                    if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne cette machine uniquement"));
                    break;
                case TemplateObjet.ParamsControl.ParamLocation.Service:
                    BrushToUse = Brushes.NavajoWhite;
                    if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne tous les utilisateurs de votre service de réplication"));
                    break;
                case TemplateObjet.ParamsControl.ParamLocation.CliniqueEntiere:
                    BrushToUse = Brushes.Pink;
                    if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne tous les utilisateurs de tous les services de réplication"));
                    break;
                case TemplateObjet.ParamsControl.ParamLocation.Version:
                    // The Version scope depends on a user parameter. When REMOTE_CONFIGURATION is
                    // off, this scope looks the same as CliniqueEntiere: the same Pink brush and
                    // the same tooltip.
                    if (Parametre.CurrentUser.Params.GetBool("REMOTE_CONFIGURATION"))
                    {
                        BrushToUse = Brushes.Crimson;
                        if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne l'intégralité du système. Il est défini par VEGA Informatique."));
                    }
                    else
                    {
                        BrushToUse = Brushes.Pink;
                        if (ToolTip != null) ToolTip.SetToolTip(this, LoadResources.LoadPack.Translate("Ce paramétrage concerne tous les utilisateurs de tous les services de réplication"));
                    }
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The field is read once into a local, so the null check and both draw calls use the
            // same brush.
            var Brush = BrushToUse;
            if (Brush != null)
            {
                var Size = new Size(_Far, _Far);
                // X works out to Width - 16 + 7 = Width - 9, so the 8-pixel dot spans Width-9 to
                // Width-1. Y is Height/2 - 8, so the dot's bottom sits at the vertical centre; at
                // height 157 it spans 70 to 78.
                var Point = new Point(Width - PlaceForDrawing+(PlaceForDrawing-_Far-1), Height / 2 - Size.Height);
                // The dot is filled first and then outlined, so the outline stays visible over the
                // fill.
                e.Graphics.FillEllipse(Brush, new Rectangle(Point, Size));
                e.Graphics.DrawEllipse(SystemPens.ControlDark, new Rectangle(Point, Size));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelIndicateur
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PanelIndicateur";
            this.Size = new System.Drawing.Size(248, 157);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
