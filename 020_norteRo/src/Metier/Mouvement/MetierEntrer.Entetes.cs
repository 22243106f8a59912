/*
 * Keeps one header record per store in the _Entete collection and mirrors the header-wide values
 * in private fields, so that headers created later by AddEntete start with the same values. The
 * SetAll methods write a value to every header and to its field. The GetAll methods read the first
 * header and fall back to the field when there is no header. AddEntete and SetAllMagasin keep the
 * store index _DicEntMagasin in step with _Entete, and the per-store line index _DicLigneMagCrit
 * is read by GetLignes and filled by LoadLigMulti. Cloture groups replication instructions by
 * store and sends them inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using norteRo.Metier.BaseSetup;
using norteRo.Metier.Mouvement;

using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

using RepMetier;

using TemplateObjet;
using TemplateObjet.ParamsControl;
using Replication = RepGestionBase.Replication;

namespace norteRo.Metier.Mouvement
{
	public partial class MetierEntrer : CMetier, IOptionOArondi
	{
		#region Outils static

		/// <summary>
		/// Returns false for ECh, Stk and Mod, and true for every other TypeMvt.
		/// </summary>
		public static bool IsFournisseur(TypeMvt TypeMvt)
		{
			switch (TypeMvt)
			{
				case TypeMvt.ECh:
				case TypeMvt.Stk:
				case TypeMvt.Mod:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false only for ECh and ModFourn.
		/// </summary>
		public static bool IsMonnaies(TypeMvt TypeMvt)
		{
			if (TypeMvt == TypeMvt.ECh || TypeMvt == TypeMvt.ModFourn)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false for ECh, ModFourn and Mod, and true otherwise.
		/// </summary>
		public static bool IsCoef(TypeMvt TypeMvt)
		{
			switch (TypeMvt)
			{
				case TypeMvt.ECh:
				case TypeMvt.ModFourn:
				case TypeMvt.Mod:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false for Mod and Stk, and true otherwise.
		/// </summary>
		public static bool IsCreateModele(TypeMvt TypeMvt)
		{
			if (TypeMvt == TypeMvt.Mod || TypeMvt == TypeMvt.Stk)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Uses 4 decimals when a model is loaded and its GetModeleUnite is nonzero; otherwise it
		/// uses the user's TailleDecimal. For example, a model unit of 0 with TailleDecimal 2 gives
		/// 2.
		/// </summary>
		public int GetRound()
		{
			if ( null != _MetierModele)
			{
				if (_MetierModele.GetModeleUnite() != 0)
				{
					return 4;
				}
			}
			return _UserParams.LocalComportement.TailleDecimal;
		}

		#endregion

		#region Set All Var

		public void SetAllLibelle(string Libelle)
		{
			// The label is lowercased and trimmed before it is stored, so " ABC " becomes "abc"; a
			// null argument throws at this line.
			Libelle = Libelle.ToLower().Trim();
			foreach (TClassTable Entete in _Entete)
			{
				Entete["libelle"] = Libelle;
			}
            // The normalized value is also kept in the field, because AddEntete copies it into
            // headers created later.
            _Libelle = Libelle;
		}

        public void SetAllTag(string Tag)
		{
			Tag = Tag.ToLower().Trim();
			foreach (TClassTable Entete in _Entete)
			{
				Entete["tag"] = Tag;
			}
            _Tag = Tag;
		}

		/// <summary>
		/// Only headers whose annulation is null or false get the new date, stored without its time
		/// part. The field keeps the full DateTime, and AddEntete strips the time when it copies
		/// it.
		/// </summary>
		public void SetAllDateEnt(DateTime DateEnt)
		{
			foreach ( TClassTable Entete in _Entete)
			{
				// The cancellation check reads the current header.
				if( Entete["annulation"] == null || ((bool)Entete["annulation"] == false) )
				{
					Entete["date_ent"] = DateEnt.Date;
				}
			}
            _DateEnt = DateEnt;
		}

		public void SetAllNoCollection(long No_Collection)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["no_collection"] = No_Collection;
			}
            _No_Collection = No_Collection;
		}

		public void SetAllNoDoubleMonnaie(long? No_Double_Monnaie)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["no_double_monnaie"] = No_Double_Monnaie;
			}
            _No_Double_Monnaie = No_Double_Monnaie;
		}

        public void SetAllNoFournisseur(long? No_Fournisseur)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["no_fournisseur"] = No_Fournisseur;
			}
            _No_Fournisseur = No_Fournisseur;
		}

		public void SetAllMulti(bool Multi)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["multi"] = Multi;
			}
            _Multi = Multi;
		}

		public void SetAllParite(decimal Parite)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["parite"] = Parite;
			}
            _Parite = Parite;
		}

		public void SetAllFrais(decimal Frais)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["frais"] = Frais;
			}
            _Frais = Frais;
		}

		/// <summary>
		/// A zero or negative coefficient becomes 1, so -0.5 is stored as 1 in every header and in
		/// the field.
		/// </summary>
		public void SetAllCoefPa(decimal Coef_Pa)
		{
			if (Coef_Pa <= 0.0M)
			{
				Coef_Pa = 1;
			}

			foreach (TClassTable Entete in _Entete)
			{
				Entete["coef_pa"] = Coef_Pa;
			}
            _Coef_Pa = Coef_Pa;
		}

		/// <summary>
		/// Both SetAllFlagType overloads write the same flag_type column and _Flag_Type as an int.
		/// The reader picks the meaning through GetAllCdeFlagType or GetAllMvtFlagType.
		/// </summary>
		public void SetAllFlagType(TypeCde Flag_Type)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["flag_type"] = (int)Flag_Type;
			}
            _Flag_Type = (int)Flag_Type;
		}

		public void SetAllFlagType(TypeMvt Flag_Type)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["flag_type"] = (int)Flag_Type;
			}
            _Flag_Type = (int)Flag_Type;
		}

        public void SetAllNoEntech(long? No_Entech)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["no_entech"] = No_Entech;
			}
            _No_Entech = No_Entech;
        }

        /// <summary>
        /// Like every GetAll getter, the loop returns on its first pass, so the value comes from
        /// the first header in _Entete order; the field is read only when there is no header.
        /// </summary>
        public long? GetAllNoEntech()
        {
            foreach (TClassTable Entete in _Entete)
            {
                return (long?)Entete["no_entech"];
            }
            return _No_Entech;
        }

        public string GetAllLibelle()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (string)Entete["libelle"];
			}
			return _Libelle;
		}

        public string GetAllTag()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (string) Entete["tag"];
			}
			return _Tag;
		}

		/// <summary>
		/// Cancelled headers are skipped. The date comes from the first header that is not
		/// cancelled, or from the field when there is none.
		/// </summary>
		public DateTime GetAllDateEnt()
		{
			foreach (TClassTable Entete in _Entete)
			{
				if (Entete["annulation"] == null || ((bool)Entete["annulation"] == false))
				{
					return (DateTime)Entete["date_ent"];
				}
			}
			return _DateEnt;
		}

        public long? GetAllNoCollection()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (long?)Entete["no_collection"];
			}
            return _No_Collection;
        }

        /// <summary>
        /// Looks the header up directly by MagicNumber; the cast to long throws if no_magasin is
        /// null.
        /// </summary>
        public long GetNoMagasin(Replication.MagicNumber MagicNumber)
        {
            return (long)_Entete[MagicNumber]["no_magasin"];
        }

        public long? GetAllNoDoubleMonnaie()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (long?)Entete["no_double_monnaie"];
			}
			return _No_Double_Monnaie;
		}

		public long? GetAllNoFournisseur()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (long?)Entete["no_fournisseur"];
			}
			return _No_Fournisseur;
		}

        /// <summary>
        /// No field backs entmulti, so the result is null when there are no headers.
        /// </summary>
        public long? GetAllEntMulti()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (long?)Entete["entmulti"];
			}
			return null;
		}

		public bool GetAllMulti() 
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (bool)Entete["multi"];
			}
			return _Multi;
		}		

		public decimal GetAllParite()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (decimal)Entete["parite"];
			}
			return _Parite;
		}

		public decimal GetAllFrais()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (decimal)Entete["frais"];
			}
			return _Frais;
		}

        public decimal GetAllCoefPa()
        {
			foreach (TClassTable Entete in _Entete)
			{
				return (decimal)Entete["coef_pa"];
			}
			return _Coef_Pa;
		}

		public TypeCde GetAllCdeFlagType()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (TypeCde)Convert.ToInt32(Entete["flag_type"]);
			}
			return (TypeCde)_Flag_Type;
		}

		public TypeMvt GetAllMvtFlagType()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (TypeMvt)Convert.ToInt32(Entete["flag_type"]);
			}
			return (TypeMvt)_Flag_Type;
		}

		public OpMaj GetAllFlagMaj()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (OpMaj)Entete["maj"];
			}
			return (OpMaj)0;
		}

		/// <summary>
		/// No field is updated, so headers added later by AddEntete still start with OpMaj.Create.
		/// </summary>
		internal void SetAllFlagMaj(OpMaj OpMaj)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["maj"] = (int)OpMaj;
			}
		}

		#endregion

		#region utile

		/// <summary>
		/// True as soon as at least one header has a primary key.
		/// </summary>
		public bool IsOneEntete
		{
			get
			{
				foreach (TClassTable Entete in _Entete)
				{
					if ( Entete.IsPrimaryKey)
					{
						return true;
					}
				}
				return false ;
			}
		}

		/// <summary>
		/// Returns the key of the first header that has one, or null.
		/// </summary>
		public long? GetOneNoEntete()
		{
			foreach (TClassTable Entete in _Entete)
			{
				if (Entete.IsPrimaryKey)
				{
					return Entete.PrimaryKey;
				}
			}
			return null;
		}

        public long? GetOneCodeEnt()
        {
	        foreach (TClassTable Entete in _Entete)
	        {
		        if (Entete.IsPrimaryKey)
		        {
			        return (long?)Entete["code_ent"];
		        }
	        }
	        return null;
        }

		/// <summary>
		/// Gathers code_ent from the keyed headers in collection order; the cast throws if a keyed
		/// header has a null code_ent.
		/// </summary>
		public List<long> GetCodeEnts()
		{
			List<long> list = new List<long>();

			foreach (TClassTable Entete in _Entete)
			{
				if ( Entete.IsPrimaryKey)
				{
					list.Add( (long)Entete["code_ent"]);
				}
			}
			return list ;
		}

        /// <summary>
        /// Joins the formatted codes with ", ", so two keyed headers give "a, b" after PCode
        /// formatting; the result is an empty string when no header has a key.
        /// </summary>
        public string GetNomCodeEnts()
	    {
		    StringBuilder nomCodeEnts = new StringBuilder();
		    foreach (long e in GetCodeEnts())
		    {
			    if (nomCodeEnts.Length > 0)
			    {
				    nomCodeEnts.Append(", ");
			    }
			    nomCodeEnts.Append(ProcedureFormatage.PCode(null, null, e));
		    }
		    return nomCodeEnts.ToString();
	    }

		public long? GetOneNoMagasin()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (long?)Entete["no_magasin"];
			}
			return null;
		}

		/// <summary>
		/// Only the line rows already loaded under each header's "lig" + TypeText table are
		/// changed.
		/// </summary>
		public void SetAllReliquat(bool Reliquat)
		{
			foreach (TClassTable Entete in _Entete)
			{
				foreach (TClassTable Lignes in Entete.GetTables("lig" + TypeText))
				{
					Lignes["reliquat"] = Reliquat;
				}
			}
		}

		/// <summary>
		/// The low three bits of flag (mask 7) hold the entry mode. For example, flag 13 (binary
		/// 1101) gives 5.
		/// </summary>
		public TSaisieRecCde GetSaisieRecCde()
		{
			foreach (TClassTable Entete in _Entete)
			{
				return (TSaisieRecCde)(((int)Entete["flag"]) & 7);
			}
			return (TSaisieRecCde)((_flag) & 7);
		}

		/// <summary>
		/// The low three bits are cleared before the value is added, so the addition sets them when
		/// the value fits in 0 to 7. For example, flag 13 with value 2 gives (13 &amp; ~7) + 2 =
		/// 10, and the upper bits are kept.
		/// </summary>
		public void SetSaisieRecCde(TSaisieRecCde SaisieRecCde)
		{
			foreach (TClassTable Entete in _Entete)
			{
				Entete["flag"] = (((int)Entete["flag"]) & ~7) + (int)SaisieRecCde;
			}
			_flag = ((_flag) & ~7) + (int)SaisieRecCde;
		}

		/// <summary>
		/// Ajoute une entete pour son magasin, si cela existe deja alors retourne le MagicNumber de celle-ci
		/// </summary>
		public Replication.MagicNumber AddEntete(long No_Magasin,long? No_Entcde = null)
		{
            // The lock on this keeps the check and the insertion into _DicEntMagasin from
            // interleaving. A store that already has a header gets its MagicNumber back unchanged.
            lock ( this )
            {
                if (_DicEntMagasin.ContainsKey(No_Magasin)) { return _DicEntMagasin[No_Magasin].MagicNumber; };
                AutoMulti autoMulti = null;
                long? entMulti = null;

                // Only the first header is examined. Its AutoMulti calculator and its entmulti
                // value are reused, so all headers share one AutoMulti instance and one entmulti.
                foreach (TClassTable eTableEnt in _Entete)
                {
                    foreach (AutoCalCul ac in eTableEnt.AutoCalCuls)
                    {
                        if (ac is AutoMulti)
                        {
                            autoMulti = ac as AutoMulti;
                            break;
                        }
                    }
                    entMulti = (long?)eTableEnt["entmulti"];
                    break;
                }

                if (autoMulti == null)
                {
                    // When there is no header yet, or the first one has no AutoMulti, a new one is
                    // created on the "entmulti" column.
                    autoMulti = new AutoMulti("entmulti");
                }

                TClassTable Entete = _Entete.AddNewClassTable();
                Entete.AddAutoCalcul(autoMulti);

                // The new header takes its store number, then the mirrored field values, with
                // date_ent cut to the date. Its maj is Create.
                Entete["no_magasin"] = No_Magasin;

                Entete["entmulti"] = entMulti;
                Entete["no_entech"] = _No_Entech;
                Entete["no_collection"] = _No_Collection;
                Entete["libelle"] = _Libelle;
                Entete["tag"] = _Tag;
                Entete["date_ent"] = _DateEnt.Date;
                Entete["no_collection"] = _No_Collection;
                Entete["no_double_monnaie"] = _No_Double_Monnaie;
                Entete["no_fournisseur"] = _No_Fournisseur;
                Entete["multi"] = _Multi;
                Entete["parite"] = _Parite;
                Entete["frais"] = _Frais;
                Entete["coef_pa"] = _Coef_Pa;
                Entete["flag_type"] = _Flag_Type;
                Entete["flag"] = _flag;
                Entete["no_entcde"] = No_Entcde;
                Entete["maj"] = (int)OpMaj.Create;

                // Registering the header under its store is what makes later calls for the same
                // store return this header.
                _DicEntMagasin.Add(No_Magasin, Entete);

                return Entete.MagicNumber;
            }
        }

		/// <summary>
		/// Headers are added for stores that lack one. When a model is loaded, a line is created
		/// for each of its critmods in that store. Headers for stores not in the list are then
		/// removed, except headers that have a primary key, which are kept.
		/// </summary>
		public void SetAllMagasin(ContexteMetier ContexteMetier, List<long> No_Magasins, long? No_Entcde = null)
		{
			//ajout des entete magasin manquantes
			foreach (long No_Magasin in No_Magasins)
			{
				if (!_DicEntMagasin.ContainsKey(No_Magasin))
				{
					AddEntete(No_Magasin, No_Entcde);

					if (null!= MetierModele)
					{
						foreach (MetierModele.CritMod c in MetierModele.GetCritMods())
						{

							GetAddLignes(ContexteMetier, c.No_CritMod, No_Magasin);
						}
					}
				}
			}

			//suppression des entete en trop
			List<long> oldMagEntcdess = new List<long>();
			// Removals are collected and applied after the loop, because removing from a
			// Dictionary while enumerating it throws InvalidOperationException.
			foreach (KeyValuePair<long, TClassTable> pair in _DicEntMagasin)
			{
				if ( !No_Magasins.Contains(pair.Key) && !pair.Value.IsPrimaryKey)
				{
					_Entete.Remove(pair.Value);
					oldMagEntcdess.Add(pair.Key);
				}
			}

			foreach (long mag in oldMagEntcdess)
			{
				_DicEntMagasin.Remove(mag);
				// The store's line index is dropped together with its header.
				_DicLigneMagCrit.Remove(mag);
			}
		}

		/// <summary>
		/// Moves the header to the new store key and updates its no_magasin; nothing happens when
		/// the old store has no header.
		/// </summary>
		private void ChangeMagasin(long no_oldmagasin, long no_newmagasin)
		{
			if (_DicEntMagasin.ContainsKey(no_oldmagasin))
			{
				TClassTable _Table = _DicEntMagasin[no_oldmagasin];
				_DicEntMagasin.Remove(no_oldmagasin);
				_Table["no_magasin"] = no_newmagasin;
				_DicEntMagasin.Add(no_newmagasin, _Table);
			}
		}

		public List<long> GetNoEntetes()
		{
			return _Entete.PrimaryKeys;
		}

		/// <summary>
		/// Returns the distinct store numbers in header order and skips null values.
		/// </summary>
		public List<long> Magasins()
		{
			List<long> magasins = new List<long>();

			foreach (TClassTable Entete in _Entete)
			{
                long? no_magasin = (long?)Entete["no_magasin"];
                if (no_magasin.HasValue && !magasins.Contains(no_magasin.Value) )
                {
                    magasins.Add(no_magasin.Value);
                }
			}
			return magasins;
		}

		/// <summary>
		/// For a Cde entry each header adds pa minus patheo_ann; otherwise it adds pa. For example,
		/// pa 100 and 50 with patheo_ann 10 and 0 give 140 for Cde and 150 otherwise.
		/// </summary>
		public decimal GetFullPaHT()
		{
			decimal paht = 0m;

			foreach (TClassTable Entete in _Entete)
			{
				if ( _TypeEntrer == TypeEntrer.Cde)
				{
					paht += ((decimal)Entete["pa"]) - ((decimal)Entete["patheo_ann"]);
				}
				else
				{
					paht += (decimal)Entete["pa"];
				}
			}
			return paht;
		}

		public decimal GetFullPvHT()
		{
			decimal pvht = 0m;

			foreach (TClassTable Entete in _Entete)
			{
				pvht += (decimal)Entete["pvht"];
			}
			return pvht;
		}

		public decimal GetFullPv()
		{
			decimal pv = 0m;

			foreach (TClassTable Entete in _Entete)
			{
				pv += (decimal)Entete["pv"];
			}
			return pv;
		}

        /// <summary>
        /// When GenerationRefCode is on, closing is refused (false) if any model or critmod reached
        /// through these headers' lines has a null coderef.
        /// </summary>
        public bool Cloture(ContexteMetier ContexteMetier)
        {
	        if (ContexteMetier.UserParams.LocalComportement.GenerationRefCode)
	        {
		        List<long> lnoentete = GetNoEntetes();
		        if (Convert.ToInt64(ContexteMetier.SQLReader($@"SELECT count(*) 
                                                                                   FROM modele as m
                                                                                   LEFT JOIN critmod as c USING(no_modele)
                                                                                   LEFT JOIN lig{TypeText} USING(no_critmod)
                                                                                   WHERE no_ent{TypeText} IN({StringSQL.GenerationIN(lnoentete)}) and (m.coderef is null or c.coderef is null)")) > 0)
		        {
			        return false;
		        }
	        }

	        // Instructions are grouped by store so that each store gets one replication job.
	        Dictionary<long, Instructions> drepin = new Dictionary<long, Instructions>();
	        foreach (TClassTable Entete in _Entete)
	        {
		        // Headers marked Delete and headers without a primary key are not sent.
		        if ((OpMaj)Entete["maj"] != OpMaj.Delete && Entete.IsPrimaryKey)
		        {
			        long? no_entete = Entete.PrimaryKey;
			        // Only headers whose key has its low 14 bits (mask 16383) equal to NUR are
			        // sent. For example, key 16385 gives 1.
			        if ((no_entete & 16383) == ContexteMetier.NUR)
			        {
				        long no_magasin = (long)Entete["no_magasin"];

				        // maj is written with the CdeCli value, or with CdeFourn when the header
				        // date is after today.
				        TypeMvt type = TypeMvt.CdeCli;
				        if (((DateTime)Entete["date_ent"]).Date > DateTime.Now.Date)
					        type = TypeMvt.CdeFourn;

				        if (!drepin.ContainsKey(no_magasin))
				        {
					        drepin.Add(no_magasin, new Instructions());
				        }

				        drepin[no_magasin].Add(new Replication.InsUpdateMagic("ent" + TypeText, new Replication.Field[]
							{new Replication.Field("maj", (int)type)}, Entete.GetMagicField("no_ent" + TypeText)));
			        }
		        }
	        }

	        // All stores are sent inside one transaction. A CancelException rolls back and returns
	        // false; any other exception rolls back and is rethrown.
	        ContexteMetier.Transaction(true);
	        try
	        {
		        foreach (KeyValuePair<long, Instructions> pair in drepin)
		        {
			        if (pair.Value.Count > 0)
			        {
				        // Each job goes to the store given by its number as a string.
				        ContexteMetier.SendToReplicateur(pair.Value, GetRepPriorities(), JobTypes.Execute,
					        new string[1] {pair.Key.ToString()});
			        }
		        }
		        ContexteMetier.Commit();
	        }
	        catch (CancelException)
	        {
		        ContexteMetier.RollBack();
		        return false;
	        }
	        catch
	        {
		        ContexteMetier.RollBack();
		        throw;
	        }

	        return true;
        }
        #endregion

        #region Monnaies

        protected MetierMonnaiesParites RetourMonnaiesMagasin(ContexteMetier ContexteMetier, string No_Magasin)
		{
			// Convert.ToInt64 throws FormatException on a non-numeric store string.
			return RetourMonnaiesMagasin(ContexteMetier, Convert.ToInt64(No_Magasin));
		}

		/// <summary>
		/// Returns the cached parities from _MagMonnaies when present. Otherwise it reads the
		/// store's currency and loads its parities at the current time, without adding them to the
		/// cache.
		/// </summary>
		protected MetierMonnaiesParites RetourMonnaiesMagasin(ContexteMetier ContexteMetier, long No_Magasin)
		{
			if (this._MagMonnaies.ContainsKey(No_Magasin))
			{
				return this._MagMonnaies[No_Magasin];
			}

			long psNumero = (long)ContexteMetier.SQLReader($"SELECT m.no_monnaies FROM magasin AS m WHERE m.no_magasin = '{No_Magasin}'");
			return MetierMonnaiesParites.LoadFromParite(ContexteMetier, psNumero, DateTime.Now);
		}

		/// <summary>
		/// Sets the double currency and multi on every header. Then each header's parite is the
		/// ToConvert result of 1 from its store's currency toward the given one, with TailleDecimal
		/// decimals.
		/// </summary>
		public void SetDoubleMonnaie(ContexteMetier ContexteMetier, MetierMonnaiesParites MetierMonnaiesParites)
		{
			this.SetAllNoDoubleMonnaie(MetierMonnaiesParites.GetPariteNoMonnaies());
			this.SetAllMulti(true);
			foreach (TClassTable eTableEnt in _Entete)
			{
				MetierMonnaiesParites metierBaseMonnaiesParitesMag = this.RetourMonnaiesMagasin(ContexteMetier, (long)eTableEnt["no_magasin"]);
				eTableEnt["parite"] = metierBaseMonnaiesParitesMag.ToConvert(1m, MetierMonnaiesParites, ContexteMetier.UserParams.LocalComportement.TailleDecimal);
			}
		}

		#endregion

		#region Table de saisie

        /// <summary>
        /// No field mirrors action, so headers added later do not get it.
        /// </summary>
        public void SetAction(bool Action)
        {
            foreach (TClassTable Entete in _Entete)
            {
                Entete["action"] = Action;
            }
        }

		/// <summary>
		/// With a store, only that store's lines are scanned; otherwise the lines of each header's
		/// store are scanned. A given No_LigCde overrides No_Critmod, and with neither filter every
		/// line is returned, each wrapped in a new Ligne.
		/// </summary>
		public List<Ligne> GetLignes(long? No_Magasin = null, long? No_Critmod = null, long? No_LigCde = null)
		{
			List<Ligne> list = new List<Ligne>();

			if (No_Magasin != null)
			{
				if( _DicLigneMagCrit.ContainsKey((No_Magasin.Value)))
				{
					foreach (TClassTable table in _DicLigneMagCrit[No_Magasin.Value].Values)
					{
						if (No_LigCde != null)
						{
							if (No_LigCde == (long?)table["no_ligcde"])
							{
								list.Add(new Ligne( table,this));
							}
						}
						else
						{
							if (No_Critmod != null)
							{
								if (No_Critmod != (long?)table["no_critmod"])
								{
									continue;
								}
							}
							list.Add(new Ligne( table, this));
						}
					}
				}
			}
			else
			{
				foreach (TClassTable Entete in _Entete)
				{
					// The cast throws if a header has a null no_magasin.
					long mag = (long)Entete["no_magasin"];
					if (_DicLigneMagCrit.ContainsKey(mag))
					{
						foreach (TClassTable table in _DicLigneMagCrit[mag].Values)
						{
							if (No_LigCde != null)
							{
								if (No_LigCde == (long?)table["no_ligcde"])
								{
									list.Add(new Ligne(table, this));
								}
							}
							else
							{
								if (No_Critmod != null)
								{
									if (No_Critmod != (long?)table["no_critmod"])
									{
										continue;
									}
								}
								list.Add(new Ligne(table, this));
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// A line is created only when the filter finds none, and then the filter runs again.
		/// AddLigneCde is used when No_LigCde is given, AddLigne with the critmod otherwise;
		/// No_Magasin is not passed to either.
		/// </summary>
		public List<Ligne> GetAddLignes(ContexteMetier ContexteMetier, long? No_Critmod, long? No_Magasin = null, long? No_LigCde = null)
		{
			if (GetLignes(No_Magasin, No_Critmod, No_LigCde).Count == 0)
			{
				if (No_LigCde != null)
				{
					AddLigneCde(ContexteMetier, No_LigCde);
				}
				else
				{
					AddLigne(ContexteMetier, null, No_Critmod);
				}
			}
			return GetLignes(No_Magasin, No_Critmod, No_LigCde);
		}

		#endregion

		#region ligne multiple

		/// <summary>
		/// Clears the lines, then reads from the database, for each keyed header, the lines whose
		/// ligmulti matches. The loaded lines are kept by store and critmod, and only the first
		/// line of each critmod is indexed.
		/// </summary>
		public List<Ligne> LoadLigMulti( ContexteMetier ContexteMetier, long LigMulti , bool ForceALL = true)
		{
			ResetLigne(false);
			List<Ligne> list = new List<Ligne>();
			Dictionary<long, Dictionary<long, TClassTable>> _LoadLines = new Dictionary<long, Dictionary<long, TClassTable>>();
			foreach (TClassTable Entete in _Entete)
			{
				if (Entete.IsPrimaryKey)
				{
					long mag = (long)Entete["no_magasin"];
					if (!_LoadLines.ContainsKey(mag))
					{
						_LoadLines.Add(mag, new Dictionary<long, TClassTable>());
					}

					TClassTables _Lignes = Entete.GetTables("lig" + TypeText);
					_Lignes.TypeRW = TypeRW.Read;
					// The filter is built by string formatting with LigMulti and the header's
					// no_ent value inserted.
					_Lignes.Read(ContexteMetier,
						new ChampWhere("lig" + TypeText,
							string.Format("lig{0}.ligmulti = '{1}' and lig{0}.no_ent{0} = {2}", TypeText, LigMulti,
								Entete["no_ent" + TypeText])));

					foreach (TClassTable eLigne in _Lignes)
					{
						list.Add(new Ligne(eLigne, this));
						long no_critmod = (long)eLigne["no_critmod"];
						if (!_LoadLines[mag].ContainsKey(no_critmod))
						{
							_LoadLines[mag].Add(no_critmod, eLigne);
						}
					}
				}
			}

			// When lines were found, all critmods are loaded from the first line's critmod. Each
			// model critmod is then linked to its loaded line: the CritMod is stored under
			// "metiermodele.critmod" and the line is indexed by MagicCritMod, with existing
			// entries left as they are.
			if (list.Count > 0)
			{
				if (list[0].No_CritMod.HasValue)
				{
					LoadCritmodAll(ContexteMetier, list[0].No_CritMod.Value);
				}

				//mise en place des links pour les modeles de critode
				foreach (MetierModele.CritMod c in _MetierModele.GetCritMods())
				{
					foreach (KeyValuePair<long, Dictionary<long, TClassTable>> pair in _LoadLines)
					{
						if (!_DicLigneMagCrit.ContainsKey(pair.Key))
						{
							_DicLigneMagCrit.Add(pair.Key, new Dictionary<MagicNumber, TClassTable>());
						}

						if (pair.Value.ContainsKey(c.No_CritMod.Value) && !_DicLigneMagCrit[pair.Key].ContainsKey(c.MagicCritMod))
						{
							pair.Value[c.No_CritMod.Value]["metiermodele.critmod"] = c;
							_DicLigneMagCrit[pair.Key].Add(c.MagicCritMod, pair.Value[c.No_CritMod.Value]);
						}
					}
				}
				// Outside Cde entries, the first line's order line is synced through _SymcCommand.
				if (_TypeEntrer != TypeEntrer.Cde)
				{
					if (list[0].No_LigCde.HasValue)
					{
						_SymcCommand(ContexteMetier, list[0].No_LigCde.Value);
					}
				}
			}
			else
			{
				// With no line found, the model is reset.
				RazModele();
			}

			// With ForceALL, the returned list is replaced by the result of AddNewLigne, which
			// then goes through AllTaille.
			if(ForceALL)
			{
				list = AddNewLigne();
				AllTaille(ContexteMetier, list, false);
			}
			return list;
		}

        #endregion
    }
}
