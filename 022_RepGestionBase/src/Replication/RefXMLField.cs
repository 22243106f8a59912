/*
 * A Field whose value may embed XML fragments with registered tag names. SafeValue parses the
 * value, lets each tag's handler rewrite the matching nodes, stores the result and then defers to
 * the base SafeValue. Handlers sit in a static dictionary keyed by tag name. The "filters" handler
 * registered here remaps filter data keys to local numbers read from the mappage table. That table
 * is loaded per instance on first lookup and kept in _Mappage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using logger;
using LoadResources;
using RepCommon;
using RepGestionSQL;
using Filters;
using Filters.Extractor;

namespace RepGestionBase.Replication
{
    [Serializable]
    public class RefXMLField : Field
    {
        #region Mappage
        /// <summary>
        /// Maps table name to (vno_interne → rno_interne); it stays null until TableHasMappage or
        /// GetLocalNo first needs it.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _Mappage;

		/// <summary>
		/// Charge la table de mappage en mémoire
		/// </summary>
		/// <param name="Environment">Pas à préciser par l'utilisation</param>
		/// <param name="SqlConnection">Pas à préciser par l'utilisation</param>
		private void LoadMappageTable(RepEnvironment Environment, IDbConnection SqlConnection)
		{
			Environment.Logs.Log(LogLevel.DEBUG, "Chargement de la table de mappage pour résolution RefXMLField");

            IDbCommand cmd = SqlConnection.CreateCommand();
			cmd.CommandText = "SELECT nomtable, vno_interne, rno_interne FROM mappage";
			IDataReader rdr = null;
			try
			{
                rdr = new DataVega(cmd.ExecuteReader());
                _Mappage = new Dictionary<string,Dictionary<string,string>>();
				while (rdr.Read())
				{
                    string TableName = rdr.GetString(0);
                    if (!_Mappage.ContainsKey(TableName))
                        _Mappage.Add(TableName, new Dictionary<string, string>());
                    Dictionary<string, string> TableMappages = _Mappage[TableName];
                    string vno = rdr.GetString(1);
                    // Duplicate vno_interne values for a table keep the rno_interne of the last
                    // row read.
                    if (!TableMappages.ContainsKey(vno))
                        TableMappages.Add(vno, rdr.GetString(2));
                    else
                        TableMappages[vno] = rdr.GetString(2);
				}
			}
			catch (Exception e) {throw new FENBEZO_Exception(e,0x1000003,new object[] { cmd.CommandText });}
			finally
			{
				if (rdr != null) rdr.Close();
				rdr = null;
			}
		}
        /// <summary>
        /// Obtenir si la table a mappage ou non
        /// </summary>
        /// <param name="Environment"></param>
        /// <param name="SqlConnection"></param>
        /// <param name="Table"></param>
        public bool TableHasMappage(RepEnvironment Environment, IDbConnection SqlConnection, string Table)
        {
            if (_Mappage == null)
                LoadMappageTable(Environment, SqlConnection);
            return _Mappage.ContainsKey(Table);
        }
        /// <summary>
        /// Returns XmlNo unchanged when the table or the number has no mapping.
        /// </summary>
        public string GetLocalNo(RepEnvironment Environment, IDbConnection SqlConnection, string Table, string XmlNo)
        {
            if (_Mappage == null)
                LoadMappageTable(Environment, SqlConnection);
            if (!_Mappage.ContainsKey(Table))
                return XmlNo;
            if (!(_Mappage[Table].ContainsKey(XmlNo)))
                return XmlNo;
            return _Mappage[Table][XmlNo];
        }

        #endregion
        #region Map XML interne
        public delegate string SearchHandler(RefXMLField Field, RepEnvironment Environment, IDbConnection SqlConnection, string BaliseContains);
        private static readonly Dictionary<string, SearchHandler> _LocateXMLField = new Dictionary<string, SearchHandler>();
        /// <summary>
        /// Registering a tag name twice throws, so each tag has exactly one handler.
        /// </summary>
        public static void Register(string Balise, SearchHandler Handler)
        {
            string bal = Balise;
            if (_LocateXMLField.ContainsKey(bal))
                throw new Exception(LoadPack.StringFormat("La balise {0} est déjà enregistré pour un traitement RefXMLField !", Balise));
            _LocateXMLField.Add(bal, Handler);
        }
        static RefXMLField()
        {
            Register("filters", DoFiltersMappage);
        }

        public RefXMLField() : base() { }
        public RefXMLField(string champ, string value) : base(champ, value) { }

        /// <summary>
        /// Looks for an opening tag, either raw or escaped as &amp;lt;, of the first key enumerated
        /// from _LocateXMLField, because the loop returns on its first pass.
        /// </summary>
        private bool HasXmlFieldCXMLMap()
        {
            if ((Value != null) && (Value != "%nil%"))
            {
                foreach (string balise in _LocateXMLField.Keys)
                    return (Value.Contains("<" + balise + " ")) ||
                        (Value.Contains("<" + balise + ">")) ||
                            (Value.Contains("&lt;" + balise + " ")) ||
                                (Value.Contains("&lt;" + balise + "&gt;"))
                                ;
                    
            }
            return false;
        }

        public override string SafeValue(RepEnvironment Environment, IDbConnection SqlConnection, bool Affectation)
        {
            if (HasXmlFieldCXMLMap() && (Value != null) && (Value != "") && (Value != "%nil%"))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while parsing.
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(Value);
                }
                catch { doc = null; }
                if (doc != null)
                {
                    int mods = 0;
                    foreach (KeyValuePair<string, SearchHandler> keyval in _LocateXMLField)
                            if (keyval.Key != "quarantine"){
						if ((Value.Contains("<" + keyval.Key + " ")) ||
							(Value.Contains("<" + keyval.Key + ">")) ||
							(Value.Contains("&lt;" + keyval.Key + " ")) ||
							(Value.Contains("&lt;" + keyval.Key + "&gt;")))
						{
							ReplaceXmlNode(Environment, SqlConnection, keyval.Key, keyval.Value, doc);
							mods++;
						}}
                    // Value is replaced only when at least one tag was processed.
                    if (mods > 0)
                        Value = doc.OuterXml;
                }
            }
            return base.SafeValue(Environment, SqlConnection, Affectation);
        }

        private void ReplaceXmlNode(RepEnvironment Environment, IDbConnection SqlConnection, string BaliseName, SearchHandler Handler, XmlNode node)
        {
            // The handler returns the whole tag, and its content between the first '>' and the
            // last '<' becomes the node's inner XML. For example, <filters x="1"><f/></filters>
            // yields <f/>. A self-closing result leaves the node unchanged.
            if (node.LocalName == BaliseName)
            {
                string val = Handler(this, Environment, SqlConnection, node.OuterXml);
                int first = val.IndexOf('>');
                int last = val.LastIndexOf('<');
                if ((first < 0) || (last < 0)) throw new Exception(LoadPack.Translate("Erreur de format XML !"));
                if (last > first)
                    node.InnerXml = val.Substring(first + 1, last - first - 1);
            }
            else if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                    ReplaceXmlNode(Environment, SqlConnection, BaliseName, Handler, child);
            }
			else
			{
				// Leaf text holding XML is parsed on its own, processed and written back as text;
				// parse or handler failures are ignored.
				string inner = node.InnerText;
				if (inner.Contains("<" + BaliseName + " ") || inner.Contains("<" + BaliseName + ">"))
				{
					// Une balise XML est présente en string.
					try
					{
						XmlDocument innerDoc = new XmlDocument();
						innerDoc.XmlResolver = null;
						innerDoc.LoadXml(inner);
						ReplaceXmlNode(Environment, SqlConnection, BaliseName, Handler, innerDoc);
						node.InnerText = innerDoc.OuterXml;
					}
					catch {}
				}
			}
        }

        /// <summary>
        /// For each raw filter whose category names a mapped table, data keys are renamed to their
        /// local numbers. A key is skipped when its local number is already present.
        /// </summary>
        private static void DoFiltersMappage(RefXMLField Field, RepEnvironment Environment, IDbConnection SqlConnection, FilterComponent Filter)
        {
            foreach (KeyValuePair<string, Filter> keyval in Filter.RAWFilter)
            {
                Filter fdata = keyval.Value;
                string table = "";
                if (Filter.Contains(keyval.Key))
                    table = Filter[keyval.Key].Category.ExtractInfos.MappageTable;
                if ((table != "") && Field.TableHasMappage(Environment, SqlConnection, table))
                {
                    // Le mappage peut éventuellement être utilisé
                        Dictionary<string, string> toReplace = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, Filter.FilterMode> val in fdata.Datas)
                        {
                            string newref = Field.GetLocalNo(Environment, SqlConnection, table, val.Key);
                            if ((val.Key != newref) && (!(fdata.Datas.ContainsKey(newref))))
                                toReplace.Add(val.Key, newref);
                        }
                        // Renames are collected first and applied afterwards: with 12 mapped to
                        // 87, the mode stored under 12 moves to 87 and 12 is removed.
                        foreach (KeyValuePair<string, string> replacement in toReplace)
                        {
                            fdata.Datas.AddOrUpdate(replacement.Value, fdata.Datas[replacement.Key], (str, mode) => { return fdata.Datas[replacement.Key]; });
                            Filter.FilterMode fm;
                            fdata.Datas.TryRemove(replacement.Key, out fm);
                        }
                }
            }
        }
        /// <summary>
        /// Builds a filter component on the same connection, loads the tag's XML into it, and
        /// remaps the top level and every sub-component. It then returns the filter XML from
        /// "&lt;filters" onward, dropping any text before it.
        /// </summary>
        private static string DoFiltersMappage(RefXMLField Field, RepEnvironment Environment, IDbConnection SqlConnection, string BaliseContains)
        {
            FilterComponent Filter;
            Filter = new UserFilterComponent(new SqlDirectConnection(Environment.Daemon.SqlPool, SqlConnection), Environment.UserParams,"");
            Filter.ControlInterphace = false;
            Filter.ActiveHaving = true;
            Filter.RegisterAllFilters();
            Filter.XMLFilter = BaliseContains;
            DoFiltersMappage(Field, Environment, SqlConnection, Filter);
            foreach (FilterComponent subFilter in Filter.GetFilterComponentsList())
                DoFiltersMappage(Field, Environment, SqlConnection, subFilter);
            Filter.Invalidate();
            int indBalise = Filter.XMLFilter.IndexOf("<filters");
            if (indBalise < 0)
                return Filter.XMLFilter;
            return Filter.XMLFilter.Substring(indBalise);
        }
        #endregion
    }
}
