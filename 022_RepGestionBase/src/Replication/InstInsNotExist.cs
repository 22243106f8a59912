using System;
using System.Data.Common;
using RepCommon;
using logger;


namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insert dans une table avec vérification que la ligne inexistante
	/// </summary>
	public class InstInsNotExist : InstructionInsert
	{
		#region Constructeurs
		public InstInsNotExist()
		{
		}

		public InstInsNotExist(String table, Field[] fields)
			: base(table, fields)
		{
		}

		public InstInsNotExist(String table, Fields fields)
			: base(table, fields)
		{
		}

		public InstInsNotExist(String table, Field[] fields, params AutoCalCul[] AutoCalCul)
			: base(table, fields, AutoCalCul)
		{
		}

		public InstInsNotExist(String table, Fields fields, params AutoCalCul[] AutoCalCul)
			: base(table, fields, AutoCalCul)
		{
		}

		#endregion

		#region Méthodes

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
					//Pas de champ unique
					NoReturn.No_Interne = Convert.ToInt64(_Fields.ValeurChamp(_ChampInterne));

					// The forced branch keeps the incoming internal number as is.
					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());

					// A failed insert is only logged, so the operation continues with this number.
					try
					{
						//Au cas le champ unique n'a pas été détecté...
						//Si on a du bol, on génère une erreur pour réessayer d'insérer dans une autre table
						_Execute();
					}
					catch (Exception Ex)
					{
						// Il est strictement interdit d'utiliser _Operation._Instruction
						_Operation._OperationProgressTraitment.Logs.Warning(Ex, "Erreur de création sans importance numéro {0} de la table {1}", NoReturn.No_Interne, _Table);
					}
				}
				else
				{
					//Il y a un champ unique
					String NoInterne = _ReturnChampUnique();
					String Tmp = _Fields.ValeurChamp(_ChampInterne);

					// "" means no row matched, so the incoming number is kept.
					if (NoInterne == "")
					{
						//Rien n'a été trouvé, ce n'était pas la bonne clef 
						NoInterne = Tmp;
					}

					// When the matching row has another number, the incoming number is mapped onto
					// it. No insert runs in this branch.
					if (NoInterne != Tmp)
					{
						_GestionMappage(Tmp, NoInterne);
					}

					NoReturn.No_Interne = Convert.ToInt64(NoInterne);
					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
				}
			}
			else
			{
				// On teste si la ligne existe

				//On teste si l'entrée contient le champ clef étrangère id_session 
				//qui sera modifié par la suite
				if (!_ExistChampUnique())
				{
					// Auto-calculated fields are filled before CalNoInterne and the insert that
					// uses them.
					foreach (AutoCalCul AutoCalCul in _AutoCalCuls)
					{
						AutoCalCul.CalCul(this, NoReturns, Operation._EspaceOperation._DicMagic);
					}

					NoReturn.No_Interne = CalNoInterne();

					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
					_Execute();
				}
				else
				{
					String NoInterne = _ReturnChampUnique();
					// An existing row is reused with no insert and no mapping. Here an empty
					// result is not replaced, and Convert.ToInt64 throws on it.
					NoReturn.No_Interne = Convert.ToInt64(NoInterne);
					_Fields.Add(new Field(ChampInterne(), NoReturn.No_Interne.ToString()));
					_ForceNoInterne(NoReturn.No_Interne.ToString());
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

		#endregion

	}
}
