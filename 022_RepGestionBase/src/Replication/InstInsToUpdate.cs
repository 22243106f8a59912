using System;
using System.Data.Common;
using NetworkLayer;
using RepCommon;
using logger;


namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insert dans une table avec update de la ligne si existante
	/// </summary>
	public class InstInsToUpdate : InstructionInsert
	{
		/// <summary>
		/// Lookup fields for _ReturnChampUnique. Null means the default lookup.
		/// </summary>
		public string[] LocalKeys;

		#region Constructeurs
		public InstInsToUpdate()
		{
		}

		public InstInsToUpdate(String table, params Field[] fields)
			: base(table, fields)
		{
		}

		public InstInsToUpdate(String table, Fields fields)
			: base(table, fields)
		{
		}

		public InstInsToUpdate(String table, string[] Keys, Field[] fields)
			: base(table, fields)
		{
			// The array is stored, not copied, so the caller's keys are lowercased in place.
			LocalKeys = Keys;
			for (int i = 0; i < LocalKeys.Length; i++)
				LocalKeys[i] = LocalKeys[i].ToLower();
		}

		public InstInsToUpdate(String table, string[] Keys, Fields fields)
		: base(table, fields)
		{
			LocalKeys = Keys;
			for (int i = 0; i < LocalKeys.Length; i++)
				LocalKeys[i] = LocalKeys[i].ToLower();
		}

		#endregion

		#region Méthodes

		/// <summary>
		/// The row is selected by _ChampInterne = Numero. SET covers every field in _Fields,
		/// including the internal field once _WriteSql has added it.
		/// </summary>
		public virtual String SqlQueryUpdate(String Numero)
		{
			//On ne doit pas renvoyer l'identifiant interne
			String QueryString = "";
			foreach (Field Field in _Fields)
			{
				QueryString += Field.Champ + " = " + Field.SafeValue(_Operation._Environment, _Operation._SqlConnection) + ", ";
			}
			QueryString = QueryString.TrimEnd(new char[] { ',', ' ' });

			return String.Format("UPDATE {0} SET {1} WHERE {2} = '{3}'", _Table, QueryString, _ChampInterne, Numero);
		}

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn NoReturn = new NoReturn(this, _Table);

			if (TypeInstruction == TypeInstruction.ForceInsert)
			{
				//Instruction d'insertion forcée, on ne regarde pas si la ligne existe déjà
				// et on crée un nouveau numéro interne

				_ChangeNumeroKey();

				//On teste si l'entrée contient le champ clef étrangère id_session 
				//qui sera modifié par la suite
				if (!_ExistChampUnique())
				{
					// Without a unique field, a forced replay inserts under the incoming internal
					// number.
					NoReturn.No_Interne = Convert.ToInt64(_Fields.ValeurChamp(_ChampInterne));

					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
					_Execute();
				}
				else
				{
					String NoInterne = "";
					if (LocalKeys == null)
						NoInterne = _ReturnChampUnique();
					else
						NoInterne = _ReturnChampUnique(LocalKeys);

					String Tmp = _Fields.ValeurChamp(_ChampInterne);

					// When no row matched, the incoming number is kept and the update below
					// targets it.
					if (NoInterne == "")
					{
						//Rien n'a été trouvé, ce n'était pas la bonne clef 
						NoInterne = Tmp;
					}

					if (NoInterne != Tmp)
					{
						// The incoming number is mapped onto the existing row's number.
						_GestionMappage(Tmp, NoInterne);
					}

					NoReturn.No_Interne = Convert.ToInt64(NoInterne);
					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
					_Execute(SqlQueryUpdate(NoInterne));
				}
			}
			else
			{
				// On teste si la ligne existe
				//On teste si l'entrée contient le champ clef étrangère id_session 
				//qui sera modifié par la suite
				if (!_ExistChampUnique())
				{
					// A subclass hook, run only when a new row is created, before its number is
					// calculated.
					AvantCreation();
					NoReturn.No_Interne = CalNoInterne();

					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());

					_Execute();
				}
				else
				{
					String NoInterne ;
					
					if (LocalKeys == null)
						NoInterne = _ReturnChampUnique();
					else
						NoInterne = _ReturnChampUnique(LocalKeys);

					// The existing row is updated in place. Here an empty result is not replaced,
					// and Convert.ToInt64 throws on it.
					NoReturn.No_Interne = Convert.ToInt64(NoInterne);
					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
					_Execute(SqlQueryUpdate(NoInterne));
				}
			}

			// Later writes of this instruction take the forced branch.
			TypeInstruction = TypeInstruction.ForceInsert;

			//Si on a des fils qui sont aussi des insert pas de problème, ils seront validés
			if (Instructions.Count != 0)
			{
				foreach (Instruction Instruction in Instructions)
					Instruction._WriteSql(Operation, Version, NoReturns);
			}

			NoReturns.Add(NoReturn);
		}

		protected virtual void AvantCreation()
		{
		}

		#endregion

	}
}
