using System.Collections.Generic;
using System.Globalization;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Condition SQL qui choisit les lignes d'une instruction : ses tests joints par AND, ou par OR (LastType).
    /// </summary>
    public class InstructionCondition
    {
        public enum OpType { And, Or }

        /// <summary>Un test SQL sur les colonnes de la table de l'instruction.</summary>
        public class Test
        {
            public string Sql = "";
            public Test() { }
            public Test(string Sql) { this.Sql = Sql; }
        }

        public readonly List<Test> Tests = new List<Test>();
        public OpType LastType = OpType.And;

        public InstructionCondition(params Test[] Tests) : this((IEnumerable<Test>)Tests) { }
        public InstructionCondition(IEnumerable<Test> Tests) { this.Tests.AddRange(Tests); }

        /// <summary>Texte SQL d'une valeur (texte entre apostrophes).</summary>
        public static string Valeur(object V)
        {
            return V is string ? "'" + ((string)V).Replace("'", "''") + "'" : V == null ? "NULL" : Field.ToValue(V);
        }

        public static Test TestEqual(string Champ, object V) { return new Test(Champ + (V == null ? " IS NULL" : " = " + Valeur(V))); }

        public override string ToString()
        {
            List<string> L = Tests.ConvertAll(T => "(" + T.Sql + ")");
            return L.Count == 0 ? "false" : string.Join(LastType == OpType.Or ? " OR " : " AND ", L);
        }
    }
}
