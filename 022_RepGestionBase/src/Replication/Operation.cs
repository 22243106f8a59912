/*
 * Runs replication operations against a database inside one SQL transaction: either a single
 * Operation, or a batch staged earlier under a named transaction. BeginTransaction registers a
 * FileTransation under a generated name, and AddOperation appends each job to it as one XML line.
 * CommitTransaction replays those lines through _ExecuteAllOperations, which executes each job
 * with _Execute, saves deferred jobs and max counters, then hands over to _FinalizeTransaction to
 * assign OPID/OA numbers, commit, notify the daemon and run triggers. A static registry of staged
 * transactions and a static per-NUR blocking table are shared by all threads and guarded by locks.
 * A deadlock before commit makes the whole batch run again.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Data;

using RepCommon;
using RepCommon.Constantes;
using RepGestionBase.Replication;
using RepGestionBase.Replication.Utilities;
using RepGestionSQL;
using TemplateObjet;
using NetworkLayer.Comm;
using logger;
using LoadResources;

using Npgsql;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Wraps a RepJob and exposes its fields as properties. While _Execute runs, it also carries
    /// the connection, environment and EspaceOperation. The static members manage named staged
    /// transactions and the blocking of new operations during synchronisation.
    /// </summary>
    [Serializable]
    public class Operation
    {
        /// <summary>
        /// Staging store for the XML lines of one named transaction. Lines stay in a memory list
        /// until their total length reaches TailleBuffer; from then on they go to a UTF-8 file and
        /// _BufferMemoire is null, which is how every member tells the two modes apart. A commit
        /// reads the lines back in order through CreateCommitReader, EndOfStream and
        /// CommitReaderRead.
        /// </summary>
        private class FileTransation
        {
            /// <summary>
            /// Threshold in characters, not bytes: 1024*1024*10 = 10,485,760, compared with the
            /// summed string lengths in WriteLine. It is also used as the file writer's buffer
            /// size.
            /// </summary>
            public const int TailleBuffer = 1024 * 1024 * 10;
            StreamWriter _Writer;
            List<string> _BufferMemoire;
            int _Taille;
            int _Cpt;
            int _CptNotification;
            public readonly string NameFileComplete = "";
            /// <summary>
            /// Time of the last activity, refreshed by Action; BeginTransaction drops entries idle
            /// for 24 hours or more.
            /// </summary>
            public DateTime DateDAdd = DateTime.MinValue;
            /// <summary>
            /// Start of the current read pass; CommitReaderRead sends progress notices once more
            /// than a second has passed since it.
            /// </summary>
            DateTime _DateRef = DateTime.MinValue;
            string _NameFile = "";

            VNWSlot Slot;
            StreamReader _StreamReader;

            public FileTransation(string NameFileComplete, string NameFile)
            {
                this.NameFileComplete = NameFileComplete;
                _NameFile = NameFile;
                _BufferMemoire = new List<string>();
                this.Action();
            }

            public void Action()
            {
                DateDAdd = DateTime.UtcNow;
            }

            /// <summary>
            /// Example: with buffered lines totalling 10,485,700 characters, adding a 100-character
            /// line makes _Taille 10,485,800. The file is then opened in append mode, every
            /// buffered line (this one included) is written, and the list is dropped. Later lines
            /// go straight to _Writer, which stays open until Close or CreateCommitReader.
            /// </summary>
            public void WriteLine(string ligne)
            {
                if (_BufferMemoire != null)
                {
                    _BufferMemoire.Add(ligne);
                    _Taille += ligne.Length;
                    if (_Taille >= TailleBuffer)
                    {
                        StreamWriter Writer = new StreamWriter(NameFileComplete, true, Encoding.UTF8, TailleBuffer);
                        if (_BufferMemoire.Count > 0)
                        {
                            foreach (string lgn in _BufferMemoire) Writer.WriteLine(lgn);
                        }
                        _Writer = Writer;
                        _BufferMemoire = null;
                    }
                }
                else _Writer.WriteLine(ligne);
                Action();
            }

            /// <summary>
            /// In memory mode this only drops the list, which also switches the object to file
            /// mode, so a later DeleteFile targets NameFileComplete.
            /// </summary>
            public void Close()
            {
                if (_BufferMemoire != null) _BufferMemoire = null;
                else if (_Writer != null) _Writer.Close();
            }

            /// <summary>
            /// Prepares a read pass and must come before EndOfStream or CommitReaderRead. In memory
            /// mode it resets the read index to 0. In file mode it flushes and closes the writer so
            /// every line is on disk, then opens a reader at the start. Calling it again, as a
            /// deadlock retry does, restarts from the first line.
            /// </summary>
            public void CreateCommitReader(VNWSlot Slot)
            {
                Action();
                _DateRef = DateTime.UtcNow;
                _CptNotification = 0;
                this.Slot = Slot;
                if (_BufferMemoire != null) _Cpt = 0;
                else
                {
                    if (_Writer != null)
                    {
                        _Writer.Flush();
                        _Writer.Close();
                        _Writer = null;
                    }
                    _StreamReader = new StreamReader(NameFileComplete, Encoding.UTF8);
                }
            }

            /// <summary>
            /// Memory mode empties the list and file mode deletes the file; either way the staged
            /// lines cannot be replayed afterwards.
            /// </summary>
            public void DeleteFile()
            {
                if (_BufferMemoire != null) _BufferMemoire.Clear();
                else File.Delete(NameFileComplete);
            }

            public void CloseCommitReader()
            {
                if (_StreamReader != null)
                {
                    _StreamReader.Close();
                    _StreamReader = null;
                }
            }

            /// <summary>
            /// Counts every read in _CptNotification. Once more than one second has passed since
            /// CreateCommitReader and a slot was given, each read sends the slot a notice carrying
            /// the transaction name and that count. The caller must test EndOfStream first; reading
            /// past the end of the memory list throws.
            /// </summary>
            public string CommitReaderRead(ProgressTraitment OperationTraitment)
            {
                _CptNotification++;
                if ((DateTime.UtcNow - _DateRef).TotalSeconds > 1 && Slot != null) 
                {
                    Slot.SendPacket(OperationTraitment, VNWPacket.BuildNotice(_NameFile, _CptNotification.ToString()));
                }
                if (_BufferMemoire != null) return _BufferMemoire[_Cpt++];
                return _StreamReader.ReadLine();
            }

            public bool EndOfStream
            {
                get
                {
                    if (_BufferMemoire != null) return (_Cpt >= _BufferMemoire.Count);
                    return (_StreamReader.EndOfStream);
                }
            }
        }

        public const double CurrentBaseVersion = 0;

        internal ProgressTraitment _OperationProgressTraitment;
        internal EspaceOperation _EspaceOperation;

        /// <summary>
        /// Open staged transactions, keyed by the name returned from BeginTransaction. Every access
        /// to the dictionary takes its lock, while reads and writes on one FileTransation happen
        /// outside it.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, FileTransation> _DicFileTransation = new System.Collections.Generic.Dictionary<string, FileTransation>();
        /// <summary>
        /// Time of the last idle-entry cleanup in BeginTransaction; cleanup runs at most once per
        /// 24 hours.
        /// </summary>
        static System.DateTime _DateControle = System.DateTime.UtcNow;

        /// <summary>
        /// Not serialized; when true, _Execute skips registering this operation with the trigger
        /// context.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public bool DisableTriggers;


        /// <summary>
        /// Fast flag equal to "_BlockOpSyncData is not empty". It is read without the lock so the
        /// common unblocked case skips Blocked, and it is recomputed under the lock on every
        /// change.
        /// </summary>
        static bool _GeneralBlockOpSync = false;
        /// <summary>
        /// Per NUR, the only thread still allowed to execute and commit operations while that NUR
        /// is blocked.
        /// </summary>
        static Dictionary<int, Thread> _BlockOpSyncData = new Dictionary<int, Thread>();

        public ProgressTraitment OperationProgressTraitment { get { return _OperationProgressTraitment; } }
        public DateTime DateDernierTraitement { get { return _Job.UT; } }
        public RepCommon.Constantes.RepPriorities Priority { get { return _Job.Priority; } set { _Job.Priority = value; } }
        public ulong OA { get { return _Job.OA; } }

        public Instructions Instructions { get { return _Job.Instructions; } }

        public double Version { get { return _Job.V; } }
        /// <summary>
        /// NUR part of the job Id, as split by OpIdUtils.
        /// </summary>
        public int OrignalNUR { get { return OpIdUtils.NUR(_Job.Id); } }
        public RepCommon.OperationFlag Flags { get { return _Job.F; } }
        public uint TypeOperation { get { return _Job.TO; } }
        public string[] No_Magasins { get { return _Job.No_Magasins; } set { _Job.No_Magasins = value; } }

        public JobTypes JobType { get { return _Job.JobType; } set { _Job.JobType = value; } }

        internal IDbConnection _SqlConnection;
        internal RepEnvironment _Environment;

        internal bool _ForceAutoIDMax;
        internal bool _ForceIDMax;

        public IDbConnection SqlConnection { get { return _SqlConnection; } }

        public RepEnvironment Environment { get { return _Environment; } }

        public bool DejaTraitee = false;

        /// <summary>
        /// Pending counter row collected during execution. Insert true means the row is created
        /// with INSERT; otherwise UPDATE is tried, with INSERT as the fallback when it fails or
        /// touches no row. Table and Max fill maxtable, while Type and Max fill maxcodebarre.
        /// </summary>
        public class InfoTableMax
        {
            public bool Insert;
            public int Type = 0;
            public string Table = "";
            public string Max = "";
        }

        private RepJob _Job;
        public Operation(uint TypeOperation) : this() { _Job.TO = TypeOperation; }
        public Operation()
        {
            _Job = new RepJob();
        }
        public Operation(RepJob Job)
        {
            _Job = Job;
        }

        public void SetDifferee() { _Job.SetDifferee(); }

        public override string ToString()
        {
            return _Job.ToString();
        }

        /// <summary>
        /// Replaces any earlier authorised thread for the same NUR, so only the last caller's
        /// thread passes Blocked.
        /// </summary>
        static public void BlockAllOpExceptThisThread(int NUR, Thread AuthorizedThread)
        {
            lock (_BlockOpSyncData)
            {
                if (!_BlockOpSyncData.ContainsKey(NUR)) _BlockOpSyncData.Add(NUR, AuthorizedThread);
                else _BlockOpSyncData[NUR] = AuthorizedThread;
                _GeneralBlockOpSync = (_BlockOpSyncData.Count > 0);
            }
        }
        /// <summary>
        /// Removing a NUR that is not registered does nothing; the fast flag drops to false only
        /// when no NUR is left blocked.
        /// </summary>
        static public void DeblockAllOp(int NUR)
        {
            lock (_BlockOpSyncData)
            {
                if (_BlockOpSyncData.ContainsKey(NUR)) _BlockOpSyncData.Remove(NUR);
                _GeneralBlockOpSync = (_BlockOpSyncData.Count > 0);
            }
        }
        /// <summary>
        /// True only when the NUR is registered and the calling thread is not its authorised
        /// thread; unregistered NURs and the authorised thread pass.
        /// </summary>
        static public bool Blocked(int NUR)
        {
            lock (_BlockOpSyncData)
            {
                if (_BlockOpSyncData.ContainsKey(NUR) && _BlockOpSyncData[NUR] != Thread.CurrentThread) return true;
                return false;
            }
        }

        /// <summary>
        /// Executes this operation alone in a new SQL transaction, with no staged transaction.
        /// </summary>
        public NoReturns TraitementOperation(ProgressTraitment OperationTraitment, RepEnvironment Environment, IDbConnection SqlConnection, RepJob.OperationWay Way)
        {
            return _ExecuteAllOperations(OperationTraitment, Environment, SqlConnection, Way, null, this);
        }

        public NoReturns TraitementOperation(ProgressTraitment OperationTraitment, RepEnvironment Environment, IDbConnection SqlConnection)
        {
            return _ExecuteAllOperations(OperationTraitment, Environment, SqlConnection, RepJob.OperationWay.Inner, null, this);
        }

        /// <summary>
        /// Executes nothing now: it appends this job as XML to the named staged transaction, to run
        /// at CommitTransaction.
        /// </summary>
        public NoReturns TraitementOperation(RepEnvironment Environment, string NomTransaction)
        {
            return Operation.AddOperation(Environment, NomTransaction, this);
        }
        
        public NoReturns TraitementOperation(ContexteReplicateur ctx, string nomTransaction = null, RepJob.OperationWay way = RepJob.OperationWay.Inner)
        {
            return _ExecuteAllOperations(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection, way, nomTransaction, this);
        }

        /// <summary>
        /// Creates a staged transaction and returns its name, which the caller passes to
        /// AddOperation, CommitTransaction or RollBackTransaction. The flags are encoded in the
        /// name prefix and decoded at commit by substring tests. Reload false with PurgeOLD true
        /// gives "transNotReloadPurgeOLD-...", which is read back as NotReload and PurgeOLD. Reload
        /// true with PurgeOLD false gives "transReload-...", which contains neither marker.
        /// </summary>
        static public string BeginTransaction(RepEnvironment Environment, bool Reload, bool PurgeOLD)
        {
            string _TmpFichierBase = Environment.Daemon.GetNewTmpFilename();
            string NomTransation = "";
            if (PurgeOLD & Reload) NomTransation = "transReloadPurgeOLD-" + Path.GetFileName(_TmpFichierBase);
            else if (Reload) NomTransation = "transReload-" + Path.GetFileName(_TmpFichierBase);
            else if (PurgeOLD) NomTransation = "transNotReloadPurgeOLD-" + Path.GetFileName(_TmpFichierBase);
            else NomTransation = "transNotReload-" + Path.GetFileName(_TmpFichierBase);
            // Keeps the directory of the daemon's temp file but uses the transaction name as the
            // file name; the trailing separator is trimmed so exactly one is inserted.
            _TmpFichierBase = Path.GetDirectoryName(_TmpFichierBase).TrimEnd(new char[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar + NomTransation;
            lock (_DicFileTransation)
            {
                DateTime dt = DateTime.UtcNow;
                // Entries whose last activity is at least 24 hours old are closed, their data
                // deleted and their keys removed. Keys are collected first because the dictionary
                // cannot change while it is enumerated.
                if ((dt - _DateControle).TotalHours >= 24) // On nettoie selon cette règle
                {
                    _DateControle = dt;
                    List<string> Marqs = new List<string>();
                    foreach (KeyValuePair<string, FileTransation> kvp in _DicFileTransation)
                    {
                        double _Tps = (dt - kvp.Value.DateDAdd).TotalHours;
                        if (_Tps >= 24) // On suppose (un peu rapide) qu'aucune commit du bin n'a duré plus de 24 heures !
                        {
                            kvp.Value.Close();
                            kvp.Value.DeleteFile();
                            Marqs.Add(kvp.Key);
                        }
                    }
                    foreach (string Nom in Marqs) _DicFileTransation.Remove(Nom);
                }
                // Dictionary.Add throws if the name is already registered.
                _DicFileTransation.Add(NomTransation, new FileTransation(_TmpFichierBase, NomTransation));
            }
            return NomTransation;
        }
        static public NoReturns AddOperation(RepEnvironment Environment, string NomTransaction, Operation Operation)
        {
            return AddOperation(Environment, NomTransaction, Operation._Job.ToXml());
        }
        /// <summary>
        /// An unknown name throws. If the write fails, the whole staged transaction is discarded
        /// with RollBackTransaction, and then a new exception wrapping the original is thrown, so
        /// the name can no longer be used.
        /// </summary>
        static public NoReturns AddOperation(RepEnvironment Environment, string NomTransaction, string OperationXML)
        {
            FileTransation Flux = null;
            lock (_DicFileTransation)
            {
                if (!_DicFileTransation.ContainsKey(NomTransaction)) throw new Exception(LoadPack.Translate("La transaction n'existe pas !"));
                Flux = _DicFileTransation[NomTransaction];
            }
            try
            {
                Flux.WriteLine(OperationXML);
            }
            catch (Exception E)
            {
                RollBackTransaction(NomTransaction);
                throw new Exception(LoadPack.Translate("Transaction perdue !"), E);
            }
            return new NoReturns();
        }
        /// <summary>
        /// Unregisters the name under the lock, then closes and deletes the data outside it; null,
        /// empty or unknown names are ignored.
        /// </summary>
        static public void RollBackTransaction(string NomTransaction)
        {
            FileTransation Flux = null;
            if (NomTransaction != null && NomTransaction != "")
            {
                lock (_DicFileTransation)
                {
                    if (_DicFileTransation.ContainsKey(NomTransaction))
                    {
                        Flux = _DicFileTransation[NomTransaction];
                        _DicFileTransation.Remove(NomTransaction);
                    }
                }
                if (Flux != null)
                {
                    Flux.Close();
                    Flux.DeleteFile();
                }
            }
        }
        /// <summary>
        /// Replays every staged line of TransactionName in one SQL transaction; Slot, when given,
        /// receives progress notices during the read.
        /// </summary>
        static public NoReturns CommitTransaction(ProgressTraitment OperationTraitment, RepEnvironment Environment, IDbConnection SqlConnection, RepJob.OperationWay Way, string TransactionName, VNWSlot Slot = null)
        {
            return _ExecuteAllOperations(OperationTraitment, Environment, SqlConnection, Way, TransactionName, null, Slot);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Convert.ToString turns null into an empty string.
        /// </summary>
        static string _SqlText(object Value)
        {
            return Convert.ToString(Value).Replace("'", "''");
        }

        /// <summary>
        /// Core of every execution path. FromFilename names a staged transaction (null or empty for
        /// none), and AndOperation is an extra operation run after the staged lines. Both run
        /// inside the same SQL transaction and EspaceOperation. Each attempt starts a fresh
        /// transaction and context, so a retry replays everything from the first line. Returns the
        /// context's results, or null when the staged name is not registered.
        /// </summary>
        static NoReturns _ExecuteAllOperations(ProgressTraitment OperationTraitment, RepEnvironment Environment, IDbConnection SqlConnection, RepJob.OperationWay Way, string FromFilename, Operation AndOperation = null, VNWSlot Slot = null)
        {
            bool _NotReload = false;
            bool _PurgeOLD = false;
            FileTransation Flux = null;
            using (OperationTraitment.Logs.Do("Ecriture d'opérations"))
            {
                try
                {
                    // Attempt counter, used for logging; the loop repeats only while ReUseResult
                    // is set by a deadlock before commit.
                    int Essai = 0;
                    bool ReUseResult;
                    do
                    {
                        Essai++;
                        OperationTraitment.Logs.DoStep("essai n°{0}", Essai);
                        ReUseResult = false;
                        // One new transaction and one new context per attempt, so results,
                        // deferred jobs, counters and generated ops from a failed attempt are not
                        // carried over.
                        IDbTransaction SqlTransaction = SqlConnection.BeginTransaction();
                        EspaceOperation _DataContext = new EspaceOperation(Environment);

                        _DataContext._OpWay = Way;
                        try
                        {
                            bool HaveOpToOut = false;
                            try
                            {
                                if (FromFilename == null) FromFilename = "";
                                // The flags come from the name built by BeginTransaction; with no
                                // staged transaction both stay false.
                                _NotReload = FromFilename.Contains("NotReload");
                                _PurgeOLD = FromFilename.Contains("PurgeOLD");
                                if (FromFilename != "")
                                {
                                    lock (_DicFileTransation)
                                    {
                                        if (_DicFileTransation.ContainsKey(FromFilename)) Flux = _DicFileTransation[FromFilename];
                                    }
                                    // Unknown or already removed transaction: nothing is executed
                                    // and null is returned, after the outer finally runs with Flux
                                    // still null.
                                    if (Flux == null) return null;
                                    Flux.CreateCommitReader(Slot);
                                    try
                                    {
                                        while (!Flux.EndOfStream)
                                        {
                                            RepJob repJob = SerializableXml<RepJob>.LoadFromXML(Flux.CommitReaderRead(OperationTraitment));
                                            if (repJob == null) throw new Exception(LoadPack.Translate("Impossible de déserialiser le travail !"));
                                            repJob.NomDeTransation = "";
                                            // Jobs flagged FromOut are not executed here. They are
                                            // stored for later on the same connection, and the
                                            // daemon is told after success.
                                            if ((repJob.F & RepCommon.OperationFlag.FromOut) == RepCommon.OperationFlag.FromOut)
                                            {
                                                repJob.StoreForLater(OperationTraitment, Environment, SqlTransaction.Connection);
                                                HaveOpToOut = true;
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    Operation _OperationEnCours = new Operation(repJob);
                                                    _OperationEnCours._Execute(OperationTraitment, _DataContext, SqlConnection, SqlTransaction);
                                                }
                                                catch (Exception E)
                                                {
                                                    OperationTraitment.Logs.Error(E);
                                                    throw;
                                                }
                                            }
                                            // Si on a tous les résultas, on peut enlever au fur et à mesure
                                            if (_NotReload)
                                                _DataContext.Results.ListReturn.Clear();
                                        }
                                        // Counts one per staged transaction processed, not one per
                                        // line.
                                        OperationTraitment.Stats.CurrentNbMade++;
                                    }
                                    finally
                                    {
                                        Flux.CloseCommitReader();
                                    }
                                }

                                // The direct operation runs after the staged lines and in the same
                                // transaction, so both commit or roll back together.
                                if (AndOperation != null) AndOperation._Execute(OperationTraitment, _DataContext, SqlConnection, SqlTransaction);

                                // Deferred jobs gathered in the context are inserted into the
                                // operations table and queued in GeneratedOps with OPID 0, which
                                // makes _FinalizeTransaction allocate a fresh OPID for each. Any
                                // insert failure is wrapped and aborts the whole transaction.
                                if (_DataContext._DicOperation.Count > 0)
                                {
                                    OperationTraitment.Logs.DoStep("sauvegarde opérations différées");
                                    foreach (KeyValuePair<TagOperation, Dictionary<string, List<RepJob>>> Op in _DataContext._DicOperation)
                                    {
                                        foreach (KeyValuePair<string, List<RepJob>> kvp in Op.Value)
                                        {
                                            foreach (RepJob op in kvp.Value)
                                            {
                                                ulong PKid = 0;
                                                try
                                                {
                                                    PKid = op._InsertBase(OperationTraitment, Environment, SqlConnection, RepJob.OperationWay.Inner, _DataContext._Stats, false);
                                                    _DataContext.GeneratedOps.Add(new GenedOps(op.Priority, PKid, 0, RepJob.OperationWay.Inner));
                                                    HaveOpToOut = true;
                                                }
                                                catch (Exception E)
                                                {
                                                    throw new UEG_Exception(E, 16777315);
                                                }
                                            }
                                        }
                                        _DataContext.HaveOperationDelayed = true;
                                    }
                                }

                                // Opération de mise à jour pour les maxtable
                                OperationTraitment.Logs.DoStep("Sauvegarde des maximums");
                                foreach (KeyValuePair<string, Operation.InfoTableMax> kvp in _DataContext._DicInfoTableMax)
                                {
                                    IDbCommand cmdRef2 = SqlConnection.CreateCommand();
                                    if (kvp.Value.Insert)
                                    {
                                        cmdRef2.CommandText = String.Format("INSERT INTO maxtable VALUES('{0}','{1}')", _SqlText(kvp.Value.Table), _SqlText(kvp.Value.Max));
                                        try
                                        {
                                            if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(16777221, cmdRef2.CommandText);
                                        }
                                        catch (Exception E) { throw new UEG_Exception(E, 16777221, cmdRef2.CommandText); }
                                    }
                                    else
                                    {
                                        // An UPDATE that touches no row throws inside the try, so
                                        // the catch retries it as an INSERT. For example, when
                                        // maxtable has no row for the table, UPDATE returns 0, the
                                        // INSERT adds the row, and the step ends. Only a failing
                                        // INSERT propagates.
                                        cmdRef2.CommandText = String.Format("UPDATE maxtable SET max_no_interne = '{0}' WHERE nomtable = '{1}'", _SqlText(kvp.Value.Max.ToString()), _SqlText(kvp.Value.Table));
                                        try
                                        {
                                            if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(16777221, cmdRef2.CommandText);
                                        }
                                        catch (Exception E)
                                        {
                                            cmdRef2.CommandText = String.Format("INSERT INTO maxtable VALUES('{0}','{1}')", _SqlText(kvp.Value.Table), _SqlText(kvp.Value.Max));
                                            try
                                            {
                                                if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(E, 16777221, cmdRef2.CommandText);
                                            }
                                            catch (Exception E1) { throw new UEG_Exception(E1, 16777221, cmdRef2.CommandText); }
                                        }
                                    }
                                }
                                // Same insert-or-update scheme for barcode counters, keyed by Type
                                // in maxcodebarre.
                                foreach (KeyValuePair<string, Operation.InfoTableMax> kvp in _DataContext._DicInfoCodeMax)
                                {
                                    IDbCommand cmdRef2 = SqlConnection.CreateCommand();
                                    if (kvp.Value.Insert)
                                    {
                                        cmdRef2.CommandText = String.Format("INSERT INTO maxcodebarre (type, max_code) VALUES ('{0}', '{1}')",
                                          kvp.Value.Type, _SqlText(kvp.Value.Max));
                                        try
                                        {
                                            if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(16777221, cmdRef2.CommandText);
                                        }
                                        catch (Exception E) { throw new UEG_Exception(E, 16777221, cmdRef2.CommandText); }
                                    }
                                    else
                                    {
                                        cmdRef2.CommandText = String.Format("UPDATE maxcodebarre SET max_code = '{1}' WHERE type = '{0}'",
                                           kvp.Value.Type, _SqlText(kvp.Value.Max));
                                        try
                                        {
                                            if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(16777221, cmdRef2.CommandText);
                                        }
                                        catch (Exception E)
                                        {
                                            cmdRef2.CommandText = String.Format("INSERT INTO maxcodebarre (type, max_code) VALUES ('{0}', '{1}')",
                                              kvp.Value.Type, _SqlText(kvp.Value.Max));
                                            try
                                            {
                                                if (cmdRef2.ExecuteNonQuery() == 0) throw new UEG_Exception(E, 16777221, cmdRef2.CommandText);
                                            }
                                            catch (Exception E1) { throw new UEG_Exception(E1, 16777221, cmdRef2.CommandText); }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // On any failure the transaction is rolled back and set to null,
                                // which tells _FinalizeTransaction in the finally to skip the
                                // commit. Rollback errors are swallowed so the original exception
                                // is the one rethrown.
                                HaveOpToOut = false;
                                try
                                {
                                    if (SqlTransaction.Connection != null)
                                    {
                                        _AnnulBuffer();
                                        SqlTransaction.Rollback();
                                    }
                                }
                                catch { }
                                SqlTransaction = null;
                                throw;
                            }
                            finally
                            {
                                // Runs on success and on failure alike; on success it commits, so
                                // an exception thrown from here reaches the deadlock check below
                                // with _CommitDone possibly already set.
                                _FinalizeTransaction(OperationTraitment, _DataContext, SqlConnection, SqlTransaction, _NotReload, _PurgeOLD);
                            }
                            // Only a successful attempt reaches this point; FromOut jobs or saved
                            // deferred jobs make the daemon look at its delayed queue.
                            if (HaveOpToOut) Environment.Daemon.OnNewDelayedOperations();
                            return _DataContext.Results;
                        }
                        catch (Exception E)
                        {
                            // Retries only if nothing was committed yet and the exception chain
                            // holds an NpgsqlException with code 40P01, PostgreSQL's
                            // deadlock-detected code. After a commit, or for any other error, the
                            // exception propagates.
                            if (!_DataContext._CommitDone)
                            {
                                NpgsqlException UEG = (NpgsqlException)UEG_Exception.ContainsExceptionType(E, typeof(NpgsqlException));
                                if (UEG != null && UEG is NpgsqlException)
                                {
                                    if (RepCommon.VelneVan.CodeErreur(UEG) == "40P01") ReUseResult = true;
                                }
                            }
                            if (ReUseResult)
                            {
                                OperationTraitment.Logs.DoStep("attente pour réessai...");
                                // Short pause before the next attempt; no attempt limit exists, so
                                // retries continue as long as deadlocks recur.
                                System.Threading.Thread.Sleep(50);
                            }
                            else throw;
                        }
                    } while (ReUseResult);
                }
                finally
                {
                    // The staged data is deleted once the attempts end, whether in success or
                    // failure; it is kept between attempts so a retry can replay it.
                    if (Flux != null) Flux.DeleteFile();
                }
            }
            return null;
        }

        /// <summary>
        /// Commits the transaction and publishes its results. With a non-null transaction it
        /// numbers the generated operations, checks the block and commits. It then confirms OAs,
        /// updates LocalReplicationMap, signals each distinct priority and way once, shapes the
        /// result lists and runs triggers. With a null transaction that block is skipped and only
        /// the after-commit callbacks and jobs run. Returns OpContext.Results.
        /// </summary>
        static NoReturns _FinalizeTransaction(ProgressTraitment FinalizeTraitment, EspaceOperation OpContext, IDbConnection SqlConnection, IDbTransaction SqlTransaction, bool NotReload, bool purgeOLD)
        {
            ReplicationDaemon Daemon = OpContext.Environment.Daemon;
            if (SqlTransaction != null)
            {
                try
                {
                    #region COMMIT

                    using (FinalizeTraitment.Logs.Do("Enregistrement {0} opération(s)", OpContext.GeneratedOps.Count))
                    {
                        try
                        {
                            FinalizeTraitment.Logs.DoStep("génération OA/OPID");
                            foreach (GenedOps R in OpContext.GeneratedOps)
                            {
                                SQLDirectReader Sql = null;
                                // OPID 0 marks the deferred jobs inserted by
                                // _ExecuteAllOperations, which get both a new OPID and an OA.
                                // Operations from _Execute keep their job Id and get only an OA.
                                if (R.OPID == 0)
                                {
                                    R.OPID = Daemon.GetNewOPID(FinalizeTraitment, SqlConnection);
                                    R.OA = Daemon.GetNewOA(FinalizeTraitment, SqlConnection, R.Priority);
                                    Sql = new SQLDirectReader(SqlConnection, string.Format("UPDATE operations SET op_id = {1}, oa = {2} WHERE pk_id = {0}", R.PKID, R.OPID, R.OA));
                                }
                                else
                                {
                                    R.OA = Daemon.GetNewOA(FinalizeTraitment, SqlConnection, R.Priority);
                                    Sql = new SQLDirectReader(SqlConnection, string.Format("UPDATE operations SET oa = {1} WHERE pk_id = {0}", R.PKID, R.OA));
                                }
                                Sql.Execute(FinalizeTraitment);
                            }

                            // Checked again just before commit because a block may have started
                            // while the operations executed; a blocked NUR rolls back everything.
                            if (_GeneralBlockOpSync && Blocked(OpContext.Environment.Daemon.Environment.NUR))
                                throw new Exception(LoadPack.Translate("Les nouvelles opérations de réplication sont rejetées jusqu'à la fin de la synchronisation !"));

                            FinalizeTraitment.Logs.DoStep("COMMIT");
                            SqlTransaction.Commit();
                            // Set right after commit so the caller's deadlock check cannot retry a
                            // batch that is already committed.
                            OpContext._CommitDone = true;
                            // Clears the local reference so the catch below does not try to roll
                            // back a committed transaction.
                            SqlTransaction = null;

                            // Groups ways by priority so each (priority, way) pair is signalled
                            // once; three ops of one priority, two Inner and one of another way,
                            // give two signals.
                            Dictionary<RepCommon.Constantes.RepPriorities, HashSet<RepJob.OperationWay>> Priorities = new Dictionary<RepCommon.Constantes.RepPriorities, HashSet<RepJob.OperationWay>>();
                            foreach (GenedOps R in OpContext.GeneratedOps)
                            {
                                Daemon.ConfimOA(R.Priority, R.OA);
                                // Records, per priority and per NUR taken from the OPID, the ID
                                // part of the OPID just committed.
                                Daemon.LocalReplicationMap[R.Priority, OpIdUtils.NUR(R.OPID)] = OpIdUtils.ID(R.OPID);
                                if (!Priorities.ContainsKey(R.Priority)) Priorities.Add(R.Priority, new HashSet<RepJob.OperationWay>());
                                if (!Priorities[R.Priority].Contains(R.OpWay)) Priorities[R.Priority].Add(R.OpWay);
                            }
                            foreach (KeyValuePair<RepCommon.Constantes.RepPriorities, HashSet<RepJob.OperationWay>> O in Priorities)
                            {
                                foreach (RepJob.OperationWay OpW in O.Value)
                                {
                                    Daemon.SignalNewOperations(O.Key, OpW, OpContext.Environment.IdSlot);
                                }
                            }
                            OpContext.GeneratedOps.Clear();
                        }
                        catch
                        {
                            // The transaction is rolled back if it is still open; if the rollback
                            // itself fails, the pool's connections are closed. Every OA already
                            // allocated is still passed to ConfimOA before the exception is
                            // rethrown.
                            if (SqlTransaction != null)
                                try
                                {
                                    FinalizeTraitment.Logs.DoStep("ROLLBACK");
                                    _AnnulBuffer();
                                    SqlTransaction.Rollback();
                                }
                                catch
                                {
                                    Daemon.SqlPool.CloseConnections(FinalizeTraitment);
                                }
                            foreach (GenedOps R in OpContext.GeneratedOps)
                            {
                                if (R.OA != 0) Daemon.ConfimOA(R.Priority, R.OA);
                            }
                            throw;
                        }
                    }
                    #endregion

                    FinalizeTraitment.Logs.DoStep("Fin");

                    Daemon._PublishStats(OpContext._Stats);

                    // Magic results are returned only in reload mode; NotReload or purgeOLD each
                    // leave ListReturn empty.
                    OpContext.Results.ListMagic.Clear();
                    if (!NotReload)
                        OpContext.Results.ListMagic.AddRange(OpContext._DicMagic.Values);
                    else
                        OpContext.Results.ListReturn.Clear();

                    if (purgeOLD)
                        OpContext.Results.ListReturn.Clear();

                    // Triggers registered by _Execute run only after the commit, through a
                    // DisposableContexteReplicateur built on the same connection, so their work is
                    // outside the committed transaction.
                    if (OpContext._TriggersCtx != null)
                    {
                        using (FinalizeTraitment.Logs.Do("Exécution des déclencheurs opérations"))
                        {
                            using (DisposableContexteReplicateur dctx = DisposableContexteReplicateur.Init(FinalizeTraitment, OpContext.Environment, SqlConnection, -1))
                            {
                                foreach (Operation O in OpContext._TriggersCtx.Operations)
                                {
                                    Daemon._ExecuteTriggersOn(dctx, OpContext._TriggersCtx, O);
                                }
                                Daemon._FinalizeTriggersOn(dctx, OpContext._TriggersCtx);
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if the commit or the triggers throw, whenever delayed jobs were
                    // saved in this transaction.
                    if (OpContext.HaveOperationDelayed) Daemon.OnNewDelayedOperations();
                }
            }

            // Callbacks and out-of-base jobs queued in the context run after the commit block.
            if (OpContext.HaveCallsAfterCommit)
            {
                foreach (EspaceOperation.DelegateToCall C in OpContext.CallsAfterCommit)
                {
                    C.Call();
                }
            }

            // Sauvegarde dans la queue hors-base
            if (OpContext.HaveInstrsAfterCommit)
            {
                foreach (RepJob Job in OpContext.JobsAfterCommit)
                {
                    Job.StoreForLater(FinalizeTraitment, OpContext.Environment, SqlConnection);
                }
                Daemon.OnNewDelayedOperations();
            }

            return OpContext.Results;
        }

        /// <summary>
        /// Called just before every rollback in this class.
        /// </summary>
        static internal void _AnnulBuffer()
        {
            Instructions.AppeleMoiApresRestauration();
        }

        /// <summary>
        /// Executes one job inside the caller's transaction and context, after checking the block
        /// and clearing the JobException and NotSoft flags. A job that does not yet exist has its
        /// instructions written, triggers registered, its row inserted and a GeneratedOps entry
        /// added. A job that exists as NotExecutedYet or ExecutionInterupted has its instructions
        /// replayed and its row updated, without a new entry. Any other existing job only sets
        /// DejaTraitee. On error it rolls back the shared transaction itself.
        /// </summary>
        void _Execute(ProgressTraitment OperationTraitment, EspaceOperation OpContext, IDbConnection SqlConnection, IDbTransaction SqlTransaction)
        {
            _EspaceOperation = OpContext;

            _Environment = OpContext.Environment;
            _SqlConnection = SqlConnection;

            using (OperationTraitment.Logs.Do("Traitement opération «{0}»", _Job.ToString()))
            {
                try
                {
                    if (_GeneralBlockOpSync && Blocked(OpContext.Environment.Daemon.Environment.NUR))
                        throw new Exception(LoadPack.Translate("Les nouvelles opérations de réplication sont rejetées jusqu'à la fin de la synchronisation !"));

                    OperationTraitment.Logs.DoStep("initialisation");
                    _Environment.Daemon._StatsOperations(this);

                    DejaTraitee = false;
                    _OperationProgressTraitment = OperationTraitment;

                    // Cleared per operation, so the counters saved by _ExecuteAllOperations are
                    // those recorded since the last operation started.
                    _EspaceOperation._DicInfoTableMax.Clear();
                    _EspaceOperation._DicInfoCodeMax.Clear();

                    _Job.F = _Job.F & ~RepCommon.OperationFlag.JobException;
                    _Job.F = _Job.F & ~RepCommon.OperationFlag.NotSoft;

                    OperationTraitment.Logs.DoStep("vérification existence opération");
                    RepCommon.OperationFlag ModeExistance;
                    if (!_Job.Exists(_OperationProgressTraitment, _Environment.Daemon, _SqlConnection, out ModeExistance))
                    {
                        uint i;

                        for (i = 0; i < Instructions.Count; i++)
                        {
                            Instruction Current = Instructions[(int)i];
                            OperationTraitment.Logs.DoStep("écriture {0}", Current.Table);
                            Current._WriteSql(this, Version, OpContext.Results);
                        }

                        OperationTraitment.Logs.DoStep("écriture opération");
                        // OA is reset to 0 before the insert; the real OA is assigned in
                        // _FinalizeTransaction.
                        _Job.OA = 0;

                        OperationTraitment.Logs.DoStep("validation opération");

                        if (!DisableTriggers) _EspaceOperation._TriggersCtx.Register(this, OpContext.Results);

                        ulong PKid = _Job._InsertBase(_OperationProgressTraitment, _Environment, _SqlConnection, _EspaceOperation._OpWay, _EspaceOperation._Stats, true);
                        // The job Id is kept as OPID, so _FinalizeTransaction allocates only an OA
                        // unless the Id is 0.
                        _EspaceOperation.GeneratedOps.Add(new GenedOps(Priority, PKid, _Job.Id, _EspaceOperation._OpWay));
                    }
                    else if (ModeExistance == RepCommon.OperationFlag.NotExecutedYet
                        || ModeExistance == RepCommon.OperationFlag.ExecutionInterupted)
                    {
                        OperationTraitment.Logs.DoStep("traitement des instructions");
                        foreach (Instruction Current in Instructions)
                        {
                            Current._WriteSql(this, Version, OpContext.Results);
                        }

                        OperationTraitment.Logs.DoStep("Validation opération");

                        if (!DisableTriggers)_EspaceOperation._TriggersCtx.Register(this, OpContext.Results);

                        OperationTraitment.Logs.DoStep("mise à jour de l'opération");

                        _Job._UpdateBase(_OperationProgressTraitment, _Environment, _SqlConnection, _EspaceOperation._OpWay, true);
                    }
                    else
                    {
                        // Already executed: nothing is written and no GeneratedOps entry is added.
                        DejaTraitee = true;
                        OperationTraitment.Logs.Info("Opération «{0}» existante : pas de mise à jour de la base!", _Job.ToString());
                    }
                }
                catch (Exception E)
                {
                    // If the rollback fails, both the connection and the pool's connections are
                    // closed. Either way the exception gets the operation text under "no_op" and
                    // is rethrown.
                    try
                    {
                        _AnnulBuffer();
                        SqlTransaction.Rollback();
                    }
                    catch
                    {
                        try
                        {
                            _SqlConnection.Close();
                        }
                        catch { }
                        OpContext.Environment.Daemon.SqlPool.CloseConnections(OperationTraitment);
                    }
                    E.Data.Add("no_op", ToString());
                    throw E;
                }
            }
        }
    }

    /// <summary>
    /// Collection of uint values with no members of its own.
    /// </summary>
    public class TLiens : CollectionClass<uint>
    {
        public TLiens() { }
    }
}
