using System.ComponentModel;

namespace GestionVte.RemiseBanque
{
	/// <summary>
	/// The CD description is a composite format string whose {0:d} expects a date, shown short.
	/// </summary>
	enum TypeDonneeBanque
	{
        /// <summary>
        /// CH - Chèques
        /// </summary>
        [Description("CH - Chèques")]
		Cheque = 0,

        /// <summary>
        /// CC - Cartes de crédits
        /// </summary>
        [Description("CC - Cartes de crédits")]
		Carte = 1,

        /// <summary>
        /// CD - Chèques différé : {date de remise}
        /// </summary>
        [Description("CD - Chèques différé : {0:d}")]
        CD = 2
	}
}
