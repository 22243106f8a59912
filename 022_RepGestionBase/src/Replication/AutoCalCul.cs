/*
 * Computes server-side values for insert fields. Each AutoCalCul attached to an InstructionInsert
 * either reuses a value already resolved for the same magic field ID in the shared DicMagic
 * dictionary, or runs a SQL query under an exclusive table lock and adds the result as a field.
 * The result is kept in _DonneeCalcul, so one instance queries only once, and the ids in Liens
 * push that value to other instances found by walking the operation's instruction tree. AutoCode
 * builds its query from the table, the NUR and one or two reference fields. It keeps a running
 * maximum per key in the operation space, so later codes in the same operation skip the database.
 */
using System;
using System.Xml.Serialization;

using NetworkLayer.Comm; 
using TemplateObjet;

using LoadResources;
using logger;


using RepCommon;
using RepGestionSQL;

using System.Collections.Generic;
using System.Data;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// The XmlInclude entries let XmlSerializer write and read the concrete subtypes stored in this
	/// list.
	/// </summary>
	[Serializable,
		XmlInclude(typeof(AutoCode)),
		XmlInclude(typeof(AutoCalCul)),
		XmlInclude(typeof(AutoMulti)),
		XmlInclude(typeof(AutoCodeBarres)),
		XmlInclude(typeof(AutoNumFacture))
	]
	public class AutoCalCuls : List<AutoCalCul>
	{
		public AutoCalCuls() {}
	}

	/// <summary>
	/// Les champs des instructions d'insertion peuvent être des champs de plein droit ou être calculés par le serveur.
	/// </summary>
	[Serializable]
	public abstract class AutoCalCul
	{
		/// <summary>
		/// Définit le type de champ d'auto-calcul
		/// </summary>
		[NonSerialized, XmlIgnore]
		public readonly bool IsInt64; 

		/// <summary>
		/// Holds the computed value, and an empty string means it is not computed yet. _IdAffect
		/// may set it from another instance, which then skips its own query.
		/// </summary>
		protected internal string _DonneeCalcul = "";
		/// <summary>
		/// AutoCode uses this, when a second reference is set, in place of that field's value in
		/// its cache key.
		/// </summary>
		[XmlAttribute("FVal")]
		public string ForceValeur
		{
			get { return _ForceValeur; }
			set { _ForceValeur = value; }
		}

		protected string _ChampAutoCalcul = "";
		[XmlAttribute("ChAuto")]
		public string ChampAutoCalcul
		{
			get { return _ChampAutoCalcul; }
			set { _ChampAutoCalcul = value; }
		}

		/// <summary>
		/// This is a format string whose {0}, {1}… placeholders are filled from the reference
		/// fields. The main table is locked before the query runs.
		/// </summary>
		string     _SQLAutoCalcul = "";
		string _SQLAutoCalculMainTable = "";

		protected void SetSQLAutoCalcul(string SQLAutoCalcul, string SqlMainTable)
		{
			_SQLAutoCalcul = SQLAutoCalcul;
			_SQLAutoCalculMainTable = SqlMainTable;
		}
		
		/// <summary>
		/// These are the names of the insert fields whose values fill the placeholders, by
		/// position: element 0 fills {0}.
		/// </summary>
		protected string[] _SQLReference = new string[0];
		public string[] SQLReference
		{
			get { return _SQLReference; }
			set { _SQLReference = value; }
		}

		/// <summary>
		/// Identifies this instance in the operation-wide dictionary built by _IdRef, and the ids
		/// in Liens refer to these.
		/// </summary>
		protected MagicNumber _IdAuto;

		[XmlAttribute("Id")]
		public uint IdAuto
		{
			get { return _IdAuto.Magic; }
			set { _IdAuto = new MagicNumber(value); }
		}

		public AutoCalCul()
		{
			// The field has no initializer, so it is null here, and each new instance gets a fresh
			// odd id from CreateRepMagic. The IdAuto setter can replace it later.
			if (_IdAuto == null)
				_IdAuto = MagicNumber.CreateRepMagic();
		}

		public AutoCalCul(string ChampAutoCalcul, int SQLAutoCalcul, params string[] SQLReference) 
			: this()
		{
			_ChampAutoCalcul = ChampAutoCalcul;
			_SQLReference = SQLReference;
		}

		/// <summary>
		/// IsInt64 is readonly, so only a constructor can set it. AutoCode passes true, and the
		/// parameterless path leaves it false.
		/// </summary>
		protected AutoCalCul(bool IsInt64) 
			: this()
		{
			this.IsInt64 = IsInt64;
		}

		protected string _ForceValeur = "";

		private TLiens _Liens = new TLiens();

		public TLiens Liens
		{
			get { return _Liens; }
		}

		/// <summary>
		/// Effectue le calcul.
		/// </summary>
		protected internal virtual void CalCul(InstructionInsert InstructionInsert, NoReturns NoReturns, Dictionary<uint, NoReturns.IDRetour> DicMagic)
		{
			Field MyField = InstructionInsert.Fields.ReturnObject(_ChampAutoCalcul);
			// A missing field or a reference field needs a computed value. A field that already
			// carries a value only gets recorded.
			if (MyField == null || MyField.IsRef())
			{
				uint MagicID = 0;
				if (MyField != null && MyField is MagicField)
				{
					MagicID = (MyField as MagicField).MagicID;
					// Another insert already resolved this magic ID, so its value is reused and no
					// query runs.
					if (DicMagic.ContainsKey(MagicID))
					{
						_DonneeCalcul = DicMagic[MagicID].Valeur;
						InstructionInsert.Fields.Add(new Field(MyField.Champ, DicMagic[MagicID].Valeur));
						return;
					}
				}
				if (_DonneeCalcul == "") // même instance : un seul calcul
				{
					_DonneeCalcul = CalculChampAuto(InstructionInsert);

					// Links are propagated only when this instance has just computed the value,
					// not when it reuses a cached one.
					if (_Liens.Count > 0)
						_IdAffect(InstructionInsert, _DonneeCalcul);
				}

				InstructionInsert.Fields.Add(new Field(_ChampAutoCalcul, _DonneeCalcul));
				// The value is registered so later fields with the same magic ID reuse it.
				if (MyField != null && MyField is MagicField)
					DicMagic.Add(MagicID, new NoReturns.IDRetour(MagicID, _DonneeCalcul, IsInt64));
			}
			else if (MyField != null && MyField is MagicField)
			{
				uint MagicID = (MyField as MagicField).MagicID;
				// The first value seen for a magic ID is kept, and this instance adopts whatever
				// is stored.
				if (!DicMagic.ContainsKey(MagicID))
					DicMagic.Add(MagicID, new NoReturns.IDRetour(MagicID, MyField.Value, IsInt64));
				_DonneeCalcul = DicMagic[MagicID].Valeur;
			}
		}

		protected virtual string CalculChampAuto(InstructionInsert InstructionInsert)
		{
			string sqlScript = "";
			try
			{
				IDbCommand myCmd = InstructionInsert._Operation._SqlConnection.CreateCommand();
				// The exclusive lock keeps other sessions from inserting into the table between
				// reading the value and using it.
				myCmd.CommandText = string.Format("LOCK TABLE {0} IN EXCLUSIVE MODE", _SQLAutoCalculMainTable);
				myCmd.ExecuteNonQuery();

				myCmd = InstructionInsert._Operation._SqlConnection.CreateCommand();

				if (_SQLReference.Length > 0)
				{
					string[] Refs = new string[_SQLReference.Length];
					for (int P = 0; P < _SQLReference.Length; P++)
						Refs[P] = StringSQL.AddSlash(InstructionInsert.Fields.ReturnObject(_SQLReference[P]).Value);

					sqlScript = string.Format(_SQLAutoCalcul, Refs);
				}
				else
					sqlScript = _SQLAutoCalcul;

				myCmd.CommandText = sqlScript;
				// A null result becomes an empty string, which leaves _DonneeCalcul looking not
				// computed.
				string maReponse = Convert.ToString(myCmd.ExecuteScalar());

				return maReponse;
			}
			catch (Exception e)
			{
				// The failing query text is attached to the error. It is empty if the lock or the
				// formatting step failed first.
				throw new UEG_Exception(e, 0, sqlScript);
			}
		}

		private void _IdAffect(Instruction Instruction, string Donnee)
		{
			// The id dictionary is built once per operation space, from the last instruction list,
			// on first use.
			if (Instruction._Operation._EspaceOperation._DicAutoID == null)
			{
				Instruction._Operation._EspaceOperation._DicAutoID = new Dictionary<uint, AutoCalCul>();
				_IdRef(Instruction._Operation._EspaceOperation._DicAutoID, Instruction._DernierList());
			}

			foreach (uint I in Liens)
			{
				try
				{
					// An id that is not in the dictionary is skipped silently.
					Instruction._Operation._EspaceOperation._DicAutoID[I]._DonneeCalcul = Donnee;
				}
				catch { }
			}
		}

		/// <summary>
		/// Walks the instructions depth first, and the first instance met for each id is kept.
		/// </summary>
		private void _IdRef(Dictionary<uint, AutoCalCul> DicAutoID, Instructions Instructions)
		{
			foreach (Instruction Inst in Instructions)
			{
				if (Inst is InstructionInsert)
					foreach (AutoCalCul ACC in (Inst as InstructionInsert).AutoCalCuls)
						if (!DicAutoID.ContainsKey(ACC._IdAuto.Magic))
							DicAutoID.Add(ACC._IdAuto.Magic, ACC);
				_IdRef(DicAutoID, Inst.Instructions);
			}
		}
	}

	[Serializable]
	public class AutoCode : AutoCalCul
	{
		protected string _No_Ref = "";
		[XmlAttribute("Ref")]
		public string No_Ref
		{
			get { return _No_Ref; }
			set { _No_Ref = value; }
		}

		protected string _No_Ref2 = "";
		[XmlAttribute("Ref2")]
		public string No_Ref2
		{
			get { return _No_Ref2; }
			set { _No_Ref2 = value; }
		}

        public AutoCode() : base(true)
		{
		}

		public AutoCode(string ChampAutoCalcul, string No_Ref, string No_Ref2 = "", string ForceValeur = "")
			: this()
		{
			_ChampAutoCalcul = ChampAutoCalcul;
			_No_Ref = No_Ref;
			_No_Ref2 = No_Ref2;
			_ForceValeur = ForceValeur;
		}

		/// <summary>
		/// The query depends on the insert's table and NUR, so it is rebuilt on each call. Its low
		/// 14 bits must equal NUR, and the high part grows in steps of 16384. With NUR 5 and an
		/// existing code of 49157, max(code &amp; ~16383) is 49152, giving 49152 + 16389 = 65541.
		/// With no rows, max is null, so the query yields 16389. The literal '{0}' and '{1}' stay
		/// as placeholders for the second format pass in the base method.
		/// </summary>
		protected internal override void CalCul(InstructionInsert InstructionInsert, NoReturns NoReturns, Dictionary<uint, NoReturns.IDRetour> DicMagic)
		{
			SetSQLAutoCalcul(
				string.Format(@"SELECT CASE WHEN max({2} & ~{0}) + {3} is null THEN {1} ELSE max({2} & ~{0})+ {1} END FROM {4} WHERE ({2} & {0} = {3}) AND {5} = {6}{7}", 
				16383, 16384 + InstructionInsert.NUR, _ChampAutoCalcul, InstructionInsert.NUR, InstructionInsert.Table, _No_Ref,
                            "'{0}'", _No_Ref2 == "" ? "" : string.Format(" AND {0} = {1}", _No_Ref2, "'{1}'")
				),
				InstructionInsert.Table
				);
				
			// The order must match the placeholders: _No_Ref fills {0} and _No_Ref2 fills {1}.
			if (_No_Ref2 != "")
				_SQLReference = new string[] { _No_Ref, _No_Ref2 };
			else
				_SQLReference = new string[] { _No_Ref };
			base.CalCul(InstructionInsert, NoReturns, DicMagic);
		}

		protected override string CalculChampAuto(InstructionInsert InstructionInsert)
		{
			// The key combines table, NUR, the first reference value and the licence id. It ends
			// with the second reference value, or ForceValeur when set, or an empty string without
			// a second reference.
			string key = string.Format("{0}-{1}-{2}-{3}-{4}", InstructionInsert.Table, InstructionInsert.NUR, InstructionInsert.Fields.ReturnObject(_No_Ref).Value, InstructionInsert._Operation._Environment.Daemon.Licence.LicenceID, _No_Ref2 == "" ? "" : _ForceValeur == "" ? InstructionInsert.Fields.ReturnObject(_No_Ref2).Value : _ForceValeur);
			if (InstructionInsert._Operation._EspaceOperation._MaxCode.ContainsKey(key))
			{
				// This key already has a code in this operation, so the next one is the previous
				// code plus 16384, with no query. For example, 16389 becomes 32773.
				long Code = InstructionInsert._Operation._EspaceOperation._MaxCode[key] + 16384;
				InstructionInsert._Operation._EspaceOperation._MaxCode[key] = Code;
				return Code.ToString();
			}
			else
			{
				string resultat = base.CalculChampAuto(InstructionInsert);
				// Convert.ToInt64 throws if the query result is not numeric, for example empty.
				InstructionInsert._Operation._EspaceOperation._MaxCode.Add(key, Convert.ToInt64(resultat));
				return resultat;
			}
		}
	}
}
