/*
 * Writes a detplan row as an insert-or-update. It builds an equality condition from every field
 * whose name starts with "no_" and counts the detplan rows that match. With no match it runs the
 * base insert; otherwise it hands the same fields to an InstructionUpdateWithCondition keyed on
 * those "no_" fields.
 */
using System;
using RepGestionSQL;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Description résumée de IUDetPlan.
	/// </summary>
	public class IUDetPlan : InstructionInsert
	{
		public IUDetPlan() : base() {}
		public IUDetPlan(Field[] fields) : base("detplan",fields) {}
		public IUDetPlan(Fields fields) : base("detplan",fields) {}
		protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);
			NoReturn rvl = new NoReturn(this, this.Table);

			string DoUpdate = "";
            foreach (Field f in Fields)
                if (f.Champ.Substring(0, 3).ToLower() == "no_")
                    DoUpdate += String.Format(" AND {0} = '{1}'", f.Champ, (f.Value ?? "").Replace("'", "''"));
			// When no field name starts with "no_", neither the insert nor the update runs, and
			// only the NoReturn is recorded.
			if (DoUpdate.Length > 0) {
				// Strips the leading " AND " (five characters), e.g. " AND no_a = '1' AND no_b =
				// '2'" becomes "no_a = '1' AND no_b = '2'".
				DoUpdate = DoUpdate.Substring(5);
				System.Data.IDbCommand cmd = _Operation._SqlConnection.CreateCommand();
				cmd.CommandText = "SELECT COUNT(*) FROM detplan WHERE " + DoUpdate;
				if (Convert.ToInt32(cmd.ExecuteScalar())==0) {
					base._WriteSql(Operation,Version,NoReturns);
				} else {
					Fields fconditions = new Fields();
					DoUpdate = "";
					int i = 0;
                    foreach (Field f in Fields)
                        if (f.Champ.Substring(0, 3).ToLower() == "no_")
						{
							// Uses {0}, {1}… placeholders numbered in the same order as the fields
							// added to fconditions.
							DoUpdate += String.Format(" AND {0} = '{1}'", f.Champ, "{"+i+"}");
							i++;
							fconditions.Add(f);
						}
					DoUpdate = DoUpdate.Substring(5);
					InstructionUpdateWithCondition InstUpdate = new InstructionUpdateWithCondition(_Table, Fields.ToArray(), DoUpdate, fconditions.ToArray());
					InstUpdate.NewIdReplicateur();
					InstUpdate._WriteSql(Operation,Version,NoReturns);
				}
			}
			NoReturns.Add(rvl);
		}
	}
}
