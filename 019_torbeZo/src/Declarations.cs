// Espaces de noms importés par les fichiers de 019 dont les bibliothèques ne tiennent rien que 019 utilise.
global using Constantes = RepCommon.Constantes;

namespace RepMetier.TBase { }
namespace RepCommon.Formats { }
namespace RepCommon.TypeFilters { }
namespace RepGestionBase.Tools { }
namespace ModReg { }
namespace hCaisse { }
namespace torbeZoCommonsClass { }
namespace torbeZo._ParamCarteDetenteur { }
namespace ralrifen_CommonsClass._Declaration { }

namespace torbeZo
{
    /// <summary>Rôle d'un sélecteur d'articles d'un type de carte (colonne selecteur.type).</summary>
    public enum TypeSelecteur { Inclure = 0, Achat = 2 }
}
