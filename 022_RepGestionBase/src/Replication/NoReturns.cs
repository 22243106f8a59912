using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Retour d'une instruction : table et numéro interne de la ligne écrite.
    /// </summary>
    [Serializable]
    public class NoReturn
    {
        public string Table = "";
        public long No_Interne;
        public string TypeInstr = "";
        /// <summary>Données jointes au retour (compte rendu XML d'une tâche).</summary>
        public string Tag;

        public NoReturn() { }

        public NoReturn(Instruction Instruction, string Table)
        {
            this.Table = Table;
            TypeInstr = Instruction == null ? "" : Instruction.GetType().Name;
        }

        public override string ToString() { return Table + ":" + No_Interne; }
    }

    /// <summary>
    /// Retours d'une opération : retours des instructions et valeurs des numéros magiques.
    /// </summary>
    [Serializable]
    public class NoReturns
    {
        /// <summary>Valeur donnée à un numéro magique pendant l'opération.</summary>
        [Serializable]
        public class IDRetour
        {
            public uint Magic;
            public string Valeur = "";
            /// <summary>Vrai si la valeur a été calculée sur ce serveur.</summary>
            public bool Local;

            public IDRetour() { }
            public IDRetour(uint Magic, string Valeur, bool Local)
            {
                this.Magic = Magic;
                this.Valeur = Valeur;
                this.Local = Local;
            }
        }

        public List<NoReturn> ListReturn = new List<NoReturn>();
        public List<IDRetour> ListMagic = new List<IDRetour>();

        public void Add(NoReturn Retour) { ListReturn.Add(Retour); }

        /// <summary>Valeur du numéro magique, null s'il n'a pas été rendu.</summary>
        public string ReturnMagic(uint Magic)
        {
            IDRetour R = ListMagic.Find(M => M.Magic == Magic);
            return R == null ? null : R.Valeur;
        }

        public string ReturnMagic(MagicNumber Magic) { return ReturnMagic(Magic.Magic); }

        /// <summary>Numéro interne rendu pour la table ("" si aucun).</summary>
        public string ReturnNo_Interne(string Table)
        {
            NoReturn R = ListReturn.Find(N => N.Table == Table);
            return R == null ? "" : R.No_Interne.ToString();
        }
    }
}
