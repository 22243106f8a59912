/*
 * A fixed-size dialog opens with the given name in its text box. OK and Cancel set DialogResult
 * and close the dialog, and the caller then reads the trimmed name from CollectionName.
 */
using System;
using System.Windows.Forms;

namespace SqlPhotosCollection
{
    /// <summary>
    /// Saisie du nom d'une séquence de photos : le nom est lu dans CollectionName quand la fenêtre se ferme sur OK.
    /// </summary>
    public class SqlSequenceName : AvForm.VForm
    {
        private TextBox vTextBoxNom;
        private Button vButtonOK;
        private Button vButtonAnnuler;

        public SqlSequenceName(string Nom)
        {
            InitializeComponent();
            vTextBoxNom.Text = Nom;
        }

        /// <summary>Nom saisi.</summary>
        public string CollectionName
        {
            // Because of the trim, a name made only of spaces comes back as an empty string.
            get { return vTextBoxNom.Text.Trim(); }
        }

        private void vButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void vButtonAnnuler_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.vTextBoxNom = new TextBox();
            this.vButtonOK = new Button();
            this.vButtonAnnuler = new Button();
            this.SuspendLayout();
            this.vTextBoxNom.Location = new System.Drawing.Point(12, 12);
            this.vTextBoxNom.Name = "vTextBoxNom";
            this.vTextBoxNom.Size = new System.Drawing.Size(276, 20);
            this.vTextBoxNom.TabIndex = 0;
            this.vButtonOK.Location = new System.Drawing.Point(132, 42);
            this.vButtonOK.Name = "vButtonOK";
            this.vButtonOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonOK.TabIndex = 1;
            this.vButtonOK.Text = LoadResources.LoadPack.Translate("OK");
            this.vButtonOK.Click += new EventHandler(this.vButtonOK_Click);
            this.vButtonAnnuler.Location = new System.Drawing.Point(213, 42);
            this.vButtonAnnuler.Name = "vButtonAnnuler";
            this.vButtonAnnuler.Size = new System.Drawing.Size(75, 23);
            this.vButtonAnnuler.TabIndex = 2;
            this.vButtonAnnuler.Text = LoadResources.LoadPack.Translate("Annuler");
            this.vButtonAnnuler.Click += new EventHandler(this.vButtonAnnuler_Click);
            this.AcceptButton = this.vButtonOK;
            this.CancelButton = this.vButtonAnnuler;
            this.ClientSize = new System.Drawing.Size(300, 77);
            this.Controls.Add(this.vTextBoxNom);
            this.Controls.Add(this.vButtonOK);
            this.Controls.Add(this.vButtonAnnuler);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlSequenceName";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LoadResources.LoadPack.Translate("Nom de la séquence");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
