// Additions for 014 to the plain stand-in for the product's report engine ManagedReports (not in this repository): labels of numbers read by a SQL brick.
using System.Collections.Generic;
using RepGestionBase;
using RepGestionSQL;

namespace ManagedReports.Elements
{
    /// <summary>Requête d'une brique : chaque ligne donne un numéro, un code et un libellé.</summary>
    public partial class EMSQLQuery
    {
        public readonly string Query;
        public EMSQLQuery(string Query) { this.Query = Query; }
    }
}

namespace ManagedReports.DataConnectors
{
    /// <summary>Code et libellé d'un numéro.</summary>
    public partial class LibWrapperValue
    {
        public string Code = "", Libelle = "";
    }

    /// <summary>Libellés des numéros déclarés, lus ensemble par la requête au premier besoin.</summary>
    public partial class LibWrapper
    {
        public readonly Elements.EMSQLQuery Query;
        private readonly HashSet<string> _Declares = new HashSet<string>();
        private Dictionary<string, LibWrapperValue> _Lus;

        public LibWrapper(Elements.EMSQLQuery Query) { this.Query = Query; }

        public void Declare(string No)
        {
            if (_Declares.Add(No ?? "")) _Lus = null;
        }

        /// <summary>Code et libellé du numéro (vides s'il n'est pas trouvé).</summary>
        public LibWrapperValue FetchLibelle(string No, ContexteMetier Contexte)
        {
            Declare(No);
            if (_Lus == null)
            {
                Dictionary<string, LibWrapperValue> Lus = new Dictionary<string, LibWrapperValue>();
                string[] Nos = new string[_Declares.Count], Params = new string[_Declares.Count];
                _Declares.CopyTo(Nos);
                for (int i = 0; i < Nos.Length; i++) Params[i] = "@p" + i;
                Contexte.SQLReaderParam("SELECT * FROM (" + Query.Query + ") AS w (no, code, libelle) WHERE w.no IN (" + string.Join(", ", Params) + ")", Nos,
                    (SQLReaderResult R) => Lus[R.DataReader.GetString(0)] = new LibWrapperValue { Code = R.DataReader.GetString(1) ?? "", Libelle = R.DataReader.GetString(2) ?? "" });
                _Lus = Lus;
            }
            LibWrapperValue V;
            return _Lus.TryGetValue(No ?? "", out V) ? V : new LibWrapperValue();
        }
    }
}
