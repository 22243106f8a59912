/*
 * Lists the EDI norm choices, each paired with a display label held in a DescriptionAttribute.
 */
using System.ComponentModel;

namespace mellaNia.Common
{
    public enum NormeEDI
    {
        [Description("Aucune")]Aucune,
        [Description("Eancom D96A")]Eancom_D96A,
        [Description("GS1 Xml(Non supporté)")]GS1_Xml,
        [Description("Eancom D96A par linéarisation")]Eancom_D96A_Ligne,
    };
}
