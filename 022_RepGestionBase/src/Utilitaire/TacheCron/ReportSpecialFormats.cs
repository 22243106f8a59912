using System.ComponentModel;

namespace RepGestionBase.Utilitaire.TacheCron
{
	/// <summary>Special output formats of reports.</summary>
	public enum ReportSpecialFormats
	{
        /// <summary>Standard user format.</summary>
		[Description("Standard")]			Standard		= 0,
        /// <summary>Format for iPhone.</summary>
		[Description("Optimisé iPhone")]	iPhone			= 1
	}
}
