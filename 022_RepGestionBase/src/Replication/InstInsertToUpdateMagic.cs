/*
 * Writes a row as an INSERT, or as an UPDATE on the primary key when a row already matches its
 * unique fields. _WriteSql picks the path: for replicator instructions it maps the incoming
 * internal number onto the local one, and for classic ones it first resolves magic fields through
 * the operation's _DicMagic and allocates new internal numbers with CalNoInterne. SqlQueryUpdate
 * builds the UPDATE from the current fields, so _WriteSql calls it only after the internal number
 * has been added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using logger;
using RepCommon;
using RepGestionBase;


namespace RepGestionBase.Replication
{
	/// <summary>
	/// Permet d'inserer un champ en le transformant en Update si il existe un champ unique.
	/// </summary>
	public class InstInsertToUpdateMagic : InstructionInsert
	{
		#region Variables
		/// <summary>
		/// Unique-field names to match on, lowercased by the constructors; when null, the overload
		/// of _ReturnChampUnique without keys is used.
		/// </summary>
		public string[] LocalKeys;
		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InstInsertToUpdateMagic()
		{
		}

		/// <summary>
		/// Constructeur d'insertion de fields
		/// </summary>
		public InstInsertToUpdateMagic(string table, params Field[] fields) : base(table, fields) { }

		public InstInsertToUpdateMagic(string table, Fields fields) : base(table, fields) { }
		#endregion

		#region Constructeurs avec keys

		/// <summary>
		/// Constructeur d'insertion de fields
		/// </summary>
		public InstInsertToUpdateMagic(string table, string[] Keys, Field[] fields)
			: base(table, fields)
		{
			LocalKeys = Keys;
			// The names are lowercased in place, so the array passed by the caller is changed as
			// well.
			for (int i = 0; i < LocalKeys.Length; i++)
			{
				LocalKeys[i] = LocalKeys[i].ToLower();
			}
		}
		/// <summary>
		/// Constructeur d'insertion de fields
		/// </summary>
		public InstInsertToUpdateMagic(string table, string[] Keys, Fields fields)
			: base(table, fields)
		{
			LocalKeys = Keys;
			for (int i = 0; i < LocalKeys.Length; i++)
			{
				LocalKeys[i] = LocalKeys[i].ToLower();
			}

		}
		#endregion
		//----------------------------------------------------------------------
		public virtual string SqlQueryUpdate()
		{
			StringBuilder SqlFields = new StringBuilder();

			foreach (Field field in Fields)
			{
				field.SafeValue(SqlFields, _Operation._Environment, _Operation._SqlConnection, false);
				SqlFields.Append(", ");
			}

			// Removes the ", " after the last assignment.
			SqlFields = SqlFields.Remove(SqlFields.Length - 2, 2);

			StringBuilder SqlWhere = new StringBuilder();
			InfoTable NoFille = _Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(_Table);
			// The WHERE comes from the primary key; if GetKey returns null, an empty string is
			// returned instead of a statement.
			Cle key = GetKey(NoFille.ClePrimaire, NoFille, ExistMappage: false /* pas la peine chercher les fk*/);


			if (key != null)
			{
				if (SqlKey(SqlWhere, key))
				{
					// When SqlKey reports it wrote conditions, the last five characters it left
					// are cut off.
					SqlWhere = SqlWhere.Remove(SqlWhere.Length - 5, 5);
				}
				return String.Format("UPDATE {0} SET {1} WHERE {2}", _Table, SqlFields.ToString(), SqlWhere.ToString());
			}
			return "";
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		/// <returns>L'instruction Sql</returns>
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn NoReturn = new NoReturn(this, _Table);

			if (TypeInstruction == TypeInstruction.Replicateur)
			{
				_ChangeNumeroKey(); //Gestion du COMM.................

				string NoInterneCourant = _Fields.ValeurChamp(_ChampInterne);

				//Si il n'existe pas de champ unique on insere
				//Sinon on modifie
				if (!_ExistChampUnique() && !_Exist(NoInterneCourant))
				{
					// Insert path: the incoming internal number is kept, recorded in NoReturn and
					// passed to _ForceNoInterne.
					if (ChampInterne() != "")
					{
						NoReturn.No_Interne = Convert.ToInt64(_Fields.ValeurChamp(_ChampInterne));
						_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
						_ForceNoInterne(NoReturn.No_Interne.ToString());
					}
					_Execute();
				}
				else
				{
					string InterneNoInterne = "";
					if (ChampInterne() != "")
					{
						if (LocalKeys == null)
							InterneNoInterne = _ReturnChampUnique();
						else
							InterneNoInterne = _ReturnChampUnique(LocalKeys);
						string CourantNoInterne = _Fields.ValeurChamp(_ChampInterne);
						// With no unique match the current number is reused; only a differing
						// local number creates a mapping, e.g. incoming 500 matched to local 42
						// maps 500 to 42 and the UPDATE is built with 42.
						if (InterneNoInterne == "")
						{
							InterneNoInterne = CourantNoInterne;
						}
						if (InterneNoInterne != CourantNoInterne)
							_GestionMappage(CourantNoInterne, InterneNoInterne);
						NoReturn.No_Interne = Convert.ToInt64(InterneNoInterne);
						_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
						_ForceNoInterne(NoReturn.No_Interne.ToString());
					}
					_Execute(SqlQueryUpdate());
				}
			}
			else
			{
				List<Field> AddMagicField = new List<Field>(); //fields non replace
																//modifier le field avec le bon numero

				//si ecriture dans champs
				//ou non retour ecriture_answer
				foreach (Field f in _Fields)
				{
					// First pass: empty or NullMagic magic values known to _DicMagic are replaced
					// in place, before _ExistChampUnique runs.
					if (f is MagicField)
					{
						UInt32 NoRetour = (f as MagicField).MagicID;
						if (f.Value == "" || f.Value == MagicNumber.NullMagic)
						{
							if (Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
							{
								f.Value = _Operation._EspaceOperation._DicMagic[NoRetour].Valeur;
							}
						}
					}
				}

				if (!_ExistChampUnique())
				{
					AvantCreation();
					bool NoInterneAjoute = false;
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
								}
								else
								{
									// An unresolved internal-number field gets a fresh number from
									// CalNoInterne, stored in _DicMagic for later instructions of
									// the operation; other unresolved fields throw unless they
									// hold NullMagic.
									if (ChampInterne() == f.Champ)
									{
										Int64 NrNoInterne = CalNoInterne();
										string StrNoInterne = NrNoInterne.ToString();
										AddMagicField.Add(new Field(f.Champ, StrNoInterne));
										_Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, StrNoInterne, true));
										NoInterneAjoute = true;
									}
									else
									{
										if (f.Value != MagicNumber.NullMagic)
										{
											throw new UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, ChampInterne());
										}
									}
								}
							}
							else
							{
								if (ChampInterne() == f.Champ)
								{
									NoInterneAjoute = true;
								}
								if (!_Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
								{
									_Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, f.Value, true));
								}
							}
						}
					}
					// If no field supplied the internal number, one is allocated here, but it is
					// not registered in _DicMagic.
					if (!NoInterneAjoute && ChampInterne() != "")
					{
						Int64 NrNoInterne = CalNoInterne();
						string StrNoInterne = NrNoInterne.ToString();
						AddMagicField.Add(new Field(ChampInterne(), StrNoInterne));
					}
					foreach (Field f in AddMagicField)
					{
						_Fields.Add(f);
					}
					_Execute();
				}
				else
				{
					// Update path: the existing row's internal number is looked up through the
					// unique fields, using LocalKeys when set.
					string InterneNoInterne = "";
					if (ChampInterne() != "")
					{
						if (LocalKeys == null)
							InterneNoInterne = _ReturnChampUnique();
						else
							InterneNoInterne = _ReturnChampUnique(LocalKeys);
					}
					List<Field> NoInterneUpdate = new List<Field>();
					bool AddNoInterne = false;
					foreach (Field f in _Fields)
					{
						if (f is MagicField)
						{
							UInt32 NoRetour = (f as MagicField).MagicID;
							if (f.Value == "" || f.Value == MagicNumber.NullMagic)
							{
								if (Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
								{
									NoInterneUpdate.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[NoRetour].Valeur));
								}
								else
								{
									//Ici il nous faut le noInterne
									if (ChampInterne() == f.Champ)
									{
										// The internal-number magic field takes the existing row's
										// number, which is also stored in _DicMagic.
										NoInterneUpdate.Add(new Field(f.Champ, InterneNoInterne));
										Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, InterneNoInterne, true));
										AddNoInterne = true;
									}
									else
										if (f.Value != MagicNumber.NullMagic)
									{
										throw new
										  UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, f.Champ);
									}
								}
							}
							else
							{
								if (ChampInterne() == f.Champ)
								{
									AddNoInterne = true;
								}
								if (!Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
								{
									Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, f.Value, true));
								}
							}
						}
					}

					// The internal number is appended when no magic field carried it, so the
					// UPDATE always sets it.
					if (!AddNoInterne)
					{
						if (ChampInterne() != "")
							NoInterneUpdate.Add(new Field(ChampInterne(), InterneNoInterne));
					}

					foreach (Field f in NoInterneUpdate)
					{
						_Fields.Add(f);
					}

					_Execute(SqlQueryUpdate());
				}
			}
			// Both paths end by marking the instruction as replicator and recording its NoReturn.
			TypeInstruction = TypeInstruction.Replicateur;
			NoReturns.Add(NoReturn);
		}
		/// <summary>
		/// Hook for subclasses, called only on the classic insert path before internal numbers are
		/// allocated; empty by default.
		/// </summary>
		protected virtual void AvantCreation() { }
	}
}
