/*
 * Handler arguments for a finished operation: the shared connection, progress tracker and context,
 * plus the NoReturns collected for the whole operation.
 */
using RepGestionBase.Replication;
using System.Collections.Generic;
using System.Data;
using TemplateObjet;

namespace RepGestionBase
{
    public class OnOperationDoneMsgArgs : OnHandlerMsgArgs
    {
        public readonly NoReturns Nos;
        public OnOperationDoneMsgArgs(NoReturns Nos, IDbConnection SqlConnection, ProgressTraitment OperationTraitment, Dictionary<string, object> Context)
            : base(SqlConnection, OperationTraitment, Context)
        {
            this.Nos = Nos;
        }
    }
}
