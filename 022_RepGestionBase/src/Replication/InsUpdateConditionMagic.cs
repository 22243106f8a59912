using System;
using System.Collections.Generic;
using System.Text;
using logger;
using RepCommon;
using RepGestionBase;
using TemplateObjet;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Permet de faire une modification sur n tuples ... en fonction d'une condition
	/// </summary>
	[Serializable]
	public class InsUpdateConditionMagic : InstructionUpdate
	{
		#region variables
		/// <summary>
		/// Une condition de comparaison de numeros Internes a mettre
		/// a jour de la forme sql (Par exemple : "NO_client = '{0}' or NO_client = '{1}'")
		/// </summary>
		public string Condition
		{
			get { return _Condition; }
			set { _Condition = value; }
		}
		/// <summary>
		/// Numeros a substituer dans la condition pour le mappage par la replication
		/// </summary>
		public Field[] INumbers
		{
			get { return _INumbers; }
			set { _INumbers = value; }
		}


		/// <summary>
		/// Une condition de comparaison de numeros Internes a mettre a jour
		/// de la forme sql (Par exemple : "NO_client = '{0}' or NO_client = '{1}'")
		/// </summary>
		protected string _Condition = "";

		/// <summary>
		/// Numeros a substituer dans la condition pour le mappage par la replication
		/// </summary>
		protected Field[] _INumbers = new Field[0];

		/// <summary>
		/// Numeros substitues a la condition
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected string[] _IMappedNo = new string[0];
		#endregion

		#region constructeurs
		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InsUpdateConditionMagic()
		{ }

		/// <summary>
		/// Constructeur de la classe <c>InsUpdateCondition</c>.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="modifs">Tableau de modifications</param>
		public InsUpdateConditionMagic(string table, Field[] modifs)
			: base(table, modifs, "")
		{ }

		/// <summary>
		/// Constructeur de la classe <c>AutoCreationUpdateCondition</c>.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="modifs">Tableau de modifications</param>
		/// <param name="Condition">
		/// Le chaine positionnee (@1, @2, @3 ...) a chaque numero interne a modifier
		/// </param>
		public InsUpdateConditionMagic(string table, Field[] modifs, string condition)
			: base(table, modifs, "")
		{
			_Condition = condition;
		}

		/// <summary>
		/// Constructeur de la classe <c>InsUpdateCondition</c>.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="modifs">Tableau de modifications</param>
		/// <param name="Condition">Condition (Par exemple : numero = '{0' or numero = '{1})</param>
		/// <param name="No_Internes">Tableau des numéros internes à mettre a jour</param>
		public InsUpdateConditionMagic(string table, Field[] modifs, string condition, params Field[] No_Internes)
			: base(table, modifs, "")
		{
			_Condition = condition;
			_INumbers = No_Internes;
		}

		/// <summary>
		/// Constructeur qui rempli la table en fonction d'une collection de modifications.
		/// C'est Utilisé pour le nowhere
		/// </summary>
		/// <param name="ErrSiPasDeTupleTrouve">Erreur si le tuple n'a pas été trouvé</param>
		public InsUpdateConditionMagic(bool ErrSiPasDeTupleTrouve)
		{
			Erreur = ErrSiPasDeTupleTrouve;
		}

		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InsUpdateConditionMagic(string table, Field[] modifs, bool ErrSiPasDeTupleTrouve)
			: this(table, modifs)
		{
			Erreur = ErrSiPasDeTupleTrouve;
		}

		/// <summary>
		/// Constructeur de la classe <c>InsUpdateCondition</c>.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="modifs">Tableau de modifications</param>
		/// <param name="Condition">Condition en Sql</param>
		public InsUpdateConditionMagic(string table, Field[] modifs, string condition, bool ErrSiPasDeTupleTrouve)
			: this(table, modifs, condition)
		{
			Erreur = ErrSiPasDeTupleTrouve;
		}

		/// <summary>
		/// Constructeur de la classe <c>InsUpdateCondition</c>.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="modifs">Tableau de modifications</param>
		/// <param name="Condition">
		/// Condition de la forme (NO_INTERNECLIENT = '{0}' and NONRETOUR = 12)
		/// </param>
		/// <param name="No_Internes">Tableau des numéros internes à trouver</param>
		/// <param name="ErrSiPasDeTupleTrouve">Erreur si le tuple n'a pas été trouvé</param>
		public InsUpdateConditionMagic(string table, Field[] modifs, string condition, Field[] No_Internes, bool ErrSiPasDeTupleTrouve)
			: this(table, modifs, condition, No_Internes)
		{
			Erreur = ErrSiPasDeTupleTrouve;
		}
		#endregion

		/// <summary>
		/// Two instructions are equal only when AutoObject.StaticCompareTo returns 0 for them.
		/// </summary>
		public override bool CompareTo(Instruction Instr)
		{
			return AutoObject.StaticCompareTo(this, Instr) == 0;
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		/// <returns>L'instruction Sql</returns>
		protected internal override string _SqlQuery()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("UPDATE ");
			sb.Append(this._Table);
			sb.Append(" SET ");

			foreach (Field field in this._Fields)
			{
				field.SafeValue(sb, _Operation._Environment, _Operation._SqlConnection, false);
				sb.Append(", ");
			}

			//il ne faut pas oublié de virer le ", " en trop !
			sb = sb.Remove(sb.Length - 2, 2);

			sb.AppendFormat(" WHERE ");
			// Single quotes in each mapped number are doubled before substitution, so a value such
			// as O'Neil becomes O''Neil inside the quoted '{0}'. A null entry stays null, and
			// string.Format renders it as nothing.
			string[] MappedNo = new string[_IMappedNo.Length];
			for (int i = 0; i < _IMappedNo.Length; i++)
				MappedNo[i] = _IMappedNo[i] == null ? null : _IMappedNo[i].Replace("'", "''");
			// Condition placeholders are filled in array order. With "NO_client = '{0}'" and a
			// mapped value of 12, the clause is NO_client = '12'.
			sb.AppendFormat(_Condition, MappedNo);

			return sb.ToString();
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		/// <returns>L'instruction Sql</returns>
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			if (TypeInstruction == TypeInstruction.Classic)
			{
				// In a Classic instruction, a MagicField with an empty or NullMagic value is
				// resolved from _DicMagic. A missing entry is an error only when the value is
				// empty, not when it is NullMagic. A MagicField carrying a value is registered,
				// and the first registration of an id wins.
				List<Field> AddMagicField = new List<Field>(); //fields non replace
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
								if (f.Value != MagicNumber.NullMagic)
								{
									throw new UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, f.Champ);
								}
							}
						}
						else
						{
							if (!_Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
							{
								_Operation._EspaceOperation._DicMagic.Add(NoRetour, new NoReturns.IDRetour(NoRetour, f.Value, true));
							}
						}
					}
				}
				// The resolved fields are appended after the loop so _Fields is not changed while
				// it is enumerated. The original MagicField stays in the list next to its resolved
				// copy.
				foreach (Field f in AddMagicField)
				{
					_Fields.Add(f);
				}
			}
			// With no condition, the update targets the row of the internal key. For a key
			// no_client, the condition becomes "no_client = '{0}'" and _INumbers holds one field
			// with the current key value.
			if (_Condition == "")
			{
				_Condition = string.Format("{0} = {1}", this.ChampInterne(), "'{0}'");
				_INumbers = new Field[1];
				_INumbers[0] = new Field(this.ChampInterne(), _Fields.ValeurChamp(this.ChampInterne()));
			}

			NoReturn NoReturn = new NoReturn(this, this._Table);
			_ChangeNumeroKey(); //Gestion du COMM.................

			int i = 0;
			_IMappedNo = new string[_INumbers.Length];

			foreach (Field item in _INumbers)
			{
				// The first three characters of the field name are dropped, for example no_client
				// becomes client. Any field name shorter than three characters throws here.
				string Champs = item.Champ.Substring(3);
				//gestion des no null
				_IMappedNo[i] = _ReturnRNoInterne(item.Champ, item.Value, Champs, null);
				// The mapped number replaces the field value, so the cascaded copy built below
				// reuses numbers that are already mapped.
				item.Value = _IMappedNo[i];
				i++;
			}
			_Execute();

			// TypeInstruction still holds its incoming value here, so the cascade is queued only
			// for instructions received as Replicateur, on a TLR daemon, with MAJUpdate set.
			if (TypeInstruction == TypeInstruction.Replicateur && _Operation._Environment.Daemon.IsTLR && MAJUpdate)
			{
				Fields Update = new Fields();
				{
					foreach (Field f in this._Fields)
					{
						// UField entries and the internal key are left out of the cascaded SET
						// list. When nothing else remains, no cascade is queued.
						if (!(f is UField) && f.Champ != _ChampInterne)
						{
							Update.Add(f);
						}
					}
					if (Update.Count > 0)
					{
						InsUpdateConditionMagic Instr = new InsUpdateConditionMagic(_Table, Update.ToArray(), _Condition, _INumbers, Erreur);
						Instr.DNRAM = this.DNRAM;
						AddUpdate(Instr);
					}
				}
			}
			// Once written, the instruction is marked Replicateur, so any later write takes the
			// replicateur path.
			TypeInstruction = TypeInstruction.Replicateur;
			NoReturns.Add(NoReturn);
		}
	}
}
