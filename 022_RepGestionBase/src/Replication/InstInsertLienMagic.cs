/*
 * Inserts one link row only when no row with the same control-field values exists yet.
 * _InitEnvironement derives the control fields from the table's upward relations, _WriteSql
 * resolves magic numbers and runs a SELECT count(*) on those fields, and _SqlQuery builds the
 * INSERT that _Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using logger;
using RepCommon;
using RepGestionBase;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insère un lien s'il n'existe pas déjà.
	/// </summary>
	public class InstInsertLienMagic : InstructionIU
	{
		/// <summary>
		/// When true, resolving a magic field from _DicMagic skips the existence check and inserts
		/// directly.
		/// </summary>
		public bool NoFC;

		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InstInsertLienMagic()
		{
		}

		public InstInsertLienMagic(string table, Field[] fields, bool nofc = false) : base(table, fields)
		{
			NoFC = nofc;
		}

		public InstInsertLienMagic(string table, Fields fields, bool nofc = false) : base(table, fields)
		{
			NoFC = nofc;
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		/// <returns>L'instruction Sql</returns>
		protected internal override string _SqlQuery()
		{
			string Champs = "";
			foreach (Field field in _Fields)
			{
				Champs = Champs + field.Champ + ", ";
			}
			Champs = Champs.TrimEnd(new char[] { ',', ' ' });

			string Valeurs = "";
			foreach (Field field in _Fields)
			{
				Valeurs = Valeurs + field.SafeValue(_Operation._Environment, _Operation._SqlConnection, false) + ", ";
			}
			Valeurs = Valeurs.TrimEnd(new char[] { ',', ' ' });

			return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _Table, Champs, Valeurs);
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn NoReturn = new NoReturn(this, Table);
			_ChangeNumeroKey();
			string Sql = "";
			bool Inserer = false;
			try
			{
				if (TypeInstruction == TypeInstruction.Classic)
				{
					List<Field> AddMagicField = new List<Field>();
					foreach (Field f in _Fields)
					{
						if (f is MagicField)
						{
							UInt32 NoRetour = (f as MagicField).MagicID;
							if (f.Value == "" || f.Value == MagicNumber.NullMagic)
							{
								if (Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
								{
									AddMagicField.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[NoRetour].Valeur));
									// Inserer takes the NoFC value, so with NoFC false the count
									// check below still decides.
									Inserer = NoFC;
								}
								else if (f.Value != MagicNumber.NullMagic)
								{
									throw new UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, f.Champ);
								}
							}
							else if (!Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
							{
								Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, f.Value, true));
							}
						}
					}
					foreach (Field f in AddMagicField)
					{
						_Fields.Add(f);
					}
				}

				// Without upward relations there is nothing to test for duplicates, so the insert
				// is refused.
				if (_ChampControl.Count == 0)
				{
					throw new UEG_Exception((int)eRepGestionBase.InsertLienSansRelation, _Table);
				}

				if (!Inserer)
				{
					string Condition = "";
					// A field named by several relations is compared once, and empty values are
					// left out of the condition.
					HashSet<string> ChampsVus = new HashSet<string>();
					foreach (Cle cle in _ChampControl)
					{
						string Valeur = _Fields.ValeurChamp(cle[0]);
						if (Valeur != "" && !ChampsVus.Contains(cle[0]))
						{
							ChampsVus.Add(cle[0]);
							Condition += string.Format(" AND {0} = '{1}'", cle[0], (Valeur ?? "").Replace("'", "''"));
						}
					}
					// Substring(4) drops the leading " AND": keys no_a = 5 and no_b = 7 give "
					// no_a = '5' AND no_b = '7'". If every control value is empty the condition is
					// empty, Substring throws, and the catch below wraps it.
					Condition = Condition.Substring(4);
					IDbCommand command = _Operation._SqlConnection.CreateCommand();
					Sql = string.Format("SELECT count(*) FROM {0} WHERE {1}", Table, Condition);
					command.CommandText = Sql;
					if (Convert.ToInt64(command.ExecuteScalar()) == 0)
					{
						Inserer = true;
					}
				}
			}
			catch (Exception ex)
			{
				throw new UEG_Exception(ex, 0, Sql);
			}
			// _Execute runs outside the try, so its errors are not rewrapped with the SELECT text.
			if (Inserer)
			{
				_Execute();
			}
			TypeInstruction = TypeInstruction.Replicateur;
			NoReturns.Add(NoReturn);
		}

		/// <summary>
		/// Initialise l'environnement et les champs de contrôle issus des relations montantes.
		/// </summary>
		protected override void _InitEnvironement(Operation Operation)
		{
			_Operation = Operation;
			InfoTable infoTable = _Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(_Table);
			_ChampControl.Clear();
			foreach (DescriptionRelation relation in infoTable.RelationMontante)
			{
				_ChampControl.Add(new Cle(new string[] { infoTable.Champs[relation.Index[0]].Nom, relation.ForeignTable }));
			}
		}
	}
}
