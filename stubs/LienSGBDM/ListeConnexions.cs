// Replaces the product's LienSGBDM library (not in this repository): the client's reads of the database, passed to the service over its link (VNW "sql" query).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using RepClient;
using RepClient.Constantes;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>Réserve de connexions du client : chaque connexion passe ses requêtes au service de la liaison.</summary>
    public partial class ListeConnexions : ISqlConnectionsPool
    {
        public readonly RepStream Replicateur;
        private InfoTables _Schema;

        public ListeConnexions(RepStream Replicateur)
        {
            this.Replicateur = Replicateur;
            Replicateur.LinkStatusChange += delegate { _Schema = null; };
        }

        /// <summary>Vrai quand la liaison est identifiée sur le service.</summary>
        public bool Connected
        {
            get { return (Replicateur.LinkState & RepLinkStatus.LinkAuthentificated) != 0; }
        }

        public IDbConnection GetConnection(ProgressTraitment Traitment, int TimeOut = -1)
        {
            if (Traitment != null) Traitment.CancelCheck();
            RepDbConnection C = new RepDbConnection(Replicateur, Traitment);
            C.Open();
            return C;
        }

        public void Delock(IDbConnection Connection)
        {
            if (Connection != null) Connection.Close();
        }

        /// <summary>Aucune connexion n'est gardée : rien à fermer.</summary>
        public void CloseConnections(ProgressTraitment Traitment) { }

        public InfoTables BaseSchema
        {
            get
            {
                if (_Schema == null)
                {
                    IDbConnection C = GetConnection(null);
                    try { _Schema = SqlConnectionsPool.LoadSchema(C); }
                    finally { Delock(C); }
                }
                return _Schema;
            }
        }
    }

    /// <summary>Connexion qui envoie ses requêtes au service (les lignes reviennent en XML).</summary>
    public partial class RepDbConnection : DbConnection
    {
        public readonly RepStream Replicateur;
        public readonly ProgressTraitment Traitment;
        private ConnectionState _State = ConnectionState.Closed;

        public RepDbConnection(RepStream Replicateur, ProgressTraitment Traitment)
        {
            this.Replicateur = Replicateur;
            this.Traitment = Traitment ?? new ProgressTraitment();
        }

        public override string ConnectionString { get; set; } = "";
        public override string Database { get { return ""; } }
        public override string DataSource { get { return Replicateur.Host + ":" + Replicateur.Port; } }
        public override string ServerVersion { get { return ""; } }
        public override ConnectionState State { get { return _State; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public override void Open()
        {
            if ((Replicateur.LinkState & RepLinkStatus.LinkAuthentificated) == 0)
                throw new InvalidOperationException(LoadResources.LoadPack.Translate("Non connecté au service de réplication !"));
            _State = ConnectionState.Open;
        }

        public override void Close() { _State = ConnectionState.Closed; }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }

        protected override DbCommand CreateDbCommand() { return new RepDbCommand { Connection = this }; }

        /// <summary>Lignes de la requête, lues par le service (ses paramètres passent avec elle).</summary>
        public DataTable Select(string Query, params object[] Valeurs)
        {
            if (_State != ConnectionState.Open) throw new InvalidOperationException(LoadResources.LoadPack.Translate("Connexion fermée"));
            return Replicateur.Select(Traitment, Query, Valeurs);
        }

        public DataTable Select(RepClient.RepMessaging.RepSqlQuery Query)
        {
            if (_State != ConnectionState.Open) throw new InvalidOperationException(LoadResources.LoadPack.Translate("Connexion fermée"));
            return Replicateur.Select(Traitment, Query);
        }
    }

    /// <summary>Requête passée au service avec ses paramètres (sans transaction : le service n'en reçoit pas).</summary>
    public partial class RepDbCommand : DbCommand
    {
        // Les paramètres sont tenus par une commande Npgsql (collection et types), jamais exécutée ici.
        private readonly Npgsql.NpgsqlCommand _Parametres = new Npgsql.NpgsqlCommand();

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return _Parametres.Parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new Npgsql.NpgsqlParameter(); }

        private DataTable _Run()
        {
            RepClient.RepMessaging.RepSqlQuery Q = new RepClient.RepMessaging.RepSqlQuery { Sql = CommandText };
            foreach (DbParameter P in _Parametres.Parameters) Q.Add(P.ParameterName, P.Value);
            return ((RepDbConnection)DbConnection).Select(Q);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return _Run().CreateDataReader(); }

        /// <summary>Nombre de lignes modifiées, rendu par le service (-1 s'il ne l'a pas dit).</summary>
        public override int ExecuteNonQuery()
        {
            object N = _Run().ExtendedProperties["RecordsAffected"];
            return N == null ? -1 : Convert.ToInt32(N);
        }

        public override object ExecuteScalar()
        {
            DataTable t = _Run();
            return t.Rows.Count > 0 && t.Columns.Count > 0 ? t.Rows[0][0] : null;
        }
    }
}
