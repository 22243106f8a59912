/*
 * Edit form for one record of the "bon" table, built on RecordMetier. CreationMetier makes a new
 * MetierBon and ModificationMetier loads one from _Reference; both keep it in _MetierBon and set
 * _IsCreation. DataLoaded copies that object's values into the controls, CheckData validates the
 * client lookup and then the object, and PrepareData writes the control values back. _MetierBon
 * must be assigned before DataLoaded, CheckData or PrepareData use it, and _IsCreation decides
 * whether the emission date is stamped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;
using AvForm;
using LienSGBDM.UIs;
using LienSGBDM;
using TemplateObjet;
using TemplateRecord;
using AvTextBox;
using RepMetier;
using RepGestionSQL;
using RepGestionBase;
using Listes;
using norteRo.Metier.Vente;
namespace GestionVte.Bons
{
	internal sealed class ModifBons : RecordMetier
	{
		/// <summary>
		/// Business object shared by the loading, checking and preparing steps; it is null until
		/// CreationMetier or ModificationMetier has run.
		/// </summary>
		MetierBon _MetierBon;
		/// <summary>
		/// True after CreationMetier and false after ModificationMetier; PrepareData reads it to
		/// decide whether to set the emission date.
		/// </summary>
		bool _IsCreation;
		///<summary>
		///Constructeur
		///</summary>
		public ModifBons()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The client lookup can only be edited while this box is ticked, and PrepareData stores a
		/// member number only in that case.
		/// </summary>
		private void vCheckClient_CheckedChanged(object sender, System.EventArgs e)
		{
			if (vCheckClient.Checked)
			{
				vClient.Enabled = true;
			}
			else
			{
				vClient.Enabled = false;
			}			
		}
        #region Fonction de préparation du récordmétier
        protected override string GetSQLTableName()
        {
            return "bon";
        }

        protected override string GetTitleOnCreate()
        {
            return LoadResources.LoadPack.Translate("Création d'un bon");
        }

        protected override string GetTitleOnUpdate()
        {
            return LoadResources.LoadPack.Translate("Mise à jour d'un bon");
        }

        protected override CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {	
			this._IsCreation = false;
			// The loaded record is found by _Reference converted to a string, and a new front-end
			// context wraps the loading traitment.
			this._MetierBon = MetierBon.LoadFromBon(new LienSGBDM.ContexteFrontEnd(LoadingTraitment), Convert.ToString(_Reference));
			return this._MetierBon;
        }
        
        protected override CMetier CreationMetier()
        {
			this._IsCreation = true;
			this._MetierBon = new MetierBon();
			return this._MetierBon;
        }
        #endregion
        
        #region Outils de chargement des UI\r\n
        protected override void DataLoaded(object LoadedData)
        {
           
            // Setting Checked raises vRPourcentage_CheckedChanged when the state changes, which
            // shows either s100 or vMontant, so the value below goes into the control that is
            // visible.
            vRPourcentage.Checked = this._MetierBon.IsPourcentage();

            if (this._MetierBon.IsPourcentage())
            {
                s100.Value = this._MetierBon.GetBonP100().Value;
            }
            else
            {
                vMontant.Value = _MetierBon.GetBonMontant();
            }

            vtypeBon.SelectedItem = _MetierBon.GetBonTypeBon();
            vlibelle.Text = _MetierBon.GetBonLibelle();
            
			if (!_MetierBon.GetBonDateValidite().HasValue)
            {
                vDate.IsUsed = false;
            }
            else
            {
                vDate.IsUsed = true;
                vDate.Date = (DateTime)_MetierBon.GetBonDateValidite();
            }

			// A missing member number leaves the box unticked; setting Checked raises
			// vCheckClient_CheckedChanged, which enables or disables vClient to match.
			if (!_MetierBon.GetBonNoMembre().HasValue)
			{
				vCheckClient.Checked = false;
			}
			else
			{
				vCheckClient.Checked = true;
				vClient.NextGenChoix = _MetierBon.GetBonNoMembre();
			}
        }

        protected override bool CheckData()
        {
            // A ticked client that does not pass CheckMustExist returns false before the business
            // checks on _MetierBon run.
            if (vCheckClient.Checked)
            {
                if (!(vClient.CheckMustExist()))
                {
                    return false;
                }
            }

            return this._MetierBon.CheckData(new LienSGBDM.ContexteFrontEnd(new ProgressTraitment()),
                                            (object sender, CMetier.CheckDataEventArgs e) =>
            {
                // Error code 3 puts a hotspot on the amount control and code 5 on the label
                // control; any other code is passed over by this handler.
                switch (e.Erreur)
                {
					case 3: //Montant <=0
						new VCtrlHotSpot((Control)vMontant, 150994945);
						break;
                    case 5: //Libelle null
                        new VCtrlHotSpot((Control)vlibelle, 150994945);
                        break;                    
                }
            });
        }

        protected override void PrepareData()
        {
            base.PrepareData();
            this._MetierBon.SetBonLibelle(vlibelle.Text);
            this._MetierBon.SetBonDateValidite(vDate.Date);
            ContexteFrontEnd contexte = new LienSGBDM.ContexteFrontEnd(new ProgressTraitment());
            // One context is created here and shared by the type and emission-date setters that
            // follow.
            this._MetierBon.SetBonTypeBon(contexte, (TType_Bon)vtypeBon.SelectedItem);
            // The emission date is set to now only when the voucher is created.
            if (this._IsCreation)
            {
                this._MetierBon.SetBonDateEmis(contexte, DateTime.Now);
            }

            // Replaces the validity date set above: an unused date control stores null instead of
            // a date.
            if (vDate.IsUsed)
            {
                this._MetierBon.SetBonDateValidite(vDate.Date);
            }
            else
            {
                this._MetierBon.SetBonDateValidite(null);
            }

            // An unticked box clears the member number, so a voucher can lose its client when
            // edited.
            if (vCheckClient.Checked)
            {
                this._MetierBon.SetBonNoMembre(vClient.NextGenChoix);
            }
            else
            {
                this._MetierBon.SetBonNoMembre(null);
            }
       }
        #endregion
        #region Components window\r\n
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VLabel vLabel2;
        private LienSGBDM.UIs.SchemaNumericUpDown vMontant;
        private VegaControl.VLabel vLabel3;
        #endregion
        /// <summary>
        /// s100 and vMontant sit at the same position, so only one is visible at a time, and the
        /// label text follows whichever one is shown.
        /// </summary>
        private void vRPourcentage_CheckedChanged(object sender, EventArgs e)
        {
            if (vRPourcentage.Checked)
            {
                s100.Visible = true;
                vMontant.Visible = false;
                vLabel2.Text = LoadResources.LoadPack.Translate("&Pourcentage du bon");
            }
            else
            {
                s100.Visible = false;
                vMontant.Visible = true;
                vLabel2.Text = LoadResources.LoadPack.Translate("&Montant du bon");
            }
        }
        #region Désactivation de la création de composant
        //Vous pouvez modifier ce code en utilisant l'éditeur d'architecture de composant.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Code généré par le concepteur de composant\r\n
        private IContainer components;
        private void InitializeComponent()
        {
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vRPourcentage = new VegaControl.VRadioButton();
            this.vRMontant = new VegaControl.VRadioButton();
            this.vCheckClient = new VegaControl.VCheckBox();
            this.vClient = new AvTextBox.AvRechFile();
            this.vLabel6 = new VegaControl.VLabel();
            this.vDate = new AvForm.AvDateNull();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vlibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.vtypeBon = new VegaControl.AvComboBoxEnum();
            this.vLabel3 = new VegaControl.VLabel();
            this.vMontant = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel2 = new VegaControl.VLabel();
            this.s100 = new VegaControl.VNumericUpDown();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vRPourcentage);
            this.vGroupBox1.Controls.Add(this.vRMontant);
            this.vGroupBox1.Controls.Add(this.vCheckClient);
            this.vGroupBox1.Controls.Add(this.vClient);
            this.vGroupBox1.Controls.Add(this.vLabel6);
            this.vGroupBox1.Controls.Add(this.vDate);
            this.vGroupBox1.Controls.Add(this.vLabel5);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vlibelle);
            this.vGroupBox1.Controls.Add(this.vtypeBon);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vMontant);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.s100);
            this.vGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(324, 196);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Bon";
            // 
            // vRPourcentage
            // 
            this.vRPourcentage.AutoSize = true;
            this.vRPourcentage.Enabled = false;
            this.vRPourcentage.Location = new System.Drawing.Point(197, 19);
            this.vRPourcentage.Name = "vRPourcentage";
            this.vRPourcentage.Size = new System.Drawing.Size(101, 17);
            this.vRPourcentage.TabIndex = 1;
            this.vRPourcentage.Text = "En pourcentage";
            this.vRPourcentage.UseVisualStyleBackColor = true;
            this.vRPourcentage.CheckedChanged += new System.EventHandler(this.vRPourcentage_CheckedChanged);
            // 
            // vRMontant
            // 
            this.vRMontant.AutoSize = true;
            this.vRMontant.Checked = true;
            this.vRMontant.Enabled = false;
            this.vRMontant.Location = new System.Drawing.Point(9, 19);
            this.vRMontant.Name = "vRMontant";
            this.vRMontant.Size = new System.Drawing.Size(79, 17);
            this.vRMontant.TabIndex = 0;
            this.vRMontant.TabStop = true;
            this.vRMontant.Text = "En montant";
            this.vRMontant.UseVisualStyleBackColor = true;
            // 
            // vCheckClient
            // 
            this.vCheckClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckClient.AutoSize = true;
            this.vCheckClient.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckClient.Enabled = false;
            this.vCheckClient.ImageFromIconPack = null;
            this.vCheckClient.Location = new System.Drawing.Point(148, 160);
            this.vCheckClient.Name = "vCheckClient";
            this.vCheckClient.Size = new System.Drawing.Size(15, 14);
            this.vCheckClient.TabIndex = 12;
            this.vCheckClient.UseVisualStyleBackColor = true;
            this.vCheckClient.CheckedChanged += new System.EventHandler(this.vCheckClient_CheckedChanged);
            // 
            // vClient
            // 
            this.vClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vClient.BackColor = System.Drawing.SystemColors.Control;
            this.vClient.Enabled = false;
            this.vClient.FormSize = new System.Drawing.Size(0, 0);
            this.vClient.IgnoreRef = "";
            this.vClient.Location = new System.Drawing.Point(172, 156);
            this.vClient.Name = "vClient";
            this.vClient.Size = new System.Drawing.Size(146, 21);
            this.vClient.TabIndex = 13;
            this.vClient.TableToUse = AvTextBox.AvRechFile.table.Membre;
            // 
            // vLabel6
            // 
            this.vLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(6, 156);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(162, 21);
            this.vLabel6.TabIndex = 11;
            this.vLabel6.Text = "&Client";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vDate
            // 
            this.vDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vDate.BackColor = System.Drawing.SystemColors.Control;
            this.vDate.IsUsed = false;
            this.vDate.Location = new System.Drawing.Point(148, 130);
            this.vDate.Name = "vDate";
            this.vDate.Size = new System.Drawing.Size(170, 20);
            this.vDate.TabIndex = 10;
            this.vToolTip.SetToolTip(this.vDate, "Date de validité");
            // 
            // vLabel5
            // 
            this.vLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(6, 130);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(162, 21);
            this.vLabel5.TabIndex = 9;
            this.vLabel5.Text = "&Date de validité";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(6, 100);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(136, 20);
            this.vLabel4.TabIndex = 7;
            this.vLabel4.Text = "&Libellé";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vlibelle
            // 
            this.vlibelle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vlibelle.Champs = "libelle";
            this.vlibelle.FileSchema = this.TableSchema;
            this.vlibelle.ForceColor = false;
            this.vlibelle.Location = new System.Drawing.Point(148, 100);
            this.vlibelle.Name = "vlibelle";
            this.vlibelle.Size = new System.Drawing.Size(170, 20);
            this.vlibelle.SupportTransparency = false;
            this.vlibelle.TabIndex = 8;
            this.vlibelle.TextInterieur = "";
            this.vToolTip.SetToolTip(this.vlibelle, "Libellé");
            // 
            // vtypeBon
            // 
            this.vtypeBon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vtypeBon.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vtypeBon.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vtypeBon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vtypeBon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vtypeBon.DropDownWidth = 118;
            this.vtypeBon.Enabled = false;
            this.vtypeBon.Enumeration = "TemplateObjet.TType_Bon, TemplateObjet";
            this.vtypeBon.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vtypeBon.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vtypeBon.FormattingEnabled = true;
            this.vtypeBon.Location = new System.Drawing.Point(197, 73);
            this.vtypeBon.Name = "vtypeBon";
            this.vtypeBon.Size = new System.Drawing.Size(121, 21);
            this.vtypeBon.TabIndex = 6;
            this.vtypeBon.Tag = "Type de bons";
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(6, 73);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(185, 21);
            this.vLabel3.TabIndex = 5;
            this.vLabel3.Text = "&Type de bons";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vMontant
            // 
            this.vMontant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vMontant.BackColor = System.Drawing.SystemColors.Window;
            this.vMontant.Champs = "montant";
            this.vMontant.Enabled = false;
            this.vMontant.FileSchema = this.TableSchema;
            this.vMontant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vMontant.Location = new System.Drawing.Point(197, 46);
            this.vMontant.Name = "vMontant";
            this.vMontant.Size = new System.Drawing.Size(121, 21);
            this.vMontant.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vMontant, "Montant des bons");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(6, 46);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(185, 21);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "&Montant du bon";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // s100
            // 
            this.s100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.s100.BackColor = System.Drawing.SystemColors.Window;
            this.s100.Enabled = false;
            this.s100.ForeColor = System.Drawing.SystemColors.WindowText;
            this.s100.Location = new System.Drawing.Point(197, 46);
            this.s100.Name = "s100";
            this.s100.Size = new System.Drawing.Size(121, 21);
            this.s100.TabIndex = 3;
            this.vToolTip.SetToolTip(this.s100, "Pourcentage de remise du bon");
            this.s100.Visible = false;
            // 
            // ModifBons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vGroupBox1);
            this.Name = "ModifBons";
            this.Size = new System.Drawing.Size(324, 196);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private VegaControl.VNumericUpDown s100;
        private VegaControl.VLabel vLabel4;
        private LienSGBDM.UIs.SchemaTextBox vlibelle;
        private VegaControl.AvComboBoxEnum vtypeBon;
        private VegaControl.VLabel vLabel5;
        private AvForm.AvDateNull vDate;
        private VegaControl.VCheckBox vCheckClient;
        private AvTextBox.AvRechFile vClient;
        private VegaControl.VLabel vLabel6;
        private VegaControl.VRadioButton vRPourcentage;
        private VegaControl.VRadioButton vRMontant;
    }
}
