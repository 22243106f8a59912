using System.Collections.Generic;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Condition SQL qui choisit les lignes d'une instruction : ses tests joints par AND, ou par OR (LastType).
    /// </summary>
    public class InstructionCondition
    {
        public enum OpType { And, Or }

        /// <summary>Un test SQL sur les colonnes de la table de l'instruction : {0}, {1}... y reçoivent ses valeurs, passées en paramètres.</summary>
        public class Test
        {
            public string Sql = "";
            public object[] Valeurs = new object[0];
            public Test() { }
            public Test(string Sql, params object[] Valeurs) { this.Sql = Sql; this.Valeurs = Valeurs ?? new object[0]; }
        }

        public readonly List<Test> Tests = new List<Test>();
        public OpType LastType = OpType.And;

        public InstructionCondition(params Test[] Tests) : this((IEnumerable<Test>)Tests) { }
        public InstructionCondition(IEnumerable<Test> Tests) { this.Tests.AddRange(Tests); }

        public static Test TestEqual(string Champ, object V) { return V == null ? new Test(Champ + " IS NULL") : new Test(Champ + " = {0}", V); }

        /// <summary>Texte de la condition, les valeurs de ses tests ajoutées à Valeurs (texte invariant) et leurs places numérotées {n} selon leur rang dans Valeurs.</summary>
        public string Texte(List<string> Valeurs)
        {
            List<string> L = Tests.ConvertAll(T =>
            {
                object[] Places = new object[T.Valeurs.Length];
                for (int i = 0; i < T.Valeurs.Length; i++)
                {
                    Places[i] = "{" + Valeurs.Count + "}";
                    Valeurs.Add(T.Valeurs[i] == null ? null : Field.ToValue(T.Valeurs[i]));
                }
                return "(" + (Places.Length == 0 ? T.Sql : string.Format(T.Sql, Places)) + ")";
            });
            return L.Count == 0 ? "false" : string.Join(LastType == OpType.Or ? " OR " : " AND ", L);
        }
    }
}
