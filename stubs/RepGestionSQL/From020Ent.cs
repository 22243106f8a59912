// Additions for 020_norteRo (barcode files) to the replacement of the product's RepGestionSQL library (not in this repository): values of a row by column name, and a small UPDATE builder.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace RepGestionSQL
{
    public partial class SQLReaderResult
    {
        /// <summary>Valeurs de la ligne en cours, par nom de colonne.</summary>
        public ReaderValues ReaderValue { get { return new ReaderValues(DataReader); } }
    }

    /// <summary>Valeurs d'une colonne ; la première tient lieu de valeur seule.</summary>
    public partial class ValeursLong : List<long?>
    {
        public static implicit operator long?(ValeursLong V) { return V.Count == 0 ? null : V[0]; }
    }

    /// <summary>Valeurs de la ligne en cours d'un lecteur : celles de toutes les colonnes du nom donné (aucune pour un nom absent).</summary>
    public partial class ReaderValues
    {
        private readonly IDataReader _R;
        public ReaderValues(IDataReader Reader) { _R = Reader; }

        private List<object> _Valeurs(string Nom)
        {
            List<object> L = new List<object>();
            for (int i = 0; i < _R.FieldCount; i++)
                if (string.Equals(_R.GetName(i), Nom, StringComparison.OrdinalIgnoreCase)) L.Add(_R.IsDBNull(i) ? null : _R.GetValue(i));
            return L;
        }

        public long GetInt64(string Nom) { return Convert.ToInt64(_Valeurs(Nom)[0], CultureInfo.InvariantCulture); }

        public ValeursLong GetLong(string Nom)
        {
            ValeursLong L = new ValeursLong();
            foreach (object V in _Valeurs(Nom)) L.Add(V == null ? (long?)null : Convert.ToInt64(V, CultureInfo.InvariantCulture));
            return L;
        }
        public ValeursLong GetLongNullable(string Nom) { return GetLong(Nom); }

        /// <summary>Valeurs non nulles, sans doublon.</summary>
        public HashSet<long> GetHashLong(string Nom)
        {
            HashSet<long> H = new HashSet<long>();
            foreach (long? V in GetLong(Nom)) if (V != null) H.Add(V.Value);
            return H;
        }

        /// <summary>Valeurs en texte (null pour une valeur nulle).</summary>
        public List<string> GetHstringNullable(string Nom) { return _Valeurs(Nom).ConvertAll(V => V == null ? null : Convert.ToString(V, CultureInfo.InvariantCulture)); }
        /// <summary>Valeurs en texte ("" pour une valeur nulle).</summary>
        public List<string> GetHstring(string Nom) { return GetHstringNullable(Nom).ConvertAll(V => V ?? ""); }
    }

    /// <summary>Elément d'une requête construite : « colonne = valeur ».</summary>
    public partial interface ISqlData { string GetSql(); }

    public partial class ValField : ISqlData
    {
        public readonly string Table, Champ;
        public readonly object Valeur;
        public ValField(string Table, string Champ, object Valeur) { this.Table = Table; this.Champ = Champ; this.Valeur = Valeur; }
        public virtual string GetSql() { return Champ + " = " + Texte(Valeur); }

        /// <summary>Texte SQL d'une valeur : un nombre ou un booléen seulement (GetSql rend un texte, sans paramètres ; un texte ou une date n'y entre pas).</summary>
        internal static string Texte(object V)
        {
            if (V == null || V is DBNull) return "NULL";
            if (V is bool) return (bool)V ? "true" : "false";
            if (!(V is int || V is long || V is short || V is decimal || V is double || V is float))
                throw new NotSupportedException("Seul un nombre entre dans le texte d'une requête construite");
            return Convert.ToString(V, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Condition « colonne opérateur valeur ».</summary>
    public partial class CondField : ISqlData
    {
        public enum OpType { OpEquals, OpNotEquals, OpLess, OpGreater }
        public readonly ValField Champ;
        public readonly OpType Op;
        public CondField(string Table, string Champ, object Valeur, OpType Op) { this.Champ = new ValField(Table, Champ, Valeur); this.Op = Op; }
        public string GetSql()
        {
            string[] Ops = { " = ", " <> ", " < ", " > " };
            return Champ.Table + "." + Champ.Champ + Ops[(int)Op] + ValField.Texte(Champ.Valeur);
        }
    }

    /// <summary>Requête construite : sa sorte, sa table et ses valeurs.</summary>
    public partial class Sql
    {
        public enum SqlType { Select, Insert, Update, Delete }
        public readonly SqlType Type;
        internal string _Table = "";
        internal readonly List<ISqlData> _Values = new List<ISqlData>();
        public Sql(SqlType Type) { this.Type = Type; }
        public void Table(string Table) { _Table = Table; }
        public void Values(List<ISqlData> Values) { _Values.AddRange(Values); }
    }

    /// <summary>UPDATE d'une table construite (Sql de type Update) sur des conditions jointes par AND.</summary>
    public partial class Upd
    {
        private Sql _Sql;
        private readonly List<CondField> _Where = new List<CondField>();
        public void Table(Sql Sql) { _Sql = Sql; }
        public void Where(CondField Cond) { _Where.Add(Cond); }
        public string GetSql()
        {
            return "UPDATE " + _Sql._Table + " SET " + string.Join(", ", _Sql._Values.ConvertAll(V => V.GetSql()))
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where.ConvertAll(C => C.GetSql())) : "");
        }
    }
}
