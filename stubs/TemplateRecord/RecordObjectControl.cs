// Replaces the product's TemplateRecord library (not in this repository): record windows that a list with buttons opens to create, modify or delete a row, read from PostgreSQL through the client's link and saved through the instruction engine.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using LienSGBDM;
using Listes;
using LoadResources;
using RepCommon.Constantes;
using RepGestionBase.Replication;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Contrôle de saisie d'un enregistrement : LoadData lit l'enregistrement (LoadingData sur un fil à part, puis
    /// DataLoaded sur celui de la fenêtre), Valider contrôle (CheckData), prépare (PrepareData) et écrit
    /// (WritingData) sur un fil à part, puis ferme la fenêtre (CreateRecordWindow) qui le porte.
    /// </summary>
    public partial class RecordObjectControl : VegaControl.VUserControl, IBrowseRecordFormTemplate
    {
        public delegate void DataWritedEventHandler(RecordObjectControl Source, DataWritedEventArgs Args);

        /// <summary>L'enregistrement est écrit : sa référence (numéro interne, rendu par le service à la création).</summary>
        public partial class DataWritedEventArgs : EventArgs
        {
            public readonly object Reference;
            public readonly bool Creation;
            public DataWritedEventArgs(object Reference, bool Creation) { this.Reference = Reference; this.Creation = Creation; }
        }

        /// <summary>Après l'écriture, sur le fil de la fenêtre.</summary>
        public event DataWritedEventHandler DataWrited;
        /// <summary>Après l'écriture et DataWrited, avant la fermeture de la fenêtre.</summary>
        public event EventHandler AfterEnregistrement;

        /// <summary>Référence de l'enregistrement chargé (null en création).</summary>
        protected object _Reference;
        /// <summary>Contexte donné par la liste qui a ouvert l'enregistrement.</summary>
        protected object _BrowseContext;
        /// <summary>Vrai quand l'enregistrement ouvert est la copie d'un autre (à créer).</summary>
        protected bool _Clone;
        protected readonly VegaControl.VTooltip vToolTip = new VegaControl.VTooltip();

        private readonly List<long> _TagSelect = new List<long>();
        private bool _Validated, _Again;
        private VForm _Window;

        /// <summary>Numéros des lignes écrites, que la liste sélectionne après sa relecture.</summary>
        public List<long> TagSelect { get { return _TagSelect; } }

        /// <summary>La fenêtre qui porte le contrôle peut être agrandie.</summary>
        public bool ParentResizable { get; set; }
        /// <summary>La fenêtre montre ses boutons Valider et Annuler (faux : le contrôle est intégré à une autre fenêtre).</summary>
        public bool PanelOnOff { get; set; } = true;
        /// <summary>La fenêtre se montre à l'ouverture de l'enregistrement.</summary>
        public bool OpenAfterLoad { get; set; } = true;
        /// <summary>La fenêtre se ferme une fois l'enregistrement écrit.</summary>
        public bool CloseWindowAfterSave { get; set; } = true;
        /// <summary>L'enregistrement lu est montré (après DataLoaded et OnOpeningUpdate).</summary>
        public event EventHandler EvApresLoad;

        /// <summary>Contrôle, prépare et écrit l'enregistrement (comme le bouton Valider).</summary>
        public void SaveData() { Valider(); }

        /// <summary>Vrai en création (aucun enregistrement chargé).</summary>
        public bool IsCreation { get { return _Reference == null; } }

        /// <summary>
        /// À sa création, chaque conteneur d'onglets du contrôle reçoit les onglets que les plug-ins lui ajoutent
        /// (PluginWindowsAddonTab de ce type d'enregistrement et du nom du conteneur, permis à l'utilisateur).
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (AvForm.FormFlottante.ConteneurTabForm conteneur in _Conteneurs(this))
                foreach (PlugIns.PluginEntry e in PlugIns.PluginManager.DefaultManager.GetAllEntries())
                {
                    PlugIns.PluginWindowsAddonTab tab = e as PlugIns.PluginWindowsAddonTab;
                    if (tab != null && tab.Enabled && tab.FormType == GetType().ToString() && tab.ContainerName == conteneur.Name
                        && !conteneur.TabForms.Exists(t => t.GetType() == tab.PlugType))
                        conteneur.AddTabForm((AvForm.FormFlottante.TabForm)Activator.CreateInstance(tab.PlugType), tab.Position);
                }
        }

        private static IEnumerable<AvForm.FormFlottante.ConteneurTabForm> _Conteneurs(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                if (c is AvForm.FormFlottante.ConteneurTabForm) yield return (AvForm.FormFlottante.ConteneurTabForm)c;
                foreach (AvForm.FormFlottante.ConteneurTabForm s in _Conteneurs(c)) yield return s;
            }
        }

        #region Ce que les enregistrements redéfinissent

        protected virtual string GetSQLTableName() { return ""; }
        protected virtual string GetTitleOnCreate() { return LoadPack.Translate("Création"); }
        protected virtual string GetTitleOnUpdate() { return LoadPack.Translate("Modification"); }
        protected virtual RepPriorities GetOpPriority() { return RepPriorities.mid; }
        protected virtual void OnOpeningCreation() { }
        protected virtual void OnOpeningUpdate() { }
        /// <summary>Contrôle des saisies avant l'écriture (faux : rien n'est écrit).</summary>
        protected virtual bool CheckData() { return true; }
        /// <summary>Dernière mise en forme des saisies avant l'écriture, sur le fil de la fenêtre.</summary>
        protected virtual void PrepareData() { }
        /// <summary>Lecture de l'enregistrement _Reference, sur un fil à part.</summary>
        protected virtual object LoadingData(Traitment ReadingTraitment) { return null; }
        /// <summary>Les données lues sont montrées, sur le fil de la fenêtre.</summary>
        protected virtual void DataLoaded(object LoadedData) { }
        /// <summary>Ecriture de l'enregistrement, sur un fil à part ; Data : ce que GetWritingData a rendu.</summary>
        protected virtual void WritingData(Traitment WritingTraitment, object Data) { }
        /// <summary>Données de l'écriture, prises sur le fil de la fenêtre.</summary>
        protected virtual object GetWritingData() { return null; }
        /// <summary>Instruction qui supprime (Quarantaine "1" : met en quarantaine) l'enregistrement reference.</summary>
        protected virtual Instruction InstructionDelete(string reference, string Quarantaine)
        {
            string table = GetSQLTableName();
            if (table == "")
                throw new NotSupportedException(LoadPack.Translate("Cet enregistrement ne se supprime pas"));
            if (Quarantaine == "1")
                return new InstructionQuarantaine(table, reference, RepCommon.TypeQuarantaine.Quarantaine);
            return new RepGestionBase.Replication.InstructionDelete(table, reference);
        }
        public virtual void SetBrowseContext(object Data) { _BrowseContext = Data; }
        /// <summary>Vrai quand des saisies ne sont pas écrites (confirmation à la fermeture).</summary>
        protected virtual bool ContainHasBeenModified() { return false; }

        #endregion

        /// <summary>Envoie des instructions au service, dans un contexte du client suivi par Traitment.</summary>
        protected NoReturns SendInstructions(ProgressTraitment Traitment, Instructions Instructions)
        {
            return new ContexteFrontEnd(Traitment).SendToReplicateur(Instructions, GetOpPriority());
        }

        /// <summary>Numéro interne rendu par le service pour la ligne créée dans la table de l'enregistrement.</summary>
        protected object NumeroCree(NoReturns Retours)
        {
            if (Retours == null) return null;
            string no = Retours.ReturnNo_Interne(GetSQLTableName().ToLower());
            if (no == "" && Retours.ListReturn.Count > 0) no = Retours.ListReturn[0].No_Interne.ToString();
            return no == "" ? null : no;
        }

        #region IBrowseRecordFormTemplate

        /// <summary>Fenêtre de l'enregistrement : le contrôle, les boutons Valider et Annuler.</summary>
        public virtual VForm CreateRecordWindow(Form Parent)
        {
            RecordWindow f = new RecordWindow(this);
            if (Parent != null && !(Parent.IsMdiContainer)) f.Owner = Parent;
            _Window = f;
            return f;
        }

        public VForm GetWindow() { return _Window ?? FindForm() as VForm; }
        public object GetActiveReference() { return _Reference; }
        public bool GetIfRecordValidated() { return _Validated; }
        public bool GetIfWantToBeRecalled() { return _Again; }
        public void SetAgainFlag(bool Value) { _Again = Value; }

        /// <summary>Ouvre l'enregistrement Reference (null : création ; Clone : copie à créer) et montre sa fenêtre.</summary>
        public virtual void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            _Reference = Reference;
            _Clone = Clone;
            _Validated = false;
            if (Reference == null)
            {
                _Titre(GetTitleOnCreate());
                OnOpeningCreation();
                _Montre();
                return;
            }
            Enabled = false;
            Traitment t = new Traitment(LoadPack.Translate("Lecture"));
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { Source.ContextReturnData = LoadingData(Source); };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                Enabled = true;
                if (Error != null)
                {
                    ExceptionHandled = true;
                    logger.ULog.AppLog.Error(Error);
                    MessageBox.Show(GetWindow(), Error.Message, LoadPack.Translate("Lecture impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (_Window != null) _Window.Close();
                    return;
                }
                DataLoaded(Source.ContextReturnData);
                if (Clone) _Reference = null;
                _Titre(Clone ? GetTitleOnCreate() : GetTitleOnUpdate());
                if (Clone) OnOpeningCreation(); else OnOpeningUpdate();
                if (EvApresLoad != null) EvApresLoad(this, EventArgs.Empty);
            };
            _Montre();
            t.BeginExecute(GetWindow());
        }

        /// <summary>Supprime (ou met en quarantaine) les enregistrements, puis appelle WhenFinishCall.</summary>
        public virtual void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            if (reference == null || reference.Length == 0) return;
            if (MessageBox.Show(FindForm(), LoadPack.Translate("Supprimer les enregistrements choisis ?"), LoadPack.Translate("Suppression"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Instructions l = new Instructions();
            for (int i = 0; i < reference.Length; i++)
                l.Add(InstructionDelete(Convert.ToString(reference[i]), Quarantaine != null && i < Quarantaine.Length && Quarantaine[i] != null ? Convert.ToString(Quarantaine[i]) : "1"));
            Traitment t = new Traitment(LoadPack.Translate("Suppression"));
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { SendInstructions(Source, l); };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error != null)
                {
                    ExceptionHandled = true;
                    logger.ULog.AppLog.Error(Error);
                    MessageBox.Show(Error.Message, LoadPack.Translate("Suppression impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (WhenFinishCall != null) WhenFinishCall(this, EventArgs.Empty);
            };
            t.BeginExecute(null);
        }

        #endregion

        /// <summary>Contrôle, prépare et écrit l'enregistrement ; la fenêtre se ferme une fois l'écriture faite.</summary>
        public virtual void Valider()
        {
            if (!CheckData()) return;
            PrepareData();
            object data = GetWritingData();
            bool creation = _Reference == null;
            if (_Window != null) _Window.Enabled = false;
            Traitment t = new Traitment(LoadPack.Translate("Enregistrement"));
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { WritingData(Source, data); };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (_Window != null) _Window.Enabled = true;
                if (Error != null)
                {
                    ExceptionHandled = true;
                    logger.ULog.AppLog.Error(Error);
                    MessageBox.Show(GetWindow(), Error.Message, LoadPack.Translate("Enregistrement impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _Validated = true;
                if (DataWrited != null) DataWrited(this, new DataWritedEventArgs(_Reference, creation));
                if (AfterEnregistrement != null) AfterEnregistrement(this, EventArgs.Empty);
                if (_Window != null && CloseWindowAfterSave) { _Window.DialogResult = DialogResult.OK; _Window.Close(); }
            };
            t.BeginExecute(GetWindow());
        }

        /// <summary>Vrai quand des saisies ne sont pas écrites.</summary>
        internal bool Modifie { get { return !_Validated && ContainHasBeenModified(); } }

        private void _Titre(string Titre)
        {
            if (_Window != null) _Window.Text = Titre;
        }

        private void _Montre()
        {
            if (_Window != null && !_Window.Visible && OpenAfterLoad)
            {
                if (_Window.Owner != null || _Window.MdiParent != null) _Window.Show();
                else _Window.Show(Form.ActiveForm);
            }
        }
    }

    /// <summary>Fenêtre d'un enregistrement : le contrôle au-dessus des boutons Valider et Annuler.</summary>
    public partial class RecordWindow : VForm
    {
        public readonly RecordObjectControl Record;
        public readonly VegaControl.VButton vOk = new VegaControl.VButton { Text = LoadPack.Translate("&Valider"), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
        public readonly VegaControl.VButton vAnnuler = new VegaControl.VButton { Text = LoadPack.Translate("&Annuler"), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, DialogResult = DialogResult.Cancel };

        public RecordWindow(RecordObjectControl Record)
        {
            this.Record = Record;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Panel bas = new Panel { Dock = DockStyle.Bottom, Height = 36, Visible = Record.PanelOnOff };
            vOk.Location = new Point(bas.Width - 170, 6);
            vAnnuler.Location = new Point(bas.Width - 85, 6);
            bas.Controls.Add(vOk);
            bas.Controls.Add(vAnnuler);
            Size taille = Record.Size;
            Record.Dock = DockStyle.Fill;
            Controls.Add(Record);
            Controls.Add(bas);
            ClientSize = new Size(Math.Max(taille.Width, 260), taille.Height + bas.Height);
            if (!Record.ParentResizable)
            {
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = MinimizeBox = false;
            }
            CancelButton = vAnnuler;
            vOk.Click += delegate { Record.Valider(); };
        }

        protected override bool ContainHasBeenModified() { return Record.Modifie; }
    }
}
