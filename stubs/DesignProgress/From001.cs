// Additions for 001 to the replacement of the product's DesignProgress library: a long job run on a worker thread, its end reported on the window's thread.
using System;
using System.Threading;
using System.Windows.Forms;
using TemplateObjet;

namespace DesignProgress
{
    public partial class Traitment : ProgressTraitment
    {
        public delegate void TraitmentEventHandler(Traitment Source, ProgressStats Stats);
        public delegate void TraitmentCompleteEventHandler(Traitment Source, Exception Error, ref bool ExceptionHandled);

        public event TraitmentEventHandler TraitmentProc;
        public event TraitmentCompleteEventHandler TraitmentComplete;

        public string Title = "";
        /// <summary>Délai avant de montrer l'avancement (-1 : jamais) ; fenêtre inactive pendant le traitement.</summary>
        public int QuietTime;
        public bool DeactiveLesSaisie = true;
        /// <summary>Données passées à BeginExecute.</summary>
        public object[] ContextDatas = new object[0];
        public object ContextReturnDatas { get { return ContextReturnData; } set { ContextReturnData = value; } }

        public Traitment() { }
        public Traitment(string Title) { this.Title = Title ?? ""; }

        public Traitment OnDo(TraitmentEventHandler Proc) { TraitmentProc += Proc; return this; }
        public Traitment OnEnd(TraitmentCompleteEventHandler End) { TraitmentComplete += End; return this; }

        public void BeginCancel() { UserCancel(); }

        /// <summary>Procédure du traitement sur un fil à part ; sa fin (erreur comprise) passe à TraitmentComplete sur le fil de Form.</summary>
        public void BeginExecute(Form Form, params object[] Datas)
        {
            ContextDatas = Datas ?? new object[0];
            new Thread(delegate ()
            {
                Exception error = null;
                try { OnTraitment(); }
                catch (Exception e) { error = e; }
                if (Form != null && Form.IsHandleCreated && !Form.IsDisposed)
                    Form.BeginInvoke(new MethodInvoker(delegate { _Complete(error); }));
                else
                    _Complete(error);
            }) { IsBackground = true, Name = Title }.Start();
        }

        protected virtual void OnTraitment()
        {
            if (TraitmentProc != null) TraitmentProc(this, new ProgressStats());
        }

        private void _Complete(Exception Error)
        {
            bool handled = false;
            Exception = Error;
            if (TraitmentComplete != null) TraitmentComplete(this, Error, ref handled);
            if (Error != null && !handled) logger.ULog.AppLog.Error(Error);
        }
    }
}
