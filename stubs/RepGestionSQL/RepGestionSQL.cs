// Replaces the product's RepGestionSQL library (not in this repository): PostgreSQL connection pool, readers and schema, through Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using Npgsql;
using RepCommon;
using TemplateObjet;

namespace RepGestionSQL
{
    /// <summary>Réserve de connexions qui connaît aussi le schéma de la base.</summary>
    public partial interface ISqlConnectionsPool : ISqlConnectionsPoolPrimaire
    {
        InfoTables BaseSchema { get; }
    }

    /// <summary>Réserve de connexions PostgreSQL ouvertes sur une chaîne de connexion Npgsql.</summary>
    public partial class SqlConnectionsPool : ISqlConnectionsPool
    {
        public readonly string ConnectionString;
        private readonly Stack<IDbConnection> _Libres = new Stack<IDbConnection>();
        private readonly HashSet<IDbConnection> _Prises = new HashSet<IDbConnection>();
        private InfoTables _Schema;

        public SqlConnectionsPool(string ConnectionString)
        {
            this.ConnectionString = ConnectionString;
        }

        /// <summary>Prend une connexion ouverte (une nouvelle si aucune n'est libre).</summary>
        public IDbConnection GetConnection(ProgressTraitment Traitment, int TimeOut = -1)
        {
            if (Traitment != null) Traitment.CancelCheck();
            IDbConnection C = null;
            lock (_Libres)
            {
                while (_Libres.Count > 0 && C == null)
                {
                    C = _Libres.Pop();
                    if (C.State != ConnectionState.Open) { C.Dispose(); C = null; }
                }
            }
            if (C == null)
            {
                C = new NpgsqlConnection(ConnectionString);
                C.Open();
            }
            lock (_Libres) _Prises.Add(C);
            return C;
        }

        /// <summary>Rend une connexion prise par GetConnection.</summary>
        public void Delock(IDbConnection Connection)
        {
            if (Connection == null) return;
            lock (_Libres)
            {
                if (!_Prises.Remove(Connection)) return;
                if (Connection.State == ConnectionState.Open) _Libres.Push(Connection);
                else Connection.Dispose();
            }
        }

        /// <summary>Ferme les connexions libres (après une erreur de connexion).</summary>
        public void CloseConnections(ProgressTraitment Traitment)
        {
            lock (_Libres)
                while (_Libres.Count > 0) _Libres.Pop().Dispose();
        }

        /// <summary>Remet les réglages du planificateur de la session à leur valeur par défaut.</summary>
        public void RestaureOptimisation(IDbConnection Connection)
        {
            IDbCommand Cmd = Connection.CreateCommand();
            Cmd.CommandText = "RESET geqo_threshold; RESET join_collapse_limit; RESET from_collapse_limit";
            Cmd.ExecuteNonQuery();
        }

        /// <summary>Tables, colonnes, clés primaires, uniques et étrangères du schéma public, lues une fois.</summary>
        public InfoTables BaseSchema
        {
            get
            {
                if (_Schema == null)
                {
                    IDbConnection C = GetConnection(null);
                    try { _Schema = LoadSchema(C); }
                    finally { Delock(C); }
                }
                return _Schema;
            }
        }

        /// <summary>
        /// Ajoute à la commande le paramètre Nom (sans @) de la valeur ; un texte part sans type, comme un littéral SQL :
        /// PostgreSQL le lit au type de la colonne comparée (un numéro gardé en texte face à un bigint).
        /// </summary>
        public static void AddParameter(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter P = Cmd.CreateParameter();
            P.ParameterName = Nom;
            P.Value = Valeur ?? DBNull.Value;
            if (Valeur is string && P is NpgsqlParameter) ((NpgsqlParameter)P).NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
            Cmd.Parameters.Add(P);
        }

        public static InfoTables LoadSchema(IDbConnection Connection)
        {
            InfoTables Schema = new InfoTables();
            IDbCommand Cmd = Connection.CreateCommand();
            Cmd.CommandText = "SELECT c.relname, c.relkind, a.attname, format_type(a.atttypid, a.atttypmod), a.attnotnull, " +
                "CASE WHEN a.atttypmod > 4 AND a.atttypid IN (1042, 1043) THEN a.atttypmod - 4 ELSE 0 END " +
                "FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace JOIN pg_attribute a ON a.attrelid = c.oid " +
                "WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v') AND a.attnum > 0 AND NOT a.attisdropped ORDER BY c.relname, a.attnum";
            using (IDataReader R = Cmd.ExecuteReader())
                while (R.Read())
                {
                    InfoTable T = Schema.ReturnObject(R.GetString(0));
                    if (T == null)
                    {
                        T = new InfoTable { Nom = R.GetString(0), TypeTable = Convert.ToString(R.GetValue(1)) == "r" ? TypeTable.REAL_TABLE : TypeTable.VIEW };
                        Schema.Add(T);
                    }
                    T.Champs.Add(new DescriptionChamp { Nom = R.GetString(2), Type = R.GetString(3), Nullable = !R.GetBoolean(4), Taille = Convert.ToInt32(R.GetValue(5)) });
                }
            Cmd.CommandText = "SELECT c.conrelid::regclass::text, c.contype, array_to_string(ARRAY(SELECT a.attname::text FROM unnest(c.conkey) k JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = k), ','), " +
                "COALESCE(c.confrelid::regclass::text, '') FROM pg_constraint c JOIN pg_namespace n ON n.oid = c.connamespace " +
                "WHERE n.nspname = 'public' AND c.contype IN ('p', 'u', 'f')";
            using (IDataReader R = Cmd.ExecuteReader())
                while (R.Read())
                {
                    InfoTable T = Schema.ReturnObject(R.GetString(0));
                    if (T == null) continue;
                    string[] Cols = R.GetString(2).Split(',');
                    switch (Convert.ToString(R.GetValue(1)))
                    {
                        case "p": T.ClePrimaire = new Cle(Cols); break;
                        case "u": T.ClesUniques.Add(new Cle(Cols)); break;
                        default:
                            int[] Index = Array.ConvertAll(Cols, Col => T.Champs.ReturnPos(Col));
                            T.RelationMontante.Add(new DescriptionRelation { Index = Index, ForeignTable = R.GetString(3) });
                            break;
                    }
                }
            return Schema;
        }
    }

    /// <summary>Réserve réduite à une connexion déjà prise (celle d'une transaction en cours).</summary>
    public partial class SqlDirectConnection : ISqlConnectionsPool
    {
        public readonly ISqlConnectionsPool Pool;
        public readonly IDbConnection Connection;

        public SqlDirectConnection(ISqlConnectionsPool Pool, IDbConnection Connection)
        {
            this.Pool = Pool;
            this.Connection = Connection;
        }

        public IDbConnection GetConnection(ProgressTraitment Traitment, int TimeOut = -1) { return Connection ?? Pool.GetConnection(Traitment, TimeOut); }

        public void Delock(IDbConnection Connection) { if (Connection != this.Connection) Pool.Delock(Connection); }

        public InfoTables BaseSchema { get { return Pool.BaseSchema; } }
    }

    /// <summary>Text : requête dont les appelants lisent la première valeur (ScalarResult).</summary>
    public enum TypeQuery { Reader, NonQuery, Scalar, Text = Scalar }

    /// <summary>La requête n'existe pas pour ce type de base (seul PostgreSQL est servi).</summary>
    public partial class TypeBaseNonSupporter : NotSupportedException
    {
        public TypeBaseNonSupporter() : base("Type de base de données non supporté") { }
    }

    /// <summary>Requête d'un lot, repérée par son UID dans les résultats.</summary>
    public partial class SQLQuery
    {
        public readonly int UID;
        public readonly TypeQuery Type;
        public readonly string Query;
        /// <summary>Valeurs des paramètres @p0, @p1... de la requête.</summary>
        public readonly object[] Valeurs;

        public SQLQuery(int UID, string Query) : this(UID, TypeQuery.Reader, Query) { }

        public SQLQuery(int UID, TypeQuery Type, string Query, params object[] Valeurs)
        {
            this.UID = UID;
            this.Type = Type;
            this.Query = Query;
            this.Valeurs = Valeurs ?? new object[0];
        }
    }

    /// <summary>Résultat d'une requête d'un lot : lecteur, nombre de lignes modifiées ou valeur scalaire.</summary>
    public partial class SQLReaderResult
    {
        public readonly SQLQuery Query;
        public IDataReader DataReader;
        public int SqlNbRowAltered;
        public object ScalarResult;

        public SQLReaderResult(SQLQuery Query) { this.Query = Query; }
    }

    /// <summary>
    /// Lot de requêtes exécutées à la suite sur une connexion (ou une connexion prise à une réserve) ;
    /// chaque résultat est passé à DatasTraitment.
    /// </summary>
    public partial class SQLDirectReader : ProgressTraitment
    {
        public delegate void DataTraitmentEventHandler(SQLDirectReader Reader, SQLReaderResult SqlDataResult);
        public delegate void RawTraitementHandler(SQLDirectReader Reader);

        public event DataTraitmentEventHandler DatasTraitment;

        /// <summary>Après les requêtes, la connexion encore prise (avant qu'elle ne soit rendue à la réserve).</summary>
        public event RawTraitementHandler RawTraitement;

        /// <summary>Objet libre rendu aux traitements des résultats.</summary>
        public object ContextReturnData;

        public readonly string Name = "";
        private readonly ISqlConnectionsPoolPrimaire _Pool;
        private readonly List<SQLQuery> _Queries = new List<SQLQuery>();

        /// <summary>Connexion utilisée pendant Execute.</summary>
        public IDbConnection SQLConnection { get; private set; }

        public SQLDirectReader(IDbConnection Connection, string Query) : this(Connection, "", new SQLQuery(0, Query)) { }

        public SQLDirectReader(IDbConnection Connection, TypeQuery Type, string Query) : this(Connection, "", new SQLQuery(0, Type, Query)) { }

        public SQLDirectReader(IDbConnection Connection, params SQLQuery[] Queries) : this(Connection, "", Queries) { }

        public SQLDirectReader(IDbConnection Connection, string Name, params SQLQuery[] Queries)
        {
            SQLConnection = Connection;
            this.Name = Name;
            _Queries.AddRange(Queries);
        }

        public SQLDirectReader(ISqlConnectionsPoolPrimaire Pool, string Query) : this(Pool, "", new SQLQuery(0, Query)) { }

        public SQLDirectReader(ISqlConnectionsPoolPrimaire Pool, TypeQuery Type, string Query, params object[] Valeurs) : this(Pool, "", new SQLQuery(0, Type, Query, Valeurs)) { }

        public SQLDirectReader(ISqlConnectionsPoolPrimaire Pool, params SQLQuery[] Queries) : this(Pool, "", Queries) { }

        public SQLDirectReader(ISqlConnectionsPoolPrimaire Pool, string Name, params SQLQuery[] Queries)
        {
            _Pool = Pool;
            this.Name = Name;
            _Queries.AddRange(Queries);
        }

        /// <summary>Ajoute un traitement des résultats (comme DatasTraitment).</summary>
        public SQLDirectReader OnData(DataTraitmentEventHandler Traitement) { DatasTraitment += Traitement; return this; }

        /// <summary>Exécute le lot hors de tout traitement parent.</summary>
        public void Execute() { Execute(null); }

        public override void Execute(ProgressTraitment Parent)
        {
            base.Execute(Parent);
            bool Prise = SQLConnection == null;
            if (Prise) SQLConnection = _Pool.GetConnection(Parent);
            try
            {
                foreach (SQLQuery Q in _Queries)
                {
                    IDbCommand Cmd = SQLConnection.CreateCommand();
                    Cmd.CommandText = Q.Query;
                    for (int i = 0; i < Q.Valeurs.Length; i++) SqlConnectionsPool.AddParameter(Cmd, "p" + i, Q.Valeurs[i]);
                    if (QueryTimeOut > 0) Cmd.CommandTimeout = QueryTimeOut / 1000;
                    SQLReaderResult Result = new SQLReaderResult(Q);
                    try
                    {
                        switch (Q.Type)
                        {
                            case TypeQuery.NonQuery:
                                Result.SqlNbRowAltered = Cmd.ExecuteNonQuery();
                                if (DatasTraitment != null) DatasTraitment(this, Result);
                                break;
                            case TypeQuery.Scalar:
                                Result.ScalarResult = Cmd.ExecuteScalar();
                                if (DatasTraitment != null) DatasTraitment(this, Result);
                                break;
                            default:
                                using (IDataReader R = Cmd.ExecuteReader())
                                {
                                    Result.DataReader = new DataVega(R);
                                    Result.SqlNbRowAltered = R.RecordsAffected;
                                    if (DatasTraitment != null) DatasTraitment(this, Result);
                                }
                                break;
                        }
                    }
                    catch (Exception E)
                    {
                        if (E is logger.UEG_Exception || E is CancelException) throw;
                        throw new logger.UEG_Exception(E, logger.UEG_Errors.SQL_ExceptionWithDetail, Q.Query);
                    }
                }
                if (RawTraitement != null) RawTraitement(this);
            }
            finally
            {
                if (Prise)
                {
                    _Pool.Delock(SQLConnection);
                    SQLConnection = null;
                }
            }
        }
    }
}
