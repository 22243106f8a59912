/*
 * Inserts a row into a link table only when no row with the same upward-relation key values
 * exists. _InitEnvironement rebuilds the key list from the schema, and _WriteSql counts matching
 * rows. It runs the insert built by _SqlQuery only on a zero count, then runs the child
 * instructions and registers the NoReturn.
 */
using System;
using System.Data;
using System.Data.Common;
using logger;
using NetworkLayer;
using RepCommon;
using System.Collections.Generic;


namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insert dans une table de conformation dont les champs ont déjà été calculés
	/// </summary>
	public class InstInsLien : InstructionIU
	{
		#region Constructeurs
		public InstInsLien()
		{
		}

		public InstInsLien(String table, params Field[] fields)
			: base(table, fields)
		{
		}

		public InstInsLien(String table, Fields fields)
			: base(table, fields)
		{
		}

		#endregion

		#region Méthodes

		protected internal override String _SqlQuery()
		{
			String QueryString1 = "";
			foreach (Field Field in _Fields)
			{
				QueryString1 += Field.Champ + ", ";
			}
			// Trailing ", " removed; columns and values are both emitted in _Fields order so they
			// line up.
			QueryString1 = QueryString1.TrimEnd(new char[] { ',', ' ' });

			String QueryString2 = "";
			foreach (Field Field in _Fields)
			{
				QueryString2 += Field.SafeValue(_Operation._Environment, _Operation._SqlConnection) + ", ";
			}
			QueryString2 = QueryString2.TrimEnd(new char[] { ',', ' ' });

			return String.Format("INSERT INTO {0} ({1}) VALUES ({2})", _Table, QueryString1, QueryString2);
		}

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);

			NoReturn NoReturn = new NoReturn(this, Table);

			_ChangeNumeroKey();

			String QueryString = "";
			Boolean Exist = false;
			try
			{
				// A table with no upward relation has no key to test, so the write fails.
				if (_ChampControl.Count == 0)
				{
					throw (new UEG_Exception((Int32)TRepGestionBase.ReplicationCléNonTrouvée, new Object[] { _Table }));
				}
				String ClauseWhere = "";
				HashSet<string> champsUtilises = new HashSet<string>();

				foreach (Cle Cle in _ChampControl)
				{
					// A null value passes this test and is compared with ''.
					string ValeurCle = _Fields.ValeurChamp(Cle[0]);
					//Si clé vide : peut arriver si le champ dans table Race n'a pas été renseigné
					//On évite aussi la contradiction stupide quand il y a par erreur 2 clés avec le même Name Cle[0]
					if (ValeurCle != "" && !champsUtilises.Contains(Cle[0]))
					{
						champsUtilises.Add(Cle[0]);
						// Single quotes are doubled for the SQL literal.
						ClauseWhere += string.Format(" AND {0} = '{1}'", Cle[0], (ValeurCle ?? "").Replace("'", "''"));
					}
				}
				// Removes the leading " AND"; if every key was empty this throws and the catch
				// rewraps it.
				ClauseWhere = ClauseWhere.Substring(4);

				IDbCommand Command = _Operation._SqlConnection.CreateCommand();

				QueryString = String.Format("SELECT count(*) FROM {0} WHERE {1}", Table, ClauseWhere);
				Command.CommandText = QueryString;
				// Exist is set on a zero count, meaning the link is absent and must be created.
				if (Convert.ToInt64(Command.ExecuteScalar()) == 0)
				{
					//Le lien n'existe pas
					Exist = true;
				}
			}
			catch (Exception Ex)
			{
				throw (new UEG_Exception(Ex, 0, QueryString));
			}

			if (Exist)
				// On crée le lien
                _Execute();

			// Set before the children run, whether or not a row was inserted.
			TypeInstruction = TypeInstruction.ForceInsert;

			if (Instructions.Count != 0)
			{
				foreach (Instruction Instruction in Instructions)
					Instruction._WriteSql(Operation, Version, NoReturns);
			}

			NoReturns.Add(NoReturn);
		}

		protected override void _InitEnvironement(Operation Operation)
		{
			_Operation = Operation;

			TChamps<RepCommon.InfoTable> Schema = _Operation._Environment.Daemon.SqlPool.BaseSchema;
			RepCommon.InfoTable InfoTable = Schema.ReturnObject(_Table);

			_ChampControl.Clear();
			foreach (DescriptionRelation Relation in InfoTable.RelationMontante)
            {
				// One key per upward relation: the name of its first column and its foreign table.
				_ChampControl.Add(new Cle(InfoTable.Champs[Relation.Index[0]].Nom, Relation.ForeignTable));
            }
		}

		#endregion

	}
}
