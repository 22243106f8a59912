/*
 * Replaces a whole set of link rows in one table: it resolves magic numbers in each group of
 * fields, deletes the existing rows that share the value of the field named by NomNoDelele, then
 * inserts each group as its own INSERT. _WriteSql drives the work and reuses the inherited _Fields
 * slot, pointing it at each group in turn so that _ChangeNumeroKey and _SqlQuery act on that
 * group. After a replicator run on a TLR daemon it queues a copy of itself through AddUpdate,
 * unless StopCascade has cleared MAJUpdate.
 */
using System;
using System.Collections.Generic;
using logger;
using RepCommon;
using RepGestionBase;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Remplace un bloc de liens : supprime les liens existants puis insère chaque groupe de champs.
	/// </summary>
	public class InstBlockLienMagic : InstructionIU, IInstructionCascade
	{
		#region Variables

		/// <summary>
		/// Nom du champ servant à supprimer les liens existants
		/// </summary>
		public string NomNoDelele
		{
			get { return _NomNoDelele; }
			set { _NomNoDelele = value; }
		}

		/// <summary>
		/// Liste des groupes de champs à insérer
		/// </summary>
		[System.Xml.Serialization.XmlArray("lFs")]
		[System.Xml.Serialization.XmlArrayItem("lFd")]
		public List<Fields> ListFields
		{
			get { return _ListFields; }
		}

		protected List<Fields> _ListFields = new List<Fields>();
		protected string _NomNoDelele = "";
		public bool MAJUpdate = true;
		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InstBlockLienMagic()
		{
		}

		/// <summary>
		/// Constructeur à partir de tableaux de champs.
		/// </summary>
		public InstBlockLienMagic(string table, Field[][] ListFields, string NomNoDelele) : base(table, (Field[])null)
		{
			// A null outer array leaves _ListFields empty, so _WriteSql then inserts nothing; each
			// inner array is copied into a new Fields collection.
			_NomNoDelele = NomNoDelele;
			if (ListFields != null)
			{
				foreach (Field[] tableau in ListFields)
				{
					Fields fields = new Fields();
					foreach (Field field in tableau)
					{
						fields.Add(field);
					}
					_ListFields.Add(fields);
				}
			}
		}

		/// <summary>
		/// Constructeur à partir de collections de champs.
		/// </summary>
		public InstBlockLienMagic(string table, Fields[] ListFields, string NomNoDelele) : base(table, (Fields)null)
		{
			_NomNoDelele = NomNoDelele;
			if (ListFields != null)
			{
				foreach (Fields fields in ListFields)
				{
					_ListFields.Add(fields);
				}
			}
		}
		#endregion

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
			// TrimEnd strips the separator left after the last column, so "a, b, " becomes "a, b".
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
			_ErreurSiPasDeModif = false;
			NoReturn NoReturn = new NoReturn(this, Table);

			foreach (Fields fields in _ListFields)
			{
				// _ChangeNumeroKey works on _Fields, so the slot is pointed at each group before
				// the call.
				_Fields = fields;
				_ChangeNumeroKey();
			}

			string NoDelete = "";
			string Sql = "";
			try
			{
				if (TypeInstruction == TypeInstruction.Classic)
				{
					foreach (Fields fields in _ListFields)
					{
						List<Field> AddMagicField = new List<Field>();
						foreach (Field f in fields)
						{
							if (f is MagicField)
							{
								UInt32 NoRetour = (f as MagicField).MagicID;
								// An empty or NullMagic value is filled from the operation's
								// _DicMagic; an unknown number throws only when the value was
								// empty, and a filled value is recorded in _DicMagic for later
								// instructions of the same operation.
								if (f.Value == "" || f.Value == MagicNumber.NullMagic)
								{
									if (Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
									{
										AddMagicField.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[NoRetour].Valeur));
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
						// Resolved fields are added after the loop because the group cannot change
						// while it is being enumerated.
						foreach (Field f in AddMagicField)
						{
							fields.Add(f);
						}
					}
				}

				// The last non-empty value wins: with values "12", "" and "15", only rows holding
				// 15 are deleted.
				foreach (Fields fields in _ListFields)
				{
					string Valeur = fields.ValeurChamp(_NomNoDelele);
					if (Valeur != null && Valeur != "")
					{
						NoDelete = Valeur;
					}
				}

				// With no value in any group, no DELETE runs and the groups are only inserted.
				if (NoDelete != "")
				{
					Sql = string.Format("DELETE FROM {0} WHERE {1} = '{2}'", _Table, _NomNoDelele, NoDelete.Replace("'", "''"));
					_Execute(Sql);
				}

				foreach (Fields fields in _ListFields)
				{
					_Fields = fields;
					Sql = _SqlQuery();
					_Execute(Sql);
				}

				// TypeInstruction is still the incoming one here, so a classic run never cascades;
				// the copy gets a new replicator id and carries the same groups.
				if (TypeInstruction == TypeInstruction.Replicateur && _Operation._Environment.Daemon.IsTLR && MAJUpdate)
				{
					InstBlockLienMagic CommMaj = new InstBlockLienMagic(_Table, _ListFields.ToArray(), _NomNoDelele);
					CommMaj.DNRAM = DNRAM;
					CommMaj.NewIdReplicateur();
					AddUpdate(CommMaj);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including the magic-number exceptions above, is rewrapped with the
				// last SQL text built, which is empty if nothing reached the database.
				throw new UEG_Exception(ex, 0, Sql);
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
			// The control keys are rebuilt on each run, pairing the name of each upward relation's
			// first field with its foreign table; clearing first keeps repeated runs from piling
			// up entries.
			foreach (DescriptionRelation relation in infoTable.RelationMontante)
			{
				_ChampControl.Add(new Cle(new string[] { infoTable.Champs[relation.Index[0]].Nom, relation.ForeignTable }));
			}
		}

		public void StopCascade()
		{
			MAJUpdate = false;
		}

		public bool DoCascade()
		{
			return MAJUpdate;
		}

		public void SetReplicateurInstruction()
		{
			TypeInstruction = TypeInstruction.Replicateur;
		}

		public Instruction GetInstruction()
		{
			return this;
		}
	}
}
