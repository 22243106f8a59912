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
	/// Instruction de modification dans la base de données d'un tuple identifié par son numéro interne ou son numéro magique.
	/// </summary>
	[Serializable]
	public class InsUpdateMagic : InstructionIU, IInstructionCascade
	{
		#region Variables

		/// <summary>
		/// Variable d'instance stockant la valeur pour le numéro du retour magique
		/// </summary>
		protected UInt32 _NumeroMagic;

		/// <summary>
		/// Variable d'instance stockant la valeur du noInterne
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("Numero")]
		public string Numero
		{
			get { return _Numero; }
			set { _Numero = value; }
		}

		/// <summary>
		/// Variable d'instance stockant la valeur pour le numéro du retour magique
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("Magic")]
		public UInt32 NumeroMagic
		{
			get { return _NumeroMagic; }
			set { _NumeroMagic = value; }
		}

		protected string _Numero = "";
		public bool MAJUpdate = true;
		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InsUpdateMagic()
		{
			//init
			Erreur = false;
		}

		/// <summary>Condition SQL des lignes mises à jour (au lieu du numéro interne), vide sinon : {0}, {1}... y reçoivent ConditionValeurs en paramètres.</summary>
		public string Condition = "";
		/// <summary>
		/// These values are never inlined into the SQL text; each one goes through _Parametre when
		/// the query is built.
		/// </summary>
		public List<string> ConditionValeurs = new List<string>();

		/// <summary>Mise à jour d'un champ de la ligne du numéro.</summary>
		public InsUpdateMagic(string table, Field field, System.Nullable<Int64> Numero) : this(table, new Field[] { field }, Numero) { }
		public InsUpdateMagic(string table, Field field, string Numero) : this(table, new Field[] { field }, Numero) { }
		public InsUpdateMagic(string table, Field field, MagicField Numero) : this(table, new Field[] { field }, Numero) { }
		public InsUpdateMagic(string table, Field field, MagicNumber Numero) : this(table, new Field[] { field }, Numero) { }
		public InsUpdateMagic(string table, Field field1, Field field2, MagicField Numero) : this(table, new Field[] { field1, field2 }, Numero) { }

		/// <summary>Mise à jour des lignes de la condition.</summary>
		public InsUpdateMagic(string table, InstructionCondition Condition, params Field[] fields) : base(table, fields)
		{
			// Texte returns the SQL text and fills ConditionValeurs with the values its
			// placeholders refer to.
			this.Condition = Condition.Texte(ConditionValeurs);
			Erreur = false;
		}

		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un tableau de modifications.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="fields">Champs</param>
		/// <param name="Numero">Numéro. Heritier permettant de retrouver le numero cote distant (Magic).
		///					Attention la clef etrangere doit avoir le suffixe Magic a la fin</param>
		public InsUpdateMagic(string table, Field[] fields, System.Nullable<Int64> Numero) : base(table, fields)
		{
			// A null number leaves _Numero null, which the WHERE clause later renders as ''.
			_Numero = (Numero == null) ? null : ((long)Numero).ToString();
			Erreur = false;
		}
		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un tableau de modifications.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="fields">Champs</param>
		/// <param name="Numero">Numéro. Heritier permettant de retrouver le numero cote distant (Magic).
		///					Attention la clef etrangere doit avoir le suffixe Magic a la fin</param>
		public InsUpdateMagic(string table, Field[] fields, string Numero) : base(table, fields)
		{
			_Numero = Numero;
			Erreur = false;
		}

		/// <summary>
		/// Constructeur qui rempli la table en fonction d'une collection de modifications.
		/// </summary>
		/// <param name="table">Table</param>
		/// <param name="fields">Champs</param>
		/// <param name="Numero">Numéro. Heritier permettant de retrouver le numero cote distant (Magic).
		///					Attention la clef etrangere doit avoir le suffixe Magic a la fin</param>
		public InsUpdateMagic(string table, Fields fields, string Numero) : base(table, fields)
		{
			_Numero = Numero;
			Erreur = false;
		}
		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un tableau de Fields.
		/// </summary>
		/// <param name="numtable">Numéro de la table</param>
		/// <param name="fields">Tableau de modifications</param>
		/// <param name="numero">L'identifiant de retour dans la table "retour"</param>
		public InsUpdateMagic(string table, Field[] fields, MagicNumber Numero) :
			base(table, fields)
		{
			_NumeroMagic = Numero.Magic;
			Erreur = false;
		}

		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un Fields.
		/// </summary>
		/// <param name="numtable">Numéro de la table</param>
		/// <param name="fields">Tableau de modifications</param>
		/// <param name="numero">L'identifiant de retour dans la table "retour"</param>

		public InsUpdateMagic(string table, Fields fields, MagicNumber Numero) :
			base(table, fields)
		{
			_NumeroMagic = Numero.Magic;
			Erreur = false;
		}
		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un Fields.
		/// </summary>
		/// <param name="numtable">Numéro de la table</param>
		/// <param name="fields">Tableau de modifications</param>
		/// <param name="numero">L'identifiant de retour dans la table "retour"</param>
		public InsUpdateMagic(string table, Field[] fields, MagicField Numero) :
			base(table, fields)
		{
			//si le field en attente n'a pas de numero ecriture
			//on prend le numero ecriture magic
			//(mais on prend quand meme le magic field pour le mappage lors de l'ecriture)....
			if (Numero.GetMagicNumber().Magic != 0 && Numero.Value == "")
			{
				_NumeroMagic = Numero.GetMagicNumber().Magic;
			}
			else
			{
				_Numero = Numero.Value;
			}

			Erreur = false;
		}
		/// <summary>
		/// Constructeur qui rempli la table en fonction d'un Fields.
		/// </summary>
		/// <param name="numtable">Numéro de la table</param>
		/// <param name="fields">Tableau de modifications</param>
		/// <param name="numero">L'identifiant de retour dans la table "retour"</param>

		public InsUpdateMagic(string table, Fields fields, MagicField Numero) :
			base(table, fields)
		{
			//si le field en attente n'a pas de numero ecriture
			//on prend le numero ecriture magic
			//(mais on prend quand meme le magic field pour le mappage lors de l'ecriture)....
			if (Numero.GetMagicNumber().Magic != 0 && Numero.Value == "")
			{
				_NumeroMagic = Numero.GetMagicNumber().Magic;
			}
			else
			{
				_Numero = Numero.Value;
				_NumeroMagic = 0;//on retire le numero magic s'il y'en a un
			}
			Erreur = false;
		}
		#endregion

		#region Surcharge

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
			sb.Append(_Table);
			sb.Append(" SET ");

			foreach (Field field in _Fields)
			{
				field.SafeValue(sb, _Operation._Environment, _Operation._SqlConnection, false);
				sb.Append(", ");
			}

			//il ne faut pas oublié de virer le ", " en trop !
			sb = sb.Remove(sb.Length - 2, 2);

			#region Where
			// A condition replaces the internal-number WHERE entirely, and each value goes through
			// _Parametre in list order.
			if (!string.IsNullOrEmpty(Condition)) return sb.Append(" WHERE ").Append(string.Format(Condition, ConditionValeurs.ConvertAll(V => (object)_Parametre(V)).ToArray())).ToString();
			// Quotes in the number are doubled, and a null number gives WHERE key = ''.
			sb.AppendFormat(" WHERE {0} = '{1}'", _ChampInterne, (Numero ?? "").Replace("'", "''"));
			#endregion

			return sb.ToString();
		}

		/// <summary>
		/// Transforme l'instruction en Sql.
		/// </summary>
		/// <returns>L'instruction Sql</returns>
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			// A conditional update returns right after executing. It never maps, never cascades,
			// is not marked Replicateur and adds no NoReturn.
			if (!string.IsNullOrEmpty(Condition)) { _Execute(); return; }
			NoReturn NoReturn = new NoReturn(this, this._Table);
			//v1 version classique....
			if (TypeInstruction == TypeInstruction.Replicateur)
			{
				// The internal key is added as a field so _ChangeNumeroKey can remap it. Numero is
				// then re-read with the remapped value.
				Fields.Add(new Field(ChampInterne(), Numero));

				_ChangeNumeroKey(); //Gestion du COMM.................

				Numero = Fields.ValeurChamp(ChampInterne());
				// A missing row is only logged as a warning; nothing is executed and no exception
				// is raised.
				if (_Exist(Numero))
				{
					//ChampUnique
					if (!_ExistChampUnique(true))
					{
						_Execute();
					}
					else
					{
						//3)on crée le mappage

						string NoInterne = _ReturnChampUnique(); //false si 0 ou plusieur
						string Valeur = Numero;
						if (NoInterne == Valeur)
						{
							_Execute();
						}
						else
						{
							_GestionMappage(Valeur, NoInterne);
							_WarpNoInterne(Valeur, NoInterne);
							_Fields.Add(new Field(_ChampInterne, NoInterne));
							// Numero now holds the local number, so the cascade below refers to
							// the local row.
							Numero = NoInterne;
							_Execute();
						}
					}
					//2)on met a jour
					#region Cascade

					//si c'est un tlr on execute le sql mais on n'ajoute pas le MAJupdate
					if (_Operation._Environment.Daemon.IsTLR && MAJUpdate)
					{
						Fields modifs = new Fields();
						foreach (Field f in this._Fields)
						{
							if (!(f is UField) && f.Champ != _ChampInterne)
							{
								modifs.Add(f);
							}
						}
						if (modifs.Count > 0)
						{
							InsUpdateMagic CommMaj = new InsUpdateMagic(_Table, modifs, Numero);
							CommMaj.DNRAM = this.DNRAM;
							// The cascaded copy gets its own replicator id.
							CommMaj.NewIdReplicateur();
							AddUpdate(CommMaj);
						}
					}
					#endregion
				}
				else
				{
					//erreur dans le cas d'une instruction v1
					this._Operation._OperationProgressTraitment.Logs.Warning(
						new UEG_Exception((int)eRepGestionBase.IU_UpdateTupleTrouvePasV1,
							_Fields.ValeurChamp(_ChampInterne), _Table));
				}
			}
			else
			{
				//gestion de la version3 et plus on transforme le noRetour en numeros internes renvoyés
				List<Field> AddMagicField = new List<Field>(); //fields non replace

				//modifier le field avec le bon numero

				//si ecriture dans champs
				//ou non retour ecriture_answer
				foreach (Field f in _Fields)
				{
					if (f is MagicField)
					{
						// Unlike the Classic path of the other instructions, here an unresolved
						// NullMagic throws just as an empty value does.
						UInt32 NoRetour = (f as MagicField).MagicID;
						if (f.Value == "" || f.Value == MagicNumber.NullMagic)
						{
							if (Operation._EspaceOperation._DicMagic.ContainsKey(NoRetour))
							{
								AddMagicField.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[NoRetour].Valeur));
							}
							else
							{
								throw new UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, f.Champ);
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
				foreach (Field f in AddMagicField)
				{
					_Fields.Add(f);
				}

				// A non-zero magic number overrides _Numero with the value recorded in _DicMagic.
				// Without that entry, the write fails.
				if (_NumeroMagic != 0)
				{
					if (Operation._EspaceOperation._DicMagic.ContainsKey(_NumeroMagic))
					{
						_Numero = Operation._EspaceOperation._DicMagic[_NumeroMagic].Valeur;
					}
					else
					{
						throw new UEG_Exception((int)eRepGestionBase.MagicNumeroIntNotFound, Table, ChampInterne());
					}
				}

				// _Numero must be numeric or the conversion throws; a null _Numero gives 0.
				NoReturn.No_Interne = Convert.ToInt64(_Numero);
				_Execute();
			}
			TypeInstruction = TypeInstruction.Replicateur;
			NoReturns.Add(NoReturn);

		}
		#endregion


		/// <summary>
		/// Clearing MAJUpdate stops this instruction from queuing its cascaded copy.
		/// </summary>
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
			this.TypeInstruction = TypeInstruction.Replicateur;
		}

		public Instruction GetInstruction()
		{
			return this;
		}
	}
}
