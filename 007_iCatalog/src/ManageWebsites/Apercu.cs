/*
 * A preview form that shows the HTML passed to SetContent in a docked browser control, with
 * navigation, drops, the context menu and shortcuts turned off.
 */
using AvForm;
using System.Windows.Forms;

namespace iCatalog.ManageWebsites
{
	public class Apercu : VForm
	{
		private System.ComponentModel.IContainer components;
		private VegaControl.VWebBrowser vWebBrowser1;

		public Apercu()
		{
			InitializeComponent();
		}

		public void SetContent(string content)
		{
			if (this.vWebBrowser1.Document == null)
			{
				this.vWebBrowser1.DocumentText = content;
			}
			else
			{
				// Once a document exists, it is reopened and written again in place, and
				// DocumentText is not set again.
				this.vWebBrowser1.Document.OpenNew(true);
				this.vWebBrowser1.Document.Write(content);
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

		private void InitializeComponent()
		{
			this.vWebBrowser1 = new VegaControl.VWebBrowser();
			this.SuspendLayout();
			// 
			// vWebBrowser1
			// 
			this.vWebBrowser1.AllowNavigation = false;
			this.vWebBrowser1.AllowWebBrowserDrop = false;
			this.vWebBrowser1.Dock = DockStyle.Fill;
			this.vWebBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.vWebBrowser1.Location = new System.Drawing.Point(0, 0);
			this.vWebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.vWebBrowser1.Name = "vWebBrowser1";
			this.vWebBrowser1.Size = new System.Drawing.Size(284, 264);
			this.vWebBrowser1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.vWebBrowser1, "");
			this.vWebBrowser1.WebBrowserShortcutsEnabled = false;
			// 
			// Apercu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Controls.Add(this.vWebBrowser1);
			this.Name = "Apercu";
			this.Text = "Apercu";
			this.vToolTip.SetToolTip(this, "");
			this.ResumeLayout(false);
		}
	}
}
