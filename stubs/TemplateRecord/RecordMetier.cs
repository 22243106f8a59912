// Replaces the product's TemplateRecord library (not in this repository): a record window over a business object of RepMetier (loaded from PostgreSQL, saved through the instruction engine).
using System;
using DesignProgress;
using LienSGBDM;
using RepGestionSQL;
using RepMetier;

namespace TemplateRecord
{
    /// <summary>
    /// Enregistrement tenu par un métier : CreationMetier en création, ModificationMetier (sur un fil à part) pour
    /// l'enregistrement _Reference ; la validation sauvegarde le métier (Sauvegarde : ses instructions au service).
    /// </summary>
    public partial class RecordMetier : RecordObjectControl
    {
        private CMetier _Metier;

        /// <summary>Le métier de l'enregistrement ouvert.</summary>
        public CMetier Metier { get { return _Metier; } }

        protected virtual CMetier CreationMetier() { throw new NotSupportedException(GetType().Name); }
        protected virtual CMetier ModificationMetier(SQLDirectReader LoadingTraitment) { throw new NotSupportedException(GetType().Name); }

        public override void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            if (Reference == null) _Metier = CreationMetier();
            base.LoadData(Reference, Clone, NamePluginsAddons);
        }

        /// <summary>Le métier est lu par ModificationMetier (une copie à créer si la fenêtre clone l'enregistrement).</summary>
        protected override object LoadingData(Traitment ReadingTraitment)
        {
            SQLDirectReader lecture = new SQLDirectReader(SGBDM.ListeConnexions, new SQLQuery[0]);
            _Metier = ModificationMetier(lecture);
            if (_Clone) _Metier.CloneNew();
            return _Metier;
        }

        /// <summary>Sauvegarde du métier ; en création, l'enregistrement prend le numéro de sa ligne principale.</summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            _Metier.Sauvegarde(new ContexteFrontEnd(WritingTraitment));
            if (_Reference == null && _Metier.ClassTables.Length > 0)
                _Reference = _Metier.ClassTables[0][_Metier.ClassTables[0].Comportement.NomNo_Interne];
        }
    }
}
