namespace RepGestionBase.Utilitaire.TacheCron
{
	/// <summary>User control used in Cron control, with extra functionalities.</summary>
	public interface ICronConfControl
	{
		/// <summary>Save control info to string</summary>
		string SaveToString();
		/// <summary>Restore control info from string</summary>
		void LoadFromString(string XML);
		/// <summary>Post Data to serv like Profil.</summary>
		void PostData(string NoProfil);
    }
}
