/*
 * Edits one user rating and comment row of the si_userrating table by overriding hooks of
 * TemplateRecord.RecordSQLObject: table name, window titles, form setup on create or update,
 * loading, validation, and add, update and delete instructions. SqlSelect lists the columns that
 * ReceiptSQLData reads by position, so the two must stay in the same order. The model number is
 * kept in _No_Modele, which comes from the browse context or the loaded row. That field fills the
 * model picker and is the model sent on update.
 */
#region USING
using System;
using System.Text;
using System.Windows.Forms;

using AvForm;
using AvTextBox;
using LanveTo;
using FicheStock;
using VegaControl;
using RepGestionBase;
using RepGestionBase.Replication;
using Parametre;
#endregion

namespace iCatalog
{
    public class UserComment : TemplateRecord.RecordSQLObject 
    {	
        #region VARIABLES
        private System.ComponentModel.IContainer components;
		
		private VegaControl.VGroupBox vGroupBoxUserComment;
		private VegaControl.VTextBox vTextBoxAvis;
		private AvForm.AvDate avDate1;
		private VegaControl.VTextBox vTextBoxLibelle;
		private VegaControl.VLabel vLabelDescModele;
		private VegaControl.VLabel vLabelNote;
		private VegaControl.VLabel vLabelAvis;
        private AvTextBox.AvRechFile avRechFileMembre;
        private VegaControl.VCheckBox vCheckBoxPublish;
        private LanveTo.AvNotation avNotation1;
        private VLabel vLabel3;
        private VLabel vLabel2;
        private VLabel vLabel1;
        private AvRechFile avRechFileModele;
		private AvTextBox.AvRechFile avRechFileSite;

        /// <summary>
        /// Model number shared by the opening hooks, ReceiptSQLData and InstructionUpdate; it
        /// starts as an empty string until SetBrowseContext or ReceiptSQLData sets it.
        /// </summary>
        private string _No_Modele = "";
        #endregion

        #region CONSTRUCTEUR
        public UserComment()
        {
            InitializeComponent();
            // Site picker starts on the current user's default website; ReceiptSQLData replaces it
            // with the stored site.
            avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;
        }

        protected override string GetSQLTableName()
        {
            StringBuilder str = new StringBuilder("");
            str.Append("si_userrating");		
            return str.ToString();
        }

        protected override string GetTitleOnCreate()
        {
            return LoadResources.LoadPack.Translate("Création d'un commentaire utilisateur");
        }

        protected override string GetTitleOnUpdate()
        {
            return LoadResources.LoadPack.Translate("Mise à jour d'un commentaire utilisateur");
        }

        protected override void OnOpeningCreation()
        {
            avRechFileModele.Show();
            // On creation the model from the browse context is preselected but stays editable; the
            // description label is hidden.
            avRechFileModele.Choix = _No_Modele;
            avNotation1.NoteSelected = 0;
            vLabelDescModele.Hide();
        }

        protected override void OnOpeningUpdate()
        {
            avRechFileModele.Show();
            avRechFileModele.Choix = _No_Modele;
            // The model is locked on update, which is why InstructionUpdate sends _No_Modele and
            // not the picker's choice.
            avRechFileModele.Enabled = false;
            avNotation1.NoteSelected = 0;
            vLabelDescModele.Hide();
        }

        public override void SetBrowseContext(Object Data)
        {
            base.SetBrowseContext(Data);
            // Data must be a string array with at least two items; any other type gives null here,
            // and Values[1] then throws.
            string[] Values = Data as string[];
            this._No_Modele = Convert.ToString(Values[1]);
        }

        protected override void ReceiptSQLData(string[] SqlDatas)
        {
            // Indexes follow SqlSelect: 0 member, 1 and 2 model code and label, 3 date, 4 rate, 5
            // title, 6 text, 7 published, 8 site, 9 model. For example, code "M12" and label
            // "Chair" display as "M12, Chair".
            base.ReceiptSQLData(SqlDatas);
            this.avRechFileMembre.Choix = SqlDatas[0];
            this.vLabelDescModele.Text = SqlDatas[1] + ", " + SqlDatas[2];
            this.avDate1.Date = Convert.ToDateTime(SqlDatas[3]);				
            this.avNotation1.NoteSelected = Convert.ToInt32(SqlDatas[4]);
            this.vTextBoxLibelle.Text = SqlDatas[5];
            this.vTextBoxAvis.Text = SqlDatas[6];
            // Only a published value of 1 checks the box; a value that is not an integer throws.
            this.vCheckBoxPublish.Checked = Convert.ToInt32(SqlDatas[7]) == 1;
            this.avRechFileSite.Choix = SqlDatas[8];
            this._No_Modele = SqlDatas[9];
            this.avRechFileModele.Choix = this._No_Modele;
        }

        protected override bool CheckData()
        {
            // Every check runs even after a failure, so all bad fields are flagged in one pass; an
            // empty title or comment marks its box with a VCtrlHotSpot.
            bool bRet = true;
            if (!this.avRechFileMembre.CheckMustExist(true))
            {
                bRet = false;
            }
            if (!this.avRechFileModele.CheckMustExist(true))
            {
                bRet = false;
            }
            if (!this.avRechFileSite.CheckMustExist(true))
            {
                bRet = false;
            }
            if (this.vTextBoxLibelle.Text == "")
            {
                new VCtrlHotSpot(this.vTextBoxLibelle, 150994945);
                bRet = false;
            }
            if (this.vTextBoxAvis.Text == "")
            {
                new VCtrlHotSpot(this.vTextBoxAvis, 150994945);
                bRet = false;
            }
            return bRet;
        }

        protected override Instruction InstructionAdd()
        {
            // Add takes the model from the picker, because it can be changed during creation.
            return GestionBase.Add.CommentUser(this.avRechFileSite.Choix, this.avRechFileModele.Choix, this.avRechFileMembre.Choix, this.avDate1.Date, this.avNotation1.NoteSelected, this.vTextBoxLibelle.Text, this.vTextBoxAvis.Text, this.vCheckBoxPublish.Checked);
        }

        protected override Instruction InstructionUpdate(string reference)
        {
            return GestionBase.Update.CommentUser(this.avRechFileSite.Choix, this._No_Modele, this.avRechFileMembre.Choix, this.avDate1.Date, this.avNotation1.NoteSelected, this.vTextBoxLibelle.Text, this.vTextBoxAvis.Text, this.vCheckBoxPublish.Checked, reference);
        }

        protected override Instruction InstructionDelete(string reference, string Quarantaine)
        {
            // The reference and quarantine value are passed through unchanged.
            return GestionBase.Delete.CommentUser(reference, Quarantaine);
        }

		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.vGroupBoxUserComment = new VegaControl.VGroupBox();
            this.avNotation1 = new LanveTo.AvNotation();
            this.vCheckBoxPublish = new VegaControl.VCheckBox();
            this.avRechFileMembre = new AvTextBox.AvRechFile();
            this.vLabelAvis = new VegaControl.VLabel();
            this.vLabelNote = new VegaControl.VLabel();
            this.vLabelDescModele = new VegaControl.VLabel();
            this.vTextBoxLibelle = new VegaControl.VTextBox();
            this.avDate1 = new AvForm.AvDate();
            this.vTextBoxAvis = new VegaControl.VTextBox();
            this.avRechFileModele = new AvTextBox.AvRechFile();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.vGroupBoxUserComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBoxUserComment
            // 
            this.vGroupBoxUserComment.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxUserComment.Controls.Add(this.avRechFileSite);
            this.vGroupBoxUserComment.Controls.Add(this.vLabel3);
            this.vGroupBoxUserComment.Controls.Add(this.vLabel2);
            this.vGroupBoxUserComment.Controls.Add(this.vLabel1);
            this.vGroupBoxUserComment.Controls.Add(this.avRechFileModele);
            this.vGroupBoxUserComment.Controls.Add(this.avNotation1);
            this.vGroupBoxUserComment.Controls.Add(this.vCheckBoxPublish);
            this.vGroupBoxUserComment.Controls.Add(this.avRechFileMembre);
            this.vGroupBoxUserComment.Controls.Add(this.vLabelAvis);
            this.vGroupBoxUserComment.Controls.Add(this.vLabelNote);
            this.vGroupBoxUserComment.Controls.Add(this.vLabelDescModele);
            this.vGroupBoxUserComment.Controls.Add(this.vTextBoxLibelle);
            this.vGroupBoxUserComment.Controls.Add(this.avDate1);
            this.vGroupBoxUserComment.Controls.Add(this.vTextBoxAvis);
            this.vGroupBoxUserComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBoxUserComment.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxUserComment.Name = "vGroupBoxUserComment";
            this.vGroupBoxUserComment.Size = new System.Drawing.Size(451, 313);
            this.vGroupBoxUserComment.TabIndex = 0;
            this.vGroupBoxUserComment.TabStop = false;
            this.vGroupBoxUserComment.Text = "Commentaire utilisateur";
            // 
            // avNotation1
            // 
            this.avNotation1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avNotation1.BackColor = System.Drawing.SystemColors.Control;
            this.avNotation1.Location = new System.Drawing.Point(354, 139);
            this.avNotation1.MaximumSize = new System.Drawing.Size(90, 13);
            this.avNotation1.MinimumSize = new System.Drawing.Size(90, 13);
            this.avNotation1.Name = "avNotation1";
            this.avNotation1.NoteSelected = 0;
            this.avNotation1.ReadOnly = false;
            this.avNotation1.Size = new System.Drawing.Size(90, 13);
            this.avNotation1.TabIndex = 10;
            // 
            // vCheckBoxPublish
            // 
            this.vCheckBoxPublish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckBoxPublish.AutoSize = true;
            this.vCheckBoxPublish.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxPublish.Checked = true;
            this.vCheckBoxPublish.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxPublish.ImageFromIconPack = null;
            this.vCheckBoxPublish.Location = new System.Drawing.Point(6, 290);
            this.vCheckBoxPublish.Name = "vCheckBoxPublish";
            this.vCheckBoxPublish.Size = new System.Drawing.Size(118, 17);
            this.vCheckBoxPublish.TabIndex = 12;
            this.vCheckBoxPublish.Text = "Commentaire publié";
            this.vCheckBoxPublish.UseVisualStyleBackColor = true;
            // 
            // avRechFileMembre
            // 
            this.avRechFileMembre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileMembre.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMembre.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMembre.IgnoreRef = "";
            this.avRechFileMembre.Location = new System.Drawing.Point(119, 73);
            this.avRechFileMembre.Name = "avRechFileMembre";
            this.avRechFileMembre.Size = new System.Drawing.Size(322, 21);
            this.avRechFileMembre.TabIndex = 5;
            this.avRechFileMembre.TableToUse = AvTextBox.AvRechFile.table.membre;
            // 
            // vLabelAvis
            // 
            this.vLabelAvis.AutoSize = true;
            this.vLabelAvis.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelAvis.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelAvis.Location = new System.Drawing.Point(7, 114);
            this.vLabelAvis.Name = "vLabelAvis";
            this.vLabelAvis.Size = new System.Drawing.Size(108, 13);
            this.vLabelAvis.TabIndex = 6;
            this.vLabelAvis.Text = "&Commentaire / Date :";
            // 
            // vLabelNote
            // 
            this.vLabelNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabelNote.AutoSize = true;
            this.vLabelNote.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelNote.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelNote.Location = new System.Drawing.Point(304, 139);
            this.vLabelNote.Name = "vLabelNote";
            this.vLabelNote.Size = new System.Drawing.Size(36, 13);
            this.vLabelNote.TabIndex = 9;
            this.vLabelNote.Text = "Note :";
            // 
            // vLabelDescModele
            // 
            this.vLabelDescModele.AutoSize = true;
            this.vLabelDescModele.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDescModele.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDescModele.Location = new System.Drawing.Point(6, 43);
            this.vLabelDescModele.Name = "vLabelDescModele";
            this.vLabelDescModele.Size = new System.Drawing.Size(10, 13);
            this.vLabelDescModele.TabIndex = 9;
            this.vLabelDescModele.Text = "-";
            // 
            // vTextBoxLibelle
            // 
            this.vTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxLibelle.ForceColor = false;
            this.vTextBoxLibelle.Location = new System.Drawing.Point(5, 136);
            this.vTextBoxLibelle.Name = "vTextBoxLibelle";
            this.vTextBoxLibelle.Size = new System.Drawing.Size(280, 20);
            this.vTextBoxLibelle.TabIndex = 8;
            // 
            // avDate1
            // 
            this.avDate1.BackColor = System.Drawing.SystemColors.Control;
            this.avDate1.DateMin = null;
            this.avDate1.Location = new System.Drawing.Point(130, 111);
            this.avDate1.Name = "avDate1";
            this.avDate1.Size = new System.Drawing.Size(155, 21);
            this.avDate1.TabIndex = 7;
            // 
            // vTextBoxAvis
            // 
            this.vTextBoxAvis.AcceptsReturn = true;
            this.vTextBoxAvis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTextBoxAvis.ForceColor = false;
            this.vTextBoxAvis.Location = new System.Drawing.Point(6, 162);
            this.vTextBoxAvis.Multiline = true;
            this.vTextBoxAvis.Name = "vTextBoxAvis";
            this.vTextBoxAvis.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.vTextBoxAvis.Size = new System.Drawing.Size(439, 122);
            this.vTextBoxAvis.TabIndex = 11;
            // 
            // avRechFileModele
            // 
            this.avRechFileModele.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileModele.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileModele.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileModele.IgnoreRef = "";
            this.avRechFileModele.Location = new System.Drawing.Point(119, 46);
            this.avRechFileModele.Name = "avRechFileModele";
            this.avRechFileModele.Size = new System.Drawing.Size(322, 21);
            this.avRechFileModele.TabIndex = 3;
            this.avRechFileModele.TableToUse = AvTextBox.AvRechFile.table.modele;
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(8, 23);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(25, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Site";
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(8, 50);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(94, 13);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Modèle commenté";
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(8, 77);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(55, 13);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "Internaute";
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point(119, 19);
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size(322, 21);
            this.avRechFileSite.TabIndex = 1;
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.Si_sitecatalogue;
            // 
            // UserComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vGroupBoxUserComment);
            this.IdTable = "no_si_userrating";
            this.Name = "UserComment";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size(451, 313);
            this.SqlSelect = "u.no_membre, m.code_modele, m.libelle, u.date_rating, u.rate, u.libelle, u.avis, " +
    "u.published, u.no_si_site, u.no_modele FROM si_userrating AS u LEFT JOIN modele " +
    "AS m ON (m.no_modele = u.no_modele)";
            this.vGroupBoxUserComment.ResumeLayout(false);
            this.vGroupBoxUserComment.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
