using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using RepGestionBase;
using RepGestionSQL;
using RepGestionBase.Replication;
using RepCommon;
using RepCommon.Constantes;
using TemplateObjet;
using TemplateObjet.API;
using logger;
using ralrifen_Ventes;

namespace mellaNia.Utilitaire
{
    public class IEReplicateur : IExtracteur
    {
        /// <summary>
        /// Supplies the daemon, user parameters and config read by the properties below, and is
        /// passed to every Operation and ContexteReplicateur built here.
        /// </summary>
        private RepEnvironment _RepEnvironment = null;

        private Common.OptionImp _OptionImp = null;
        public Common.OptionImp OptionImp { 
            get { return _OptionImp; }
        }

        public IEReplicateur(ProgressTraitment CronTraitment, IDbConnection SqlConnection, RepEnvironment RepEnvironment, String No_Param_Referencier)
            : base(CronTraitment, SqlConnection)
        {
            _RepEnvironment = RepEnvironment;

            if ((No_Param_Referencier != null) && No_Param_Referencier.StartsWith("res://"))
            {
                String Ressource = No_Param_Referencier.Substring(6);

                using (Stream io = Assembly.GetCallingAssembly().GetManifestResourceStream(Ressource))
                {
                    _OptionImp = SerializableXml<Common.OptionImp>.LoadFromXML(io);
                }
            }
            else if ( (No_Param_Referencier != "") && (No_Param_Referencier != null) )
            {
                // Single quotes in the key are doubled so it fits inside the quoted SQL literal;
                // the handler below parses the row, and the result comes back through
                // ContextReturnData once Execute returns.
                SQLDirectReader Reader = new SQLDirectReader(SqlConnection, String.Format("SELECT donneexml FROM param_referencier WHERE no_param_referencier = '{0}'", No_Param_Referencier.Replace("'", "''")));
                Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
                Reader.Execute(CronTraitment);
                _OptionImp = (Common.OptionImp)Reader.ContextReturnData;
            }
        }

        /// <summary>
        /// Reads only the first row; with no row for the key it throws, so construction fails
        /// rather than leaving OptionImp null.
        /// </summary>
        void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            if (SqlDataResult.DataReader.Read())
            {
                Common.OptionImp OptionImp = SerializableXml<Common.OptionImp>.LoadFromXML(SqlDataResult.DataReader.GetString(0));

                Reader.ContextReturnData = OptionImp;
            }
            else
                throw new UEG_Exception(ERROR_ID.No_param_fermeture_caisse);
        }

        /// <summary>
        /// Overloads without a priority default to Moyen.
        /// </summary>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions)
        {
            return SendToReplicateur(Source, Instructions, RepPriorities.Moyen);
        }

        /// <summary>
        /// Each call builds a new single-entry Operation, so separate calls are never batched
        /// together.
        /// </summary>
        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instructions Instructions, RepPriorities RepPriorities)
        {
            Operation Operation = new Operation();

            Operation.Instructions.Add(Instructions);
            Operation.Priority = RepPriorities;

            return Operation.TraitementOperation(Source, _RepEnvironment, _SqlConnection);
        }

        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction)
        {
            return SendToReplicateur(Source, Instruction, RepPriorities.Moyen);
        }

        public override NoReturns SendToReplicateur(ProgressTraitment Source, Instruction Instruction, RepPriorities RepPriorities)
        {
            Operation Operation = new Operation();

            Operation.Instructions.Add(Instruction);
            Operation.Priority = RepPriorities;

            return Operation.TraitementOperation(Source, _RepEnvironment, _SqlConnection);
        }

        public override ULogInfo SendToReplicateur(ContexteMetier ContexteMetier, String Commande, Object donnee)
        {
            // Expects donnee to be a ParameCaisse and the context to be a ContexteReplicateur, as
            // made by CreateContexteMetier; other types fail the cast.
            if (Commande == "MAJVTE")
            {
                MAJJourneeNF525 MAJJourneeNF525 = new MAJJourneeNF525((ParameCaisse)donnee);

                return MAJJourneeNF525.MettreAJour((ContexteReplicateur)ContexteMetier);
            }

            // Any command other than "MAJVTE" is rejected, with the command text passed to the
            // exception.
            throw new UEG_Exception(ERROR_ID.ERR_ULG_REPLICATION_COMMANDE_INVALIDE, Commande);
        }

        public override bool Graphique { get { return false; } }

        public override InfoTables InfoTables
        {
            get { return _RepEnvironment.Daemon.SqlPool.BaseSchema; }
        }

        public override int ID
        {
            get { return _RepEnvironment.Daemon.Environment.NUR; }
        }

        public override string No_Profil
        {
            get { return _RepEnvironment.UserParams.No_Profil; }
        }

        public void SetOption(Common.OptionImp OptionImp)
        {
            _OptionImp = OptionImp;
        }

        /// <summary>
        /// Uses the progress tracker given to the constructor; the overload below lets the caller
        /// supply another one.
        /// </summary>
        public override ContexteMetier CreateContexteMetier()
        {
            ContexteReplicateur ContexteReplicateur = new ContexteReplicateur(_CronTraitment, _RepEnvironment, _SqlConnection);

            return ContexteReplicateur;
        }

        public override ContexteMetier CreateContexteMetier(ProgressTraitment CronTraitment)
        {
            ContexteReplicateur ContexteReplicateur = new ContexteReplicateur(CronTraitment, _RepEnvironment, _SqlConnection);

            return ContexteReplicateur;
        }

        public override string TmpPath
        {
            get { return _RepEnvironment.Daemon.Config.TmpPath; }
        }
    }
}
