/*
 * Computes identifiers whose low 14 bits carry the NUR and whose higher part rises in steps of
 * 16384. The first value per table, NUR and licence comes from SQL; later ones come from a static
 * cache.
 */
using System;
using System.Data.Common;
using logger;
using System.Collections.Generic;
using RepCommon;
using TemplateObjet.API;


namespace RepGestionBase.Replication
{
	[Serializable]
	public class AutoMulti : AutoCalCul
	{
		#region Constructeurs
		public AutoMulti()
			: base(true)
		{
		}

		public AutoMulti(string ChampAutoCalcul)
			: this()
		{
			_ChampAutoCalcul = ChampAutoCalcul;
		}
		#endregion

		protected internal override void CalCul(InstructionInsert InstructionInsert, NoReturns NoReturns, Dictionary<uint, NoReturns.IDRetour> DicMagic)
		{
			// Keeps rows whose low bits equal the NUR and adds 16384 + NUR to their highest upper
			// part. Example: NUR 3 with highest value 32771 gives 32768 + 16387 = 49155; with no
			// matching row, 16387.
			SetSQLAutoCalcul(String.Format("SELECT CASE WHEN max({2} & ~{0}) + {3} is null THEN {1} ELSE max({2} & ~{0})+ {1} END FROM {4} WHERE ({2} & {0} = {3})", 
				16384L - 1, 16384L + InstructionInsert.NUR,
				_ChampAutoCalcul, InstructionInsert.NUR,
				InstructionInsert.Table), InstructionInsert.Table);

			base.CalCul(InstructionInsert, NoReturns, DicMagic);
		}

		private static readonly Object ObjSync = new Object();
		private static Dictionary<string, long> _MaxMulti = new Dictionary<string, long>();
		
		protected override String CalculChampAuto(InstructionInsert InstructionInsert)
		{
			lock (ObjSync)
			{
				string tmp = string.Format("{0}-{1}-{2}", InstructionInsert.Table, InstructionInsert.NUR, InstructionInsert._Operation._Environment.Daemon.Licence.LicenceID);
				if (!_MaxMulti.ContainsKey(tmp))
				{
					string Val = base.CalculChampAuto(InstructionInsert);
					_MaxMulti.Add(tmp, Convert.ToInt64(Val));
					return Val;
				}
				else
				{
					//On rajoute 16384
					long Val = _MaxMulti[tmp] + 16384;
					// Adding 16384 to the cached value keeps the NUR in the low bits without
					// another query.
					_MaxMulti[tmp] = Val;
					return Val.ToString();
				}

			}
		}

        public static void ClearBuffer()
        {
            lock (ObjSync)
            {
                _MaxMulti.Clear();
            }
        }
	}
}
