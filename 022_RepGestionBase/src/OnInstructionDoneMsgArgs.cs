/*
 * Handler arguments for a finished instruction: the shared connection, progress tracker and
 * context, plus the single NoReturn the instruction produced.
 */
using RepGestionBase.Replication;
using System.Collections.Generic;
using System.Data;
using TemplateObjet;

namespace RepGestionBase
{
    public class OnInstructionDoneMsgArgs : OnHandlerMsgArgs
    {
        public readonly NoReturn No;
        public OnInstructionDoneMsgArgs(NoReturn No, IDbConnection SqlConnection, ProgressTraitment OperationTraitment, Dictionary<string, object> Context)
            : base(SqlConnection, OperationTraitment, Context)
        {
            this.No = No;
        }
    }
}
