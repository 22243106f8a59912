/*
 * Works out which site-level copies (the si_ tables) of a critmod row's hierarchy and themes are
 * missing, and writes inserts for them ahead of the row's own SQL. When the instruction type is
 * Dis, a first reader pass loads the linked brand, department, family, sub-family, model, category
 * and theme keys. A second pass looks each key up under the given site. Both passes share one
 * _Data object: readInfos_DatasTraitment fills the keys and sets create flags, then
 * verifyExists_DatasTraitment clears the flags for rows it finds. Missing rows the operation
 * doesn't already insert are queued in InstrsParent, written first, then the base class writes its
 * own SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LoadResources;
using RepCommon;
using RepGestionSQL;

namespace RepGestionBase.Replication
{
	public class InstPublishCritmod : InstInsertToUpdateMagic
    {

        /// <summary>
        /// The queued parent inserts are serialized with the instruction, as an Insp element
        /// holding Inp items, so a deserialized instance still writes them in _WriteSql even when
        /// it builds none itself.
        /// </summary>
        [XmlArray("Insp")]
        [XmlArrayItem("Inp")]
        public Instructions InstrsParent
        {
            get { return _InstrsParent; }
        }
        Instructions _InstrsParent = new Instructions();

        public InstPublishCritmod()
        {
        }
        /// <summary>
        /// Wraps the given array in a new Fields collection owned by this instruction.
        /// </summary>
        public InstPublishCritmod(string table, Field[] fields)
        {
            _Table = table;
            _Fields = new Fields();
            _Fields.Add(fields);
        }
        /// <summary>
        /// Keeps the caller's Fields instance as is, so later changes to it are seen here.
        /// </summary>
        public InstPublishCritmod(string table, Fields fields)
        {
            _Table = table;
            _Fields = fields;
        }
       
        /// <summary>
        /// Searches the operation's whole instruction tree, starting at its top-level list.
        /// </summary>
        private Boolean OpNotHave(Operation operation, String table, String no_si_site, String no_table)
        {
            return this.OpNotHave(operation, operation.Instructions, table, no_si_site, no_table);
        }
        /// <summary>
        /// Returns false as soon as any InstructionIU, at any depth, targets si_&lt;table&gt; with
        /// the same site key and the same no_&lt;table&gt; key; field values are resolved through
        /// the operation's magic map, so generated ids compare by their mapped values. It returns
        /// true only after the full tree has been walked without a match.
        /// </summary>
        private Boolean OpNotHave(Operation op, Instructions instrs, string table, string no_si_site, string no_table)
        {
            foreach (Instruction instr in instrs)
            {
                InstructionIU instrIU = instr as InstructionIU;
                // For table "famille", this matches an instruction on si_famille whose no_si_site
                // and no_famille equal the arguments.
                if (instrIU != null && instrIU.Table == "si_" + table && instrIU.Fields.ValeurChampWithMagicMap(op, "no_si_site") == no_si_site
                    && instrIU.Fields.ValeurChampWithMagicMap(op, "no_" + table) == no_table)
                {
                    return false;
                }

                // Recurses into child instructions so an insert nested under another instruction
                // also counts.
                if(instr.Instructions != null)
                {
                    if (!OpNotHave(op, instr.Instructions, table, no_si_site, no_table))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; "O'Neil" becomes "O''Neil".
        /// </summary>
        private static String SqlText(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected internal override void _WriteSql(Operation Operation, Double Version, NoReturns NoReturns)
        {
			// Sets up the environment before any field is read through the operation's magic map.
			this._InitEnvironement(Operation);

			// Parent rows are only worked out for this instruction type; for any other type, only
			// the already queued instructions and the base SQL are written.
			if (this.TypeInstruction == TypeInstruction.Dis)
			{
                SQLDirectReader SQLDirectReader;

                // Both keys go through the magic map so values from instructions earlier in the
                // operation are resolved before they are used in queries.
                String no_critmod = this._Fields.ValeurChampWithMagicMap(Operation, "no_critmod");
                String no_si_site = this._Fields.ValeurChampWithMagicMap(Operation, "no_si_site");

                //No_critère absent
                if(no_critmod == null || no_critmod == "")
                {
                    // The second argument is the parameter name reported by the ArgumentException;
                    // the message goes through LoadPack.Translate.
                    throw new ArgumentException(LoadPack.Translate("Le numéro de critère n'est pas renseigné !"), "no_critmod");
                }
                // No_site_Absent
                else if (no_si_site == null || no_si_site == "")
                {
                    throw new ArgumentException(LoadPack.Translate("Le numéro de site n'est pas renseigné !"), "no_si_site");
                }

                // Query 0 reads the model's hierarchy. Query 1 reads its themes. A LEFT JOIN with
                // no match yields a null column, read as an empty key.
                SQLDirectReader = new SQLDirectReader(Operation._SqlConnection, new SQLQuery[] {
                            new SQLQuery(
                                    UID: 0,
                                    Query: @"SELECT m.no_marque, f.no_rayon,rfs.no_famille,m.no_sous_famille, m.no_modele, m.no_categorie1, m.no_categorie2, m.no_categorie3, m.no_categorie4 
                            FROM critmod AS c
                            LEFT JOIN modele as m ON (m.no_modele = c.no_modele) 
                            LEFT JOIN sous_famille AS rfs ON (rfs.no_sous_famille = m.no_sous_famille) 
                            LEFT JOIN famille AS f ON (f.no_famille = rfs.no_famille)
                            WHERE c.no_critmod = '" + SqlText(no_critmod) + @"'"),
                            new SQLQuery(
                                    UID: 1,
                                    Query: "SELECT mt.no_theme FROM critmod AS c LEFT JOIN thememodele AS mt ON (mt.no_modele = c.no_modele) " +
                                        "WHERE c.no_critmod = '" + SqlText(no_critmod) + "'")
                    });
                // Query 0 fills the hierarchy keys and sets the create flags; query 1 fills the
                // theme lists.
                SQLDirectReader.DatasTraitment += readInfos_DatasTraitment;

                // One _Data instance carries results from this pass into the second reader pass
                // and the insert decisions below.
                _Data _data = new _Data();
                SQLDirectReader.ContextReturnData = _data;
                // Execute must finish before the second set of queries is built, since those
                // queries embed the keys read here.
                SQLDirectReader.Execute(Operation._OperationProgressTraitment);

                // Without themes, the filter stays empty and query 10 reads every theme of the
                // site; with no themes to create, none of those rows changes anything.
                String where_themes = "";
                if (_data.no_themes.Count > 0)
                {
                    // StringSQL.GenerationIN builds the IN list from the theme keys read by the
                    // first pass.
                    where_themes =  String.Format("AND no_theme IN ({0})",
                        StringSQL.GenerationIN(_data.no_themes));
                }

                // Each query looks for the site's copy of one key; a returned row means that copy
                // already exists.
                SQLDirectReader = new SQLDirectReader(Operation._SqlConnection, new SQLQuery[] { 
                        new SQLQuery(
                                UID: 1,
                                Query: $"SELECT no_si_sous_famille FROM si_sous_famille WHERE no_si_site = '{SqlText(no_si_site)}' AND no_sous_famille = '{SqlText(_data.no_sous_famille)}'"
                            ),
                            new SQLQuery(
                                    UID: 2,
                                    Query: $"SELECT no_si_famille FROM si_famille WHERE no_si_site = '{SqlText(no_si_site)}' AND no_famille = '{SqlText(_data.no_famille)}'"
                            ),
                            new SQLQuery(
                                    UID: 3,
                                    Query: $"SELECT no_si_rayon FROM si_rayon WHERE no_si_site = '{SqlText(no_si_site)}' AND no_rayon = '{SqlText(_data.no_rayon)}'"
                                ),
                                new SQLQuery(
                                    UID: 4,
                                    Query: $"SELECT no_si_marque FROM si_marque WHERE no_si_site = '{SqlText(no_si_site)}' AND no_marque = '{SqlText(_data.no_marque)}'"
                                ),
                                new SQLQuery(
                                    UID: 5,
                                    Query: $"SELECT no_si_modele FROM si_modele WHERE no_si_site = '{SqlText(no_si_site)}' AND no_modele = '{SqlText(_data.no_modele)}'"
                                ),
                                new SQLQuery(
                                    UID: 6,
                                    Query: $"SELECT no_si_categorie1 FROM si_categorie1 WHERE no_si_site = '{SqlText(no_si_site)}' AND no_categorie1 = '{SqlText(_data.no_categorie1)}'"
                                ),
                                new SQLQuery(
                                    UID: 7,
                                    Query: $"SELECT no_si_categorie2 FROM si_categorie2 WHERE no_si_site = '{SqlText(no_si_site)}' AND no_categorie2 = '{SqlText(_data.no_categorie2)}'"                                    
                                ),
                                new SQLQuery(
                                    UID: 8,
                                    Query: $"SELECT no_si_categorie3 FROM si_categorie3 WHERE no_si_site = '{SqlText(no_si_site)}' AND no_categorie3 = '{SqlText(_data.no_categorie3)}'"
                                ),
                                new SQLQuery(
                                    UID: 9,
                                    Query:$"SELECT no_si_categorie4 FROM si_categorie4 WHERE no_si_site = '{SqlText(no_si_site)}' AND no_categorie4 = '{SqlText(_data.no_categorie4)}'"
                                ),
                                new SQLQuery(
                                    UID: 10,
                                    Query: $"SELECT no_theme FROM si_theme WHERE no_si_site = '{SqlText(no_si_site)}' {where_themes}"
                                )
                    }.Where(q => !q.Query.EndsWith(" = ''")).ToArray()); // an empty key is no number: nothing to look up
                // The same _Data object is handed on so the handler can clear flags set by the
                // first pass.
                SQLDirectReader.DatasTraitment += verifyExists_DatasTraitment;
                SQLDirectReader.ContextReturnData = _data;
                SQLDirectReader.Execute(Operation._OperationProgressTraitment);


                // A copy is inserted only if the site lacks it and no instruction already in the
                // operation inserts it; each insert gets a new replicator id and blank libelle and
                // description.
                if (_data.create_sous_famille && this.OpNotHave(Operation, "sous_famille", no_si_site, _data.no_sous_famille))
                {
                    _InstrsParent.Add(new InstructionInsert("si_sous_famille", new Field[] {
                        new Field("no_sous_famille", _data.no_sous_famille),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_famille && this.OpNotHave(Operation, "famille", no_si_site, _data.no_famille))
                {
                    _InstrsParent.Add(new InstructionInsert("si_famille", new Field[] {
                        new Field("no_famille", _data.no_famille),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }

                if (_data.create_rayon && this.OpNotHave(Operation, "rayon", no_si_site, _data.no_rayon))
                {
                    _InstrsParent.Add(new InstructionInsert("si_rayon", new Field[] {
                        new Field("no_rayon", _data.no_rayon),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_modele && this.OpNotHave(Operation, "modele", no_si_site, _data.no_modele))
                {
                    _InstrsParent.Add(new InstructionInsert("si_modele", new Field[] {
                        new Field("no_modele", _data.no_modele),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_marque && this.OpNotHave(Operation, "marque", no_si_site, _data.no_marque))
                {
                    _InstrsParent.Add(new InstructionInsert("si_marque", new Field[] {
                        new Field("no_marque", _data.no_marque),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_categorie1 && this.OpNotHave(Operation, "categorie1", no_si_site, _data.no_categorie1))
                {
                    _InstrsParent.Add(new InstructionInsert("si_categorie1", new Field[] {
                        new Field("no_categorie1", _data.no_categorie1),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_categorie2 && this.OpNotHave(Operation, "categorie2", no_si_site, _data.no_categorie2))
                {
                    _InstrsParent.Add(new InstructionInsert("si_categorie2", new Field[] {
                        new Field("no_categorie2", _data.no_categorie2),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_categorie3 && this.OpNotHave(Operation, "categorie3", no_si_site, _data.no_categorie3))
                {
                    _InstrsParent.Add(new InstructionInsert("si_categorie3", new Field[] {
                        new Field("no_categorie3", _data.no_categorie3),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }
                if (_data.create_categorie4 && this.OpNotHave(Operation, "categorie4", no_si_site, _data.no_categorie4))
                {
                    _InstrsParent.Add(new InstructionInsert("si_categorie4", new Field[] {
                        new Field("no_categorie4", _data.no_categorie4),
                        new Field("no_si_site", no_si_site),
                        new Field("libelle", ""),
                        new Field("description", "")
                    }).NewIdReplicateur());
                }

                // Only themes that query 10 did not find for the site are left in this list.
                foreach (String no_theme in _data.no_themes_to_create)
                {
                    if (this.OpNotHave(Operation, "theme", no_si_site, no_theme))
                    {
                        _InstrsParent.Add(new InstructionInsert("si_theme", new Field[] {
                                new Field("no_theme", no_theme),
                                new Field("no_si_site", no_si_site),
                                new Field("libelle", ""),
                                new Field("description", "")
                            }).NewIdReplicateur());
                    }
                }

            }


			// The queued parent inserts are written before the base class writes this
			// instruction's own SQL.
			foreach (Instruction instr in this._InstrsParent)
			{	
				instr._WriteSql(Operation, Version, NoReturns);
			}


			// The base class then writes the SQL for the critmod row itself.
			base._WriteSql(Operation, Version, NoReturns);
		}

        /// <summary>
        /// Runs for each query result of the second pass; any row returned for a query marks that
        /// copy as existing.
        /// </summary>
        private void verifyExists_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            _Data _data = (_Data)Reader.ContextReturnData;
            // UIDs 1 to 9 map to one create flag each; several rows for the same UID just clear
            // the same flag again.
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();

                switch (SqlDataResult.Query.UID)
                {
                    case 1:
                        _data.create_sous_famille = false;
                        break;
                    case 2:
                        _data.create_famille = false;
                        break;
                    case 3:
                        _data.create_rayon = false;
                        break;
                    case 4:
                        _data.create_marque = false;
                        break;
                    case 5:
                        _data.create_modele = false;
                        break;
                    case 6:
                        _data.create_categorie1 = false;
                        break;
                    case 7:
                        _data.create_categorie2 = false;
                        break;
                    case 8:
                        _data.create_categorie3= false;
                        break;
                    case 9:
                        _data.create_categorie4 = false;
                        break;
                    case 10:
                        // Removes the found theme from the pending list; themes absent from that
                        // list are ignored.
                        if (_data.no_themes_to_create.Contains(SqlDataResult.DataReader.GetString(0)))
                        {
                            _data.no_themes_to_create.Remove(SqlDataResult.DataReader.GetString(0));
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Runs for each query result of the first pass and tells the two queries apart by UID.
        /// </summary>
        private void readInfos_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            _Data _data = (_Data)Reader.ContextReturnData;
            // If query 0 returns several rows, the values of the last row win; with no row, the
            // keys and flags keep their defaults.
            if (SqlDataResult.Query.UID == 0)
            {
                // Convert.ToString turns a DBNull from an unmatched LEFT JOIN into an empty
                // string.
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();

                    _data.no_marque = Convert.ToString(SqlDataResult.DataReader.GetValue(0));
                    _data.no_rayon = Convert.ToString(SqlDataResult.DataReader.GetValue(1));
                    _data.no_famille = Convert.ToString(SqlDataResult.DataReader.GetValue(2));
                    _data.no_sous_famille = Convert.ToString(SqlDataResult.DataReader.GetValue(3));
                    _data.no_modele = Convert.ToString(SqlDataResult.DataReader.GetValue(4));
                    _data.no_categorie1 = Convert.ToString(SqlDataResult.DataReader.GetValue(5));
                    _data.no_categorie2 = Convert.ToString(SqlDataResult.DataReader.GetValue(6));
                    _data.no_categorie3 = Convert.ToString(SqlDataResult.DataReader.GetValue(7));
                    _data.no_categorie4 = Convert.ToString(SqlDataResult.DataReader.GetValue(8));

                    // A null column reads as "" and has no record to create.
                    _data.create_marque = _data.no_marque != "";
                    _data.create_rayon = _data.no_rayon != "";
                    _data.create_famille = _data.no_famille != "";
                    _data.create_sous_famille = _data.no_sous_famille != "";
                    _data.create_modele = _data.no_modele != "";
                    _data.create_categorie1 = _data.no_categorie1 != "";
                    _data.create_categorie2 = _data.no_categorie2 != "";
                    _data.create_categorie3 = _data.no_categorie3 != "";
                    _data.create_categorie4 = _data.no_categorie4 != "";
                }
            }
            else
            {
                // Both lists are cleared before filling so they reflect only this read.
                _data.no_themes_to_create.Clear();
                _data.no_themes.Clear();
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    Object value = SqlDataResult.DataReader.GetValue(0);


                    // A model with no theme gives one row with a DBNull column, which is skipped
                    // here.
                    if (value != null && !(value is DBNull))
                    {
                        string no_theme = Convert.ToString(value);

                        // Each non-empty theme key goes into both lists: no_themes feeds the IN
                        // filter, and no_themes_to_create shrinks as the second pass finds themes.
                        if(no_theme != null && no_theme != "")
                        {
                            _data.no_themes.Add(no_theme);
                            _data.no_themes_to_create.Add(no_theme);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Holds the state shared by the two reader passes within one _WriteSql call.
        /// </summary>
        private class _Data
        {
            /// <summary>
            /// Hierarchy keys read by query 0; an empty string means no key.
            /// </summary>
            public String no_sous_famille = "";
            public String no_famille = "";
            public String no_rayon = "";
            public String no_marque = "";
            public String no_categorie1 = "";
            public String no_categorie2 = "";
            public String no_categorie3 = "";
            public String no_categorie4 = "";
            public String no_modele = "";
            public List<string> no_themes = new List<string>();


            /// <summary>
            /// Create flags start true; query 0 clears those whose key is empty, and the second
            /// pass clears those whose copy exists.
            /// </summary>
            public Boolean create_sous_famille = true;
            public Boolean create_famille = true;
            public Boolean create_rayon = true;
            public Boolean create_marque = true;
            public Boolean create_categorie1 = true;
            public Boolean create_categorie2 = true;
            public Boolean create_categorie3 = true;
            public Boolean create_categorie4 = true;
            public Boolean create_modele = true;
            /// <summary>
            /// Starts as a copy of no_themes and loses each theme found under the site.
            /// </summary>
            public List<string> no_themes_to_create = new List<string>();        
        }
    }

}
