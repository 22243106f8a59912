/*
 * Holds the working state of one transaction of replication operations. Its instructions fill it
 * while they run: magic numbers are mapped to their computed returns, deferred jobs are grouped by
 * tag and key, table lookups are cached, and calls and jobs to run after the commit are queued.
 * TriggersContext keeps each processed operation beside its returns in two parallel lists, and
 * GenedOps records one operation written in the transaction.
 */
using System;
using System.Collections.Generic;
using RepCommon.Constantes;

namespace RepGestionBase.Replication
{
    /// <summary>Familles d'opérations différées, regroupées à la fin d'une transaction.</summary>
    public enum TagOperation { Solde, ArticleInv, PlanAchat }

    /// <summary>Opération écrite dans la transaction : OA/OPID sont attribués avant le COMMIT.</summary>
    public class GenedOps
    {
        public RepPriorities Priority;
        public ulong PKID;
        public ulong OPID;
        public ulong OA;
        public RepJob.OperationWay OpWay;

        /// <summary>
        /// OA is not set here and stays 0 until it is assigned later; the other four values come
        /// from the caller.
        /// </summary>
        public GenedOps(RepPriorities Priority, ulong PKID, ulong OPID, RepJob.OperationWay OpWay)
        {
            this.Priority = Priority;
            this.PKID = PKID;
            this.OPID = OPID;
            this.OpWay = OpWay;
        }
    }

    /// <summary>
    /// Opérations traitées dans une transaction et leurs retours, que les déclencheurs du démon lisent après le COMMIT.
    /// </summary>
    public class TriggersContext
    {
        public readonly List<Operation> Operations = new List<Operation>();
        public readonly List<NoReturns> Results = new List<NoReturns>();

        /// <summary>
        /// Appends to both lists together, so Operations[i] and Results[i] belong to the same
        /// operation; adding to either list on its own would break that pairing.
        /// </summary>
        public void Register(Operation Op, NoReturns Results)
        {
            Operations.Add(Op);
            this.Results.Add(Results);
        }
    }

    /// <summary>
    /// Espace de travail d'une transaction d'opérations : retours, numéros magiques, caches et travaux différés.
    /// </summary>
    public class EspaceOperation
    {
        /// <summary>Appel à faire après le COMMIT.</summary>
        public class DelegateToCall
        {
            public readonly Delegate Method;
            public readonly object[] Args;
            public DelegateToCall(Delegate Method, params object[] Args) { this.Method = Method; this.Args = Args; }
            /// <summary>
            /// Late-bound call: if Args does not match the delegate's parameters in count and type,
            /// DynamicInvoke throws only when Call runs, and an exception from the method itself
            /// arrives wrapped in a TargetInvocationException.
            /// </summary>
            public void Call() { Method.DynamicInvoke(Args); }
        }

        public readonly RepEnvironment Environment;
        public readonly NoReturns Results = new NoReturns();

        internal RepJob.OperationWay _OpWay;
        internal bool _CommitDone;
        internal CacheOperationStats _Stats = new CacheOperationStats();
        internal TriggersContext _TriggersCtx = new TriggersContext();

        /// <summary>
        /// Keyed by MagicID; a MagicField with no value of its own takes the Valeur of its entry
        /// here.
        /// </summary>
        internal readonly Dictionary<uint, NoReturns.IDRetour> _DicMagic = new Dictionary<uint, NoReturns.IDRetour>();
        internal readonly Dictionary<string, Operation.InfoTableMax> _DicInfoTableMax = new Dictionary<string, Operation.InfoTableMax>();
        internal readonly Dictionary<string, Operation.InfoTableMax> _DicInfoCodeMax = new Dictionary<string, Operation.InfoTableMax>();
        /// <summary>
        /// Maps tag to key to jobs and is filled by AddDifferer: with Unique set, two Solde jobs
        /// under key "12" leave only the first, while without it both are kept.
        /// </summary>
        internal readonly Dictionary<TagOperation, Dictionary<string, List<RepJob>>> _DicOperation = new Dictionary<TagOperation, Dictionary<string, List<RepJob>>>();
        internal readonly List<GenedOps> GeneratedOps = new List<GenedOps>();

        /// <summary>
        /// Unlike the collections around them, these four start null, so they must be assigned
        /// before any read.
        /// </summary>
        internal Dictionary<uint, AutoCalCul> _DicAutoID;
        internal Dictionary<string, DateTime[]> _DicCollection;
        internal List<string> _ListCollection;
        internal List<InstPlantAchat._InfoPlan> _InfoPlans;
        internal bool _Plan;
        internal readonly Dictionary<string, long> _MaxCode = new Dictionary<string, long>();
        internal readonly Dictionary<string, bool> _DicCountTaille = new Dictionary<string, bool>();
        internal readonly Dictionary<string, bool> _DicCountTailleGencod = new Dictionary<string, bool>();
        internal readonly Dictionary<string, bool> _DicCountTailleScriptGencod = new Dictionary<string, bool>();
        internal readonly Dictionary<string, bool> _DicCountTailleScriptGencodTaille = new Dictionary<string, bool>();
        internal readonly Dictionary<string, bool> _DicCritmod = new Dictionary<string, bool>();
        internal readonly Dictionary<string, string> _DicExistArt = new Dictionary<string, string>();
        internal readonly Dictionary<string, InstArticle.GuessPrice> _DicGuessPrices = new Dictionary<string, InstArticle.GuessPrice>();
        internal readonly Dictionary<string, bool> _DicLectureArt = new Dictionary<string, bool>();
        internal readonly Dictionary<string, string> _DicMonnaiesMagasin = new Dictionary<string, string>();

        public bool HaveOperationDelayed;
        public readonly List<DelegateToCall> CallsAfterCommit = new List<DelegateToCall>();
        /// <summary>
        /// AddUpdate puts each replicated update here marked Differee, except from instructions
        /// flagged DNRAM.
        /// </summary>
        public readonly List<RepJob> JobsAfterCommit = new List<RepJob>();
        /// <summary>
        /// Both flags come from the list counts, so they turn false again once their lists are
        /// emptied.
        /// </summary>
        public bool HaveCallsAfterCommit { get { return CallsAfterCommit.Count > 0; } }
        public bool HaveInstrsAfterCommit { get { return JobsAfterCommit.Count > 0; } }

        public EspaceOperation(RepEnvironment Environment)
        {
            this.Environment = Environment;
        }
    }
}
