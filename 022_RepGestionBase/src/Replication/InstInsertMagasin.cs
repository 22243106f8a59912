using System;
using System.Data;
using logger;
using RepCommon;
using RepGestionBase;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Permet d'insérer un magasin, en l'associant a un depot associé a la condition code_depot = code_magasin sans le faire par le nécessaire sql.
	/// </summary>
	public class InstInsertMagasin : InsInsertMagic
	{
		/// <summary>
		/// Constructeur par défaut pour le caniche.
		/// </summary>
		public InstInsertMagasin()
		{
		}
		/// <summary>
		/// Constructeur d'insertion de fields
		/// </summary>
		/// <param name="fields"> </param>
		public InstInsertMagasin(Field[] fields) : base("magasin", fields) { }
		/// <summary>
		/// Constructeur d'insertion de fields
		/// </summary>
		/// <param name="fields"> </param>
		public InstInsertMagasin(Fields fields) : base("magasin", fields) { }
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);

			//gestion de la licence
			int magasinlauto = _Operation._Environment.Daemon.Licence.Magasins;
			// A null code converts to 0, and a non-numeric one throws.
			int code_magasin = Convert.ToInt32(Fields.ValeurChamp("code_magasin"));
			// A licence value of 1 forbids the store with code 0.
			if (magasinlauto == 1 && code_magasin == 0)
				throw new UEG_Exception((int)eRepGestionBase.InsertCodeMagasinInterdit);
			if (code_magasin != 0)
			{
				IDbCommand command = _Operation._SqlConnection.CreateCommand();
				// Only stores with a non-zero code count, and only if they are not quarantined or
				// were quarantined less than a day ago. With Magasins = 3 and three stores
				// counted, the insert is refused.
				command.CommandText = "SELECT count(*) FROM magasin WHERE code_magasin != 0 and (quarantaine = 0 or (quarantaine = 1 and (t_lastmodif + interval '1 day') >  now()))";
				if (Convert.ToInt32(command.ExecuteScalar()) >= magasinlauto)
					throw new UEG_Exception((int)eRepGestionBase.LicenceNombreValueSupDepasse);
			}
			string codedepot = Fields.ValeurChampNull("code_depot");
			// A NullMagic depot is left as is. Any other depot code is mapped to the local
			// internal number of the magasin table, and the mapped value is added as code_depot.
			if (codedepot != null && codedepot != MagicNumber.NullMagic)
			{
				string NoInterneDepot = _ReturnRNoInterne("no_magasin", codedepot, "magasin", null);
				Fields.Add(new Field("code_depot", NoInterneDepot));
			}
			base._WriteSql(Operation, Version, NoReturns);
		}
	}
}
