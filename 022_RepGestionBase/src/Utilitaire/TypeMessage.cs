namespace RepGestionBase.Utilitaire
{
	/// <summary>Les types de messages.</summary>
	public enum TypeMessage
	{
		/// <summary>
		/// Only String is pinned to 0; the others follow implicitly (1, 2, 3), so inserting a
		/// member shifts every later value.
		/// </summary>
		String = 0,
		Debit,
		Login,
		Maintenance,
	}
}
