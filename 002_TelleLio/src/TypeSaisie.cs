/*
 * How a value is entered: percentage, fixed amount, or either, each with a display description.
 */
using System.ComponentModel;

namespace TelleLio
{
    public enum TypeSaisie
    {
        [Description("Saisie en pourcentage ou en fixe")]
        PourcentageFixe = 0,
        [Description("Saisie en pourcentage")]
        Pourcentage = 1,
        [Description("Saisie en fixe")]
        Fixe = 2
    }
}
