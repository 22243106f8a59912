/*
 * Edits one si_template row made of a label, a domain name and an address. The row's columns reach
 * ReceiptSQLData in the order of the SqlSelect set in InitializeComponent. CheckData validates the
 * three boxes, and InstructionAdd, InstructionUpdate and InstructionDelete turn their text into
 * GestionBase instructions.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using AvForm;
using VegaControl;
using LienSGBDM.UIs;
using RepGestionBase;
using RepGestionSQL;
using RepGestionBase.GestionForms;
using RepGestionBase.Replication;
using LoadResources;

namespace iCatalog.WindowsAdded
{
	/// <summary>
	/// ControlSaisie_TemplateModif : Controle de saisie SQL de Template.
	/// </summary>
	public class TemplateModif : TemplateRecord.RecordSQLObject
	{
		protected override string GetSQLTableName()
		{
			// This table name is repeated in TableSchema.Table and SqlSelect in
			// InitializeComponent, so all three must change together.
			return "si_template";
		}

		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un canevas de site Internet");
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Mise à jour d'un canevas de site Internet");
		}

    #region Déclarations

    private System.ComponentModel.IContainer components;
    private SchemaTextBox vTextBoxLibelle;
    private VTextBox vTextBoxDomain;
    private VTextBox vTextBoxAdress;
    private VLabel vLabelLibelle;
    private VLabel vLabelDomain;
    private VLabel vLabelAdress;
    private VGroupBox vGroupBoxTemplate;

    /// <summary>
    /// The pattern accepts one or more letters, digits, underscores, hyphens or dots and nothing
    /// else. For example, "shop-01.local" matches, "my site" fails on the space, and an empty box
    /// fails because + needs at least one character.
    /// </summary>
    private Regex _RegExDomain = new Regex(@"^([\w\-\.]+)$");

    #endregion

    /// <summary>
    /// Constructeur du controle.
    /// </summary>
    public TemplateModif()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Cette méthode recoit un tableau de String depuisla base SQL.
    /// </summary>
    protected override void ReceiptSQLData(string[] SqlDatas)
    {
      // Base processing runs first. The columns are then copied in SqlSelect order (0 libelle, 1
      // domain_name, 2 path), so reordering the select list would put values in the wrong boxes.
      base.ReceiptSQLData(SqlDatas);

      vTextBoxLibelle.Text = SqlDatas[0];
      vTextBoxDomain.Text = SqlDatas[1];
      vTextBoxAdress.Text = SqlDatas[2];
    }

    /// <summary>
    /// Cette classe vérifie tous les champs :
    /// Renvoi faux si un champs n'est pas valide.
    /// Renvoi vrai si aucun champs n'est faux.
    /// </summary>
    protected override bool CheckData()
    {
      // Every field is tested even after a failure, so all invalid boxes get a VCtrlHotSpot in one
      // pass instead of only the first.
      bool Result = true;

      if (vTextBoxLibelle.Text == "")
      {
        new VCtrlHotSpot(vTextBoxLibelle, 150994945);
        Result = false;
      }
      // The domain is checked by the regex instead of an empty test, and the regex also rejects an
      // empty value.
      if (!this._RegExDomain.IsMatch(vTextBoxDomain.Text))
      {
        new VCtrlHotSpot(vTextBoxDomain, 150994945);
        Result = false;
      }
      if (vTextBoxAdress.Text == "")
      {
        new VCtrlHotSpot(vTextBoxAdress, 150994945);
        Result = false;
      }
       return Result;
    }

    /// <summary>
    /// Classe appelée lors de la création de la méthode SQL d'insertion.
    /// </summary>
    protected override Instruction InstructionAdd()
    {
      return GestionBase.Add.Template(vTextBoxLibelle.Text, vTextBoxDomain.Text, vTextBoxAdress.Text);
    }

    /// <summary>
    /// Classe appelée lors de la création de la méthode SQL de mise à jour.
    /// </summary>
    protected override Instruction InstructionUpdate(string reference)
    {
      // This uses the same values as the insert, plus the reference that identifies the row being
      // updated.
      return GestionBase.Update.Template(vTextBoxLibelle.Text, vTextBoxDomain.Text, vTextBoxAdress.Text, reference);
    }

    /// <summary>
    /// Classe appelée lors de la création de la méthode SQL de suppression.
    /// </summary>
    protected override Instruction InstructionDelete(string reference, string Quarantaine)
    {
      // Only the reference and the Quarantaine value are passed, so the field contents play no
      // part in a delete.
      return GestionBase.Delete.Template(reference, Quarantaine);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      this.vTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
      this.vTextBoxDomain = new VegaControl.VTextBox();
      this.vTextBoxAdress = new VegaControl.VTextBox();
      this.vLabelLibelle = new VegaControl.VLabel();
      this.vLabelDomain = new VegaControl.VLabel();
      this.vLabelAdress = new VegaControl.VLabel();
      this.vGroupBoxTemplate = new VegaControl.VGroupBox();
      this.vGroupBoxTemplate.SuspendLayout();
      this.SuspendLayout();
      //
      // TableSchema
      //
      this.TableSchema.Table = "si_template";
      //
      // vTextBoxLibelle
      //
      this.vTextBoxLibelle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.vTextBoxLibelle.Champs = "libelle";
      this.vTextBoxLibelle.FileSchema = this.TableSchema;
      this.vTextBoxLibelle.ForceColor = false;
      this.vTextBoxLibelle.Location = new System.Drawing.Point(99, 19);
      this.vTextBoxLibelle.Name = "vTextBoxLibelle";
      this.vTextBoxLibelle.Size = new System.Drawing.Size(316, 20);
      this.vTextBoxLibelle.TabIndex = 1;
      //
      // vTextBoxDomain
      //
      this.vTextBoxDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.vTextBoxDomain.ForceColor = false;
      this.vTextBoxDomain.Location = new System.Drawing.Point(99, 45);
      this.vTextBoxDomain.Name = "vTextBoxDomain";
      this.vTextBoxDomain.Size = new System.Drawing.Size(316, 20);
      this.vTextBoxDomain.TabIndex = 3;
      //
      // vTextBoxAdress
      //
      this.vTextBoxAdress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.vTextBoxAdress.ForceColor = false;
      this.vTextBoxAdress.Location = new System.Drawing.Point(99, 71);
      this.vTextBoxAdress.Name = "vTextBoxAdress";
      this.vTextBoxAdress.Size = new System.Drawing.Size(316, 20);
      this.vTextBoxAdress.TabIndex = 5;
      //
      // vLabelLibelle
      //
      this.vLabelLibelle.AutoSize = true;
      this.vLabelLibelle.BackColor = System.Drawing.SystemColors.Control;
      this.vLabelLibelle.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vLabelLibelle.Location = new System.Drawing.Point(6, 22);
      this.vLabelLibelle.Name = "vLabelLibelle";
      this.vLabelLibelle.Size = new System.Drawing.Size(37, 13);
      this.vLabelLibelle.TabIndex = 0;
      this.vLabelLibelle.Text = "&Libellé";
      //
      // vLabelDomain
      //
      this.vLabelDomain.AutoSize = true;
      this.vLabelDomain.BackColor = System.Drawing.SystemColors.Control;
      this.vLabelDomain.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vLabelDomain.Location = new System.Drawing.Point(6, 48);
      this.vLabelDomain.Name = "vLabelDomain";
      this.vLabelDomain.Size = new System.Drawing.Size(87, 13);
      this.vLabelDomain.TabIndex = 2;
      this.vLabelDomain.Text = "&Nom de domaine";
      //
      // vLabelAdress
      //
      this.vLabelAdress.AutoSize = true;
      this.vLabelAdress.BackColor = System.Drawing.SystemColors.Control;
      this.vLabelAdress.ForeColor = System.Drawing.SystemColors.WindowText;
      this.vLabelAdress.Location = new System.Drawing.Point(6, 74);
      this.vLabelAdress.Name = "vLabelAdress";
      this.vLabelAdress.Size = new System.Drawing.Size(45, 13);
      this.vLabelAdress.TabIndex = 4;
      this.vLabelAdress.Text = "&Adresse";
      //
      // vGroupBoxTemplate
      //
      this.vGroupBoxTemplate.BackColor = System.Drawing.SystemColors.Control;
      this.vGroupBoxTemplate.Controls.Add(this.vTextBoxLibelle);
      this.vGroupBoxTemplate.Controls.Add(this.vLabelAdress);
      this.vGroupBoxTemplate.Controls.Add(this.vTextBoxDomain);
      this.vGroupBoxTemplate.Controls.Add(this.vLabelDomain);
      this.vGroupBoxTemplate.Controls.Add(this.vTextBoxAdress);
      this.vGroupBoxTemplate.Controls.Add(this.vLabelLibelle);
      this.vGroupBoxTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.vGroupBoxTemplate.Location = new System.Drawing.Point(0, 0);
      this.vGroupBoxTemplate.Name = "vGroupBoxTemplate";
      this.vGroupBoxTemplate.Size = new System.Drawing.Size(421, 99);
      this.vGroupBoxTemplate.TabIndex = 0;
      this.vGroupBoxTemplate.TabStop = false;
      this.vGroupBoxTemplate.Text = "Informations du canevas";
      //
      // TemplateModif
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.vGroupBoxTemplate);
      this.IdTable = "no_si_template";
      this.Name = "TemplateModif";
      this.Size = new System.Drawing.Size(421, 99);
      this.SqlSelect = "libelle, domain_name, path FROM si_template";
      this.vGroupBoxTemplate.ResumeLayout(false);
      this.vGroupBoxTemplate.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
