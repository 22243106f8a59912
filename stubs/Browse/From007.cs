// Additions for 007 to the replacement of the product's Browse library (not in this repository): a row found by its reference, the column formats of 007's lists (prices, a criterion's levels, amounts in the shop's currency).
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using LoadResources;
using RepCommon;

namespace Browse
{
    public partial class Browse
    {
        /// <summary>Rang de la ligne de cette référence, -1 si la liste ne l'a pas.</summary>
        public int IndexReference(string Reference)
        {
            for (int i = 0; i < Items.Count; i++)
                if (System.Convert.ToString(GetChampDeReference(Items[i])) == Reference) return i;
            return -1;
        }
    }

    public static partial class AutoFormat
    {
        private const FormatHeaderType _Options = FormatHeaderType.HeaderWithPlural | FormatHeaderType.HeaderWithCurrency | FormatHeaderType.CellWithCurrency;

        /// <summary>Formats de 007 ; faux pour un autre type.</summary>
        private static bool _Format007(BrowseColumnHeader Colonne, FormatHeaderType Type, string[] Alias)
        {
            if ((Type & _Options) != 0)
            {
                if ((Type & FormatHeaderType.CellWithCurrency) != 0) Colonne.FormatChamp = ColumnCasing.Money;
                if ((Type & FormatHeaderType.HeaderWithCurrency) != 0) Colonne.Text = Colonne.Text + " (" + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + ")";
                return true;
            }
            switch (Type)
            {
                case FormatHeaderType.Money: Colonne.FormatChamp = ColumnCasing.Money; return true;
                case FormatHeaderType.Left: Colonne.TextAlign = System.Drawing.ContentAlignment.MiddleLeft; return true;
                case FormatHeaderType.PicklistCategory:
                case FormatHeaderType.PicklistSubCategory:
                case FormatHeaderType.PicklistSubSubCategory:
                case FormatHeaderType.PicklistSubSubSubCategory:
                    // Libellé du niveau N du critère (table d'alias Alias, « critmod » sans alias), titre : le nom du niveau.
                    int n = Type - FormatHeaderType.PicklistCategory + 1;
                    string a = Alias.Length > 0 && Alias[0] != "" ? Alias[0] : "critmod";
                    Colonne.ChampSQL = string.Format("(SELECT libelle FROM niveau{0} WHERE no_niveau{0} = {1}.no_niveau{0})", n, a);
                    TemplateObjet.ParamsControl.ParamsComportement c = ((TemplateObjet.ParamsControl.ParamsValues)global::Parametre.CurrentUser.Params).Comportement;
                    string nom = n == 1 ? c.Niveau1 : n == 2 ? c.Niveau2 : n == 3 ? c.Niveau3 : c.Niveau4;
                    Colonne.Text = string.IsNullOrEmpty(nom) ? LoadPack.StringFormat("Niveau {0}", n) : nom;
                    return true;
            }
            return false;
        }
    }
}
