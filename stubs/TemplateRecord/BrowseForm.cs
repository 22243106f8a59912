// Replaces the product's TemplateRecord library (not in this repository): a record window that is itself a form (its own Valider/Annuler buttons), opened by a list with buttons.
using System;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using LienSGBDM;
using Listes;
using LoadResources;
using RepGestionBase.Replication;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre d'enregistrement : EnCreation en création, sinon LoadingData sur un fil à part puis DataLoaded ; la
    /// fenêtre écrit elle-même ses données ; la liste supprime par InstructionDelete.
    /// </summary>
    public partial class BrowseForm : VForm, IBrowseRecordFormTemplate
    {
        /// <summary>Numéro interne de l'enregistrement ouvert (null en création).</summary>
        protected object _No_Interne;
        protected object _BrowseContext;
        private bool _Validated, _Again;

        public virtual void EnCreation() { }
        protected virtual object LoadingData(Traitment ReadingTraitment) { return null; }
        protected virtual void DataLoaded(object LoadedData, bool Clone = false, string NamePluginsAddons = "") { }
        protected virtual Instruction InstructionDelete(string reference, string Quarantaine)
        {
            throw new NotSupportedException(LoadPack.Translate("Cet enregistrement ne se supprime pas"));
        }

        #region IBrowseRecordFormTemplate
        public virtual VForm CreateRecordWindow(Form Parent)
        {
            if (Parent != null && !Parent.IsMdiContainer) Owner = Parent;
            return this;
        }
        public VForm GetWindow() { return this; }
        public object GetActiveReference() { return _No_Interne; }
        public bool GetIfRecordValidated() { return _Validated; }
        public bool GetIfWantToBeRecalled() { return _Again; }
        public void SetAgainFlag(bool Value) { _Again = Value; }
        public virtual void SetBrowseContext(object Data) { _BrowseContext = Data; }

        public virtual void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            _No_Interne = Reference;
            _Validated = false;
            if (!Visible) Show();
            if (Reference == null)
            {
                EnCreation();
                return;
            }
            Traitment t = new Traitment(LoadPack.Translate("Lecture"));
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { Source.ContextReturnData = LoadingData(Source); };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error != null)
                {
                    ExceptionHandled = true;
                    logger.ULog.AppLog.Error(Error);
                    MessageBox.Show(this, Error.Message, LoadPack.Translate("Lecture impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                if (Clone) _No_Interne = null;
                DataLoaded(Source.ContextReturnData, Clone, NamePluginsAddons);
            };
            t.BeginExecute(this);
        }

        public virtual void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            if (reference == null || reference.Length == 0) return;
            if (MessageBox.Show(Owner, LoadPack.Translate("Supprimer les enregistrements choisis ?"), LoadPack.Translate("Suppression"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Instructions l = new Instructions();
            for (int i = 0; i < reference.Length; i++)
                l.Add(InstructionDelete(Convert.ToString(reference[i]), Quarantaine != null && i < Quarantaine.Length && Quarantaine[i] != null ? Convert.ToString(Quarantaine[i]) : "1"));
            SGBDM.Action(Owner, delegate (ContexteFrontEnd c) { c.SendToReplicateur(l); }, delegate { if (WhenFinishCall != null) WhenFinishCall(this, EventArgs.Empty); },
                delegate (Exception e) { MessageBox.Show(e.Message, LoadPack.Translate("Suppression impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error); });
        }
        #endregion
    }
}
