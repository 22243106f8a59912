/*
 * Shows a dialog for the transport data that a TransportIntegrationMissingException reports as
 * missing, and writes what the user enters back to storage. The constructor reads the exception's
 * InfoMissing flags and hides each field whose flag is clear. The validate handler then checks
 * only the visible fields. It queues model updates (HS code, origin country, weight) as
 * replication instructions and saves the parcel weight through a separate background task. Both
 * save paths close the form from their completion callbacks, and only while DialogResult is still
 * OK.
 */
using System;
using System.Windows.Forms;

namespace iCatalog.UserInterface
{
    public partial class TransportMissingInfo : AvForm.VForm
    {
        /// <summary>
        /// Source of the product number that the queued updates target, and of the Colis object
        /// whose weight is saved directly.
        /// </summary>
        private ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException _MissingException;

        public TransportMissingInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so the controls exist before their
        /// text and visibility are changed below.
        /// </summary>
        public TransportMissingInfo(ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException missingException)
            : this()
        {
            _MissingException = missingException;

            // ici afficher les choses demandée ...
            if (_MissingException.NoModele == null)
                this.vLabel1.Text = "Il manque des informations nécessaires au transport :";

            // The description fills the bold line under the header, replacing the "-" placeholder
            // set in the designer.
            this.vLabelModele.Text = _MissingException.Description;

            // InfoMissing is a bit set, so each flag is tested on its own. For example, if only
            // HScode and Poids are set, the country and parcel-weight fields are hidden.
            // Visibility chosen here is what the validate handler later uses to decide which
            // fields to check.
            if (0 == (_MissingException.InfoMissing &
                ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException.MissingInfoTransport.HScode))
            {
                this.vLabelHSCode.Visible = false;
                this.vTextBoxHSCode.Visible = false;
            }

            if (0 == (_MissingException.InfoMissing &
                ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException.MissingInfoTransport.Poids))
            {
                this.vLabelPoids.Visible = false;
                this.vTextBoxPoids.Visible = false;
            }

            if (0 == (_MissingException.InfoMissing &
                ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException.MissingInfoTransport.Country))
            {
                this.vLabelCountry.Visible =  false;
                this.avRecherchePays.Visible = false;
            }

            if (0 == (_MissingException.InfoMissing &
                ralrifen_iCatalog.TransportIntegration.TransportIntegrationMissingException.MissingInfoTransport.PoidsColis))
            {
                this.vLabelPoidsColis.Visible =  false;
                this.vTextBoxPoidsColis.Visible = false;
            }


        }

        /// <summary>
        /// Closes at once with Cancel and saves nothing.
        /// </summary>
        private void vButtonTemplate2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void vButtonTemplate1_Click(object sender, EventArgs e)
        {
            // Starts as OK. Any invalid field below switches it to Cancel, which shows a hotspot
            // on that control and stops the save callbacks from closing the form.
            this.DialogResult = DialogResult.OK;
            
            // Collects updates to the "modele" row so they can be sent together in one replication
            // job at the end.
            var instructions = new RepGestionBase.Replication.Instructions();

            if (this.vTextBoxHSCode.Visible)
            {
                if (this.vTextBoxHSCode.Text.Trim() == "")
                {
                    new AvForm.VCtrlHotSpot(this.vTextBoxHSCode, 150994945);
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // The code is trimmed and lowercased before it is stored in codedouane.
                    instructions.Add(new RepGestionBase.Replication.InstructionUpdate(
                        "modele",
                        new[] { new RepGestionBase.Replication.Field("codedouane", this.vTextBoxHSCode.Text.Trim().ToLower()) },
                        this._MissingException.NoModele));
                }
            }
            
            if (avRecherchePays.Visible)
            {
                // A ChoixNo of zero is treated as no country selected.
                if (avRecherchePays.ChoixNo == 0)
                {
                    new AvForm.VCtrlHotSpot(this.avRecherchePays, 150994945);
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    instructions.Add(new RepGestionBase.Replication.InstructionUpdate(
                        "modele",
                        new[] { new RepGestionBase.Replication.Field("no_pays", this.avRecherchePays.ChoixNo.ToString()) },
                        this._MissingException.NoModele));
                }
            }

            if (this.vTextBoxPoids.Visible)
            {
                if (this.vTextBoxPoids.Text.Trim() == "")
                {
                    new AvForm.VCtrlHotSpot(this.vTextBoxPoids, 150994945);
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {

                    int poids = 0;
                    // Text such as "250" becomes 250 and is stored as its string form. Text such
                    // as "2.5" fails to parse and gets a different hotspot code than empty text.
                    if (Int32.TryParse(this.vTextBoxPoids.Text, out poids))
                    {
                        instructions.Add(new RepGestionBase.Replication.InstructionUpdate(
                            "modele",
                            new[] { new RepGestionBase.Replication.Field("poids", poids.ToString()) },
                            this._MissingException.NoModele));

                    }
                    else
                    {
                        new AvForm.VCtrlHotSpot(this.vTextBoxPoids, 150994946);
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }

            if (this.vTextBoxPoidsColis.Visible)
            {
                if (this.vTextBoxPoidsColis.Text.Trim() == "")
                {
                    new AvForm.VCtrlHotSpot(this.vTextBoxPoidsColis, 150994945);
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    

                    // The parcel weight is not added to the instruction list. The Colis object is
                    // changed and saved on its own background task.
                    int poids = 0;
                    if (Int32.TryParse(this.vTextBoxPoidsColis.Text, out poids))
                    {
                        // From here we will use a thread instead as we want to be independant 
                        new DesignProgress.Traitment("Sauvegarde du colis").OnDo(
                           delegate(DesignProgress.Traitment t, TemplateObjet.ProgressStats s)
                           {
                               this._MissingException.Colis.Poids = poids;
                               this._MissingException.Colis.Sauvegarde(new LienSGBDM.ContexteFrontEnd(t));
                           }).OnNoError(
                            delegate(DesignProgress.Traitment t)
                            {
                                // DialogResult is read when the task finishes, so a Cancel set
                                // later in this same click keeps the form open even though this
                                // save went through.
                                if (this.DialogResult == DialogResult.OK)
                                {
                                    this.Close();
                                }
                            }).BeginExecute(this);
                    }
                    else
                    {
                        new AvForm.VCtrlHotSpot(this.vTextBoxPoidsColis, 150994946);
                        this.DialogResult = DialogResult.Cancel;
                    }

                }
            
            }

            // On en a un a enregistrer ... 
            if (instructions.Count > 0)
            {
                // Sent only when at least one model field passed validation. The callback closes
                // the form only if no field was rejected during the click.
                LienSGBDM.SGBDM.SendToReplicateur(
                    this,
                    "Sauvegarde des informations",
                    RepCommon.Constantes.RepPriorities.Interactif,
                    delegate(RepClient.RepMessage s)
                    {
                        if (this.DialogResult == DialogResult.OK)
                        {
                            this.Close();
                        }
                    },
                    RepCommon.Constantes.JobTypes.Sender,
                    instructions);
            }
        }

    }
}
