// Replaces the product's LienSGBDM library (not in this repository): the business context of the client, whose reads and instruction lists go to the service.
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Contexte métier du poste client : lectures par SGBDM.ListeConnexions, instructions envoyées au service
    /// (une transaction garde ses instructions et les envoie en une opération au dernier Commit).
    /// </summary>
    public partial class ContexteFrontEnd : ContexteMetier
    {
        private readonly object _Sync = new object();
        private ContexteTransaction _Transaction;
        private Instructions _EnAttente;

        public ContexteFrontEnd(ProgressTraitment Traitment)
            : base(Traitment ?? new ProgressTraitment(), SGBDM.ListeConnexions, SGBDM.UserParams(), SGBDM.Replicateur.CurrentRights, false, _Service().NoMagasin, 0, global::IOLicence.IOLicence.Aucune, _Service().NUR, _Service().IsMasterRep, true, _Service().NUR, _Service().IsolatedMode, "", _Service().ModeEcoleCaisse)
        {
        }

        /// <summary>Le service de la liaison (magasin, numéro de réplicateur), vide hors connexion.</summary>
        private static RepClient.RepMessaging.RepServerInfos _Service() { return SGBDM.Replicateur.CurrentService ?? new RepClient.RepMessaging.RepServerInfos(); }

        public override ContexteMetier GetNewConnexion() { return new ContexteFrontEnd(ProgressTraitment); }

        /// <summary>Le travail est fait sur un autre fil, à la date demandée, dans un nouveau contexte.</summary>
        public override void EnqueueWork(RepQueuedWork Work, DateTime executionDate = default(DateTime))
        {
            new Thread(delegate ()
            {
                TimeSpan attente = executionDate - DateTime.Now;
                if (attente > TimeSpan.Zero) Thread.Sleep(attente);
                Work.Run(GetNewConnexion());
            }) { IsBackground = true }.Start();
        }

        public override NoReturns SendToReplicateur(Instructions Instructions, RepPriorities RepPriorities = RepPriorities.mid, JobTypes JobTypes = JobTypes.immediat, string[] No_Magasins = null, bool Differee = false)
        {
            lock (_Sync)
                if (_Transaction != null)
                {
                    _EnAttente.Add(Instructions);
                    return new NoReturns();
                }
            RepJob Job = new RepJob(Instructions) { Priority = RepPriorities, JobType = JobTypes, No_Magasins = No_Magasins ?? new string[0] };
            if (Differee) Job.SetDifferee();
            return SendToReplicateur(Job);
        }

        /// <summary>L'opération passe au service ("sendops") ; ses retours reviennent en XML (aucun pour une opération différée, gardée pour plus tard).</summary>
        public override NoReturns SendToReplicateur(RepJob Job)
        {
            string rep = SGBDM.Replicateur.Query(ProgressTraitment, "sendops", Job.ToXml());
            if (!rep.StartsWith("<"))
                return new NoReturns();
            return (NoReturns)new XmlSerializer(typeof(NoReturns)).Deserialize(new StringReader(rep));
        }

        public override string GetTempFilename() { return Path.GetTempFileName(); }

        /// <summary>Les transactions imbriquées n'en font qu'une : le Commit qui ramène le compteur à 0 envoie tout.</summary>
        public override ContexteTransaction Transaction(bool Reload = true, bool purgeOlD = false)
        {
            lock (_Sync)
            {
                if (_Transaction == null)
                {
                    _Transaction = new ContexteTransaction { TransactionName = Guid.NewGuid().ToString("N") };
                    _EnAttente = new Instructions();
                }
                _Transaction.Cpt++;
                return _Transaction;
            }
        }

        public override bool IsTransaction { get { lock (_Sync) return _Transaction != null; } }

        /// <summary>Le service ne reçoit pas de fichier.</summary>
        public override string SendFilesToReplicateur(Stream data, string filename_to = null)
        {
            throw new NotSupportedException(LoadResources.LoadPack.Translate("Le service ne reçoit pas de fichier"));
        }

        public override NoReturns Commit()
        {
            ContexteTransaction transaction;
            Instructions instructions;
            lock (_Sync)
            {
                if (_Transaction == null)
                    throw new InvalidOperationException(LoadResources.LoadPack.Translate("Aucune transaction en cours"));
                if (--_Transaction.Cpt > 0)
                    return new NoReturns();
                transaction = _Transaction;
                instructions = _EnAttente;
                _Transaction = null;
                _EnAttente = null;
            }
            NoReturns retours = instructions.Count == 0 ? new NoReturns() : SendToReplicateur(new RepJob(instructions));
            ContextEventCommitArgs args = new ContextEventCommitArgs(retours);
            transaction.OnEvReload(args);
            transaction.OnEvCloture(args);
            return retours;
        }

        public override void RollBack()
        {
            lock (_Sync)
            {
                _Transaction = null;
                _EnAttente = null;
            }
        }

        public override ContexteMetier LockContexteMetier() { return new ContexteFrontEnd(ProgressTraitment); }

        public override void UnLock() { }
    }
}
