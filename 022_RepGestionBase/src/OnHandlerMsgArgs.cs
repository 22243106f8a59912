/*
 * Carries the connection, progress tracker and a dictionary of named objects to message handlers,
 * so handlers can share state through that dictionary.
 */
using System.Collections.Generic;
using System.Data;
using TemplateObjet;

namespace RepGestionBase
{
    public class OnHandlerMsgArgs
    {
        public readonly IDbConnection SqlConnection;
        public readonly ProgressTraitment OperationTraitment;
        readonly Dictionary<string, object> Context;
        public object CreateContext(string ContextName, object Context)
        {
            // Dictionary.Add throws on a duplicate name. Unlike GetContext, this does not check
            // for a missing dictionary.
            this.Context.Add(ContextName, Context);
            return Context;
        }
        public object GetContext(string ContextName)
        {
            // Returns null both for an unknown name and when no dictionary was supplied.
            if (Context != null && Context.ContainsKey(ContextName))
                return Context[ContextName];
            return null;
        }
        public OnHandlerMsgArgs(IDbConnection SqlConnection, ProgressTraitment OperationTraitment, Dictionary<string, object> Context)
        {
            this.SqlConnection = SqlConnection;
            this.OperationTraitment = OperationTraitment;
            // The dictionary is kept by reference, so entries added here are seen by every holder
            // of that dictionary.
            this.Context = Context;
        }
    }
}
