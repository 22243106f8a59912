/*
 * Form that fills its whole area with an embedded Gecko browser. On construction, the browser
 * opens the example UI page served by the replicator's own host and port.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AvForm;

using static LienSGBDM.SGBDM;
using LienSGBDM;
using VegaGecko64;

namespace FicheStock
{
    public class WebFormExemple : VForm
    {
        private System.ComponentModel.IContainer components;
        private VegaGecko64.WebBrowser webBrowser1;

        public WebFormExemple()
        {
            InitializeComponent();

            this.webBrowser1.Navigate(new Uri(@"http://" + SGBDM.Replicateur.Host 
                                                   + @":" + SGBDM.Replicateur.Port 
                                                   + @"/resource/ui/examples/index.html").AbsoluteUri, "");
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new VegaGecko64.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(862, 438);
            this.webBrowser1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.webBrowser1, "");
            // 
            // WebFormExemple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 438);
            this.Controls.Add(this.webBrowser1);
            this.Name = "WebFormExemple";
            this.Text = "Form1";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
    }
}
