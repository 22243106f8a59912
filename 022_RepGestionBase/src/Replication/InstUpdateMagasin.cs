/*
 * Update that first replaces a code_depot value with the store number found in the magasin table,
 * then runs the normal update.
 */
using System;
using System.Data.Common;
using System.Xml.Serialization;
using NetworkLayer;
using RepCommon;
using logger;


namespace RepGestionBase.Replication
{
	/// <summary>
	/// Requête de mise à jour d'une ligne
	/// </summary>
	public class InstUpdateMagasin : InstructionUpdate
	{
		
		#region Constructeurs
		public InstUpdateMagasin()
		{
		}

		public InstUpdateMagasin(String table, Field[] fields, String No_Interne)
			: base(table, fields, No_Interne)
		{
		}

		public InstUpdateMagasin(String table, Fields fields, String No_Interne)
			: base(table, fields, No_Interne)
		{
		}

		#endregion

		#region Méthodes

		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);

			string Code_Depot = Fields.ValeurChampNull("code_depot");
			// Skipped when the field is absent or holds "%nil%". Otherwise a code_depot field is
			// added with the value _ReturnRNoInterne returns for magasin and no_magasin, and the
			// base update runs with the amended fields.
			if (Code_Depot != null && Code_Depot != "%nil%")
			{
				string No_Magasin = _ReturnRNoInterne("magasin", Code_Depot, "no_magasin", null);
				Fields.Add(new Field("code_depot", No_Magasin));
			}

			base._WriteSql(Operation, Version, NoReturns);
		}

		#endregion
		
	}

}
