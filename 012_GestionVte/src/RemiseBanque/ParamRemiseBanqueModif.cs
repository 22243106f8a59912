/*
 * Provides a create-or-edit form for one row of the entremisebanque table, backed by a
 * TEntRemiseBanque entity. The base record form gets the entity from CreationTClassWrite for a new
 * row or ModificationTClassWrite for an existing one, and both store it in _EntRemiseBanque.
 * DataLoaded copies the entity into the controls, CheckData validates the input, and
 * Implementation writes the controls back into the entity. When a list of strings has been passed
 * through SetBrowseContext, AddInstructions also attaches a mass update of remisebanque rows to
 * the save.
 */
namespace GestionVte.RemiseBanque { [System.Obsolete] public class ParamRemiseBanqueModif : global::TemplateRecord.RecordTClassWrite {
#region Parser.View
    private System.ComponentModel.IContainer components;
    VegaControl.VLabel vLabelPays;
    private LienSGBDM.UIs.SchemaTextBox vCodeRemise;
    VegaControl.VLabel vLabelVille;
    VegaControl.VLabel vLabelCP;
    private LienSGBDM.UIs.SchemaTextBox vLibelle;
    VegaControl.VLabel vLabelEnseigne;
    private global::Browse.BrowseColumnHeader browseColumnHeaderMarque1;
    private global::Browse.BrowseColumnHeader browseColumnHeaderContact1;
    private AvTextBox.AvRechFile avCompteBanque;
    VegaControl.VGroupBox vGroupMain;
    private AvForm.AvDate avDate1;
#endregion Parser.View

#region Parser.Class
    /// <summary>
    /// DataLoaded reads this field, so one of the two factory methods must have set it first.
    /// </summary>
    internal GestionBase.ClassWrite.TEntRemiseBanque _EntRemiseBanque;
#endregion Parser.Class

#region Propriétés

public string NomBanque {
  get { return vLibelle.Text; }
}

public string NoBanque {
  // Yields null when _Reference is null or not a string, because of the as operator.
  get { return _Reference as string; }
}
#endregion Propriétés

#region Constructeur
public ParamRemiseBanqueModif ()
{
  InitializeComponent ();
}
protected override string GetSQLTableName () {
  return "entremisebanque";
}

protected override string GetTitleOnCreate () {
  return "" + global::LoadResources.LoadPack.Translate ("Création d\'une remise en banque") +"";
}

protected override string GetTitleOnUpdate () {
  return "" + global::LoadResources.LoadPack.Translate ("Modification d\'une remise en banque") +"";
}

protected override void OnOpeningCreation () {
  base.OnOpeningCreation();
}

protected override void OnOpeningUpdate () {
  base.OnOpeningUpdate();
}

protected override GestionBase.ClassWrite.TClassWrite CreationTClassWrite ()
{
  _EntRemiseBanque = new GestionBase.ClassWrite.TEntRemiseBanque();
  return _EntRemiseBanque;
}

protected override GestionBase.ClassWrite.TClassWrite ModificationTClassWrite (global::RepGestionSQL.SQLDirectReader LoadingTraitment)
{
  _EntRemiseBanque = GestionBase.ClassWrite.TEntRemiseBanque.CreateEntRemiseBanque (_Reference as string , LoadingTraitment);
  return _EntRemiseBanque;
}

protected override void DataLoaded (object LoadedData)
{
  // Appends rather than replaces, so the caption becomes the designer text, a space, then the
  // label.
  vGroupMain.Text += " " + _EntRemiseBanque.Libelle;
  vLibelle.Text = _EntRemiseBanque.Libelle;
  vCodeRemise.Text = _EntRemiseBanque.Code_Remise;
  avDate1.Date = _EntRemiseBanque.Date;
  avCompteBanque.Choix = _EntRemiseBanque.No_CompteBanque;
}
protected override bool CheckData ()
{
  bool ok = true;
  // Each check runs even after a failure, so every invalid field gets flagged in a single pass.
  if (!avCompteBanque.CheckMustExist(true))
  {
    ok = false;
  }
  // An empty label is refused and the hotspot is attached to its box.
  if(vLibelle.Text == "")
  {
    new global::AvForm.VCtrlHotSpot(vLibelle,  150994945);
    ok = false;
  }
  return ok;
}
protected override void Implementation (GestionBase.ClassWrite.TClassWrite TModule)
{
  // The cast throws if TModule is not a TEntRemiseBanque.
  GestionBase.ClassWrite.TEntRemiseBanque entRemiseBanque = (GestionBase.ClassWrite.TEntRemiseBanque) TModule;
  entRemiseBanque.Libelle = vLibelle.Text;
  entRemiseBanque.Code_Remise = vCodeRemise.Text;
  entRemiseBanque.Date = avDate1.Date;
  entRemiseBanque.No_CompteBanque = avCompteBanque.Choix;
}

protected override RepGestionBase.Replication.Instruction InstructionDelete (string reference, string Quarantaine)
{
  return GestionBase.Delete.EntRemiseBanque(reference, Quarantaine);
}

#region Query
System.Collections.Generic.List<string> _Query;

public override void SetBrowseContext (object Data) {
  // Data of any other type is ignored and leaves _Query unchanged.
  if( Data is System.Collections.Generic.List<string>)
    _Query = (System.Collections.Generic.List<string>) Data;
}

protected override void AddInstructions(RepGestionBase.Replication.Instructions instruction){
  if( _Query != null && _Query.Count > 0 )
  {
    // Targets the remisebanque rows whose no_entremisebanque equals the current reference, passing
    // the stored strings as the update content.
    var quer = new RepGestionBase.Replication.InstructionUpdateMasse("remisebanque", new RepGestionBase.Replication.Field[]{ new RepGestionBase.Replication.Field("no_entremisebanque", (string) _Reference) }, _Query);
    // With no instruction yet, the update goes in at the top level; otherwise it is nested under
    // the first instruction.
    if (instruction.Count == 0)
      instruction.Add(quer);
    else
      instruction[0].Instructions.Add(quer);
  }
}
#endregion Query
#endregion Constructeur

#region Destructeur
/// <summary>
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
    if( disposing && (components != null) )
    {//Destruction des ressources
        components.Dispose ();
    }
    base.Dispose( disposing );
}
#endregion Destructeur

/// <summary>
/// Layout stays suspended while the controls are configured, and TabIndex sets the order: label,
/// date, code, then bank account.
/// </summary>
private void InitializeComponent() {
        vLabelPays = new VegaControl.VLabel();
        vCodeRemise = new LienSGBDM.UIs.SchemaTextBox();
        vLabelVille = new VegaControl.VLabel();
        vLabelCP = new VegaControl.VLabel();
        vLibelle = new LienSGBDM.UIs.SchemaTextBox();
        vLabelEnseigne = new VegaControl.VLabel();
        browseColumnHeaderMarque1 = new global::Browse.BrowseColumnHeader();
        browseColumnHeaderContact1 = new global::Browse.BrowseColumnHeader();
        avCompteBanque = new AvTextBox.AvRechFile();
        vGroupMain = new VegaControl.VGroupBox();
        avDate1 = new AvForm.AvDate();
        vGroupMain.SuspendLayout();
        SuspendLayout();
        //
        //vLabelPays
        //
        vLabelPays.BackColor = global::System.Drawing.SystemColors.Control;
        vLabelPays.ForeColor = global::System.Drawing.SystemColors.WindowText;
        vLabelPays.Location = new global::System.Drawing.Point(6, 102);
        vLabelPays.Name = "vLabelPays";
        vLabelPays.Size = new global::System.Drawing.Size(100, 16);
        vLabelPays.TabIndex = 6;
        vLabelPays.Text = "Compte en &banque";
        vLabelPays.TextAlign = ((global::System.Drawing.ContentAlignment)(global::System.Drawing.ContentAlignment.BottomLeft));
        //
        //vCodeRemise
        //
        vCodeRemise.Affichage = ((LienSGBDM.UIs.SchemaTextBox.TAffichage)(0));
        vCodeRemise.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
        vCodeRemise.Champs = "code_remise";
        vCodeRemise.FileSchema = TableSchema;
        vCodeRemise.ForceColor = false;
        vCodeRemise.Location = new global::System.Drawing.Point(112, 76);
        vCodeRemise.Name = "vCodeRemise";
        vCodeRemise.Size = new global::System.Drawing.Size(213, 20);
        vCodeRemise.TabIndex = 5;
        //
        //vLabelVille
        //
        vLabelVille.BackColor = global::System.Drawing.SystemColors.Control;
        vLabelVille.ForeColor = global::System.Drawing.SystemColors.WindowText;
        vLabelVille.Location = new global::System.Drawing.Point(6, 76);
        vLabelVille.Name = "vLabelVille";
        vLabelVille.Size = new global::System.Drawing.Size(90, 16);
        vLabelVille.TabIndex = 4;
        vLabelVille.Text = "Code remise";
        vLabelVille.TextAlign = ((global::System.Drawing.ContentAlignment)(global::System.Drawing.ContentAlignment.BottomLeft));
        //
        //vLabelCP
        //
        vLabelCP.BackColor = global::System.Drawing.SystemColors.Control;
        vLabelCP.ForeColor = global::System.Drawing.SystemColors.WindowText;
        vLabelCP.Location = new global::System.Drawing.Point(6, 45);
        vLabelCP.Name = "vLabelCP";
        vLabelCP.Size = new global::System.Drawing.Size(100, 16);
        vLabelCP.TabIndex = 2;
        vLabelCP.Text = "&Date de la remise ";
        vLabelCP.TextAlign = ((global::System.Drawing.ContentAlignment)(global::System.Drawing.ContentAlignment.BottomLeft));
        //
        //vLibelle
        //
        vLibelle.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
        vLibelle.Champs = "libelle";
        vLibelle.FileSchema = TableSchema;
        vLibelle.ForceColor = false;
        vLibelle.Location = new global::System.Drawing.Point(112, 19);
        vLibelle.Name = "vLibelle";
        vLibelle.Size = new global::System.Drawing.Size(213, 20);
        vLibelle.TabIndex = 1;
        //
        //vLabelEnseigne
        //
        vLabelEnseigne.BackColor = global::System.Drawing.SystemColors.Control;
        vLabelEnseigne.ForeColor = global::System.Drawing.SystemColors.WindowText;
        vLabelEnseigne.Location = new global::System.Drawing.Point(6, 20);
        vLabelEnseigne.Name = "vLabelEnseigne";
        vLabelEnseigne.Size = new global::System.Drawing.Size(71, 16);
        vLabelEnseigne.TabIndex = 0;
        vLabelEnseigne.Text = "&Libellé";
        vLabelEnseigne.TextAlign = ((global::System.Drawing.ContentAlignment)(global::System.Drawing.ContentAlignment.BottomLeft));
        //
        //browseColumnHeaderMarque1
        //
        browseColumnHeaderMarque1.ChampSQL = "nom";
        browseColumnHeaderMarque1.ColFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, (global::System.Drawing.FontStyle.Bold));
        browseColumnHeaderMarque1.ColForeColor = global::System.Drawing.SystemColors.WindowText;
        browseColumnHeaderMarque1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        browseColumnHeaderMarque1.ForeColor = global::System.Drawing.SystemColors.WindowText;
        browseColumnHeaderMarque1.IconPackImg = null;
        browseColumnHeaderMarque1.ImageIndex = 1;
        browseColumnHeaderMarque1.MargeColumn = new global::System.Drawing.Rectangle(0, 0, 0, 0);
        browseColumnHeaderMarque1.SFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, (global::System.Drawing.FontStyle.Regular), (global::System.Drawing.GraphicsUnit.Point), (((byte)(0))));
        browseColumnHeaderMarque1.Width = 140;
        //
        //browseColumnHeaderContact1
        //
        browseColumnHeaderContact1.ChampSQL = "nom";
        browseColumnHeaderContact1.ColFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, (global::System.Drawing.FontStyle.Bold));
        browseColumnHeaderContact1.ColForeColor = global::System.Drawing.SystemColors.WindowText;
        browseColumnHeaderContact1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        browseColumnHeaderContact1.ForeColor = global::System.Drawing.SystemColors.WindowText;
        browseColumnHeaderContact1.IconPackImg = null;
        browseColumnHeaderContact1.ImageIndex = 1;
        browseColumnHeaderContact1.MargeColumn = new global::System.Drawing.Rectangle(0, 0, 0, 0);
        browseColumnHeaderContact1.SFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, (global::System.Drawing.FontStyle.Regular), (global::System.Drawing.GraphicsUnit.Point), (((byte)(0))));
        browseColumnHeaderContact1.Width = 140;
        //
        //avCompteBanque
        //
        avCompteBanque.BackColor = global::System.Drawing.SystemColors.Control;
        avCompteBanque.FormSize = new global::System.Drawing.Size(0, 0);
        avCompteBanque.IgnoreRef = "";
        avCompteBanque.Location = new global::System.Drawing.Point(112, 102);
        avCompteBanque.Name = "avCompteBanque";
        avCompteBanque.Size = new global::System.Drawing.Size(213, 21);
        avCompteBanque.TabIndex = 7;
        avCompteBanque.TableToUse = (global::AvTextBox.AvRechFile.table.parambanque);
        //
        //vGroupMain
        //
        vGroupMain.BackColor = global::System.Drawing.SystemColors.Control;
        vGroupMain.Controls.Add(this.avDate1);
        vGroupMain.Controls.Add(this.avCompteBanque);
        vGroupMain.Controls.Add(this.vLabelPays);
        vGroupMain.Controls.Add(this.vCodeRemise);
        vGroupMain.Controls.Add(this.vLabelVille);
        vGroupMain.Controls.Add(this.vLabelCP);
        vGroupMain.Controls.Add(this.vLibelle);
        vGroupMain.Controls.Add(this.vLabelEnseigne);
        vGroupMain.Location = new global::System.Drawing.Point(0, 0);
        vGroupMain.MaximumSize = new global::System.Drawing.Size(331, 131);
        vGroupMain.MinimumSize = new global::System.Drawing.Size(331, 131);
        vGroupMain.Name = "vGroupMain";
        vGroupMain.Size = new global::System.Drawing.Size(331, 131);
        vGroupMain.TabIndex = 0;
        vGroupMain.TabStop = false;
        vGroupMain.Text = "Remise en banque";
        //
        //avDate1
        //
        avDate1.BackColor = global::System.Drawing.SystemColors.Control;
        avDate1.DateMin = null;
        avDate1.Location = new global::System.Drawing.Point(112, 45);
        avDate1.Name = "avDate1";
        avDate1.Size = new global::System.Drawing.Size(213, 21);
        avDate1.TabIndex = 3;
        //
        //ParamRemiseBanqueModif
        //
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.BackColor = global::System.Drawing.SystemColors.Control;
        this.Controls.Add(this.vGroupMain);
        this.Name = "ParamRemiseBanqueModif";
        this.Size = new global::System.Drawing.Size(332, 131);
        vGroupMain.ResumeLayout(false);
        vGroupMain.PerformLayout();
        ResumeLayout(false);
    }
}
}
