using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace RepGestionBase.Utilitaire.IMessage
{

	/// <summary>Priority values of mail messages.</summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
	public enum IMailPriorities
	{
        /// <summary>High priority.</summary>
	    [Description("Haute")]	  High = 10,
        /// <summary>Medium priority.</summary>
	    [Description("Moyenne")]	  Medium = 50,
        /// <summary>Low priority.</summary>
	    [Description("Basse")]	  Low = 90,
        /// <summary>Critical priority.</summary>
	    [Description("Critique")]	  CRITICAL = 0
	}
}
