/*
 * Dialog that adds a payment to a customer order. The user picks a payment mode from the si_modreg
 * lookup, enters an amount and an optional transaction number, then validates. Validating the
 * lookup loads the chosen mode into _CurrentReglement through a Traitment, and the amount box then
 * uses that mode to set the sign of the amount. Saving checks the input and asks for confirmation
 * when the amount exceeds what is still due. It then runs CommandeClient.AddReglement inside
 * another Traitment and, on completion, has the owning PrepareCde form record the order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RepGestionBase;
using RepCommon;
using RepGestionSQL;

using logger;

using LienSGBDM;

using AvCommandAttribute = RepCommon.AvCommandAttribute;

using VegaControl;
using AvTextBox;
using AvForm;

using Listes;
using Browse;

using TemplateObjet;
using TemplateRecord;

using DesignProgress;
using CustomReports;
using VReport;
using VegaControl.Templates;

using AppsResources;

using LienSGBDM.UIs;
using TemplateOfficeInterfaces;


using iCatalog;
using iStock;
using IOLicence;

using VegaPrint;

using InfosReaders;

using Listes.IGestionSql;

using piu_iCatalog.GestionCdes;
using norteRo.GestionStocks;
using norteRo.Metier.BaseSetup;

namespace iCatalog.UserInterface
{
    public class AddReglement : VForm
    {
        private VGroupBox vGroupBoxReglement;
        private SchemaNumericUpDown vNumericUpDownMontant;
        private VLabel vLabelMontant;
        private AvRechFile avRechFileRegl;
        private VLabel vLabelRegl;
        private VButtonTemplate vButtonAnnuler;
        private VButtonTemplate vButtonValider;
        private System.ComponentModel.IContainer components;
        private FileSchema fileSi_ModReg;
        /// <summary>
        /// Order the payment is added to; set only by the constructor that takes a CommandeClient.
        /// </summary>
        private CommandeClient _CurrentCde;
        /// <summary>
        /// Payment mode loaded when the lookup is validated; it stays null until then, so the sign
        /// correction in the amount handler does nothing before a mode is loaded.
        /// </summary>
        private MetierReglement _CurrentReglement;
        private VTextBox vTextBoxTransacId;
        private VLabel vLabel1;

        public AddReglement()
        {
            InitializeComponent();

        }

        public AddReglement(CommandeClient cdeclient)
           : this()
        {
            _CurrentCde = cdeclient;
        }

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            SaveReglement();
        }

        private bool CheckData()
        {

            bool blnReturnValue = true;

            // Both checks run even when the first fails, so each problem is reported in the same
            // pass.
            if (!avRechFileRegl.CheckMustExist(true))
            {
                blnReturnValue = false;
            }

            if (vNumericUpDownMontant.Value == 0)
            {
                VCtrlHotSpot hotspot = new VCtrlHotSpot(vNumericUpDownMontant, 150994945); //Le montant doit être différent de 0
                blnReturnValue = false;
            }

            return blnReturnValue;
        }

        private void SaveReglement()
        {
            if (!CheckData())
                return;

            // Overpaying is allowed but must be confirmed. The dialog defaults to No (Button2),
            // and any answer other than Yes moves focus back to the amount and cancels the save.
            // With 40 still due, 50 asks for confirmation and 40 does not.
            if (vNumericUpDownMontant.Value > _CurrentCde.ResteAPayer)
                if (MessageBox.Show(LoadResources.LoadPack.Translate("Le montant saisi est supérieur au montant restant à payer, voulez-vous continuer ?"),
                    LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    vNumericUpDownMontant.Focus();
                    return;
                }



            try
            {                    

                string no_reglement = avRechFileRegl.Choix;

                // With no payment mode chosen, nothing is saved and no message is shown here.
                if (no_reglement != null && no_reglement != "")
                {                    

                    // The amount and the trimmed, possibly empty, transaction number are read
                    // before BeginExecute and captured by the delegate, so the work step never
                    // reads the controls itself.
                    decimal amount = vNumericUpDownMontant.Value;
                    string transacId = vTextBoxTransacId.Text.Trim();

                    Traitment T_ = new Traitment();
                    // Disabling OK blocks a second submission while the payment is being added.
                    vButtonValider.Enabled = false;
                    T_.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                    {
                        _CurrentCde.AddReglement(new ContexteFrontEnd(Source),
                            no_reglement, amount, transacId);
                    };
                    T_.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {

                        // On success the dialog closes; on failure OK is re-enabled so the user
                        // can retry. In both cases the owner form, taken as a PrepareCde, then
                        // records the order.
                        PrepareCde frmPrepareCde = this.Owner as PrepareCde;

                        if (Error == null)
                        {
                            this.Close();
                        }
                        else
                        {
                            vButtonValider.Enabled = true;
                        }
                        frmPrepareCde.RecordCommande();
                    };
                    T_.BeginExecute(this);

                    
                }
            }
            catch (Exception ex)
            {
                ULog.AppLog.Error(ex);
            }
            
        }

        private void vButtonAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Loads the chosen payment mode each time the lookup validates a value. OK is disabled
        /// during the load and re-enabled, with focus on the amount, only if the load succeeds.
        /// After a failed load OK stays disabled and _CurrentReglement keeps its previous value.
        /// </summary>
        private void avRechFileRegl_DataValidated(object sender, EventArgs e)
        {
            string no_reglement = avRechFileRegl.Choix;

            if (no_reglement != null && no_reglement != "")
            {               
                Traitment T_ = new Traitment();
                vButtonValider.Enabled = false;
                T_.TraitmentProc += delegate(Traitment s, ProgressStats stats)
                {
                    _CurrentReglement = MetierReglement.LoadFromReglement(new ContexteFrontEnd(s), no_reglement);
                };
                T_.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        vButtonValider.Enabled = true;
                        vNumericUpDownMontant.Focus();
                    }
                };
                T_.ContextData = avRechFileRegl.Choix;
                T_.BeginExecute(this);
            }
        }

        /// <summary>
        /// Sets the amount's sign from the loaded mode's flags. A positive value turns negative
        /// when the Avoir bits are set both in ComportementReglement.Invalide and in the mode's
        /// behaviour, and a negative value turns positive under the same test with Encaissement.
        /// For example, 50 becomes -50 and -30 becomes 30; zero is left unchanged.
        /// </summary>
        private void vNumericUpDownMontant_ValueChanged(object sender, EventArgs e)
        {
            if (_CurrentReglement != null)
            {
                Decimal value = vNumericUpDownMontant.Value;

                Decimal newmontant = value;
                if (value > 0 && (ComportementReglement.Invalide & _CurrentReglement.GetReglementComportementReglement() & ComportementReglement.Avoir)
                                    == ComportementReglement.Avoir)
                {
                    newmontant = -Math.Abs(value);
                } 
                else if (value < 0 && (ComportementReglement.Invalide & _CurrentReglement.GetReglementComportementReglement() & ComportementReglement.Encaissement)
                                    == ComportementReglement.Encaissement)
                {
                    newmontant = Math.Abs(value);
                }
                if (newmontant != value)
                {
                    // The value is written back only when the sign changed; the ValueChanged this
                    // raises sees an already corrected value, so the handler does not loop.
                    vNumericUpDownMontant.Value = newmontant;
                }
            }

        }


        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is the container fileSi_ModReg is created with.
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
            this.components = new System.ComponentModel.Container();
            this.vGroupBoxReglement = new VegaControl.VGroupBox();
            this.vTextBoxTransacId = new VegaControl.VTextBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabelRegl = new VegaControl.VLabel();
            this.avRechFileRegl = new AvTextBox.AvRechFile();
            this.vNumericUpDownMontant = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.fileSi_ModReg = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabelMontant = new VegaControl.VLabel();
            this.vButtonAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vButtonValider = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBoxReglement.SuspendLayout();
            this.SuspendLayout();
            // 
            // vGroupBoxReglement
            // 
            this.vGroupBoxReglement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxReglement.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxReglement.Controls.Add(this.vTextBoxTransacId);
            this.vGroupBoxReglement.Controls.Add(this.vLabel1);
            this.vGroupBoxReglement.Controls.Add(this.vLabelRegl);
            this.vGroupBoxReglement.Controls.Add(this.avRechFileRegl);
            this.vGroupBoxReglement.Controls.Add(this.vNumericUpDownMontant);
            this.vGroupBoxReglement.Controls.Add(this.vLabelMontant);
            this.vGroupBoxReglement.Location = new System.Drawing.Point(12, 12);
            this.vGroupBoxReglement.Name = "vGroupBoxReglement";
            this.vGroupBoxReglement.Size = new System.Drawing.Size(275, 128);
            this.vGroupBoxReglement.TabIndex = 0;
            this.vGroupBoxReglement.TabStop = false;
            this.vGroupBoxReglement.Text = "Ajouter un nouveau règlement";
            // 
            // vTextBoxTransacId
            // 
            this.vTextBoxTransacId.ForceColor = false;
            this.vTextBoxTransacId.Location = new System.Drawing.Point(9, 99);
            this.vTextBoxTransacId.Name = "vTextBoxTransacId";
            this.vTextBoxTransacId.Size = new System.Drawing.Size(260, 20);
            this.vTextBoxTransacId.SupportTransparency = false;
            this.vTextBoxTransacId.TabIndex = 5;
            this.vTextBoxTransacId.TextInterieur = "";
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vLabel1.Location = new System.Drawing.Point(6, 83);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(235, 13);
            this.vLabel1.TabIndex = 4;
            this.vLabel1.Text = "&Numéro de transaction (pour les cartes, optionnel)";
            // 
            // vLabelRegl
            // 
            this.vLabelRegl.AutoSize = true;
            this.vLabelRegl.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelRegl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vLabelRegl.Location = new System.Drawing.Point(6, 24);
            this.vLabelRegl.Name = "vLabelRegl";
            this.vLabelRegl.Size = new System.Drawing.Size(58, 13);
            this.vLabelRegl.TabIndex = 0;
            this.vLabelRegl.Text = "&Règlement";
            // 
            // avRechFileRegl
            // 
            this.avRechFileRegl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileRegl.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRegl.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileRegl.IgnoreRef = "";
            this.avRechFileRegl.Location = new System.Drawing.Point(71, 19);
            this.avRechFileRegl.Name = "avRechFileRegl";
            this.avRechFileRegl.Size = new System.Drawing.Size(198, 21);
            this.avRechFileRegl.TableToUse = AvRechFile.table.si_modreg;
            this.avRechFileRegl.TabIndex = 1;
            this.avRechFileRegl.DataValidated += new System.EventHandler(this.avRechFileRegl_DataValidated);
            // 
            // vNumericUpDownMontant
            // 
            this.vNumericUpDownMontant.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownMontant.Champs = "rg ";
            this.vNumericUpDownMontant.FileSchema = this.fileSi_ModReg;
            this.vNumericUpDownMontant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownMontant.Location = new System.Drawing.Point(71, 46);
            this.vNumericUpDownMontant.Name = "vNumericUpDownMontant";
            this.vNumericUpDownMontant.Negatif = true;
            this.vNumericUpDownMontant.Size = new System.Drawing.Size(76, 21);
            this.vNumericUpDownMontant.TabIndex = 3;
            this.vNumericUpDownMontant.ValueChanged += new System.EventHandler(this.vNumericUpDownMontant_ValueChanged);
            // 
            // fileSi_ModReg
            // 
            this.fileSi_ModReg.Table = "si_modreg";
            // 
            // vLabelMontant
            // 
            this.vLabelMontant.AutoSize = true;
            this.vLabelMontant.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMontant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vLabelMontant.Location = new System.Drawing.Point(6, 51);
            this.vLabelMontant.Name = "vLabelMontant";
            this.vLabelMontant.Size = new System.Drawing.Size(46, 13);
            this.vLabelMontant.TabIndex = 2;
            this.vLabelMontant.Text = "&Montant";
            // 
            // vButtonAnnuler
            // 
            this.vButtonAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vButtonAnnuler.Location = new System.Drawing.Point(212, 146);
            this.vButtonAnnuler.Name = "vButtonAnnuler";
            this.vButtonAnnuler.TabIndex = 1;
            this.vButtonAnnuler.UseVisualStyleBackColor = true;
            this.vButtonAnnuler.Click += new System.EventHandler(this.vButtonAnnuler_Click);
            // 
            // vButtonValider
            // 
            this.vButtonValider.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.OK;
            this.vButtonValider.Location = new System.Drawing.Point(131, 146);
            this.vButtonValider.Name = "vButtonValider";
            this.vButtonValider.TabIndex = 2;
            this.vButtonValider.UseVisualStyleBackColor = true;
            this.vButtonValider.Click += new System.EventHandler(this.vButtonValider_Click);
            // 
            // AddReglement
            // 
            this.AcceptButton = this.vButtonValider;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonAnnuler;
            this.ClientSize = new System.Drawing.Size(299, 178);
            this.Controls.Add(this.vButtonValider);
            this.Controls.Add(this.vButtonAnnuler);
            this.Controls.Add(this.vGroupBoxReglement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(315, 169);
            this.Name = "AddReglement";
            this.Text = "Ajout d\'un règlement";
            this.vGroupBoxReglement.ResumeLayout(false);
            this.vGroupBoxReglement.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
