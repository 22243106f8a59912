// Additions for 015 to the replacement of the product's RepCommon library (not in this repository): display formats of a search result.
using System;
using System.Collections.Generic;
using TemplateObjet.ParamsControl;

namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
        /// <summary>Valeur d'énumération affichée par sa description.</summary>
        public static string PEnum(IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            return Reader[0] is Enum ? TemplateObjet.EnumDescription.ReturnDescription((Enum)Reader[0]) : Convert.ToString(Reader[0]);
        }

        /// <summary>Sous-famille : « code libellé ».</summary>
        public static string PSousFamille(IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader) { return PMagasin(UserParams, Donnee, Reader); }

        /// <summary>Vendeur : « code nom prénom ».</summary>
        public static string NomVendeur(IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader) { return PMagasin(UserParams, Donnee, Reader); }

        /// <summary>Membre d'un foyer : « nom prénom ».</summary>
        public static string PMembre(IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader) { return PMagasin(UserParams, Donnee, Reader); }
    }
}
