using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Champ d'une instruction : nom de colonne et valeur ("%nil%" vaut NULL).
    /// </summary>
    [Serializable, XmlInclude(typeof(MagicField)), XmlInclude(typeof(UField)), XmlInclude(typeof(AutoIncrementStringField)), XmlInclude(typeof(RefXMLField))]
    public class Field
    {
        /// <summary>Valeur représentant NULL.</summary>
        public const string Nil = "%nil%";

        [XmlAttribute("C")]
        public string Champ = "";

        [XmlAttribute("V")]
        public string Value = "";

        /// <summary>La valeur est écrite telle quelle (nombre ou expression SQL), sans apostrophes.</summary>
        [XmlAttribute("N"), System.ComponentModel.DefaultValue(false)]
        public bool IsNumeric;

        public Field() { }

        public Field(string champ) : this(champ, "") { }

        public Field(string champ, object value)
        {
            Champ = champ.ToLower();
            Value = ToValue(value);
        }

        /// <summary>Convertit une valeur .NET en texte SQL invariant.</summary>
        public static string ToValue(object value)
        {
            if (value == null || value is DBNull) return Nil;
            if (value is DateTime) return StringSQL.FormatSQLDateTime((DateTime)value);
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is Enum) return Convert.ToInt64(value).ToString();
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Valeur protégée pour une requête : 'texte' ou NULL.</summary>
        public virtual string SafeValue(RepEnvironment Environment, IDbConnection SqlConnection, bool Affectation = false)
        {
            return Value == null || Value == Nil ? "NULL" : IsNumeric ? Value : "'" + Value.Replace("'", "''") + "'";
        }

        /// <summary>Ajoute l'affectation « champ = valeur » d'un UPDATE.</summary>
        public virtual void SafeValue(StringBuilder Sql, RepEnvironment Environment, IDbConnection SqlConnection, bool Affectation)
        {
            Sql.Append(Champ);
            Sql.Append(" = ");
            Sql.Append(SafeValue(Environment, SqlConnection, Affectation));
        }

        /// <summary>Affectation « champ = @pN » d'un UPDATE, la valeur en paramètre de l'instruction (NULL pour "%nil%").</summary>
        public virtual string Affectation(Instruction Instruction)
        {
            return Champ + " = " + Instruction._Parametre(Value == Nil ? null : Value);
        }

        /// <summary>Vrai si le champ n'a pas de valeur propre (valeur à calculer ou à reprendre d'un numéro magique).</summary>
        public bool IsRef() { return Value == null || Value == "" || Value == Nil; }

        public override string ToString() { return Champ + "=" + Value; }
    }

    /// <summary>
    /// Champ dont la valeur est connue par son numéro magique (numéro interne pas encore calculé).
    /// </summary>
    [Serializable]
    public class MagicField : Field
    {
        [XmlAttribute("M")]
        public uint MagicID;

        /// <summary>Données du métier jointes au champ (non transmises).</summary>
        [XmlIgnore]
        public object Tag;

        public MagicField() { }
        public MagicField(string champ) : this(champ, "", MagicNumber.CreateMagic()) { }
        public MagicField(string champ, object value) : this(champ, value, MagicNumber.CreateMagic()) { }
        public MagicField(string champ, object value, uint magic) : this(champ, value, MagicNumber.CreateMagic(magic)) { }
        public MagicField(string champ, object value, MagicNumber magic) : base(champ, value)
        {
            if (Value == Nil) Value = "";
            MagicID = magic.Magic;
        }

        public MagicNumber GetMagicNumber() { return MagicNumber.CreateMagic(MagicID); }
    }

    /// <summary>
    /// Champ de mise à jour relative : « champ = champ + valeur » (Defaut remplace un NULL).
    /// </summary>
    [Serializable]
    public class UField : Field
    {
        [XmlAttribute("Op")]
        public string Operateur = "+";

        /// <summary>Opérateur de la mise à jour (Operateur).</summary>
        [XmlIgnore]
        public string Action { get { return Operateur; } set { Operateur = value; } }

        [XmlAttribute("D")]
        public string Defaut = "";

        public UField() { }
        public UField(string champ, object value) : this(champ, value, "+", "") { }
        public UField(string champ, object value, string operateur) : this(champ, value, operateur, "") { }
        public UField(string champ, object value, string operateur, string defaut) : base(champ, value)
        {
            Operateur = operateur;
            Defaut = defaut;
            // opérande d'un calcul (nombre, ou "~1" de VisualRepRecord) : écrit tel quel
            IsNumeric = true;
        }

        public override void SafeValue(StringBuilder Sql, RepEnvironment Environment, IDbConnection SqlConnection, bool Affectation)
        {
            Sql.Append(Champ);
            Sql.Append(" = ");
            Sql.Append(string.IsNullOrEmpty(Defaut) ? Champ : "COALESCE(" + Champ + ", '" + Defaut.Replace("'", "''") + "')");
            Sql.Append(' ');
            Sql.Append(Operateur);
            Sql.Append(' ');
            Sql.Append(SafeValue(Environment, SqlConnection, Affectation));
        }

        public override string Affectation(Instruction Instruction)
        {
            return Champ + " = " + (string.IsNullOrEmpty(Defaut) ? Champ : "COALESCE(" + Champ + ", " + Instruction._Parametre(Defaut) + ")") + " " + Operateur + " " + Instruction._Parametre(Value);
        }
    }

    /// <summary>
    /// Champ texte auto-incrémenté (ex. CreerBon1, CreerBon2) : la valeur est rendue unique dans la table.
    /// </summary>
    [Serializable]
    public class AutoIncrementStringField : Field
    {
        public AutoIncrementStringField() { }
        public AutoIncrementStringField(string champ, string value) : base(champ, value) { }

        /// <summary>Si la valeur existe déjà dans la table, ajoute le plus petit suffixe numérique libre.</summary>
        public void AssureUnicity(TemplateObjet.ProgressTraitment Traitment, IDbConnection SqlConnection, string Table)
        {
            string Base = Value.TrimEnd("0123456789".ToCharArray());
            IDbCommand Cmd = Instruction._Command(SqlConnection, string.Format("SELECT {0} FROM {1} WHERE {0} LIKE @p0", Champ, Table), Base.Replace("%", "\\%") + "%");
            HashSet<string> Pris = new HashSet<string>();
            using (IDataReader R = Cmd.ExecuteReader())
                while (R.Read()) if (!R.IsDBNull(0)) Pris.Add(R.GetString(0));
            for (int i = 1; Pris.Contains(Value); i++) Value = Base + i;
        }
    }

    /// <summary>
    /// Liste de champs : un champ par nom, l'ajout d'un nom existant remplace sa valeur.
    /// </summary>
    [Serializable]
    public class Fields : List<Field>
    {
        public Fields() { }
        public Fields(IEnumerable<Field> fields) { foreach (Field F in fields) Add(F); }

        public new void Add(Field item)
        {
            int P = ReturnPos(item.Champ);
            if (P < 0) base.Add(item);
            else this[P] = item;
        }

        public void Add(Field[] items)
        {
            foreach (Field F in items) Add(F);
        }

        public int ReturnPos(string Champ)
        {
            Champ = Champ.ToLower();
            return FindIndex(F => F.Champ == Champ);
        }

        public Field ReturnObjectIfExists(string Champ)
        {
            int P = ReturnPos(Champ);
            return P < 0 ? null : this[P];
        }

        /// <summary>Champ de ce nom (null s'il est absent).</summary>
        public Field ReturnObject(string Champ)
        {
            return ReturnObjectIfExists(Champ);
        }

        /// <summary>Valeur du champ, "" s'il est absent.</summary>
        public string ValeurChamp(string Champ)
        {
            Field F = ReturnObjectIfExists(Champ);
            return F == null || F.Value == null ? "" : F.Value;
        }

        /// <summary>Valeur du champ, null s'il est absent ou NULL.</summary>
        public string ValeurChampNull(string Champ)
        {
            Field F = ReturnObjectIfExists(Champ);
            return F == null || F.Value == Field.Nil ? null : F.Value;
        }

        /// <summary>Valeur du champ, un champ magique sans valeur prend celle déjà calculée dans l'opération.</summary>
        public string ValeurChampWithMagicMap(Operation Op, string Champ)
        {
            Field F = ReturnObjectIfExists(Champ);
            if (F == null) return "";
            MagicField M = F as MagicField;
            if (M != null && (M.Value == "" || M.Value == Field.Nil) && Op._EspaceOperation._DicMagic.ContainsKey(M.MagicID))
                return Op._EspaceOperation._DicMagic[M.MagicID].Valeur;
            return F.Value;
        }
    }
}
