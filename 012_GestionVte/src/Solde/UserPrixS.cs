/*
 * Edits one markdown ("Démarque") setting as either a percentage or a fixed value, behind a check
 * box that turns the whole setting on or off. The check box and the percentage radio button share
 * one handler that enables only the input matching the selected mode. GetInfoCalcul turns the
 * current state into the calculation parameters.
 */
using System;
using System.Drawing;
using Listes;
using Browse;
using LienSGBDM;
using Donnees;
using RepCommon;
using AvForm;
using LienSGBDM.Requete;
using RepClient;
using VegaControl;
using System.Windows.Forms;
using LienSGBDM.UIs;
namespace GestionVte.Solde {
    public class UserPrixS : VUserControl {
        private FileSchema filesoldeprix;
        private SchemaNumericUpDown vPvs;
        private VRadioButton vP100;
        private VRadioButton vFixe;
        private VNumericUpDown vNumericP100;
        private VSeparator vSeparator1;
        private VCheckBox vNom;

        public string Nom {
            get {
                return vNom.Text;
            }
            set {
                vNom.Text = value;
            }
        }

        public bool IsUse {
            get {
                return vNom.Checked;
            }
            set {
                vNom.Checked = value;
            }
        }

        public bool IsFixe {
            get {
                return vFixe.Checked;
            }
            set {
                vFixe.Checked = value;
            }
        }

        /// <summary>
        /// Reads or writes the input of the current mode, so set IsFixe before Valeur when loading
        /// a setting.
        /// </summary>
        public decimal Valeur {
            get {
                return vFixe.Checked ? vPvs.Value : vNumericP100.Value;
            }
            set {
                if (vFixe.Checked)
                    vPvs.Value = value;
                else
                    vNumericP100.Value = value;
            }
        }

        /// <summary>
        /// Overrides the TabStop that InitializeComponent gave the percentage button, which leaves
        /// both radio buttons out of the tab order.
        /// </summary>
        public UserPrixS() {
            InitializeComponent();
            vP100.TabStop = false;
            vFixe.TabStop = false;
        }

        private void ModificationSelection()
        {
            if (vP100.Checked)
            {
                vPvs.Enabled = false;
                vNumericP100.Enabled = true;
                vNumericP100.Focus();
            }
            else
            {
                vPvs.Enabled = true;
                vNumericP100.Enabled = false;
                vPvs.Focus();
            }
        }

        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            // In design mode both the base update and the theme colours are skipped.
            if (Parametre.Params.DesignMode) return;
            base.UpdateIU(UserConfort);
            vSeparator1.ColorStart = VegaControl.Block.MetroColor.FondFoncer();
            vSeparator1.ColorEnd = VegaControl.Block.MetroColor.FondClair();
        }

        /// <summary>
        /// A percentage below 5 or from 90 up, or a fixed value of zero, is flagged; a disabled
        /// setting never warns.
        /// </summary>
        public bool IsWarning() {
            if (!vNom.Checked) return false;
            if (vP100.Checked)
                return vNumericP100.Value < 5 || vNumericP100.Value >= 90;
            return vPvs.Value == 0;
        }
        public norteRo.Metier.Mouvement.MetierSolde.InfoCalcul GetInfoCalcul()
        {
            if (IsFixe)
                return new norteRo.Metier.Mouvement.MetierSolde.InfoCalcul(vNom.Checked, IsFixe, Valeur);
            // A percentage is passed as a fraction, so 25 becomes 0.25.
            return new norteRo.Metier.Mouvement.MetierSolde.InfoCalcul(vNom.Checked, IsFixe, Valeur / 100);
        }

        /// <summary>
        /// Also runs when the percentage button changes, and checking the fixed button unchecks it,
        /// so either choice reaches this handler.
        /// </summary>
        private void vNom_CheckedChanged(object sender, EventArgs e) {
            vP100.Enabled = vNom.Checked;
            vFixe.Enabled = vNom.Checked;
            vSeparator1.Enabled = vNom.Checked;
            vNumericP100.Enabled = vP100.Checked && vNom.Checked;
            vPvs.Enabled = vFixe.Checked && vNom.Checked;
        }

        private void InitializeComponent()
        {
            filesoldeprix = new FileSchema();
            vPvs = new SchemaNumericUpDown();
            vP100 = new VRadioButton();
            vFixe = new VRadioButton();
            vNumericP100 = new VNumericUpDown();
            vSeparator1 = new VSeparator();
            vNom = new VCheckBox();
            SuspendLayout();
            // 
            // filesoldeprix
            // 
            filesoldeprix.Table = "soldeprix";
            // 
            // vPvs
            // 
            vPvs.BackColor = SystemColors.Window;
            vPvs.Champs = "pvs1";
            vPvs.DecimalPlaces = 2;
            vPvs.Enabled = false;
            vPvs.FileSchema = filesoldeprix;
            vPvs.ForeColor = SystemColors.WindowText;
            vPvs.Location = new Point(0, 96);
            vPvs.Name = "vPvs";
            vPvs.Size = new Size(108, 21);
            vPvs.TabIndex = 2;
            // 
            // vP100
            // 
            vP100.AutoSize = true;
            vP100.Checked = true;
            vP100.Location = new Point(0, 23);
            vP100.Name = "vP100";
            vP100.Size = new Size(101, 17);
            vP100.TabIndex = 4;
            vP100.TabStop = true;
            vP100.Text = "En pourcentage";
            vP100.UseVisualStyleBackColor = true;
            vP100.CheckedChanged += new EventHandler(vNom_CheckedChanged);
            // 
            // vFixe
            // 
            vFixe.AutoSize = true;
            vFixe.Location = new Point(0, 73);
            vFixe.Name = "vFixe";
            vFixe.Size = new Size(89, 17);
            vFixe.TabIndex = 1;
            vFixe.Text = "En valeur fixe";
            vFixe.UseVisualStyleBackColor = true;
            // 
            // vNumericP100
            // 
            vNumericP100.BackColor = SystemColors.Window;
            vNumericP100.DecimalPlaces = 2;
            vNumericP100.ForeColor = SystemColors.WindowText;
            vNumericP100.Location = new Point(0, 46);
            vNumericP100.Name = "vNumericP100";
            vNumericP100.Size = new Size(108, 21);
            vNumericP100.TabIndex = 0;
            // 
            // vSeparator1
            // 
            vSeparator1.BackColor = SystemColors.Control;
            vSeparator1.ColorEnd = Color.Black;
            vSeparator1.ColorStart = SystemColors.Control;
            vSeparator1.Dock = DockStyle.Right;
            vSeparator1.Location = new Point(108, 0);
            vSeparator1.Name = "vSeparator1";
            vSeparator1.Size = new Size(18, 118);
            vSeparator1.TabIndex = 5;
            vSeparator1.TabStop = false;
            vSeparator1.VerticalSeparator = true;
            // 
            // vNom
            // 
            vNom.AutoSize = true;
            vNom.Checked = true;
            vNom.CheckState = CheckState.Checked;
            vNom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            vNom.ImageFromIconPack = null;
            vNom.Location = new Point(0, 0);
            vNom.Name = "vNom";
            vNom.Size = new Size(83, 17);
            vNom.TabIndex = 3;
            vNom.TabStop = false;
            vNom.Text = "Démarque";
            vNom.UseVisualStyleBackColor = false;
            vNom.CheckedChanged += new EventHandler(vNom_CheckedChanged);
            // 
            // UserPrixS
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(vNom);
            Controls.Add(vSeparator1);
            Controls.Add(vNumericP100);
            Controls.Add(vFixe);
            Controls.Add(vP100);
            Controls.Add(vPvs);
            MaximumSize = new Size(126, 118);
            MinimumSize = new Size(126, 118);
            Name = "UserPrixS";
            Size = new Size(126, 118);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
