using System.ComponentModel;

namespace RepGestionBase.Utilitaire
{
	/// <summary>Indique le type d'une ligne d'exception.</summary>
	public enum Typeligne
	{
		[Description("Information")]    	    	Information = 0,
		Info = Information,
		[Description("Alerte")]             	 	Warning,
		[Description("Erreur")]        	        	Erreur,
	    [Description("Erreur critique")]    	 	Critique,
	    /// <summary>Lignes d'un compte rendu de bon : entête (code inconnu) et ligne d'article.</summary>
	    [Description("Entête")]                 	Entete,
	    [Description("Ligne")]                  	Ligne,
	    /// <summary>
	    /// Max is 63 (1+2+4+8+16+32), above every real severity (0 to 3), and has an empty
	    /// description.
	    /// </summary>
	    [Description("")]                         	Max = 1+2+4+8+16+32
	}
}
