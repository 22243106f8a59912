/*
 * Keeps the customer input defaults for the plugin. PlugInfos.SetParamsList registers a "Client"
 * category with its entry options. ApplyParams then copies the stored values into the static
 * OptionClient fields, which the rest of the program reads. The CalculChAuto and Avantage enums
 * define choices whose Description texts are shown to users. The field initializers act only as
 * defaults until ApplyParams runs.
 */
using System.ComponentModel;
using LoadResources;
using PlugIns;
using RepCommon.Formats;
using TemplateObjet.ParamsControl;
using RepGestionBase;

namespace torbeZo
{
    /// <summary>
    /// Process-wide static values, overwritten field by field in ApplyParams.
    /// </summary>
    public class OptionClient
    {
        public static string IdentDefaut = "";
        public static RepCommon.Sexe SexeDefaut = RepCommon.Sexe.Naturel;
        public static TypeMembre TypeMembre = TypeMembre.Caissier;
        public static bool Mailing = true;
        public static RepCommon.TypeClient TypeClient = RepCommon.TypeClient.Unique;
        public static RepCommon.TypeCompte TypeCompte = RepCommon.TypeCompte.Vip_gold;
        /// <summary>
        /// Held as a string, like the value that ApplyParams reads for it.
        /// </summary>
        public static string CarteDefaut = 16384.ToString();
        public static string TypeCode = "299999";
        public static bool SaisieCodeBarre = false;
        public static bool ForceCpVille = false;
    }

    /// <summary>
    /// Values are fixed explicitly at 0 to 2, so the stored numbers keep their meaning.
    /// </summary>
    public enum CalculChAuto
    {
        [Description("Ne pas tenir compte des articles soldés ou en promotions")]
        SansSolde = 0,
        [Description("Tenir compte des articles soldés")]
        AvecSolde = 1,
        [Description("Ne pas tenir compte des articles soldés ou en promotions pour le calcul des bons")]
        SansSoldeMontant = 2,
    }

    #region Enumsoptions
    /// <summary>
    /// Values run Aucun 0, TypeMessage 1, PourcentageTotal 2, PourcentageDebit 3, Montant 4,
    /// SelonArticle 5 and PourcentageProchainDebit 6.
    /// </summary>
    public enum Avantage
    {
        [Description("Aucun")]
        Aucun = 0,
        [Description("Editer un message")]
        TypeMessage = 1,
        [Description("Pourcentage de tous les achats")]
        PourcentageTotal,
        [Description("Pourcentage du débit en cours")]
        PourcentageDebit,
        [Description("Montant fixe")]
        Montant,
        [Description("(Cette option n'est plus supportée) Selon les articles achetés")]
        SelonArticle,
        [Description("Pourcentage du prochain débit")]
        PourcentageProchainDebit,
        /// <summary>
        /// An alias, not a new value: Remise equals PourcentageDebit, so both names map to 3.
        /// </summary>
        Remise = PourcentageDebit,
    }
    #endregion
    #region Construction des paramètres
    public class PlugInfos : Plugin
    {

        protected override string GetName()
        {
            return "torbeZo";
        }

        protected override PluginEntry[] GetEntries()
        {
            // The plugin declares no entry points.
            return new PluginEntry[0];
        }


        /// <summary>
        /// The second argument of each Param is its key, and ApplyParams reads values back under
        /// these same keys. Regroup3 and Regroup4 split the entries into two groups within the
        /// category.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);

            #region Clients
            Params.AddCategory(new ParamCategory("", "Client", LoadPack.Translate("Fichier client"), "clients"));
            Params.AddCategory(new ParamCategory("Client", "OptionsGeneralesSaisiesClient", 1, LoadPack.Translate("Options de saisie par défaut"), ""));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "IdentDefaut", LoadPack.Translate("Titre/Identifiant"), ParamType.String, "M.", ParamLocation.Regroup3, LoadPack.Translate("Indiquez ici le titre par défaut des nouveaux clients")));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "SexeDefaut", LoadPack.Translate("Genre d'un client"), ParamType.Enum, RepCommon.Sexe.Naturel, ParamLocation.Regroup3, LoadPack.Translate("Indiquez ici le sexe par défaut des nouveaux clients")));

            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "ParamsMailing", LoadPack.Translate("Mailing"), ParamType.Bool, true, ParamLocation.Regroup3, LoadPack.Translate("Détermine si les clients doivent être inclus dans les mailings par défaut")));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "TypeCompteDefaut", LoadPack.Translate("Type de compte"), ParamType.Enum, RepCommon.TypeCompte.Vip_gold, ParamLocation.Regroup3, LoadPack.Translate("Indiquez ici le type de compte par défaut des nouveaux clients")));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "TypeCodeBarre", LoadPack.Translate("Type de codes barres"), ParamType.String, "299999", ParamLocation.Regroup4, LoadPack.Translate("Indiquez ici le type de codes barres sur les cartes de fidélité pré-imprimées")));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "SaisieCodeBarre", LoadPack.Translate("Autoriser la saisie du code barres"), ParamType.Bool, false, ParamLocation.Regroup4, LoadPack.Translate("Autoriser la saisie du code barres client lors de sa création")));
            Params.AddParam(new Param("OptionsGeneralesSaisiesClient", "ForceCpVille", LoadPack.Translate("Forcer la saisie d'une ville et d'un code postal sur la fiche client"), ParamType.Bool, false, ParamLocation.Regroup4, LoadPack.Translate("Oblige la saisie d'une ville ou d'un code postal lors de la création ou modification d'un client")));
            #endregion


        }


        /// <summary>
        /// The casts after GetValue throw if a stored value is not of the expected enum type.
        /// </summary>
        public override void ApplyParams(IParamsValues ParamsValues)
        {
            base.ApplyParams(ParamsValues);

            OptionClient.IdentDefaut = ParamsValues.GetString("IdentDefaut");
            OptionClient.SexeDefaut = (RepCommon.Sexe)ParamsValues.GetValue("SexeDefaut");
            OptionClient.TypeMembre = (TypeMembre)ParamsValues.GetValue("ParamsTypeMembre");
            // Must follow the line above, since it pushes the value just read into the parameter
            // behaviour as an int.
            ParamsValues.Comportement.TypeMembre = (int)OptionClient.TypeMembre;
            OptionClient.Mailing = ParamsValues.GetBool("ParamsMailing");
            OptionClient.TypeCompte = (RepCommon.TypeCompte)ParamsValues.GetValue("TypeCompteDefaut");
            OptionClient.CarteDefaut = ParamsValues.GetString("ParamsCarteDefaut");
            OptionClient.TypeCode = ParamsValues.GetString("TypeCodeBarre");
            OptionClient.SaisieCodeBarre = ParamsValues.GetBool("SaisieCodeBarre");
            OptionClient.ForceCpVille = ParamsValues.GetBool("ForceCpVille");
        }

    }
    #endregion
}
