/*
 * Small value types that pair a replication priority with an operation id, with an OA as well in
 * PriorityOAOPID; PriorityOPID also has a text form that round-trips.
 */
using System;

using TemplateObjet;
using RepCommon.Constantes;
using LoadResources;

namespace RepGestionBase.Replication.Utilities
{
    public struct PriorityOAOPID
    {
        public RepPriorities Priority;
        public UInt64 OA;
        public UInt64 OpId;

        public PriorityOAOPID(RepPriorities Priority, UInt64 OPID, UInt64 OA)
        {
            this.Priority = Priority;
            this.OpId = OPID;
            this.OA = OA;
        }
    }

    public struct PriorityOPID
    {
        public RepPriorities Priority;
        public UInt64 OpId;

        /// <summary>
        /// OpId 0 with the priority's default enum value.
        /// </summary>
        static public PriorityOPID Empty { get { return new PriorityOPID() { OpId = 0 }; } }

        /// <summary>
        /// The numeric priority and the OpId joined by a dash: priority 2 and OpId 15 give "2-15",
        /// which the string constructor parses back.
        /// </summary>
        public override String ToString()
        {
            System.Text.StringBuilder TxtB = new System.Text.StringBuilder();
            TxtB.Append((int)Priority);
            TxtB.Append('-');
            TxtB.Append(OpId);
            return TxtB.ToString();
        }

        public String HumanFormat()
        {
            System.Text.StringBuilder TxtB = new System.Text.StringBuilder();
            // Needs a description of at least two characters; the id is then shown as NUR/ID, as
            // split by OpIdUtils.
            TxtB.Append(EnumDescription.ReturnDescription(Priority).Substring(0, 2).ToUpper());
            TxtB.Append(":");
            TxtB.Append(OpIdUtils.NUR(OpId));
            TxtB.Append("/");
            TxtB.Append(OpIdUtils.ID(OpId));
            return TxtB.ToString();
        }
        /// <summary>
        /// Splits on '-' and requires at least two parts; extra parts are ignored, and non-numeric
        /// parts make Convert throw.
        /// </summary>
        public PriorityOPID(String Txt)
        {
            String[] Decoup = Txt.Split('-');
            if (Decoup.Length < 2) throw new ArgumentException(LoadPack.Translate("Paramètre inattendu !"), "PriorityOPID");

            Priority = (RepPriorities)Convert.ToInt32(Decoup[0]);
            OpId = Convert.ToUInt64(Decoup[1]);
        }
        public PriorityOPID(RepPriorities Priority, UInt64 OpId)
        {
            this.Priority = Priority;
            this.OpId = OpId;
        }
    }
}
