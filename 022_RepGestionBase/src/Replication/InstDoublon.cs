/*
 * Replays the creation of a type-10 code row together with its critcode link, reusing an existing
 * code where possible. _WriteSql takes critmod and libtaille from a leading critcode child when
 * there is one, converts both through _ReturnRNoInterne, and then searches for codes with the same
 * trimmed text. If one of them is already linked to the same pair, its no_code is adopted and
 * nothing is written. Otherwise _InsertToUpdate either rewrites the text of the given no_code or
 * inserts a new row through _BaseWriteSql, after _LienCritCode adds a link child. _BaseWriteSql
 * also writes every child instruction.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.Generic;
using RepCommon;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Ajoute un lien sur la taille et le critère à la création de l'article
	/// </summary>
	[Obsolete]
	public class InstDoublon : InstructionInsert
	{
		private string _No_CritMod = "";
		private string _No_LibTaille = "";

		#region Propriétés
		[XmlAttribute("No_CritMod")]
		public string No_CritMod
		{
			get { return _No_CritMod; }
			set { _No_CritMod = value; }
		}

		[XmlAttribute("No_LibTaille")]
		public string No_LibTaille
		{
			get { return _No_LibTaille; }
			set { _No_LibTaille = value; }
		}
		#endregion

		public InstDoublon()
		{
		}

		public InstDoublon(Field[] fields, string No_CritMod, string No_LibTaille)
			: base("code", fields)
		{
			_No_CritMod = No_CritMod;
			_No_LibTaille = No_LibTaille;
		}

		public InstDoublon(Fields fields, string No_CritMod, string No_LibTaille)
			: base("code", fields)
		{
			_No_CritMod = No_CritMod;
			_No_LibTaille = No_LibTaille;
		}

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn nore = new NoReturn(this, _Table);

			_ChangeNumeroKey();

			//on recupère bien le no_code
			string no_code = _Fields.ValeurChamp("no_code");
			// %nil% is the null marker for field values, so it is treated here as no number given.
			if (no_code == "%nil%") no_code = "";
			// A leading critcode link supplies the pair to compare, and it receives the known
			// no_code so that the link points at the same code row.
			if (_Instructions.Count > 0 && _Instructions[0].Table == "critcode")
			{
				//peu importe le no critère libelle taille ils sont de toutes façons vide (calculé avant on en est sure)
				_No_CritMod = ((InstInsLien)_Instructions[0]).Fields.ValeurChamp("no_critmod");
				_No_LibTaille = ((InstInsLien)_Instructions[0]).Fields.ValeurChamp("no_libtaille");
				if (no_code != "")
					((InstInsLien)_Instructions[0]).Fields.Add(new Field("no_code", no_code));
			}

			//on calcule ceux des instructions sur la table critcode car sinon le calcul de no_interne par courrespond pas
			_No_CritMod = _ReturnRNoInterne("no_critmod", _No_CritMod, "critmod", null);
			_No_LibTaille = _ReturnRNoInterne("no_libtaille", _No_LibTaille, "libtaille", null);


			//recherche du code
			string code = this._Fields.ValeurChamp("code").Trim().TrimStart('0');
			if (code != "")
			{
				// The left join gives one row for each critcode link of each code with this text
				// and type 10.
				string sql = string.Format("SELECT cc.no_critmod, cc.no_libtaille, c.no_code FROM code AS c "
										 + "LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) "
										 + "WHERE c.code = '{0}' AND c.type = '{1}'",
										_EchappeSQL(code), 10);

				List<_ControlCrit> contruid = new List<_ControlCrit>();
				IDbCommand command = _Operation._SqlConnection.CreateCommand();
				command.CommandText = sql;
				IDataReader reader = null;
				try
				{
					reader = new DataVega(command.ExecuteReader());
					while (reader.Read())
					{
						_ControlCrit ctrl = new _ControlCrit();
						ctrl.No_CritMod = reader.GetString(0);
						ctrl.No_LibTaille = reader.GetString(1);
						ctrl.No_Code = reader.GetString(2);
						contruid.Add(ctrl);
					}
				}
				finally
				{
					if (reader != null) reader.Close();
					reader = null;
				}

				// The first code whose link matches both critmod and libtaille is adopted; no
				// insert or update follows.
				bool trouve = false;
				foreach (_ControlCrit control in contruid)
				{
					if (this._No_CritMod == control.No_CritMod &&
						this._No_LibTaille == control.No_LibTaille)
					{
						trouve = true;
						no_code = control.No_Code;
						//on ne sait jamais que le code est vide par on ne sait quel miracle la
						//on le fait mais le code ne devrait jamais etre vide a ce stade du calcul
						_Fields.Add(new Field("no_code", no_code));
						break;
					}
				}
				if (!trouve)
					_InsertToUpdate(no_code, code, NoReturns, Version);
			}

			TypeInstruction = RepCommon.TypeInstruction.Replication;
			NoReturns.Add(nore);
		}

		private void _LienCritCode()
		{
			// Adds a link child only for a fresh insert that has no children yet; its no_code is
			// left empty here.
			if (TypeInstruction == RepCommon.TypeInstruction.Insert && _Instructions.Count == 0)
			{
				Fields fi = new Fields();

				fi.Add(new Field("no_critmod", this._No_CritMod));
				fi.Add(new Field("no_libtaille", this._No_LibTaille));
				fi.Add(new Field("no_code", ""));
				InstInsLien iit = new InstInsLien("critcode", fi);
				iit.NewIdReplicateur();
				_Instructions.Add(iit);
			}
		}

		/// <summary>
		/// The count decides the outcome. With no_code "" or no such row, a new code and its link
		/// are inserted. Otherwise, for example with no_code 42 present and code "123", only the
		/// text of row 42 is set to 123.
		/// </summary>
		private void _InsertToUpdate(string no_code, string code, NoReturns NoReturns, double Version)
		{
			int i = 0;
			if (no_code != "")
			{
				string sql = string.Format("SELECT count(*) FROM code WHERE no_code = '{0}'", _EchappeSQL(no_code));
				IDbCommand command = this._Operation._SqlConnection.CreateCommand();
				command.CommandText = sql;
				i = Convert.ToInt32(command.ExecuteScalar());
			}

			if (i == 0)
			{
				_LienCritCode();
				//sinon il n'y a pas de code du tout on insert se code et sont lien
				_BaseWriteSql(this._Operation, Version, NoReturns);
			}
			else
			{
				string sql = string.Format("UPDATE code SET code = '{1}' WHERE no_code = '{0}'", _EchappeSQL(no_code), _EchappeSQL(code));
				IDbCommand command = this._Operation._SqlConnection.CreateCommand();
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Replication path: keys are remapped and the row is executed as is. Insert path:
		/// auto-calculations run, an internal number is created if none is found, then the row is
		/// executed. Either way, children run afterwards.
		/// </summary>
		protected internal void _BaseWriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			NoReturn nore = new NoReturn(this, this.Table);
			if (TypeInstruction == RepCommon.TypeInstruction.Replication)
			{
				_ChangeNumeroKey();
				_Execute();

				// On TLR with _ForceUpdateMaster, every plain field except the internal key is
				// re-sent as an update keyed on the value returned by _ReturnChampUnique.
				if (this._Operation._Environment.Daemon.IsTLR && this._ForceUpdateMaster)
				{
					Fields fields = new Fields();
					foreach (Field fi in _Fields)
					{
						if (!(fi is UField) && fi.Champ != _ChampInterne)
							fields.Add(fi);
					}

					if (fields.Count > 0)
					{
						string no = _ReturnChampUnique(ref fields);
						InstructionUpdate iu = new InstructionUpdate(this._Table, fields, no);

						iu.NewIdReplicateur();
						AddUpdate(iu);
					}
				}
			}
			else
			{
				foreach (AutoCalCul auto in _AutoCalCuls)
					auto.CalCul(this, NoReturns, Operation._EspaceOperation._DicMagic);

				// When no internal number is found, a new one is calculated, stored on the
				// NoReturn, added as a field and forced.
				if (!RechercheNoInterne())
				{
					nore.No_Interne = CalNoInterne();
					string no_interne = nore.No_Interne.ToString();
					this._Fields.Add(new Field(ChampInterne(), no_interne));
					_ForceNoInterne(no_interne);
				}
				_Execute();
			}

			TypeInstruction = RepCommon.TypeInstruction.Replication;
			// Children, such as the critcode link, are written after this row with the same
			// operation and NoReturns.
			if (Instructions.Count != 0)
				foreach (Instruction Instr in _Instructions)
					Instr._WriteSql(Operation, Version, NoReturns);

			NoReturns.Add(nore);
		}

		private static string _EchappeSQL(string valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}

		/// <summary>
		/// One row of the code lookup: a linked pair and the code it belongs to.
		/// </summary>
		private class _ControlCrit
		{
			public string No_CritMod = "";
			public string No_LibTaille = "";
			public string No_Code = "";
		}
	}
}
