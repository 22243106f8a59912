/*
 * A lock-shaped toggle button that keeps a linked control disabled until it is checked. When
 * verification is on, checking also needs the user's current rights or a password prompt to allow
 * it. Checking runs _ActionChecked, which either unlocks at once or opens a DemandePW dialog. That
 * dialog's ApresParentReactive callback then unlocks or unchecks the box again, and unchecking
 * relocks. The shared UMsgLogCSTRights object carries the requested right and the user's name and
 * profile into the dialog. The static Autorisation overloads apply the same rights test to a list
 * of QDroit for any form, prompt only for entries that still need it, then call the validation or
 * cancel delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using RepMetier.MsgLog;
using RepGestionBase;
using IOLicence;
using LienSGBDM;
using LoadResources;
using Parametre;
using TemplateObjet;
using System.Linq;


namespace LanveTo
{
    public class VBVerrouNext : VegaControl.VCheckBox
    {
        //**************************************************
        //Constructeur
        public VBVerrouNext()
        {
            InitializeComponent();
            // The order of the two Add calls fixes image index 0 as the closed lock and index 1 as
            // the open lock, which _ActionChecked and _Deverrouillage rely on.
            vIList.Images.Add(LoadResources.LoadPack.Images("VerrouFerme"));
            vIList.Images.Add(LoadResources.LoadPack.Images("VerrouOuvert"));
            // Applies the current Checked state once, so the image and any linked control match it
            // before the first click.
            _ActionChecked();
            _UMsgLogCSTRights = new UMsgLogCSTRights(logger.ULog.AppLog);
        }

        //**************************************************
        //Propriétés
        [Browsable(false)]
        public RepMetier.MsgLog.UMsgLogCSTRights UMsgLogCSTRights
        {
            get { return _UMsgLogCSTRights; }
            set
            {
                // Calls SauUMsgLogCSTRights on the new object with the previous one before
                // replacing it, so a null value throws here.
                value.SauUMsgLogCSTRights(_UMsgLogCSTRights);
                _UMsgLogCSTRights = value;
            }
        }

        [Description("Droit associé pour vérification"), Category("Droit"), DefaultValue(CSTRights.Null)]
        public CSTRights Droit { get { return _Droit; } set { _Droit = value; } }

        [Description("Question associée pour vérification"), Category("Droit"), DefaultValue(CSTRights.Null)]
        public CSTRights Question { get { return _Question; } set { _Question = value; } }

        [Description("Demande un mot de passe avant le deverrouillage du champ"), Category("Lien"), DefaultValue(true)]
        public bool Verification { get { return _Verification; } set { _Verification = value; } }

        [Description("Contrôle à activer/désactiver"), Category("Lien")]
        public Control ControlVerrouille
        {
            get { return _ControlVerrouille; }
            set
            {
                // Assigning the linked control immediately enables or disables it to match
                // Checked, so a control attached while locked starts disabled.
                _ControlVerrouille = value;
                if (Checked)
                { if (_ControlVerrouille != null) _ControlVerrouille.Enabled = true; }
                else
                { if (_ControlVerrouille != null) _ControlVerrouille.Enabled = false; }
            }
        }

        //**************************************************
        //Evènements
        [Description("Se produit avant la vérification par mot de passe"), Category("Lien")]
        public event EventHandler EvAvantVerification;

        [Description("Se produit après le déverrouillage par mot de passe"), Category("Lien")]
        public event EventHandler EvApresDeverrouillage;

        //**************************************************
        //Attributs
        private CSTRights _Droit = CSTRights.Null;
        private CSTRights _Question = CSTRights.Null;
        private bool _Verification = true;
        private Control _ControlVerrouille = null;
        private UMsgLogCSTRights _UMsgLogCSTRights;

        //**************************************************
        //Méthodes
        private void VBVerrou_CheckedChanged(object sender, EventArgs e) { _ActionChecked(); }

        private void _ActionChecked()
        {
            if (Params.DesignMode) return;
            if (Checked)
            {
                // Records the requested right on the shared log object before any test, so a
                // prompt opened below asks for _Droit.
                _UMsgLogCSTRights.CSTRights = _Droit; //sécurité
                bool pasDeVerification = true;
                if (_Verification)
                {
                    // Example: _Droit held and _Question Null gives no prompt; _Droit held but
                    // _Question set and not held gives a prompt; _Droit not held gives a prompt.
                    // With _Verification false the control unlocks without any test.
                    if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(_Droit))
                    {
                        if ((_Question != CSTRights.Null) && (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(_Question)))
                        {
                            pasDeVerification = false;
                            _DemandeAutorisation();
                        }
                    }
                    else
                    {
                        pasDeVerification = false;
                        _DemandeAutorisation();
                    }
                }
                if (pasDeVerification)
                {
                    // With no prompt, the current user is recorded on the log object as the one
                    // who unlocked.
                    _UMsgLogCSTRights.Nom = LienSGBDM.SGBDM.Replicateur.CurrentUser.Name;
                    _UMsgLogCSTRights.No_Profil = LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil;
                    _Deverrouillage();
                }
            }
            else
            {
                // Shows the closed lock and disables the linked control; this branch also runs
                // when a refused prompt resets Checked.
                this.ImageIndex = 0;
                if (_ControlVerrouille != null) _ControlVerrouille.Enabled = false;
            }
        }

        private void _DemandeAutorisation()
        {
            if (EvAvantVerification != null) EvAvantVerification(this, EventArgs.Empty);
            List<QDroit> _lD = new List<QDroit>();
            // The prompt asks for a single entry: the right currently on the log object, with no
            // question.
            _lD.Add(new QDroit(_UMsgLogCSTRights.CSTRights, CSTRights.Null));

            DemandePW fDmd = new DemandePW(new LienSGBDM.ContexteFrontEnd(new DesignProgress.Traitment()), _UMsgLogCSTRights, _lD);
            fDmd.ApresParentReactive += delegate (object sender, EventArgs e)
            {
                // The result is read in this callback, not after ShowOwned returns; on anything
                // but OK, setting Checked to false runs the relock branch through CheckedChanged.
                if (((Form)sender).DialogResult == DialogResult.OK)
                    _Deverrouillage();
                else
                    this.Checked = false;
            };

            fDmd.ShowOwned(this.FindForm());
        }

        private void _Deverrouillage()
        {
            // Sets the requested right to Droit again, so the log object holds it even when the
            // prompt was skipped.
            _UMsgLogCSTRights.CSTRights = this.Droit;
            this.ImageIndex = 1;
            if (_ControlVerrouille != null)
            {
                _ControlVerrouille.Enabled = true;
                _ControlVerrouille.Focus();
            }
            // Raised only after the control is enabled and focused, so handlers see it unlocked.
            if (EvApresDeverrouillage != null) EvApresDeverrouillage(this, EventArgs.Empty);
        }

        public static void Autorisation(ContexteMetier ContexteMetier, CSTRights Droit, Form Form, UMsgLogCSTRights UMsgLogCSTRights, TemplateDelegate ProcedureDeValidation, TemplateDelegate ProcedureCancel = null)
        {
            // Same as the Question overload with no question attached.
            Autorisation(ContexteMetier, Droit, CSTRights.Null, Form, UMsgLogCSTRights, ProcedureDeValidation, ProcedureCancel);
        }
        public static void Autorisation(ContexteMetier ContexteMetier, CSTRights Droit, CSTRights Question, Form Form, UMsgLogCSTRights UMsgLogCSTRights, TemplateDelegate ProcedureDeValidation, TemplateDelegate ProcedureCancel = null)
        {
            List<QDroit> _lD = new List<QDroit>();
            _lD.Add(new QDroit(Droit, Question));
            Autorisation(ContexteMetier, _lD, Form, UMsgLogCSTRights, ProcedureDeValidation, ProcedureCancel);
        }
        public static void Autorisation(ContexteMetier ContexteMetier, List<QDroit> Droits, Form Form, UMsgLogCSTRights UMsgLogCSTRights, TemplateDelegate ProcedureDeValidation, TemplateDelegate ProcedureCancel = null)
        {
            // Locks on the caller's log object so calls sharing it don't interleave the writes to
            // Nom and No_Profil with the filtering below.
            lock (UMsgLogCSTRights)
            {
                UMsgLogCSTRights.Nom = ContexteMetier.UserParams.Username;
                UMsgLogCSTRights.No_Profil = ContexteMetier.UserParams.No_Profil;

                HashSet<QDroit> _lD = new HashSet<QDroit>();
                foreach (QDroit itDroit in Droits)
                {
                    // Entries with PRemise or PSolde other than -1 are always kept for the prompt,
                    // whatever rights the user holds.
                    if ((itDroit.PRemise != -1) || (itDroit.PSolde != -1))
                    {
                        _lD.Add(itDroit);
                    }
                    else if (ContexteMetier.UserRights.ContainsAll(itDroit.DroitRc))
                    {
                        // A held right still needs the prompt only when its question is set and
                        // not held. Example: from [A held with Null question, B not held], only B
                        // is kept, so the dialog asks for B alone.
                        if ((itDroit.QuestionRc != CSTRights.Null) && (!ContexteMetier.UserRights.ContainsAll(itDroit.QuestionRc)) && (!_lD.Contains(itDroit)))
                        {
                            _lD.Add(itDroit);
                        }
                    }
                    else if (!_lD.Contains(itDroit))
                    {
                        _lD.Add(itDroit);
                    }
                }
                // With nothing left to ask, validation runs at once, with no dialog and no log
                // insert.
                if (_lD.Count > 0)
                    _CodeAutorisationDemande(ContexteMetier, UMsgLogCSTRights, Form, ProcedureDeValidation, ProcedureCancel, _lD.ToList());
                else
                {
                    if (ProcedureDeValidation != null) ProcedureDeValidation();
                }
            }
        }

        private static void _CodeAutorisationDemande(ContexteMetier ContexteMetier, UMsgLogCSTRights UMsgLogCSTRights, Form Form, TemplateDelegate ProcedureDeValidation, TemplateDelegate ProcedureCancel, List<QDroit> ListD)
        {
            DemandePW fDmd = new DemandePW(ContexteMetier, UMsgLogCSTRights, ListD);

            fDmd.ApresParentReactive +=
                delegate (object sender, EventArgs e)
                {
                    if (fDmd.DialogResult == DialogResult.OK)
                    {
                        // The log entry is inserted only on OK, and before the validation delegate
                        // runs.
                        UMsgLogCSTRights.InsertLog();
                        if (ProcedureDeValidation != null) ProcedureDeValidation();
                    }
                    else
                    {
                        // Any result other than OK runs the cancel delegate, if one was given.
                        if (ProcedureCancel != null) ProcedureCancel();
                    }
                };

            fDmd.ShowOwned(Form);
        }

        //**************************************************
        //Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases vIList, which it owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //****************************************************
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vIList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // vIList
            // 
            this.vIList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.vIList.ImageSize = new System.Drawing.Size(32, 32);
            this.vIList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // VBVerrou
            // 
            this.Appearance = System.Windows.Forms.Appearance.Button;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ImageList = this.vIList;
            this.Size = new System.Drawing.Size(32, 32);
            this.TabStop = false;
            this.CheckedChanged += new System.EventHandler(this.VBVerrou_CheckedChanged);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the closed and open lock images at 32x32 pixels with 32-bit colour.
        /// </summary>
        private System.Windows.Forms.ImageList vIList;
    }
}
