/*
 * Applies the same field values to many rows. Rows are chosen either by the internal key IN the
 * mapped ListNo, or by a Condition format string whose {0} receives that mapped IN list and whose
 * {1}, {2}… receive the mapped INumbers values. _WriteSql fills _IMappedNo before executing, and
 * _SqlQuery reads it when a Condition is set. On a TLR daemon, a replicated update with MAJUpdate
 * still true queues a copy for the same numbers; StopCascade turns that copy off.
 */
namespace RepGestionBase.Replication
{
	using System;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using RepCommon;

	/// <summary>
	/// Description résumée de UpdateSet.
	/// </summary>
	[Serializable()]
	public class InstructionUpdateMasse : InstructionIU, IInstructionCascade
	{
		#region Membres
		protected string _Condition = "";
		protected Field[] _INumbers = new Field[0];
		[NonSerialized, XmlIgnore]
		protected string[] _IMappedNo = new string[0];
		public bool MAJUpdate = true;
		protected List<string> _ListNo = new List<string>();
		#endregion

		#region Constructeurs
		public InstructionUpdateMasse()
		{
		}

		public InstructionUpdateMasse(string table, Field[] fields, List<string> Numeros)
			: base(table, fields)
		{
			// These two constructors keep the caller's list object itself, while the ones taking a
			// Condition copy its items into their own list.
			_ListNo = Numeros;
		}

		public InstructionUpdateMasse(string table, Fields fields, List<string> Numeros)
			: base(table, fields)
		{
			_ListNo = Numeros;
		}

		public InstructionUpdateMasse(string table, Fields fields, List<string> Numeros, String Condition, Field[] no_internes)
			: base(table, fields)
		{
			_ListNo.AddRange(Numeros);
			_Condition = Condition;
			_INumbers = no_internes;
		}

		public InstructionUpdateMasse(string table, Field[] fields, List<string> Numeros, String Condition, Field[] no_internes)
			: base(table, fields)
		{
			_ListNo.AddRange(Numeros);
			_Condition = Condition;
			_INumbers = no_internes;
		}
		#endregion

		#region Propriétés
		public List<string> ListNo
		{
			get { return _ListNo; }
			set { _ListNo = value; }
		}

		public string Condition
		{
			get { return _Condition; }
			set { _Condition = value; }
		}

		public Field[] INumbers
		{
			get { return _INumbers; }
			set { _INumbers = value; }
		}
		#endregion

		#region Méthodes
		public override bool CompareTo(Instruction Instr)
		{
			return TemplateObjet.AutoObject.StaticCompareTo(this, Instr) == 0;
		}

		protected internal override string _SqlQuery()
		{
			System.Text.StringBuilder sqlb = new System.Text.StringBuilder();
			sqlb.Append("UPDATE ");
			sqlb.Append(_Table);
			sqlb.Append(" SET ");
			foreach (Field fi in _Fields)
			{
				fi.SafeValue(sqlb, _Operation._Environment, this._Operation._SqlConnection, false);
				sqlb.Append(", ");
			}
			// Drops the trailing ", " left after the last assignment.
			sqlb = sqlb.Remove(sqlb.Length - 2, 2);
			if (this._Condition == "")
				sqlb.AppendFormat(" WHERE {0} IN({1})", _ChampInterne, StringSQL.GenerationIN(TraitementMasseMappage(_ListNo)));
			else
			{
				sqlb.Append(" WHERE ");
				// For example, with a Condition of "no_a IN({0}) AND no_b = '{1}'", {0} becomes
				// the mapped IN list and {1} the first mapped INumbers value.
				sqlb.AppendFormat(this._Condition, _IMappedNo);
			}

			return sqlb.ToString();
		}

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn nore = new NoReturn(this, _Table);

			_ChangeNumeroKey();

			int j = 1;
			// Slot 0 holds the IN list, so slot j holds INumbers[j-1].
			_IMappedNo = new string[_INumbers.Length + 1];
			_IMappedNo[0] = StringSQL.GenerationIN(TraitementMasseMappage(_ListNo));
			foreach (Field fi in this._INumbers)
			{
				// Removing the first three characters of the field name gives the table to map
				// against, for example no_magasin becomes magasin.
				string nofield = fi.Champ.Substring(3);
				_IMappedNo[j] = this._ReturnRNoInterne(fi.Champ, fi.Value, nofield, null);
				// The field itself keeps the mapped value after this call.
				fi.Value = _IMappedNo[j];
				j++;
			}

			if (TypeInstruction == RepCommon.TypeInstruction.Replication)
			{
				_Execute();
				//On ne calcul plus le no_interne

				if (this._Operation._Environment.Daemon.IsTLR && MAJUpdate)
				{
					Fields fields = new Fields();
					foreach (Field fi in _Fields)
						if (!(fi is UField) && fi.Champ != _ChampInterne)
							fields.Add(fi);

					if (fields.Count > 0)
					{
						// The queued copy targets rows only by internal key IN ListNo; Condition
						// and INumbers are not carried over, but DNRAM is.
						InstructionUpdateMasse iu = new InstructionUpdateMasse(this._Table, fields, this._ListNo);
						iu.DNRAM = this.DNRAM;

						iu.NewIdReplicateur();
						AddUpdate(iu);
					}
				}
			}
			else
				_Execute();

			TypeInstruction = RepCommon.TypeInstruction.Replication;
			if (Instructions.Count != 0)
				foreach (Instruction Instr in Instructions)
					Instr._WriteSql(Operation, Version, NoReturns);

			NoReturns.Add(nore);
		}
		#endregion

		#region IInstructionCascade Membres

		/// <summary>
		/// Stops only the TLR copy queued in _WriteSql; the update itself still runs.
		/// </summary>
		public void StopCascade()
		{
			this.MAJUpdate = false;
		}

		public bool DoCascade()
		{
			return this.MAJUpdate;
		}

		public void SetReplicateurInstruction()
		{
			TypeInstruction = RepCommon.TypeInstruction.Replication;
		}

		public Instruction GetInstruction()
		{
			return this;
		}
		#endregion
	}
}
