/*
 * Generates the next barcode for a code row from a mask. CalCul expands the mask for the current
 * NUR and derives the step, length, check pattern and bounds. It then hands base a SQL query for
 * the highest existing code of the configured types inside those bounds. CalculChampAuto takes
 * that value, or a larger one from the maxcodebarre table, adds the step and records the result.
 * The last code per mask, NUR, first type and licence is kept in a static cache under a shared
 * lock, so later inserts count on from memory until ClearBuffer empties it.
 */
using System;
using logger;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RepCommon;
using TemplateObjet.API;

namespace RepGestionBase.Replication
{
	[Serializable]
	public class AutoCodeBarres : AutoCalCul
	{
		/// <summary>
		/// Set when the mask holds &lt;key&gt;; makes CalculChampAuto drop the last digit and
		/// rebuild it through Ean13.CalculEan.
		/// </summary>
		private bool _Key;
		private static object ObjSync = new object();
	    /// <summary>
	    /// Last code handed out per mask, NUR, first code type and licence; shared by all instances
	    /// and guarded by ObjSync.
	    /// </summary>
	    private static Dictionary<string, string> _MaxCodeBarre = new Dictionary<string, string>();


		[System.Xml.Serialization.XmlAttribute("Masque")]
		public string Masque
		{
			get { return _Masque; }
			set { _Masque = value; }
		}

        public List<TTypeDeCode> TypeDeCode
		{
			get { return _TypeDeCode; }
			set { _TypeDeCode = value; }
		}

		private string _ControlFormat;

		/// <summary>
		/// Step added to the previous code: 1, multiplied by 10 for each mask character to the
		/// right of the last free position.
		/// </summary>
		private decimal _Cpt = 1;
		private int _TailleCode = 13;
		protected List<TTypeDeCode> _TypeDeCode = new List<TTypeDeCode>();
		protected string _Masque = "";

		public AutoCodeBarres()
			: base(false)
		{
		}

		public AutoCodeBarres(string Masque, params TTypeDeCode[] typeDeCode)
			: this()
		{
			_ChampAutoCalcul = "code";

			_Masque = Masque;
			foreach (TTypeDeCode t in typeDeCode)
				_TypeDeCode.Add(t);

		}

		protected internal override void CalCul(InstructionInsert InstructionInsert, NoReturns NoReturns, Dictionary<uint, NoReturns.IDRetour> DicMagic)
		{
			// The mask is lowercased first so the tags match in any case. Example: "20<id>______"
			// with NUR 5 gives "200005______".
			string TmpMasque = _Masque.ToLower().Replace("<id>", string.Format("{0:0000}", InstructionInsert.NUR));

			int IndexKey = TmpMasque.IndexOf("<key>");
			if (IndexKey >= 0)
			{
				_Key = true;
				TmpMasque = TmpMasque.Replace("<key>", "_");
			}

			_Cpt = 1;
			// Counts characters after the last '_'. For "2000____00" the two trailing zeros give
			// _Cpt = 100, and a mask ending in '_' keeps 1. Index 0 is never examined.
			for (int i = TmpMasque.Length - 1; i > 0; i--)
			{
				if (TmpMasque[i] == '_')
					break;
				_Cpt = _Cpt * 10;
			}
			_TailleCode = TmpMasque.Length;

			// Regex for computed codes: each free position becomes '.', and leading zeros are
			// removed to match the zero-trimmed codes it is tested against.
			_ControlFormat = TmpMasque.Replace('_', '.').TrimStart(new char[] { '0' });
			string MinCode = TmpMasque.Replace('_', '0');

			string WhereType = "";
			foreach (TTypeDeCode t in _TypeDeCode)
				WhereType += String.Format(" OR c.type = '{0}'", (int)t);

			// Drops the leading " OR"; with no code types the string is empty and Substring
			// throws.
			WhereType = WhereType.Substring(3);

            // The upper bound is the mask with free positions at 9 and the lower bound with them
            // at 0, so the query returns the highest code of these types in range, or the lower
            // bound when none exists.
            SetSQLAutoCalcul(string.Format("SELECT GREATEST(COALESCE(MAX(CAST(c.code AS numeric)), '{1}'), '{1}') FROM code AS c WHERE ({2}) AND CAST(c.code AS numeric) < '{0}'",
				TmpMasque.Trim().TrimStart(new char[] { '0' }).Replace('_', '9'), MinCode.Trim().TrimStart(new char[] { '0' }),
				WhereType), "code");

			base.CalCul(InstructionInsert, NoReturns, DicMagic);
		}

		protected override string CalculChampAuto(InstructionInsert InstructionInsert)
		{
			lock (ObjSync)
			{
				try
				{
                    // Cache key built on the first code type only; an empty _TypeDeCode throws
                    // here and is rewrapped below.
                    string tmp = string.Format("{0}-{1}-{2}-{3}", _Masque, InstructionInsert.NUR, ((int)_TypeDeCode[0]).ToString(), InstructionInsert._Operation._Environment.Daemon.Licence.LicenceID);

					Regex Ctrl = new Regex(_ControlFormat);

					string Val = "";
					string strMax = "";
                    
                    // On a cache hit neither the query nor maxcodebarre is read. The cached code
                    // is the base and strMax stays "", so EnregistreMaxCode is not asked to
                    // insert.
                    if (!_MaxCodeBarre.ContainsKey(tmp))
					{
                        Val = base.CalculChampAuto(InstructionInsert);
						strMax = CodeMaximum(InstructionInsert);
						if (strMax != null && strMax != "")
						{
							// The maxcodebarre value replaces the query result only when it fits
							// the pattern and is larger. An empty result sets strMax to null,
							// which later requests an insert.
							if (Ctrl.IsMatch(strMax) && Convert.ToDecimal(Val) < Convert.ToDecimal(strMax))
							{
								Val = strMax;
							}
						}
						else
							strMax = null;
					}
					else
						Val = _MaxCodeBarre[tmp];

					string nouvVal = "";
					if (_Key)
					{
						// The last digit is dropped before adding the step, then the number is
						// padded to _TailleCode - 1 digits. Example: 2000050000017 with _Cpt 1
						// gives 200005000001 + 1 = 200005000002.
						decimal temp = Math.Truncate(Convert.ToDecimal(Val) / 10) + _Cpt;
						nouvVal = Ean13.CalculEan(string.Format("{0:d" + (_TailleCode - 1) + "}", Convert.ToInt64(temp))).TrimStart(new char[] { '0' }).Trim();
					}
					else
					{
						decimal temp = Convert.ToDecimal(Val) + _Cpt;
						// Example: 1000000000041 + 1 formatted to 13 digits gives 1000000000042,
						// then leading zeros are trimmed.
						nouvVal = string.Format("{0:d" + _TailleCode + "}", Convert.ToInt64(temp)).TrimStart(new char[] { '0' }).Trim();
					}

					// Checked before recording, so an out-of-pattern value reaches neither the
					// operation's max table nor the cache.
					if (!Ctrl.IsMatch(nouvVal))
					{
						//Pour éviter d'enregistrer le numéro suivant illégal dans la table...
						throw (new UEG_Exception((Int32)TRepGestionBase.ReplicationCalculCodeBarreMasqueIncorrectAprèsModif, new Object[0]));
					}

					EnregistreMaxCode(nouvVal, InstructionInsert, strMax == null);

                    if (!_MaxCodeBarre.ContainsKey(tmp))
                        _MaxCodeBarre.Add(tmp, nouvVal);
                    else
                        _MaxCodeBarre[tmp] = nouvVal;

					return nouvVal;
				}
				catch (Exception ex)
				{
					// Every failure, the pattern error included, is rewrapped as
					// ReplicationErreurAutoCalcul.
					throw (new logger.UEG_Exception(ex, (Int32)TRepGestionBase.ReplicationErreurAutoCalcul, new Object[0]));
				}
			}
		}

        /// <summary>
        /// Calcul le code barre maximum actuel dans la base pour le type en cours
        /// </summary>
        /// <param name="InstructionInsert"></param>
        /// <returns></returns>
        protected string CodeMaximum(InstructionInsert InstructionInsert)
        {
            string QueryString = "";
            try
            {
                System.Data.IDbCommand Command = InstructionInsert._Operation._SqlConnection.CreateCommand();
                QueryString = string.Format("SELECT max_code FROM maxcodebarre WHERE type = '{0}'", (int)_TypeDeCode[0]);
                Command.CommandText = QueryString;
                // A missing row becomes ""; leading zeros are stripped so the value can be tested
                // against the pattern built in CalCul.
                String Max = (string)Command.ExecuteScalar();
                if (Max == null)
                    Max = "";

                Max = Max.TrimStart(new char[] { '0' }).Trim();
                return Max;
            }
            catch (Exception e)
            {
                throw (new UEG_Exception(e, 0, QueryString));
            }
        }

		protected void EnregistreMaxCode(string MaxCode, InstructionInsert InstructionInsert, bool Insert)
		{
			// Keyed by the mask alone: the first call for a mask fixes the type and the Insert
			// flag, and later calls only update Max.
			if (!InstructionInsert._Operation._EspaceOperation._DicInfoCodeMax.ContainsKey(_Masque))
			{
				Operation.InfoTableMax InfoTableMax = new Operation.InfoTableMax();
				InfoTableMax.Max = MaxCode;
				InfoTableMax.Table = "maxcodebarre";
				InfoTableMax.Type = (int)_TypeDeCode[0];
				InfoTableMax.Insert = Insert;
				InstructionInsert._Operation._EspaceOperation._DicInfoCodeMax.Add(_Masque, InfoTableMax);
			}
			else
				InstructionInsert._Operation._EspaceOperation._DicInfoCodeMax[_Masque].Max = MaxCode;
		}

        public static void ClearBuffer()
        {
            lock (ObjSync)
            {
                // Makes the next CalculChampAuto for each key read the database again.
                _MaxCodeBarre.Clear();
            }
        }

	}
}
