/*
 * Dialog for editing the barcodes (gencods) of the model chosen through No_CritMod, with the grid
 * and its data held by the embedded AvGencods control. Setting No_CritMod, directly or through
 * SelectModele's string, makes that control load the model. OK first runs the control's uniqueness
 * check. Inside SGBDM.Action it then runs CheckData, which fills a shared list, and saves only
 * when the list stays empty. The second callback either closes with _EngOK set or shows an error.
 * _EngOK then makes ContainHasBeenModified return false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using AvForm;
using LienSGBDM;
using Listes;
using Browse;
using Metier_Saisie = RepMetier.CMetier;
using System.Collections.Generic;

namespace TelleLio.Gencod
{
    internal class Gencods : VForm, IFormLier
    {
        /// <summary>
        /// Set only after a save whose CheckData left the list empty, so later modification checks
        /// report nothing pending.
        /// </summary>
        private bool _EngOK;
        private Int64 _No_CritMod;
        private System.ComponentModel.IContainer components;
        private VButtonTemplate vAnnule;
        private VButtonTemplate vOk;
        private AvGencods avGencods1;
        private VLabel vLabel1;

        public Int64 No_CritMod
        {
            set
            {
                _No_CritMod = value;
                // Every assignment reloads the control, even with an unchanged value.
                avGencods1.LectureCritMod(_No_CritMod);
            }

            get
            {
                return _No_CritMod;
            }
        }

        public Gencods()
        {
            InitializeComponent();
        }

        private void vAnnule_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            // controle des gencod saisie (il ne doit pas y avoir de doublon dans un meme modele ou un meme gencod pour plusieurs modele)

            if (avGencods1.ControleUniqueCode())
            {
                // Shared by both lambdas: CheckData fills it in the first, and the second reads it
                // to choose between closing and showing an error.
                List<int> list = new List<int>();

                SGBDM.Action(FindForm(), (contexte) =>
                {
                    avGencods1._MetierModele.MetierGencod.CheckData(contexte.ContexteMetier, ref list);

                    if (list.Count == 0)
                    {
                        // Skipped whenever CheckData reported any entry, so nothing is written in
                        // that case.
                        avGencods1._MetierModele.MetierGencod.Sauvegarde(contexte.ContexteMetier, false);
                    }
                },
                (t) =>
                {
                    if (list.Count == 0)
                    {
                        _EngOK = true;
                        Close();
                    }
                    else
                    {
                        // The form stays open so the entries can be corrected.
                        avGencods1.GetErreur(150995095);
                    }
                });
            }
        }

        protected override bool ContainHasBeenModified()
        {
            if (_EngOK)
            {
                return false;
            }
            // Without a successful save, the answer comes from the business object's own
            // modification flag.
            return avGencods1._MetierModele.MetierGencod.IsModification();
        }
        

        private void avGencods1_EvModificationLibelle(object sender, EventArgs e)
        {
            vLabel1.Text = avGencods1.Libelle;
            // The label truncates with an ellipsis, so the tooltip carries the full text.
            vToolTip.SetToolTip(vLabel1, vLabel1.Text);
        }

        public void SelectModele(string No_CritMod)
        {
            // Convert.ToInt64 throws on non-numeric text and returns 0 for null.
            this.No_CritMod = Convert.ToInt64(No_CritMod);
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
            this.vAnnule = new VButtonTemplate();
            this.vOk = new VButtonTemplate();
            this.avGencods1 = new AvGencods();
            this.vLabel1 = new VLabel();
            this.SuspendLayout();
            // 
            // vAnnule
            // 
            this.vAnnule.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vAnnule.Location = new Point(187, 329);
            this.vAnnule.Name = "vAnnule";
            this.vAnnule.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vAnnule, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnule.UseVisualStyleBackColor = true;
            this.vAnnule.Click += new EventHandler(this.vAnnule_Click);
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VButtonTemplateType.Ok;
            this.vOk.Location = new Point(106, 329);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new EventHandler(this.vOk_Click);
            // 
            // avGencods1
            // 
            this.avGencods1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.avGencods1.BackColor = SystemColors.Control;
            this.avGencods1.CritereVisible = false;
            this.avGencods1.Location = new Point(12, 25);
            this.avGencods1.Name = "avGencods1";
            this.avGencods1.Size = new Size(250, 298);
            this.avGencods1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.avGencods1, "");
            this.avGencods1.EvModificationLibelle += new EventHandler(this.avGencods1_EvModificationLibelle);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.vLabel1.AutoEllipsis = true;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(9, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(253, 13);
            this.vLabel1.TabIndex = 3;
            this.vLabel1.Text = "Modèles : ";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // Gencods
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.vAnnule;
            this.ClientSize = new Size(274, 364);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.avGencods1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnule);
            this.MinimumSize = new Size(250, 350);
            this.Name = "Gencods";
            this.Text = "Gencods";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
    }
}
