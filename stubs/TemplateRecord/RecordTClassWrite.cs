// Replaces the product's TemplateRecord library (not in this repository): a record window over a record of GestionBase (ClassWrite) that builds its own instructions.
using System;
using DesignProgress;
using GestionBase;
using LienSGBDM;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace TemplateRecord
{
    /// <summary>
    /// Enregistrement tenu par un ClassWrite : CreationTClassWrite en création, ModificationTClassWrite (sur un fil
    /// à part) sinon ; à la validation, Implementation y reporte les saisies, puis ses instructions (complétées par
    /// AddInstructions) vont au service.
    /// </summary>
    public partial class RecordTClassWrite : RecordObjectControl
    {
        private ClassWrite.TClassWrite _TClassWrite;

        protected virtual ClassWrite.TClassWrite CreationTClassWrite() { throw new NotSupportedException(GetType().Name); }
        protected virtual ClassWrite.TClassWrite ModificationTClassWrite(SQLDirectReader LoadingTraitment) { throw new NotSupportedException(GetType().Name); }
        /// <summary>Les saisies passent dans l'enregistrement, avant l'écriture.</summary>
        protected virtual void Implementation(ClassWrite.TClassWrite TModule) { }
        /// <summary>Instructions jointes à celles de l'enregistrement.</summary>
        protected virtual void AddInstructions(Instructions instruction) { }

        public override void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            // "" opens a creation too (012's SaisieRemiseBanque, after its list of payments).
            if ("".Equals(Reference)) Reference = null;
            if (Reference == null) _TClassWrite = CreationTClassWrite();
            base.LoadData(Reference, Clone, NamePluginsAddons);
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            return _TClassWrite = ModificationTClassWrite(new SQLDirectReader(SGBDM.ListeConnexions, new SQLQuery[0]));
        }

        protected override object GetWritingData()
        {
            Implementation(_TClassWrite);
            Instructions l = _TClassWrite.GetInstructions(_Reference == null ? null : Convert.ToString(_Reference));
            AddInstructions(l);
            return l;
        }

        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            NoReturns retours = SendInstructions(WritingTraitment, (Instructions)Data);
            if (_Reference == null) _Reference = NumeroCree(retours);
        }
    }
}
