using System;
using System.Collections.Generic;
using RepGestionSQL;

namespace RepGestionBase
{
    public abstract partial class ContexteMetier
    {
        /// <summary>La première colonne de chaque ligne de la requête, en texte.</summary>
        public List<string> SqlQueryListString(string Query)
        {
            List<string> l = new List<string>();
            SQLReader(Query, delegate (SQLReaderResult R) { l.Add(R.DataReader.IsDBNull(0) ? "" : Convert.ToString(R.DataReader.GetValue(0))); });
            return l;
        }
    }
}
