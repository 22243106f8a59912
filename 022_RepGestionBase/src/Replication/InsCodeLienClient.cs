/*
 * Replays an insert into the codecarte link table and, when the replicated code already belongs to
 * another card, merges that card into the other one. _WriteSql lets the base class write the link
 * first. Then, only for a replication instruction, it looks up which card owns the code. If a
 * different card is found, RetourDonneeFusion collects the membre, familleclient and adresses
 * numbers of both cards, the link just replayed is deleted, and _Fusion repoints references and
 * deletes the old rows table by table. On a TLR daemon, _Update then reads back the surviving rows
 * and queues update instructions built from them.
 */
using System;
using System.Xml.Serialization;
using IDbCommand = System.Data.IDbCommand;
using IDataReader = System.Data.IDataReader;
using RepCommon;
using logger;

namespace RepGestionBase.Replication
{
    public class InsCodeLienClient : InstInsLien
    {
        #region constructeur
        public InsCodeLienClient()
        {
        }

        public InsCodeLienClient(Field[] fields)
            : base("codecarte", fields)
        {
        }

        public InsCodeLienClient(Fields fields)
            : base("codecarte", fields)
        {
        }
        #endregion

        #region Methodes
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
			// The type is captured before base._WriteSql runs, so the merge below depends on the
			// value the instruction had on entry, not on whatever the base call leaves.
			RepCommon.TypeInstruction TypeInst = TypeInstruction;
			base._WriteSql(Operation, Version, NoReturns);
			if (TypeInst == RepCommon.TypeInstruction.Replication)
			{
				string noCarte = this.Fields.ValeurChamp("No_Carte");
				string noCode = this.Fields.ValeurChamp("No_Code");

				//doit-on faire la fusion
				IDbCommand command = this._Operation._SqlConnection.CreateCommand();
				// Lists every card linked to this code; rows whose no_carte equals the card being
				// replayed are ignored by the loop below.
				string sqlLigne = string.Format("SELECT no_carte FROM codecarte WHERE no_code = '{0}'", _EchappeSQL(noCode));
				command.CommandText = sqlLigne;
				string newNoCarte = "";
				IDataReader reader = new DataVega(command.ExecuteReader());
				try
				{
					// If several other cards share the code, the last one read wins: with rows
					// noCarte, B, C, newNoCarte ends as C.
					while (reader.Read())
					{
						if (noCarte != reader.GetString(0))
						{
							//pour le moment j'ecrase sans faire attention a l'ancien
							newNoCarte = reader.GetString(0);
						}
					}
				}
				catch (Exception e)
				{
					throw new UEG_Exception(e, 0, sqlLigne);
				}
				finally { reader.Close(); }

				// An empty string means no other card owns the code, so no merge happens.
				if (newNoCarte != "")
				{
					sqlLigne = "";

                    try
                    {
                        //recherche des nos dont nous alons avoir besoin plus tard :)
                        DonneeFusion doOld = RetourDonneeFusion(noCarte);
                        // Both lookups run before any delete, while the old card's carte row still
                        // leads to its membre, familleclient and adresses numbers.
                        DonneeFusion doNew = RetourDonneeFusion(newNoCarte);
						
                        //suppression de l'association courante
                        _Execute(string.Format("DELETE FROM codecarte WHERE no_carte = '{0}' AND no_code = '{1}'", _EchappeSQL(noCarte), _EchappeSQL(noCode)));

						//on ne veut pas d'exeption sur les modifié
						bool TLR = _ErreurSiPasDeModif;
						// The no-modification flag is switched off for the merges and restored
						// afterwards from the saved local TLR, because some merge statements can
						// legitimately change nothing.
						_ErreurSiPasDeModif = false;

                        //changement sur les tables où il est question de carte client
                        _Fusion("carte", noCarte, newNoCarte);
                        // The card is merged first, then membre, adresses and familleclient, each
                        // with the numbers read before the delete.
                        _Fusion("membre", doOld.No_Membre, doNew.No_Membre);
                        _Fusion("adresses", doOld.No_Adresses, doNew.No_Adresses);
                        _Fusion("familleclient", doOld.No_FamilleClient, doNew.No_FamilleClient);

						//on remet les exeptions
						_ErreurSiPasDeModif = TLR;

                        //TLR et envoit des updates
                        if (_Operation._Environment.Daemon.IsTLR)
                        {
                            // Only the surviving membre, adresses and familleclient rows are
                            // re-sent; the carte table gets no update here.
                            _Update("membre", doNew.No_Membre);
                            _Update("adresses", doNew.No_Adresses);
                            _Update("familleclient", doNew.No_FamilleClient);
                        }
                    }
					catch (Exception e)
					{
						throw new UEG_Exception(e, 0, sqlLigne);
					}
                }
            }
        }

        /// <summary>
        /// Records the old-to-new mapping, runs the generated statement that moves references from
        /// OldNo to NewNo, then deletes the old row by its no_&lt;table&gt; column; for example,
        /// Table "membre" deletes where no_membre = OldNo.
        /// </summary>
        private void _Fusion(string Table, string OldNo, string NewNo)
        {
            _GestionMappage(OldNo, NewNo, Table);

            _Execute(GenerationQuery(Table, OldNo, NewNo));

            _Execute(string.Format("DELETE FROM {1} WHERE no_{1} = '{0}'", _EchappeSQL(OldNo), Table));
        }

        /// <summary>
        /// Follows carte to membre to familleclient to adresses with left joins; if no row comes
        /// back all three numbers stay empty, and if several come back the last one is kept.
        /// </summary>
        private DonneeFusion RetourDonneeFusion(string no)
        {
            string sql = "SELECT m.no_membre, fc.no_familleclient, a.no_adresses FROM carte AS c"
                      + " LEFT JOIN membre AS m ON(m.no_membre = c.no_membre)"
                      + " LEFT JOIN familleclient AS fc ON(fc.no_familleclient = m.no_familleclient)"
                      + " LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses)"
                      + " WHERE no_carte = '{0}'";
            IDbCommand command = _Operation._SqlConnection.CreateCommand();
            command.CommandText = string.Format(sql, _EchappeSQL(no));

            IDataReader reader = new DataVega(command.ExecuteReader());
            try
            {
                DonneeFusion doOld = new DonneeFusion();
                while (reader.Read())
                {
                    doOld.No_Membre = reader.GetString(0);
                    doOld.No_FamilleClient = reader.GetString(1);
                    doOld.No_Adresses = reader.GetString(2);
                }
                return doOld;
            }
            finally { reader.Close(); }
        }

        /// <summary>
        /// Rebuilds a full field list from the current database row and queues it as an
        /// InstructionUpdate keyed on NewNo, with a fresh replicator id.
        /// </summary>
        private void _Update(string Table, string NewNo)
        {
            Fields fi = new Fields();

			string sql = string.Format("SELECT * FROM {1} WHERE no_{1} = '{0}'", _EchappeSQL(NewNo), Table);
			IDbCommand command = _Operation._SqlConnection.CreateCommand();
			command.CommandText = sql;

			IDataReader reader = new DataVega(command.ExecuteReader());

            InstructionUpdate iu;

			try
			{
				while (reader.Read())
				{
					object[] objs = new object[reader.FieldCount];
					reader.GetValues(objs);
					for (int i = 0; i < reader.FieldCount; i++)
					{
						string name = reader.GetName(i);
						Type type = reader.GetFieldType(i);
						Field f = null;
						// NULL becomes the %nil% marker; dates, decimals and doubles go through
						// the StringSQL formatters; everything else goes through Convert.ToString.
						if (reader.IsDBNull(i))
						{
							f = new Field(name, "%nil%");
						}
						else if (objs[i] is DateTime)
						{
							f = new Field(name, StringSQL.FormatSQLDate((DateTime)objs[i]));
						}
						else if (objs[i] is decimal)
						{
							f = new Field(name, StringSQL.FormatSQLDecimal((decimal)objs[i]));
						}
						else if (objs[i] is double)
						{
							f = new Field(name, StringSQL.FormatSQLDouble((double)objs[i]));
						}
						else
						{
							f = new Field(name, Convert.ToString(objs[i]));
						}
						fi.Add(f);
					}
				}
			}
			finally
			{
				reader.Close();
			}
			iu = new InstructionUpdate(Table, fi, NewNo);
			iu.NewIdReplicateur();
			AddUpdate(iu);
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Neil
		/// becomes O''Neil; null stays null.
		/// </summary>
		private static string _EchappeSQL(string valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}
		#endregion

		#region clases

		/// <summary>
		/// Holds the three numbers linked to one card, each an empty string until a row is read.
		/// </summary>
		private class DonneeFusion
		{
			public string No_Membre = "";
			public string No_FamilleClient = "";
			public string No_Adresses = "";
		}
		#endregion

    }
}
