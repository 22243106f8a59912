// Replaces the product's RepSGBD library (not in this repository): error messages of the database access layer.
using System.ComponentModel;

namespace RepSGBD
{
    /// <summary>Messages d'erreur de l'accès à la base.</summary>
    public enum UEG_MSG : uint
    {
        [Description("Paramètre {1} de {0} indéfini")] MSG_VALPARAM_INDEF = 0x1000140,
        [Description("Aucun enregistrement : {0}")] MDG_AUCUN_ENREGISTREMENT = 0x1000141,
        [Description("Erreur de la requête : {0}")] MSG_REQUETE_SUPP = 0x1000142,
    }
}
