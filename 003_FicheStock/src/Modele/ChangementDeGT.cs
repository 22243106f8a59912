/*
 * Dialog that moves a model to another size grid and maps its current sizes onto the sizes of the
 * new grid. The left list shows the model's current sizes and the right list those of the chosen
 * grid, with their scrollbars kept in step. Pending changes live in the MetierModele: OK checks
 * them and applies the new grid, while any other close discards them. The caller reads
 * DialogResult to learn which of the two happened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using LienSGBDM;
using DesignProgress;
using VegaControl;
using TemplateObjet;

namespace FicheStock.Modele
{
	public class ChangementDeGT : VForm
	{
		private MetierModele _MetierModele;
		/// <summary>
		/// Passed to GetTailles when the current sizes are loaded.
		/// </summary>
		private bool _ForceALLExiste = false;

		private System.ComponentModel.IContainer components;
		private Listes.BColumnHeader bPosition;
		private Listes.BColumnHeader bTaille;
		private VegaControl.Templates.VButtonTemplate vAnnuler;
		private VegaControl.Templates.VButtonTemplate vOk;
		private TailleModif tailleModif1;
		private AvTextBox.AvRechFile avRechFileGrilleTailles;
		private VegaControl.VLabel vLabelNumGT;
		private GtModif gtModif1;
		private VegaControl.VLabel vLabel1;

		public ChangementDeGT()
		{
			InitializeComponent();

			// Set up front so that closing by the title bar or Cancel counts as a cancel in
			// FormClosed; only vOk_Click switches it to OK.
			this.DialogResult = DialogResult.Cancel;

			//Gestion de la synchronisation des scrollBars
			gtModif1.BVScrollBar.ValueChanged += delegate(object sender, EventArgs e)
			{
				// The value check stops the two handlers from re-triggering each other once both
				// lists show the same first row.
				if (gtModif1.BVScrollBar.Value != tailleModif1.BVScrollBar.Value)
				{
					tailleModif1.EnsureVisibleForce(gtModif1.PremierVisible);
				}
			};
			tailleModif1.BVScrollBar.ValueChanged += delegate(object sender, EventArgs e)
			{
				if (gtModif1.BVScrollBar.Value != tailleModif1.BVScrollBar.Value)
				{
					gtModif1.EnsureVisibleForce(tailleModif1.PremierVisible);
				}
			};
		}

		/// <summary>
		/// Init hands the model to the right-hand list before the form loads.
		/// </summary>
		public ChangementDeGT(MetierModele MetierModele, bool ForceALLExiste = false)
			: this()
		{
			_MetierModele = MetierModele;
			tailleModif1.Init(MetierModele);
			_ForceALLExiste = ForceALLExiste;
		}

		#region Gestion des evenements

		private void ChangementDeGT_Load(object sender, EventArgs e)
		{
			List<MetierModele.Taille> liste = null;

			// Sizes are read in the first delegate; the list is filled in the second one, after
			// reading is done.
			SGBDM.Action(this,
				delegate(ContexteFrontEnd c) { liste = this._MetierModele.GetTailles(c, this._ForceALLExiste); },
				delegate
				{
					gtModif1.Liste = liste;
					gtModif1.GeneListeNonThread();

					// A grid already chosen earlier on this model is shown again in the picker.
					if (this._MetierModele.GetModeleleNewNo_Grille_Taille() != null)
					{
						avRechFileGrilleTailles.NextGenChoix = this._MetierModele.GetModeleleNewNo_Grille_Taille();
					}
				});
		}

		private void vAnnuler_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void avRechFileGrilleTailles_DataValidated(object sender, EventArgs e)
		{
			// Only a validated choice reloads the right list; a null choice leaves it unchanged.
			long? no_grille_taille = avRechFileGrilleTailles.NextGenChoix;
			if (no_grille_taille != null)
			{
				List<MetierModele.Taille> liste = null;

				SGBDM.Action(this,
				delegate(ContexteFrontEnd c) { liste = this._MetierModele.GetTailles(c, (long)no_grille_taille); },
				delegate
				{
					tailleModif1.Liste = liste;
				});
			}
		}

		private void vOk_Click(object sender, EventArgs e)
		{
			// Both checks run before returning so that every problem is flagged in one pass.
			bool HasError = false;

			if (this._MetierModele.GetModeleleNewNo_Grille_Taille() == null)
			{
				avRechFileGrilleTailles.CheckMustExist(true);
				HasError = true;
			}

			// Runs synchronously with a progress job that has no logger; any entry in the returned
			// list blocks the OK.
			if (_MetierModele.ListCheckData(new ContexteFrontEnd(new ProgressTraitment((logger.ULog)null))).Count > 0)
			{
				new VCtrlHotSpot(avRechFileGrilleTailles, 16777389);
				HasError = true;
			}

			if (HasError)
			{
				return;
			}

			if (_MetierModele.GetModeleleNewNo_Grille_Taille() != null)
			{
				// The grid is applied to the model only after both checks pass.
				this._MetierModele.SetModeleGrilleTaille((long)_MetierModele.GetModeleleNewNo_Grille_Taille());
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ChangementDeGT_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Drops the pending size mapping so the model keeps its previous grid.
			if (DialogResult == DialogResult.Cancel)
			{
				_MetierModele.NewClearTailles();
			}
		}

		#endregion



		#region CODE GÉNÉRÉ PAR LE CONCEPTEUR DE WINDOWS FORMS

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.bPosition = new Listes.BColumnHeader();
			this.bTaille = new Listes.BColumnHeader();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vOk = new VegaControl.Templates.VButtonTemplate();
			this.avRechFileGrilleTailles = new AvTextBox.AvRechFile();
			this.vLabelNumGT = new VegaControl.VLabel();
			this.vLabel1 = new VegaControl.VLabel();
			this.gtModif1 = new FicheStock.Modele.GtModif();
			this.tailleModif1 = new FicheStock.Modele.TailleModif();
			this.SuspendLayout();
			// 
			// bPosition
			// 
			this.bPosition.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPosition.ColForeColor = System.Drawing.Color.Black;
			this.bPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPosition.IconPackImg = null;
			this.bPosition.InfoToolTip = "Position dans la grille de taille";
			this.bPosition.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPosition.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPosition.Width = 60;
			// 
			// bTaille
			// 
			this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTaille.ColForeColor = System.Drawing.Color.Black;
			this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTaille.IconPackImg = null;
			this.bTaille.InfoToolTip = "Libelle de la taille";
			this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// vAnnuler
			// 
			this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.cancel;
			this.vAnnuler.Location = new System.Drawing.Point(277, 419);
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.TabIndex = 0;
			this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
			// 
			// vOk
			// 
			this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.valider;
			this.vOk.Location = new System.Drawing.Point(196, 419);
			this.vOk.Name = "vOk";
			this.vOk.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
			this.vOk.UseVisualStyleBackColor = true;
			this.vOk.Click += new System.EventHandler(this.vOk_Click);
			// 
			// avRechFileGrilleTailles
			// 
			this.avRechFileGrilleTailles.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileGrilleTailles.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileGrilleTailles.IgnoreRef = "";
			this.avRechFileGrilleTailles.Location = new System.Drawing.Point(12, 92);
			this.avRechFileGrilleTailles.Name = "avRechFileGrilleTailles";
			this.avRechFileGrilleTailles.Size = new System.Drawing.Size(339, 21);
			this.avRechFileGrilleTailles.TabIndex = 23;
			this.avRechFileGrilleTailles.TableToUse = AvTextBox.AvRechFile.table.Grille_Taille;
			this.vToolTip.SetToolTip(this.avRechFileGrilleTailles, "");
			this.avRechFileGrilleTailles.DataValidated += new System.EventHandler(this.avRechFileGrilleTailles_DataValidated);
			// 
			// vLabelNumGT
			// 
			this.vLabelNumGT.AutoSize = true;
			this.vLabelNumGT.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelNumGT.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelNumGT.Location = new System.Drawing.Point(12, 76);
			this.vLabelNumGT.Name = "vLabelNumGT";
			this.vLabelNumGT.Size = new System.Drawing.Size(102, 13);
			this.vLabelNumGT.TabIndex = 24;
			this.vLabelNumGT.Text = "N° de grille de tailles";
			this.vToolTip.SetToolTip(this.vLabelNumGT, "");
			// 
			// vLabel1
			// 
			this.vLabel1.Location = new System.Drawing.Point(12, 9);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(339, 54);
			this.vLabel1.TabIndex = 26;
			this.vLabel1.Text = "Choisissez la nouvelle grille de taille et faites correspondre les tailles entre " +
				"elles. Les tailles en rouge correspondent à des articles existants.";
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// gtModif1
			// 
			this.gtModif1.ActiveBoldRecherche = false;
			this.gtModif1.ActiveLecture = false;
			this.gtModif1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.gtModif1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.gtModif1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.gtModif1.BClone = null;
			this.gtModif1.BCreer = null;
			this.gtModif1.BModifier = null;
			this.gtModif1.BSelect = null;
			this.gtModif1.BSupprimer = null;
			this.gtModif1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.gtModif1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.gtModif1.ColorGrille = System.Drawing.Color.LightGray;
			this.gtModif1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.gtModif1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.gtModif1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.gtModif1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.gtModif1.ColumnMove = false;
			this.gtModif1.FenetrePop = false;
			this.gtModif1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.gtModif1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.gtModif1.HeaderCliquable = false;
			this.gtModif1.Location = new System.Drawing.Point(12, 119);
			this.gtModif1.Metro = false;
			this.gtModif1.Name = "gtModif1";
			this.gtModif1.SelectNiveauTree = 0;
			this.gtModif1.Size = new System.Drawing.Size(155, 294);
			this.gtModif1.TabIndex = 25;
			this.gtModif1.Text = "gtModif1";
			this.gtModif1.TailleHeader = 20;
			this.gtModif1.Tailleligne = 22;
			this.gtModif1.TailleLigneAuto = false;
			this.gtModif1.TailleSupHeader = 20;
			this.vToolTip.SetToolTip(this.gtModif1, "");
			this.gtModif1.TreeColumn = null;
			this.gtModif1.TypeFormSaisie = "";
			// 
			// tailleModif1
			// 
			this.tailleModif1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tailleModif1.BackColor = System.Drawing.SystemColors.Control;
			this.tailleModif1.Liste = null;
			this.tailleModif1.Location = new System.Drawing.Point(173, 119);
			this.tailleModif1.Name = "tailleModif1";
			this.tailleModif1.Size = new System.Drawing.Size(178, 294);
			this.tailleModif1.TabIndex = 2;
			this.vToolTip.SetToolTip(this.tailleModif1, "");
			// 
			// ChangementDeGT
			// 
			this.AcceptButton = this.vOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vAnnuler;
			this.ClientSize = new System.Drawing.Size(364, 454);
			this.Controls.Add(this.vLabel1);
			this.Controls.Add(this.gtModif1);
			this.Controls.Add(this.avRechFileGrilleTailles);
			this.Controls.Add(this.vLabelNumGT);
			this.Controls.Add(this.tailleModif1);
			this.Controls.Add(this.vOk);
			this.Controls.Add(this.vAnnuler);
			this.MaximumSize = new System.Drawing.Size(380, 2048);
			this.MinimumSize = new System.Drawing.Size(380, 493);
			this.Name = "ChangementDeGT";
			this.Text = "Changement de grille de taille ou de disponibilité";
			this.vToolTip.SetToolTip(this, "");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChangementDeGT_FormClosed);
			this.Load += new System.EventHandler(this.ChangementDeGT_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

	}
}
