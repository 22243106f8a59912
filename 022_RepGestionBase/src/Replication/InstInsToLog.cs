/*
 * Carries a log record for the detlog table, with date, store number, till and log type held as
 * XML attributes so the instruction can be serialized. Writing it produces no SQL: _WriteSql only
 * prepares the operation environment and flags the instruction as a modification.
 */
using System;
using System.Xml.Serialization;
using RepCommon;
using RepGestionBase.Utilitaire;

namespace RepGestionBase.Replication
{
    [Obsolete()]
    public class InstInsToLog : RepGestionBase.Replication.InstructionInsert
    {
        [XmlAttribute("TypeLog")]
        public TypeLogApplicatif TypeLogApplicatif;
        [XmlAttribute("Date")]
        public DateTime Date = DateTime.MinValue;
        [XmlAttribute("No_Magasin")]
        public string No_Magasin = "";
        [XmlAttribute("Caisse")]
        public int Caisse = -1;


        public InstInsToLog() { }

        public InstInsToLog(
            DateTime Date,
            string No_Magasin,
            int Caisse,
            TypeLogApplicatif TypeLogApplicatif,
            Field[] Fields)
            : base("detlog", Fields)
        {
            this.Date = Date;
            this.No_Magasin = No_Magasin;
            this.Caisse = Caisse;
            this.TypeLogApplicatif = TypeLogApplicatif;
        }

        /// <summary>
        /// Unlike the other writers, this one adds no NoReturn entry, so nothing is reported back
        /// for this instruction.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            this._InitEnvironement(Operation);
            base.TypeInstruction = TypeInstruction.Modification;
        }
    }
}
