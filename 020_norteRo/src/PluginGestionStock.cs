/*
 * Defines the settings of the stock-management plug-in and turns the saved values into runtime
 * behaviour. SetParamsList first lets the base class register its own entries, then adds a tree of
 * categories and typed parameters. Each parameter has a string key, a default, a location flag and
 * translated texts, and dependencies link detail settings to a boolean switch. ApplyParams also
 * runs the base first, then reads many of those keys back through IParamsValues and copies them,
 * with a few fixes, onto the shared Comportement object. The string keys are the only link between
 * registration and reading, so both sides must spell them the same. GetEntries builds the list of
 * scheduled tasks and the update treatment the plug-in offers.
 */
using System;
using System.Collections.Generic;
using IOLicence;
using LoadResources;
using logger;
using RepGestionBase;
using RepGestionBase.Utilitaire;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using norteRo.GeoLocalisation;
using norteRo.Metier.Mouvement;
using ModeFacturationMembre = norteRo.Metier.Mouvement.MetierFacture.ModeFacturationMembre;
using ModeFacturationTra = norteRo.Metier.Mouvement.MetierFacture.ModeFacturationTra;
using IntervaleFacturation = norteRo.Metier.Mouvement.MetierFacture.IntervaleFacturation;
using PolitiquePrixBoutique = norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixBoutique;
using PolitiquePrixCession = norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixCession;
using PolitiqueDeTransfert = norteRo.Metier.Mouvement.MetierMvt.PolitiqueDeTransfert;
using norteRo.StockMini;
using norteRo.Utilitaire;
using norteRo.Utilitaire.Inventaires;
using ModeFacturationCli = norteRo.Metier.Mouvement.MetierFacture.ModeFacturationMembre;
using PlugIns;
using TemplateObjet.ParamsControl.TypeParametre;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;

namespace norteRo
{
    /// <summary>
    /// Exposes its behaviour only through overrides of Plugin: a name, a parameter schema, a
    /// routine that applies values, and a list of entries. The class declares no fields of its own.
    /// All state it touches lives either in the ParamsSet passed to SetParamsList or in the
    /// Comportement object reached through IParamsValues in ApplyParams.
    /// </summary>
    public class PluginGestionStock : Plugin
    {
        /// <summary>
        /// Returns a literal identifier rather than a translated text, so the Plugin base class
        /// receives the same name whatever the interface language is.
        /// </summary>
        protected override string GetName()
        {
            return "norteRo";
        }

        /// <summary>
        /// Fills Params with every category, parameter and dependency of the plug-in. The base
        /// registration runs first, so anything it adds already exists when the calls below run.
        /// Each default is of the kind ApplyParams later reads back: enums and ints through
        /// GetInt32, texts and ID values through GetString, booleans through GetBool, decimals
        /// through GetDecimal and dates through GetDateTime. If a default's type is changed here,
        /// the matching getter in ApplyParams must change with it.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);

             // Root category, with an empty parent key and its own icon key. Thirteen
             // subcategories added below give OptionsGenerales as their parent string, so renaming
             // this key means editing each of those calls too.
             Params.AddCategory(new ParamCategory("", "OptionsGenerales",LoadPack.Translate("Options générales"), "paramSaisie"));

            // Ten-character alphabet used to encode purchase prices, defaulting to the letters A
            // to J. ApplyParams keeps any stored value of 1 to 10 characters as it is and replaces
            // anything else with ten question marks.
            Params.AddParam(new Param("OptionsGenerales", "MotPACode", LoadPack.Translate("Mot d'achat codé (10caractères)"), ParamType.STRING,
                        "ABCDEFGHIJ", ParamLocation.POSE, LoadPack.Translate("Indiquez ici 10 caractères de substitution pour 0 à 9")));


             Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsRecherche",LoadPack.Translate("Options de recherche"), "paramSaisie"));

            // Boolean that defaults to true and is stored at the CLIENT location. It is filed
            // under the VReport category key rather than under one of the categories created in
            // this method.
            Params.AddParam(new Param("VReport", "OptionColonne", LoadPack.Translate("Minimiser le nombre de colonnes dans les éditions personnalisées"), ParamType.BOOL, true, ParamLocation.CLIENT, LoadPack.Translate("Minimiser le nombre de colonnes dans les éditions personnalisées")));

            Params.AddCategory(new ParamCategory("OptionsGenerales", "AlertesStock", LoadPack.Translate("Alertes de stock"), ""));
            // Alert check frequency, expressed in hours as an INT that defaults to 3 at the POSE
            // location. The AlertesStock category is added just above, so this parameter has a
            // parent in place when it is registered.
            Params.AddParam(new Param("AlertesStock", "IntervalleVerifAlertesStock", LoadPack.Translate("Fréquence de vérification des alertes de stocks (heures)"), ParamType.INT,
                   3, ParamLocation.POSE, LoadPack.Translate("Indiquez ici une fréquence en heures")));

            // Four parallel classification slots, OptionsGeneralesCat1 to Cat4, all nested under
            // OptionsGeneralesClassif. The digit suffix is the only thing that ties each slot to
            // its ParamsClassUseCatN and ParamsClassNameCatN parameters. In ApplyParams the same
            // digit leads to UCategorieN and CategorieN.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesClassif",LoadPack.Translate("Champs de catégorisation"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesClassif", "OptionsGeneralesCat1",LoadPack.Translate("Catégorie n°1"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesClassif", "OptionsGeneralesCat2",LoadPack.Translate("Catégorie n°2"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesClassif", "OptionsGeneralesCat3",LoadPack.Translate("Catégorie n°3"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesClassif", "OptionsGeneralesCat4",LoadPack.Translate("Catégorie n°4"), ""));
            
            

            // Each usage flag is an ENUM that defaults to TypeUtilisation.Local. ApplyParams reads
            // these flags with GetInt32, so Comportement.UCategorie1 to 4 receive the enum's
            // underlying integer, not the enum value.
            Params.AddParam(new Param("OptionsGeneralesCat1", "ParamsClassUseCat1",LoadPack.Translate("Utiliser cette catégorie"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette catégorie")));
            Params.AddParam(new Param("OptionsGeneralesCat2", "ParamsClassUseCat2",LoadPack.Translate("Utiliser cette catégorie"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette catégorie")));
            Params.AddParam(new Param("OptionsGeneralesCat3", "ParamsClassUseCat3",LoadPack.Translate("Utiliser cette catégorie"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette catégorie")));
            Params.AddParam(new Param("OptionsGeneralesCat4", "ParamsClassUseCat4",LoadPack.Translate("Utiliser cette catégorie"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette catégorie")));
            // Display titles for the four categories, each defaulting to a translated "Catégorie
            // n°N". ApplyParams copies these texts unchanged into Categorie1 to Categorie4.
            Params.AddParam(new Param("OptionsGeneralesCat1", "ParamsClassNameCat1",LoadPack.Translate("Titre de la catégorie"), ParamType.STRING,
                        LoadPack.Translate("Catégorie n°1"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la catégorie n°1")));
            Params.AddParam(new Param("OptionsGeneralesCat2", "ParamsClassNameCat2",LoadPack.Translate("Titre de la catégorie"), ParamType.STRING,
                        LoadPack.Translate("Catégorie n°2"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la catégorie n°2")));
            Params.AddParam(new Param("OptionsGeneralesCat3", "ParamsClassNameCat3",LoadPack.Translate("Titre de la catégorie"), ParamType.STRING,
                        LoadPack.Translate("Catégorie n°3"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la catégorie n°3")));
            Params.AddParam(new Param("OptionsGeneralesCat4", "ParamsClassNameCat4",LoadPack.Translate("Titre de la catégorie"), ParamType.STRING,
                        LoadPack.Translate("Catégorie n°4"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la catégorie n°4")));


            // Parent category for the six pricing groups that the loop below generates.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesTarification",LoadPack.Translate("Tarifications"), ""));
            // Builds six pricing groups from one template by turning the counter into a letter.
            // For example, i = 2 gives 'a' + 2 = 'c', upper-cased to C. That yields the category
            // OptionsGeneralesPVC and the keys ParamsClassUsePVC, ParamsClassTaxePVC and
            // ParamsClassNamePVC. ApplyParams reads exactly these generated keys for B to F, so
            // the loop bound and the key format have to stay in step with it.
            for (int i = 0; i < 6; i++)
            {
                // Adds i to the character code of 'a', which gives the letters a to f for i from 0
                // to 5.
                char n = (char)((int)'a' + i);
                // The category key ends with the upper-case letter, so the keys run from
                // OptionsGeneralesPVA to OptionsGeneralesPVF.
                string gp = string.Format("OptionsGeneralesPV{0}", n.ToString().ToUpper());
                Params.AddCategory(new ParamCategory("OptionsGeneralesTarification", gp,LoadPack.StringFormat("Tarification {0}", n.ToString().ToUpper()), ""));

                // The default usage for a letter is the enum value whose integer is -1, obtained
                // by an explicit cast. For B to F, ApplyParams reads that integer back into
                // UTarificationB to F until the user changes it.
                PreParamsComportement.TypeUtilisation utilisation = (PreParamsComportement.TypeUtilisation)(-1);
                // The tax type of every pricing group defaults to TVA. As with usage, ApplyParams
                // reads it as an integer into TaxeTarificationB to F.
                PreParamsComportement.TypeTaxeTarification taxe_tarif = PreParamsComportement.TypeTaxeTarification.TVA;
                string nom = LoadPack.StringFormat("Tarification {0}", n.ToString().ToUpper());
                // Only the first pass, letter A, is changed here: its usage becomes Global and its
                // name becomes the translated shop-price label. Every other letter keeps the
                // "Tarification X" name built just above.
                if (i == 0)
                {
                    utilisation = PreParamsComportement.TypeUtilisation.Global;
                    nom = LoadPack.Translate("PV en boutique");
                }
                // Letter A skips this block, so it gets a name parameter but no usage or tax
                // parameter. This is why ApplyParams sets UTarificationA to 1 and
                // TaxeTarificationA to 0 directly instead of reading ParamsClassUsePVA or
                // ParamsClassTaxePVA.
                if (n != 'a')
                {
                    Params.AddParam(new Param(gp, string.Format("ParamsClassUsePV{0}", n.ToString().ToUpper()),LoadPack.Translate("Utiliser pour cette tarification"), ParamType.ENUM, utilisation, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette tarification")));
                    Params.AddParam(new Param(gp, string.Format("ParamsClassTaxePV{0}", n.ToString().ToUpper()), LoadPack.Translate("Type de taxe"), ParamType.ENUM, taxe_tarif, ParamLocation.POSE,LoadPack.Translate("Type de taxe utilisé pour cette tarification")));
                }
                // The name parameter is registered for all six letters, A included, so ApplyParams
                // can read every key from ParamsClassNamePVA to ParamsClassNamePVF.
                Params.AddParam(new Param(gp, string.Format("ParamsClassNamePV{0}", n.ToString().ToUpper()),LoadPack.Translate("Nom de la tarification"), ParamType.STRING, nom, ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour cette tarification")));

            }

            // Three sub-groups (labels, tax and size grid) follow the same triple. Each has a
            // Force boolean at 500 defaulting to false, a Default value at 1000 defaulting to
            // CID_DEFAULT as a string, and a Visible boolean at 1500 defaulting to true. In each
            // sub-group the Default value depends on its Force switch.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesETT",LoadPack.Translate("Saisie automatique des étiquettes, grille de tailles et TVA"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesETT", "OptionsEtiquette",LoadPack.Translate("Etiquettes"), ""));
            Params.AddParam(new Param("OptionsEtiquette", "ParamForceEtiquette",500,LoadPack.Translate("Forcer le type d'étiquette"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Forcer le type d'étiquette lors de la création d'un modèle")));
            // The default label type is a LISTNODE whose default is POSEConstantes.CID_DEFAULT
            // converted with ToString. ApplyParams therefore reads it with GetString into
            // EtiquetteDefault.
            Params.AddParam(new Param("OptionsEtiquette", "ParamEtiquetteDefault",1000,LoadPack.Translate("Type d'étiquette par défaut"), ParamType.LISTNODE, POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.POSE, LoadPack.Translate("Type de d'étiquette par défaut")));
            Params.AddParam(new Param("OptionsEtiquette", "ParamVisibleEtiquette",1500,LoadPack.Translate("Afficher la saisie du type d'étiquette"), ParamType.BOOL, true, ParamLocation.POSE, LoadPack.Translate("Afficher la saisie du type d'étiquette lors de la création d'un modèle")));
            // Every AddDependency call in this method passes the dependent key first and the key
            // of a BOOL parameter second, always with true. Here the default label type is tied to
            // the ParamForceEtiquette switch.
            Params.AddDependency(new ParamDependency("ParamEtiquetteDefault", "ParamForceEtiquette", true));
            Params.AddCategory(new ParamCategory("OptionsGeneralesETT", "OptionsTaxe",LoadPack.Translate("TVA"), ""));
            Params.AddParam(new Param("OptionsTaxe", "ParamForceTaxe",500,LoadPack.Translate("Forcer le type de la taxe"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Force le  type de la taxe  lors de la création d'un modèle")));
            // The tax default uses the LISTLIGN type rather than LISTNODE. It still defaults to
            // CID_DEFAULT as a string and is read with GetString into TaxeDefault.
            Params.AddParam(new Param("OptionsTaxe", "ParamTaxeDefault",1000,LoadPack.Translate("Type de la taxe par défaut"), ParamType.LISTLIGN, POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.POSE, LoadPack.Translate("Type de la taxe par défaut")));
            Params.AddParam(new Param("OptionsTaxe", "ParamVisibleTaxe",1500,LoadPack.Translate("Afficher la saisie de la taxe"), ParamType.BOOL, true, ParamLocation.POSE, LoadPack.Translate("Afficher la saisie de la taxe lors de la création d'un modèle")));
            Params.AddDependency(new ParamDependency("ParamTaxeDefault", "ParamForceTaxe", true));
            Params.AddCategory(new ParamCategory("OptionsGeneralesETT", "OptionsGrilleTaille",LoadPack.Translate("Grille de tailles"), ""));
            Params.AddParam(new Param("OptionsGrilleTaille", "ParamForceGrilleTaille",500,LoadPack.Translate("Forcer la grille de tailles"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Forcer la grille de tailles lors de la création d'un modèle")));
            // The size-grid default has its own GRILLETAILLE type. ApplyParams copies it into
            // GrilleTailleDefault, while its Visible flag goes to VisibleGrille.
            Params.AddParam(new Param("OptionsGrilleTaille", "ParamGrilleTailleDefault",1000,LoadPack.Translate("Grille de tailles par défaut"), ParamType.GRILLETAILLE, POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.POSE, LoadPack.Translate("Grilles de taille par défaut")));
            Params.AddParam(new Param("OptionsGrilleTaille", "ParamVisibleGrilleTaille",1500,LoadPack.Translate("Afficher la saisie de la grille de tailles"), ParamType.BOOL, true, ParamLocation.POSE, LoadPack.Translate("Afficher la saisie de la grille de tailles lors de la création d'un modèle")));
            Params.AddDependency(new ParamDependency("ParamGrilleTailleDefault", "ParamForceGrilleTaille", true));
            // Article and model creation options. The integer argument orders the entries from 400
            // for reference-code generation up to 1100 for the script parameters.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGencod", LoadPack.Translate("Gestion des articles et modeles"), ""));
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationRefCode", 400, LoadPack.Translate("Générer par le TLR un code de référence pour le modéle et les critères"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Générer par le TLR un code de référence pour le modèle et les critères")));
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationGencod",500,LoadPack.Translate("Générer un gencod(si vous changez ce paramètre vous devez redémarrer vos réplicateurs)"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Générer un gencod à chaque création d'article")));
            // Mask for generated barcodes, a literal template that defaults to a fixed text.
            // Through the dependency below it is tied to ParamGenerationGencod, and ApplyParams
            // copies it unchanged into MaskGencod.
            Params.AddParam(new Param("OptionsGencod", "ParamMaskGencod", 600,LoadPack.Translate("Format du gencod"), ParamType.STRING,"20<id>______<key>", ParamLocation.POSE, LoadPack.Translate("Format du gencod")));
            Params.AddDependency(new ParamDependency("ParamMaskGencod","ParamGenerationGencod", true));
            // Three store-wide creation switches share the value 700 and default to false. They
            // are copied into GenerationAllArticle, GenerationAllPrix and CreationPrixCatalogue.
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationAllArticle",700,LoadPack.Translate("Générer les articles dans tous les magasins"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Générer les articles dans tous les magasins lors de leur création.\nAttention, cette option alourdit la base")));
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationAllPrix", 700, LoadPack.Translate("Générer les prix dans tous les magasins"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Générer les prix dans tous les magasins lors de leur création.\nAttention, cette option alourdit la base")));
            Params.AddParam(new Param("OptionsGencod", "ParamCreationPrixCatalogue", 700, LoadPack.Translate("Créer les prix d'achats au prix catalogue"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Créer les prix d'achats au prix catalogue lors de leur création automatique.\nAttention, cette option alourdit la base")));
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationScriptGencod",1000,LoadPack.Translate("Générer un gencod par Script(si vous changez ce paramètre vous devez redémarrer vos réplicateurs)"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Générer un gencod à chaque création d’article selon les paramètres")));
            // The script settings are a MVTCOMMENTAIRE text that defaults to empty. ApplyParams
            // wraps this text in an XML envelope and deserialises it only when
            // ParamGenerationScriptGencod is true. The stored text must therefore contain only the
            // inner elements of ScriptGencods, not a whole XML document.
            Params.AddParam(new Param("OptionsGencod", "ParamGenerationScriptGencodParams", 1100, LoadPack.Translate("Paramètres Script"), ParamType.MVTCOMMENTAIRE, "",ParamLocation.POSE, LoadPack.Translate("Générer un gencod à chaque création d'article selon les paramètres")));
            Params.AddDependency(new ParamDependency("ParamGenerationScriptGencodParams", "ParamGenerationScriptGencod", true));

            // Parent category for the four input fields of the purchase-price coefficient helper.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsCoefPA",LoadPack.Translate("Élément pour calculer le coefficient sur prix d'achats "), ""));

            // The category suffix runs from 1 to 4, but the parameter suffix runs from 2 to 5.
            // OptionsCoefPA1 therefore holds ParamUtiliserValeur2, ParamNomValeur2 and
            // ParamNegatifValeur2, and each later group is offset by one in the same way.
            Params.AddCategory(new ParamCategory("OptionsCoefPA", "OptionsCoefPA1",LoadPack.Translate("Champ de saisie 1"), ""));
            // The defaults differ from field to field. The use switch is true for fields 2 and 4
            // and false for 3 and 5, the negative flag is true only for 4 and 5, and the names are
            // untranslated literal texts.
            Params.AddParam(new Param("OptionsCoefPA1", "ParamUtiliserValeur2",600,LoadPack.Translate("Utiliser ce champ"), ParamType.BOOL,true, ParamLocation.POSE,LoadPack.Translate("utiliser ce champ dans l'aide au calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA1", "ParamNomValeur2",625,LoadPack.Translate("Nom du champ"), ParamType.STRING, "Frais de port", ParamLocation.POSE,LoadPack.Translate("Nom du champ dans la fenêtre de saisie des éléments du calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA1", "ParamNegatifValeur2",650,LoadPack.Translate("Valeur négative"), ParamType.BOOL,false,ParamLocation.POSE,LoadPack.Translate("Inverse automatiquement la valeur saisie ")));
            // The name and the negative flag of each field both depend on that field's use switch.
            // The same pair of dependencies is repeated for fields 3, 4 and 5.
            Params.AddDependency(new ParamDependency("ParamNomValeur2", "ParamUtiliserValeur2", true));
            Params.AddDependency(new ParamDependency("ParamNegatifValeur2", "ParamUtiliserValeur2", true));

            Params.AddCategory(new ParamCategory("OptionsCoefPA", "OptionsCoefPA2",LoadPack.Translate("Champ de saisie 2"), ""));
            Params.AddParam(new Param("OptionsCoefPA2", "ParamUtiliserValeur3",700,LoadPack.Translate("Utiliser ce champ"), ParamType.BOOL, false, ParamLocation.POSE,LoadPack.Translate("utiliser ce champ dans l'aide au calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA2", "ParamNomValeur3",725,LoadPack.Translate("Nom du champ"), ParamType.STRING, "Frais d'octroi de mer", ParamLocation.POSE,LoadPack.Translate("Nom du champ dans la fenêtre de saisie des éléments du calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA2", "ParamNegatifValeur3",750,LoadPack.Translate("Valeur négative"), ParamType.BOOL, false, ParamLocation.POSE,LoadPack.Translate("Inverse automatiquement la valeur saisie ")));
            Params.AddDependency(new ParamDependency("ParamNomValeur3", "ParamUtiliserValeur3", true));
            Params.AddDependency(new ParamDependency("ParamNegatifValeur3", "ParamUtiliserValeur3", true));

            Params.AddCategory(new ParamCategory("OptionsCoefPA","OptionsCoefPA3",LoadPack.Translate("Champ de saisie 3"), ""));
            Params.AddParam(new Param("OptionsCoefPA3", "ParamUtiliserValeur4",800,LoadPack.Translate("Utiliser ce champ"), ParamType.BOOL,true, ParamLocation.POSE,LoadPack.Translate("utiliser ce champ dans l'aide au calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA3", "ParamNomValeur4",825,LoadPack.Translate("Nom du champ"), ParamType.STRING, "Remise", ParamLocation.POSE,LoadPack.Translate("Nom du champ dans la fenêtre de saisie des éléments du calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA3", "ParamNegatifValeur4",850,LoadPack.Translate("Valeur négative"), ParamType.BOOL, true, ParamLocation.POSE,LoadPack.Translate("Inverse automatiquement la valeur saisie ")));
            Params.AddDependency(new ParamDependency("ParamNomValeur4", "ParamUtiliserValeur4", true));
            Params.AddDependency(new ParamDependency("ParamNegatifValeur4", "ParamUtiliserValeur4", true));

            Params.AddCategory(new ParamCategory("OptionsCoefPA", "OptionsCoefPA4",LoadPack.Translate("Champ de saisie 4"), ""));
            Params.AddParam(new Param("OptionsCoefPA4", "ParamUtiliserValeur5",900,LoadPack.Translate("Utiliser ce champ"), ParamType.BOOL, false, ParamLocation.POSE,LoadPack.Translate("utiliser ce champ dans l'aide au calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA4", "ParamNomValeur5",925,LoadPack.Translate("Nom du champ"), ParamType.STRING, "Escompte", ParamLocation.POSE,LoadPack.Translate("Nom du champ dans la fenêtre de saisie des éléments du calcul du coefficient sur prix d'achats")));
            Params.AddParam(new Param("OptionsCoefPA4", "ParamNegatifValeur5",950,LoadPack.Translate("Valeur négative"), ParamType.BOOL, true, ParamLocation.POSE,LoadPack.Translate("Inverse automatiquement la valeur saisie ")));
            Params.AddDependency(new ParamDependency("ParamNomValeur5", "ParamUtiliserValeur5", true));
            Params.AddDependency(new ParamDependency("ParamNegatifValeur5", "ParamUtiliserValeur5", true));

            // Four variant levels that mirror the classification block: ParamsClassUseNivN feeds
            // UNiveauN and ParamsClassNameNivN feeds NiveauN. The usage defaults to Local, and the
            // titles default to translated texts, one per level.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesDeclin",LoadPack.Translate("Champs de déclinaison"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesDeclin", "OptionsGeneralesCrit1",LoadPack.Translate("Déclinaison/Niveau n°1"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesDeclin", "OptionsGeneralesCrit2",LoadPack.Translate("Déclinaison/Niveau n°2"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesDeclin", "OptionsGeneralesCrit3",LoadPack.Translate("Déclinaison/Niveau n°3"), ""));
            Params.AddCategory(new ParamCategory("OptionsGeneralesDeclin", "OptionsGeneralesCrit4",LoadPack.Translate("Déclinaison/Niveau n°4"), ""));
            Params.AddParam(new Param("OptionsGeneralesCrit1", "ParamsClassUseNiv1",LoadPack.Translate("Utiliser cette déclinaison"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette déclinaison")));
            Params.AddParam(new Param("OptionsGeneralesCrit2", "ParamsClassUseNiv2",LoadPack.Translate("Utiliser cette déclinaison"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette déclinaison")));
            Params.AddParam(new Param("OptionsGeneralesCrit3", "ParamsClassUseNiv3",LoadPack.Translate("Utiliser cette déclinaison"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette déclinaison")));
            Params.AddParam(new Param("OptionsGeneralesCrit4", "ParamsClassUseNiv4",LoadPack.Translate("Utiliser cette déclinaison"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser cette déclinaison")));
            Params.AddParam(new Param("OptionsGeneralesCrit1", "ParamsClassNameNiv1",LoadPack.Translate("Titre de la déclinaison"), ParamType.STRING,
                        LoadPack.Translate("Matière"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la déclinaison n°1")));
            Params.AddParam(new Param("OptionsGeneralesCrit2", "ParamsClassNameNiv2",LoadPack.Translate("Titre de la déclinaison"), ParamType.STRING,
                        LoadPack.Translate("Couleur"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la déclinaison n°2")));
            Params.AddParam(new Param("OptionsGeneralesCrit3", "ParamsClassNameNiv3",LoadPack.Translate("Titre de la déclinaison"), ParamType.STRING,
                        LoadPack.Translate("Divers"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la déclinaison n°3")));
            Params.AddParam(new Param("OptionsGeneralesCrit4", "ParamsClassNameNiv4", LoadPack.Translate("Titre de la déclinaison"), ParamType.STRING,
                        LoadPack.Translate("Divers bis"), ParamLocation.POSE, LoadPack.Translate("Définit une appellation pour la déclinaison n°4")));

            // Default entry options. Like OptionsSolde and TypeParDefaut, this category passes an
            // extra integer 1 between its key and its label.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsGeneralesSaisies",1, LoadPack.Translate("Options de saisie par défaut"), ""));

            // decimal(200, 0, 0, false, 2) means 200 in the low word with a scale of 2, so the
            // value is 200 / 10² = 2.00. ApplyParams reads this default multiplier with GetDecimal
            // into MultFourDefaut.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "MultFourDefaut",LoadPack.Translate("Multiplicateur usuel d'un fournisseur"), ParamType.DECIMAL,
                       new decimal(200, 0, 0, false, 2), ParamLocation.CASH, LoadPack.Translate("Indiquez ici le multiplicateur usuel des fournisseurs")));
            // The current collection is a COLLECTIONID stored at the CASH location with
            // CID_DEFAULT as its string default. It is read with GetString into CollectionDefaut.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "CollectionDefaut", 0, LoadPack.Translate("Collection en cours"), ParamType.COLLECTIONID,
                       POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Indiquez ici la collection en cours")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "AutoCollection", 5, LoadPack.Translate("La collection est définie automatiquement pour les saisies par code barres"), ParamType.BOOL,
                       true, ParamLocation.CASH, LoadPack.Translate("Pour les saisies codes barre, la collection par défaut est renseignée automatiquement en fonction de la date début des collections et pas du paramètre \"Collection en cours\"")));

            // Country, company, depot and currency defaults are typed ID parameters at the CASH
            // location, each defaulting to CID_DEFAULT as a string. ApplyParams reads all four
            // with GetString into PaysDefaut, SocieteDefaut, DepotDefaut and MonnaieDefaut.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "PaysDefaut", LoadPack.Translate("Pays"), ParamType.PAYSID,
                       POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Indiquez ici le pays par défaut utilisé dans les saisies")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "SocieteDefaut", LoadPack.Translate("Société"), ParamType.SOCIETEID,
                       POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Indiquez ici la société par défaut utilisée dans les saisies")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "DepotDefaut", LoadPack.Translate("Dépôt"), ParamType.DEPOTID,
                       POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Indiquez ici le dépôt par défaut utilisé dans les saisies")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "MonnaieDefaut", LoadPack.Translate("Monnaie"), ParamType.MONNAIEID,
                       POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Indiquez ici la monnaie par défaut utilisée dans les saisies")));
            // The client label default is a MVTGENREID whose default is an empty string, stored at
            // the CASH location.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "EtqClientDefaut", LoadPack.Translate("Etiquette client par défaut"), ParamType.MVTGENREID,
                       "", ParamLocation.CASH, LoadPack.Translate("Indiquez ici l'étiquette à proposer par défaut lors d'une sortie d'étiquette client")));
            // Usage flags for the criterion and model labels, both ENUMs defaulting to Local. They
            // are read as integers into ULibCritere and ULibModeles.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "LibCritereUse",LoadPack.Translate("Utiliser le libellé critère"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser le libellé critère")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "LibModeleUse",LoadPack.Translate("Utiliser le libellé modèle"), ParamType.ENUM,
                        PreParamsComportement.TypeUtilisation.Local, ParamLocation.POSE, LoadPack.Translate("Précise au logiciel que vous souhaitez utiliser le libellé modèle")));
            // Titles of the two client events, defaulting to translated texts and copied into
            // EvtClient1 and EvtClient2.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "EvenementClient1",LoadPack.Translate("Evènement client 1"), ParamType.STRING,
                        LoadPack.Translate("Evènement 1"), ParamLocation.POSE, LoadPack.Translate("Définit un intitulé pour le premier évènement client")));
            Params.AddParam(new Param("OptionsGeneralesSaisies", "EvenementClient2",LoadPack.Translate("Evènement client 2"), ParamType.STRING,
                        LoadPack.Translate("Evènement 2"), ParamLocation.POSE, LoadPack.Translate("Définit un intitulé pour le deuxième évènement client")));

           
            // The key MarqFournAssocies feeds a property with a different name,
            // Comportement.CreaFourMarqAssocie. Searching for the property name alone will not
            // find this key.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "MarqFournAssocies", LoadPack.Translate("Création fournisseur et marque associés"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Crée automatiquement le fournisseur et sa marque associée et vice-versa")));

            // Number of decimal places, an INT that defaults to 2 and is copied into
            // TailleDecimal.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "ParamTailleDecimal", LoadPack.Translate("Nombre de chiffres après la virgule"), ParamType.INT,
                   2, ParamLocation.POSE, LoadPack.Translate("Nombre de chiffres après la virgule")));
            // The default filter list is a single comma-separated text at the CLIENT location.
            // ApplyParams copies it whole into PrincipauxFiltre without splitting or checking the
            // entries.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "ParamsPrincipauxFiltre",LoadPack.Translate("Principaux filtres"), ParamType.STRING,
                       "Magasin, Caisse, Categorie1, collection, Fournisseur, MagasinCli, MagasinC, MagasinD, Rayon, Famille, RFS, TypeMvt, TypeTra, TypeCde, marque, CodesPostauxClient, Date.Mouvement", ParamLocation.CLIENT, LoadPack.Translate("Liste des filtres par défaut de l'application")));

            // Boolean at the CLIENT location, copied into Comportement.CodeFournisseur.
            Params.AddParam(new Param("OptionsGeneralesSaisies", "ParamCodeFournisseur",LoadPack.Translate("Seulement le code fournisseur"), ParamType.BOOL, false, ParamLocation.CLIENT, LoadPack.Translate("Seulement le code fournisseur")));


            // This parameter and the next are filed under the Client category key, which is added
            // only further down in this method. ParamsTypeMembre defaults to TypeMembre.NomPrenom
            // and is read as an integer into TypeMembre.
            Params.AddParam(new Param("Client", "ParamsTypeMembre",LoadPack.Translate("Nom et prénom"), ParamType.ENUM,
                        TypeMembre.NomPrenom, ParamLocation.CASH, LoadPack.Translate("Ordre de l'affichage de nom et de prénom dans la recherche d'un client")));

            // Geolocation switch, a POSE boolean that defaults to true.
            Params.AddParam(new Param("Client", "AutoLocalisation", LoadPack.Translate("Auto Géolocalisation"), ParamType.BOOL, true, ParamLocation.POSE,
                LoadPack.Translate("Active ou désactive la géolocalisation")));

            // Sale-period options, a category that also passes the extra integer 1.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsSolde",1,LoadPack.Translate("Options de solde"), ""));
            // Both bounds of the sale period default to new DateTime(), the default DateTime
            // value, at the CASH location. ApplyParams keeps only the Date part of each, so any
            // time of day is dropped.
            Params.AddParam(new Param("OptionsSolde", "ParamDateSoleDebut", LoadPack.Translate("Date de début des soldes pour le magasin"), ParamType.DATE,
                new DateTime(), ParamLocation.CASH, LoadPack.Translate("Date de début des soldes pour le magasin")));
            Params.AddParam(new Param("OptionsSolde", "ParamDateSoleFin", LoadPack.Translate("Date de fin des soldes pour le magasin"), ParamType.DATE,
                new DateTime(), ParamLocation.CASH, LoadPack.Translate("Date de fin des soldes pour le magasin")));

            // Parent category for ten pairs of per-type defaults at the CLIENT location.
            Params.AddCategory(new ParamCategory("OptionsGeneralesSaisies","TypeParDefaut",1,LoadPack.Translate("Type Par Défaut (Utiliser les options avancées dans les saisies de mouvements pour paramétrer toutes les options"), ""));
            // Each gettypedefautdefautN INT, defaulting to 0, has a matching istypedefautN BOOL,
            // defaulting to false, further down with the same label. The N suffixes are the same
            // in both lists, so adding a movement type means adding both keys with the same
            // suffix.
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut1",LoadPack.Translate("Réceptions fournisseurs"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Réceptions fournisseurs")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut2",LoadPack.Translate("Ajustements de stocks"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Ajustements de stocks")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut4",LoadPack.Translate("Changements de tarifications"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Changements de tarifications")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut8",LoadPack.Translate("Demandes d'étiquettes"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Demandes d'étiquettes")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut16",LoadPack.Translate("Commandes fournisseurs"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Commandes fournisseurs")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut32",LoadPack.Translate("Commandes internes d'un magasin vers un autre"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Commandes internes d'un magasin vers un autre")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut64",LoadPack.Translate("Émissions de stocks d'un magasin vers un autre"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Émissions de stocks d'un magasin vers un autre")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut160",LoadPack.Translate("Devis clients"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Devis clients")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut176",LoadPack.Translate("Commandes clients"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Commandes clients")));
            Params.AddParam(new Param("TypeParDefaut", "gettypedefautdefaut192",LoadPack.Translate("Rétrocession et ventes en gros"), ParamType.INT, 0, ParamLocation.CLIENT, LoadPack.Translate("Rétrocession et ventes en gros")));

            // Boolean half of the pairs, in the same order and with the same suffixes as the INT
            // list above.
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut1",LoadPack.Translate("Réceptions fournisseurs"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Réceptions fournisseurs")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut2",LoadPack.Translate("Ajustements de stocks"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Ajustements de stocks")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut4",LoadPack.Translate("Changements de tarifications"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Changements de tarifications")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut8",LoadPack.Translate("Demandes d'étiquettes"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Demandes d'étiquettes")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut16",LoadPack.Translate("Commandes fournisseurs"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Commandes fournisseurs")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut32",LoadPack.Translate("Commandes internes d'un magasin vers un autre"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Commandes internes d'un magasin vers un autre")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut64",LoadPack.Translate("Émissions de stocks d'un magasin vers un autre"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Émissions de stocks d'un magasin vers un autre")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut160",LoadPack.Translate("Devis clients"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Devis clients")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut176",LoadPack.Translate("Commandes clients"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Commandes clients")));
            Params.AddParam(new Param("TypeParDefaut", "istypedefaut192",LoadPack.Translate("Rétrocession et ventes en gros"), ParamType.BOOL,false, ParamLocation.CLIENT,LoadPack.Translate("Rétrocession et ventes en gros")));

            // Rounding options, in a category that passes the extra integer 0, with one nested
            // group.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "Arrondi", 0,LoadPack.Translate("Options sur l'arrondi"), ""));
            Params.AddCategory(new ParamCategory("Arrondi", "GroupeArrondi", 0,LoadPack.Translate("Type d'arrondi à appliquer en fonction de la valeur de vente"), ""));
            // Rounding rules are stored as a single ARRONDI parameter whose default is a new
            // Arrondi. ApplyParams reads it with GetValue and casts it to Arrondi, so the value
            // stored under this key must be an Arrondi instance or null for that cast to succeed.
            Params.AddParam(new Param("GroupeArrondi", "ParamsArrondi",LoadPack.Translate("Gestion des arrondis"), ParamType.ARRONDI,
                        new Arrondi(), ParamLocation.POSE, LoadPack.Translate("Gestion des arrondis pour les réceptions, commandes et autres...")));

            // Stock-movement options. Transfers, internal sales and coefficients each get a nested
            // category below.
            Params.AddCategory(new ParamCategory("OptionsGenerales", "OptionsMvt",LoadPack.Translate("Gestion des mouvements de stock"), ""));
            Params.AddCategory(new ParamCategory("OptionsMvt", "OptionsTransferts",LoadPack.Translate("Gestion des transferts"), ""));

            // The transfer entry method and the shop price method are ENUMs defaulting to
            // TransfertDirect and PvDepot. ApplyParams reads both as integers into
            // PolitiqueDeSaisie and PolitiquePrixBoutique.
            Params.AddParam(new Param("OptionsTransferts", "OptionsPolitiqueDeSaisie",LoadPack.Translate("Méthode de travail sur la saisie"), ParamType.ENUM,PolitiqueDeTransfert.TransfertDirect, ParamLocation.POSE, LoadPack.Translate("Méthode de travail par défaut utilisée pour exécution des transfert")));
            Params.AddParam(new Param("OptionsTransferts", "OptionsPolitiquePrixBoutique",LoadPack.Translate("Méthode du calcul du prix de vente boutique"), ParamType.ENUM,PolitiquePrixBoutique.PvDepot, ParamLocation.POSE, LoadPack.Translate("Méthode du calcul du prix de vente boutique")));
            
            // Lists the six choices offered for the transfer cession price: three manual variants
            // and three automatic ones. The list is passed after the help text, and the default
            // Pamp is one of its members.
            List<PolitiquePrixCession> PolitiquesPrixRetro = new List<PolitiquePrixCession>();
            PolitiquesPrixRetro.Add(PolitiquePrixCession.ManuelPa);
            PolitiquesPrixRetro.Add(PolitiquePrixCession.ManuelPamp);
            PolitiquesPrixRetro.Add(PolitiquePrixCession.ManuelPcf);
            PolitiquesPrixRetro.Add(PolitiquePrixCession.Pa);
            PolitiquesPrixRetro.Add(PolitiquePrixCession.Pamp);
            PolitiquesPrixRetro.Add(PolitiquePrixCession.Pcf);

            // ToArray copies the list into a new array, so nothing done later to the list variable
            // changes the choices registered here. ApplyParams reads the chosen value into
            // PolitiquePrixCession.
            Params.AddParam(new Param("OptionsTransferts", "OptionsPolitiquePrixCession",LoadPack.Translate("Méthode du calcul du prix de cession"), ParamType.ENUM,PolitiquePrixCession.Pamp, ParamLocation.POSE,LoadPack.Translate("Méthode du calcul de prix de cession ou de transfert"),PolitiquesPrixRetro.ToArray()));


            Params.AddCategory(new ParamCategory("OptionsMvt", "OptionsVte",LoadPack.Translate("Gestion des ventes internes"), ""));
            // The internal-sale list adds ManuelPva and Pva to the six transfer choices, eight
            // choices in all, and also defaults to Pamp. The chosen value is read into
            // PolitiquePrixCessionVte.
            List<PolitiquePrixCession>  PolitiquesPrixRetroVte = new List<PolitiquePrixCession>();
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.ManuelPa);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.ManuelPamp);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.ManuelPcf);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.ManuelPva);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pa);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pamp);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pcf);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pva);
            Params.AddParam(new Param("OptionsVte", "OptionsPolitiquePrixCessionVte",LoadPack.Translate("Méthode du calcul du prix de cession des rétrocessions"), ParamType.ENUM,PolitiquePrixCession.Pamp, ParamLocation.POSE, LoadPack.Translate("Méthode du calcul de prix de cession des rétrocessions"), PolitiquesPrixRetroVte.ToArray()));

            // Four movement booleans, copied into ParametreTraAvancee, ModificationEmetteur,
            // OptionsSaisieNegatif and OptionsOneFournisseur. Only the emitter-modification switch
            // defaults to true.
            Params.AddParam(new Param("OptionsMvt", "OptionsParametreTraAvancee",LoadPack.Translate("Options Avancées"), ParamType.BOOL,false, ParamLocation.POSE,LoadPack.Translate("Toujours demander les options avancées lors d'un transfert")));
            Params.AddParam(new Param("OptionsMvt", "OptionsModificationEmetteur",LoadPack.Translate("Autoriser la modification du bon émetteur"), ParamType.BOOL,true, ParamLocation.POSE,LoadPack.Translate("Autoriser la modification du bon émetteur en cas de surplus de quantité lors du contrôle de stock")));
            Params.AddParam(new Param("OptionsMvt", "OptionsSaisieNegatif",LoadPack.Translate("Autoriser des stocks négatifs au moment de la saisie"), ParamType.BOOL,false, ParamLocation.POSE,LoadPack.Translate("Autoriser des stocks négatifs au moment de la saisie")));
            Params.AddParam(new Param("OptionsMvt", "OptionsOneFournisseur",LoadPack.Translate("Autoriser qu'un seul fournisseur en réception sur commande par transfert"), ParamType.BOOL,false, ParamLocation.POSE,LoadPack.Translate("Autoriser qu'un seul fournisseur en réception sur commande par transfert")));

            //Les autres options
            Params.AddParam(new Param("OptionsMvt", "OptionsRRTParDepot",LoadPack.Translate("Les transferts par code barre passent par le dépôt"), ParamType.BOOL,false, ParamLocation.POSE,LoadPack.Translate("Les transferts par code barres entre deux magasins de sociétés différentes passent par le dépôt du magasin émetteur")));

            // Coefficients come in two tiers. The general ones sit at the POSE location and are
            // tied to OptionsCoefAll, and the per-store ones sit at the CASH location and are tied
            // to OptionsCoefLocal. All four coefficient defaults are the decimal 1M.
            Params.AddCategory(new ParamCategory("OptionsMvt", "OptionsCoef",LoadPack.Translate("Gestion des coefficients"), ""));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefAll", 895, LoadPack.Translate("Toujours utiliser les coefficients par défaut"), ParamType.BOOL,false, ParamLocation.POSE, LoadPack.Translate("Toujours utiliser les coefficients par défaut pour rétrocession de marchandises par transfert")));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefDepotGeneral",900,LoadPack.Translate("Coefficient de transfert du dépôt vers un autre magasin pour tous les magasins"), ParamType.COEFFICIENT,
                        1M, ParamLocation.POSE, LoadPack.Translate("Définit le coefficient par défaut lors d'un transfert du dépôt vers un autre magasin en règle générale")));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefMagasinGeneral",905,LoadPack.Translate("Coefficient de transfert entre magasins pour tous les magasins"), ParamType.COEFFICIENT,
                        1M, ParamLocation.POSE, LoadPack.Translate("Définit le coefficient par défaut lors d'un transfert entre magasins en règle générale")));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefLocal", 910, LoadPack.Translate("Utiliser des coefficients particuliers pour ce magasin"), ParamType.BOOL,false, ParamLocation.CASH, LoadPack.Translate("Utiliser des coefficients particuliers pour ce magasin")));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefDepot",915,LoadPack.Translate("Coefficient de transfert du dépôt pour ce magasin"), ParamType.COEFFICIENT,
                        1M, ParamLocation.CASH, LoadPack.Translate("Définit le coefficient par défaut lors d'un transfert du dépôt vers ce magasin")));
            Params.AddParam(new Param("OptionsCoef", "OptionsCoefMagasin",920,LoadPack.Translate("Coefficient de transfert entre magasins pour ce magasin"), ParamType.COEFFICIENT,
                        1M, ParamLocation.CASH, LoadPack.Translate("Définit le coefficient par défaut lors d'un transfert entre magasins pour ce magasin")));
            
            // Per-store switch that lets the cession price method differ for one store. The ENUM
            // registered just after it depends on this switch.
            Params.AddParam(new Param("OptionsCoef", "OptionsPolitiquePrixCessionVteLocal",922,LoadPack.Translate("Calculer le prix de cession différemment pour ce magasin"), ParamType.BOOL,
                        false, ParamLocation.CASH, LoadPack.Translate("Calculer le prix de cession différemment pour ce magasin")));

            // Reassigns the variable to a new list holding only Pa, Pamp and Pcf. The earlier
            // parameter received an array copy, so its eight choices stay as they were.
            PolitiquesPrixRetroVte = new List<PolitiquePrixCession>();
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pa);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pamp);
            PolitiquesPrixRetroVte.Add(PolitiquePrixCession.Pcf);

            // The per-store method is stored at the CASH location, with three choices and the same
            // Pamp default.
            Params.AddParam(new Param("OptionsCoef", "OptionsPolitiquePrixCessionVteMagasin",925,LoadPack.Translate("Méthode du calcul du prix de cession des rétrocessions pour le magasin"), ParamType.ENUM,
                        PolitiquePrixCession.Pamp, ParamLocation.CASH, LoadPack.Translate("Méthode du calcul de prix de cession des rétrocessions"), PolitiquesPrixRetroVte.ToArray()));


            // Links each detail setting to its enabling boolean: the local coefficients to
            // OptionsCoefLocal, the general ones to OptionsCoefAll, and the per-store price method
            // to its switch.
            Params.AddDependency(new ParamDependency("OptionsCoefDepot", "OptionsCoefLocal", true));
            Params.AddDependency(new ParamDependency("OptionsCoefMagasin", "OptionsCoefLocal", true));
            Params.AddDependency(new ParamDependency("OptionsCoefDepotGeneral", "OptionsCoefAll", true));
            Params.AddDependency(new ParamDependency("OptionsCoefMagasinGeneral", "OptionsCoefAll", true));
            Params.AddDependency(new ParamDependency("OptionsPolitiquePrixCessionVteMagasin", "OptionsPolitiquePrixCessionVteLocal", true));
            // Second root category, with its own icon key. Both currency booleans below are stored
            // at the POSE location.
            Params.AddCategory(new ParamCategory("", "OptionsGenMonnaies",LoadPack.Translate("Gestion monétaire"), "paramMonnaies"));
            Params.AddParam(new Param("OptionsGenMonnaies", "ParamsMultiMonnaiesActif",LoadPack.Translate("Gestion multi-monnaies"), ParamType.BOOL,false, ParamLocation.POSE,
                        LoadPack.Translate("Si cette option est cochée, le système autorise d’allouer une monnaie différente par magasins.\nVous ne devez pas activer cette option si tous vos magasins utilisent la même monnaie")));


            // Synchronised currencies in receptions, defaulting to true and copied into
            // Comportement.MonnaiesSynchrone.
            Params.AddParam(new Param("OptionsGenMonnaies", "MonnaiesSynchrone",LoadPack.Translate("Monnaies synchrones en réception"), ParamType.BOOL,true, ParamLocation.POSE,
                LoadPack.Translate("Permet de saisir les prix ventes dans deux monnaies différentes sur le dépôt")));

           

            // Display formats for lists. Each ENUM is read back with GetInt32: TypeModele,
            // TypeMagasin, TypeCritere and TypeVendeur keep their names, while ParamsPhoneDefaut
            // goes to TypePhone and TypeJdS goes to AffJourSemaine.
            Params.AddParam(new Param("OptionsListes", "TypeModele",LoadPack.Translate("Type d'affichage des modèles"), ParamType.ENUM,
                        TypeModele.LibColAffect, ParamLocation.CLIENT, LoadPack.Translate("Type d'affichage des modèles dans les listes adaptées")));
            Params.AddParam(new Param("OptionsListes", "TypeMagasin",LoadPack.Translate("Type d'affichage des magasins"), ParamType.ENUM,
                        TypeMagasin.CodLib, ParamLocation.CLIENT, LoadPack.Translate("Type d'affichage des magasins dans les listes")));
            Params.AddParam(new Param("OptionsListes", "TypeCritere",LoadPack.Translate("Type d'affichage des critéres (niveau1, niveau2 ...)"), ParamType.ENUM,
                        TypeCritere.LibelleComplet, ParamLocation.CLIENT, LoadPack.Translate("Type d'affichage des critéres (niveau1, niveau2 ...) dans les listes")));
            Params.AddParam(new Param("OptionsListes", "TypeVendeur",LoadPack.Translate("Type d'affichage des vendeurs"), ParamType.ENUM,
                        TypeVendeur.NomPrenom, ParamLocation.CLIENT, LoadPack.Translate("Type d'affichage des vendeurs dans les listes")));
            // The phone format is the only entry in this group stored at the CASH location; the
            // others are at CLIENT.
            Params.AddParam(new Param("OptionsListes", "ParamsPhoneDefaut",LoadPack.Translate("Type d'affichage des numéros de téléphone"), ParamType.ENUM,
                        TypePhone.Brut, ParamLocation.CASH, LoadPack.Translate("Définit le type d'affichage des numéros de téléphone et fax")));
            Params.AddParam(new Param("OptionsListes", "TypeJdS",LoadPack.Translate("Format d'affichage des jours de la semaine"), ParamType.ENUM,
                        TypeJourSemaine.LiteralComplet, ParamLocation.CLIENT, LoadPack.Translate("Format d'affichage des jours de la semaine")));
            // Availability management, a POSE boolean that defaults to true and is copied into
            // Comportement.ADispo.
            Params.AddParam(new Param("OptionsListes", "ADispo", LoadPack.Translate("Gestion de la disponibilité"), ParamType.BOOL,
                        true,ParamLocation.POSE, LoadPack.Translate("Gestion de la disponibilité")));




            // Parent category for the voucher groups, placed under the Magasins category key.
            Params.AddCategory(new ParamCategory("Magasins", "GestionBon",LoadPack.Translate("Gestion des bons"), ""));

            // Gift cheques, deposits, down payments, discount vouchers and credit notes all share
            // one layout. Each has a validity in days defaulting to 30, a print support defaulting
            // to Formulaire, start and end ticket texts and a title, all at the CASH location.
            // Every key is the group name plus a suffix.
            Params.AddCategory(new ParamCategory("GestionBon", "ParamsChequecadeau", 0,LoadPack.Translate("Gestion des chèques cadeaux"), ""));
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauJour",LoadPack.Translate("Nombre de jours de validité"),ParamType.INT,30,ParamLocation.CASH,LoadPack.Translate("Nombre de jours de validité")));
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauSupport",LoadPack.Translate("Support d'impression"), ParamType.ENUM,TypeParametre.OptionsBon.TSupport.Formulaire, ParamLocation.CASH, LoadPack.Translate("Support d'impression du bon")));
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauTextdebut",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauTextFin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauTitre",LoadPack.Translate("Titre du bon"), ParamType.STRING, "", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));
            // Extra option found only in the gift-cheque group, a boolean that defaults to false.
            Params.AddParam(new Param("ParamsChequecadeau", "ParamsChequecadeauNonSecable",LoadPack.Translate("Les chèques cadeaux ne sont pas sécables"), ParamType.BOOL,false, ParamLocation.CASH, LoadPack.Translate("Les chèques cadeaux ne sont pas sécables")));


            Params.AddCategory(new ParamCategory("GestionBon", "ParamsArrhes", 0,LoadPack.Translate("Gestion des arrhes"),""));
            Params.AddParam(new Param("ParamsArrhes", "ParamsArrhesJour",LoadPack.Translate("Nombre de jours de validité"),ParamType.INT,30, ParamLocation.CASH,LoadPack.Translate("Nombre de jours de validité")));
            Params.AddParam(new Param("ParamsArrhes", "ParamsArrhesSupport",LoadPack.Translate("Support d'impression"), ParamType.ENUM,TypeParametre.OptionsBon.TSupport.Formulaire, ParamLocation.CASH, LoadPack.Translate("Support d'impression du bon")));
            Params.AddParam(new Param("ParamsArrhes", "ParamsArrhesTextdebut",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsArrhes", "ParamsArrhesTextFin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsArrhes", "ParamsArrhesTitre",LoadPack.Translate("Titre du bon"), ParamType.STRING, "", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));

            Params.AddCategory(new ParamCategory("GestionBon","ParamsAcomptes",0, LoadPack.Translate("Gestion des acomptes"), ""));
            Params.AddParam(new Param("ParamsAcomptes", "ParamsAcomptesJour",LoadPack.Translate("Nombre de jours de validité"),ParamType.INT,30, ParamLocation.CASH,LoadPack.Translate("Nombre de jours de validité")));
            Params.AddParam(new Param("ParamsAcomptes", "ParamsAcomptesSupport",LoadPack.Translate("Support d'impression"), ParamType.ENUM,TypeParametre.OptionsBon.TSupport.Formulaire, ParamLocation.CASH, LoadPack.Translate("Support d'impression du bon")));
            Params.AddParam(new Param("ParamsAcomptes", "ParamsAcomptesTextdebut",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsAcomptes", "ParamsAcomptesTextFin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsAcomptes", "ParamsAcomptesTitre",LoadPack.Translate("Titre du bon"), ParamType.STRING, "", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));

            Params.AddCategory(new ParamCategory("GestionBon","ParamsBonscadeaux",0, LoadPack.Translate("Gestion des bons de remise"), ""));
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsBonscadeauxJour",LoadPack.Translate("Nombre de jours de validité"),ParamType.INT,30, ParamLocation.CASH,LoadPack.Translate("Nombre de jours de validité")));
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsBonscadeauxSupport",LoadPack.Translate("Support d'impression"), ParamType.ENUM,TypeParametre.OptionsBon.TSupport.Formulaire, ParamLocation.CASH, LoadPack.Translate("Support d'impression du bon")));
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsBonscadeauxTextdebut",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsBonscadeauxTextFin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsBonscadeauxTitre",LoadPack.Translate("Titre du bon"), ParamType.STRING, "", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));
            // Extra option found only in the discount-voucher group: a minimum sale amount, a
            // DECIMAL that defaults to zero.
            Params.AddParam(new Param("ParamsBonscadeaux", "ParamsSeuilRb",LoadPack.Translate("Montant minimum de la vente lors du retour des bons de remise"),ParamType.DECIMAL,Decimal.Zero,ParamLocation.CASH,LoadPack.Translate("Montant minimum de la vente lors du retour des bons de remise (la somme de tous les détails de vente)")));
            
            // The end-of-ticket voucher group registers only the texts and the title, each key
            // with "fin" added to the usual suffix. Its description, left untranslated, says that
            // its other settings follow the discount-voucher options.
            Params.AddCategory(new ParamCategory("GestionBon","ParamsBonscadeauxfin",0, LoadPack.Translate("Gestion des bons de remise automatique en fin de ticket"),"Gestion des bons de remise automatique en fin de ticket (toutes les autres options dépendent des paramétres des bons de remises ou du pamétrage pour des bon en fin de ticket)"));
            Params.AddParam(new Param("ParamsBonscadeauxfin", "ParamsBonscadeauxTextdebutfin",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsBonscadeauxfin", "ParamsBonscadeauxTextFinfin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsBonscadeauxfin", "ParamsBonscadeauxTitrefin",LoadPack.Translate("Titre du bon"), ParamType.STRING, "", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));

            Params.AddCategory(new ParamCategory("GestionBon","ParamsAvoirs",0, LoadPack.Translate("Gestion des avoirs"), ""));
            Params.AddParam(new Param("ParamsAvoirs", "ParamsAvoirsJour",LoadPack.Translate("Nombre de jours de validité"),ParamType.INT,30, ParamLocation.CASH,LoadPack.Translate("Nombre de jours de validité")));
            Params.AddParam(new Param("ParamsAvoirs", "ParamsAvoirsSupport",LoadPack.Translate("Support d'impression"), ParamType.ENUM,TypeParametre.OptionsBon.TSupport.Formulaire, ParamLocation.CASH, LoadPack.Translate("Support d'impression du bon")));
            Params.AddParam(new Param("ParamsAvoirs", "ParamsAvoirsTextdebut",LoadPack.Translate("Message du début du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant au début du ticket")));
            Params.AddParam(new Param("ParamsAvoirs", "ParamsAvoirsTextFin",LoadPack.Translate("Message de la fin du ticket"), ParamType.MVTCOMMENTAIRE, "",
                       ParamLocation.CASH, LoadPack.Translate("Texte figurant à la fin du ticket")));
            Params.AddParam(new Param("ParamsAvoirs", "ParamsAvoirsTitre",LoadPack.Translate("Titre du bon"), ParamType.STRING,"", ParamLocation.CASH, LoadPack.Translate("Nom du bon")));


            // Invoicing options. The print format number is a text at the CLIENT location that
            // defaults to "1".
            Params.AddCategory(new ParamCategory("OptionsGenerales", "Facturation",LoadPack.Translate("Facturation"), ""));
            Params.AddParam(new Param("Facturation", "NumFormatFacture",LoadPack.Translate("Numéro du format d'impression des ventes au détail"),ParamType.STRING, "1", ParamLocation.CLIENT, LoadPack.Translate("Entrer le numéro de référence du format d'impression des factures pour ce profil")));

            // The three invoicing groups (retail debits, internal sales and transfers, wholesale)
            // follow the same pattern. Each has an auto switch defaulting to false, a note, a
            // mode, an interval defaulting to Mensuelle, a month-end day defaulting to 31, a
            // week-end day defaulting to Sunday and a payment delay of 7 days.
            Params.AddCategory(new ParamCategory("Facturation", "FacturationCli",LoadPack.Translate("Facturation ventes au détail"), ""));
            Params.AddParam(new Param("FacturationCli", "AutoFactDebit",LoadPack.Translate("Facturer automatiquement les débits"), ParamType.BOOL,false, ParamLocation.POSE,LoadPack.Translate("Créer les factures automatiquement pour les débits")));
            Params.AddParam(new Param("FacturationCli", "FactDebitNote",LoadPack.Translate("Note pour les factures générées automatiquement"),ParamType.MVTCOMMENTAIRE, "", ParamLocation.POSE, LoadPack.Translate("Note pour les factures de débits générées automatiquement.")));
            Params.AddParam(new Param("FacturationCli", "FactDebitInterval", LoadPack.Translate("Période de facturation automatique"), ParamType.ENUM, IntervaleFacturation.Mensuelle, ParamLocation.POSE, LoadPack.Translate("Facturer les débits automatiquement à chaque période échue")));
            Params.AddParam(new Param("FacturationCli", "FactDebitMonthStart", LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles"), ParamType.INT, 31, ParamLocation.POSE, LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles")));
            Params.AddParam(new Param("FacturationCli", "FactDebitWeekStart", LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires"), ParamType.ENUM, DayOfWeek.Sunday, ParamLocation.POSE, LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires")));
            // FactCliMode defaults to ModeFacturationCli.Societe. ModeFacturationCli is an alias
            // of MetierFacture.ModeFacturationMembre, the same type the ModeFacturationMembre
            // alias names.
            Params.AddParam(new Param("FacturationCli", "FactCliMode", LoadPack.Translate("Mode de facturation"), ParamType.ENUM, ModeFacturationCli.Societe, ParamLocation.POSE, LoadPack.Translate("Facturer")));
            // Only the retail group has this option, limiting invoicing to unpaid debits; it
            // defaults to true.
            Params.AddParam(new Param("FacturationCli", "FactDebitOnlyCredit",LoadPack.Translate("Facturer uniquement les débits non reglés"), ParamType.BOOL,true, ParamLocation.POSE,LoadPack.Translate("Facturer uniquement les débits non reglés")));
            Params.AddParam(new Param("FacturationCli", "FactDebitDelay", LoadPack.Translate("Nombre de jours accordés pour le paiement"), ParamType.INT, 7, ParamLocation.POSE, LoadPack.Translate("Nombre de jours accordés pour le paiement après la fin de la période")));

            Params.AddCategory(new ParamCategory("Facturation", "FacturationTra", LoadPack.Translate("Facturation ventes internes et transferts de marchandises"), ""));
            Params.AddParam(new Param("FacturationTra", "AutoFactTra", LoadPack.Translate("Facturer automatiquement les ventes internes"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Créer les factures automatiquement pour les ventes internes")));
            // The transfer group has two auto switches, one for internal sales and one for
            // transfers without a coefficient, both defaulting to false.
            Params.AddParam(new Param("FacturationTra", "AutoFactTraNoCoef", LoadPack.Translate("Facturer automatiquement les transferts de marchandises"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Créer les factures automatiquement pour les transferts sans coefficient.")));
            Params.AddParam(new Param("FacturationTra", "FactTraNote",LoadPack.Translate("Note pour les factures générées automatiquement"),ParamType.MVTCOMMENTAIRE, "", ParamLocation.POSE, LoadPack.Translate("Note pour les factures de transferts générées automatiquement.")));
            Params.AddParam(new Param("FacturationTra", "FactTraMode", LoadPack.Translate("Mode de facturation"), ParamType.ENUM, ModeFacturationTra.Societe, ParamLocation.POSE, LoadPack.Translate("Facturer")));
            Params.AddParam(new Param("FacturationTra", "FactTraInterval", LoadPack.Translate("Période de facturation automatique"), ParamType.ENUM, IntervaleFacturation.Mensuelle, ParamLocation.POSE, LoadPack.Translate("Facturer les ventes internes automatiquement à chaque période échue")));
            Params.AddParam(new Param("FacturationTra", "FactTraMonthStart", LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles"), ParamType.INT, 31, ParamLocation.POSE, LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles")));
            Params.AddParam(new Param("FacturationTra", "FactTraWeekStart", LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires"), ParamType.ENUM, DayOfWeek.Sunday, ParamLocation.POSE, LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires")));
            Params.AddParam(new Param("FacturationTra", "FactTraDelay", LoadPack.Translate("Nombre de jours accordés pour le paiement"), ParamType.INT, 7, ParamLocation.POSE, LoadPack.Translate("Nombre de jours accordés pour le paiement après la fin de la période")));

            Params.AddCategory(new ParamCategory("Facturation", "FacturationTraMembre", LoadPack.Translate("Facturation ventes en gros"), ""));
            Params.AddParam(new Param("FacturationTraMembre", "AutoFactTraMembre", LoadPack.Translate("Facturer automatiquement les ventes en gros"), ParamType.BOOL, false, ParamLocation.POSE, LoadPack.Translate("Créer les factures automatiquement pour les ventes en gros")));
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreNote",LoadPack.Translate("Note pour les factures générées automatiquement"), ParamType.MVTCOMMENTAIRE, "", ParamLocation.POSE, LoadPack.Translate("Note pour les factures de ventes en gros générées automatiquement.")));
            // The wholesale mode uses the ModeFacturationTra enum, like the transfer group, and
            // defaults to Societe.
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreMode", LoadPack.Translate("Mode de facturation"), ParamType.ENUM, ModeFacturationTra.Societe, ParamLocation.POSE, LoadPack.Translate("Facturer")));
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreInterval", LoadPack.Translate("Période de facturation automatique"), ParamType.ENUM, IntervaleFacturation.Mensuelle, ParamLocation.POSE, LoadPack.Translate("Facturer les ventes internes automatiquement à chaque période échue")));
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreMonthStart", LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles"), ParamType.INT, 31, ParamLocation.POSE, LoadPack.Translate("Jour du mois quand terminer les périodes de facturation mensuelles")));
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreWeekStart", LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires"), ParamType.ENUM, DayOfWeek.Sunday, ParamLocation.POSE, LoadPack.Translate("Jour de la semaine quand terminer les périodes de facturation hebdomadaires")));
            Params.AddParam(new Param("FacturationTraMembre", "FactTraMembreDelay", LoadPack.Translate("Nombre de jours accordés pour le paiement"), ParamType.INT, 7, ParamLocation.POSE, LoadPack.Translate("Nombre de jours accordés pour le paiement après la fin de la période")));

            // Client root category, with its own icon key.
            Params.AddCategory(new ParamCategory("", "Client", LoadPack.Translate("Fichier client"), "clients"));

            // The default loyalty card type is a CARTE parameter at the CASH location that
            // defaults to CID_DEFAULT as a string.
            Params.AddParam(new Param("Client", "ParamsCarteDefaut",LoadPack.Translate("Type de carte client à créer par défaut"), ParamType.CARTE,
                        POSEConstantes.CID_DEFAULT.ToString(), ParamLocation.CASH, LoadPack.Translate("Définit le type de carte de fidélité crée en même temps que chaque client")));
            

            // Network options, placed under the System category key. Both switches below are POSE
            // booleans that default to true.
            Params.AddCategory(new ParamCategory("System", "Network", LoadPack.Translate("Options réseau"), ""));
            Params.AddParam(new Param("Network", "ParamsRemoteMaintenance", LoadPack.Translate("Autoriser les accès de maintenance à distance"), ParamType.BOOL, true,
                ParamLocation.POSE, LoadPack.Translate("Permettre à ZALVAREN Informatique d'intervenir discrètement sur votre système en s'y connectant à distance")));
            Params.AddParam(new Param("Network", "ParamsAllowUsingMetrics", LoadPack.Translate("Autoriser le programme a collecter des statistiques d'utilisation"), ParamType.BOOL, true,
                ParamLocation.POSE, LoadPack.Translate("Permettre à ZALVAREN Informatique de recevoir vos statistiques d'utilisation afin de pouvoir mieux anticiper les modifications programmes, comprendre comment vous utilisez le programme et améliorer ce dernier en conséquence.")));
            
            #region ParamsFidelisa
            // Mobile loyalty-card settings. Provider, key, host and gift fields are empty texts at
            // the POSE location, and the mail address is the only entry at CASH. The integer
            // argument gives each entry a separate value from 10 to 65.
            Params.AddCategory(new ParamCategory("OptionsServices", "OptionsFidelisa", LoadPack.Translate("Cartes de fidélités sur mobiles"), ""));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaProvider", 10, LoadPack.Translate("Provider"), ParamType.STRING,"",ParamLocation.POSE,LoadPack.Translate("Provider")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaProviderKey", 20, LoadPack.Translate("ProviderKey"), ParamType.STRING, "", ParamLocation.POSE,LoadPack.Translate("ProviderKey")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaHost", 30, LoadPack.Translate("Host"), ParamType.STRING, "", ParamLocation.POSE,LoadPack.Translate("Host")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaMail", 40, LoadPack.Translate("E-mail"), ParamType.STRING, "", ParamLocation.CASH,LoadPack.Translate("E-mail")));
            // The gift-feature switch defaults to false, and the outside-expiry switch further
            // down defaults to true.
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaCodeCadeauxActif", 45, LoadPack.Translate("Gestion cadeau plus"), ParamType.BOOL, false, ParamLocation.POSE,LoadPack.Translate("Gestion cadeau plus")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaCodeCadeaux", 50, LoadPack.Translate("Code barres cadeau"), ParamType.STRING, "", ParamLocation.POSE,LoadPack.Translate("Code barres cadeau")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaCodeCadeauxlibelle", 55, LoadPack.Translate("Libelle du cadeau"), ParamType.STRING, "", ParamLocation.POSE,LoadPack.Translate("Libelle du cadeau")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaCodeNomCarte", 60, LoadPack.Translate("Nom de la carte"), ParamType.STRING, "", ParamLocation.POSE,LoadPack.Translate("Nom de la carte")));
            Params.AddParam(new Param("OptionsFidelisa", "FidelisaPeremption", 65, LoadPack.Translate("Péremption extérieur"), ParamType.BOOL, true, ParamLocation.POSE,LoadPack.Translate("Rensaren pousse toujours les points, même si la carte est périmée pour lui")));
            
            #endregion ParamsFidelisa
            #region EcritureLine

            // Twenty-seven analysis line colours, EcritureLinecolor0 to EcritureLinecolor26. Each
            // is a COLOR at the CLIENT location with a System.Drawing.Color default and an empty
            // translated help text.
            Params.AddCategory(new ParamCategory("Theme", "EcritureLine", LoadPack.Translate("Couleur de ligne d'analyse"), ""));
            // The integer on each colour, from 10 to 260, does not follow the key index. For
            // example, colour 17 carries 10 and colour 0 carries 20.
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor0", 20, LoadPack.Translate("Commandes fournisseur, commande interne + et transit + ou que Commandes fournisseur"), ParamType.COLOR, System.Drawing.Color.DarkBlue, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor1", 30, LoadPack.Translate("Commandes internes -"), ParamType.COLOR, System.Drawing.Color.DarkOrange, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor2", 120, LoadPack.Translate("Réception"), ParamType.COLOR, System.Drawing.Color.DarkGreen, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor3", 250, LoadPack.Translate("Ventes"), ParamType.COLOR, System.Drawing.Color.DarkRed, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor4", 200, LoadPack.Translate("Stocks en cours"), ParamType.COLOR, System.Drawing.Color.DarkCyan, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor5", 190, LoadPack.Translate("Stocks après modification"), ParamType.COLOR, System.Drawing.Color.Purple, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor6", 170, LoadPack.Translate("Stock tous mouvements"), ParamType.COLOR, System.Drawing.Color.DarkGoldenrod, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor7", 100, LoadPack.Translate("Quantité totale en réception sur commande ou Quantité totale en commande"), ParamType.COLOR, System.Drawing.Color.Violet, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor8", 110, LoadPack.Translate("Quantité totale restante sur la réception sur commande ou Quantité totale restante sur commande (éclatement sur transfert)"), ParamType.COLOR, System.Drawing.Color.Pink, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor9", 80, LoadPack.Translate("Quantité en réception sur commande ou Quantité en commande (éclatement sur transfert)"), ParamType.COLOR, System.Drawing.Color.Tan, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor10", 90, LoadPack.Translate("Quantité restante sur la réception sur commande ou Quantité restante en commande (éclatement sur transfert)"), ParamType.COLOR, System.Drawing.Color.Teal, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor11", 50, LoadPack.Translate("Date prévisionnelle de réception"), ParamType.COLOR, System.Drawing.Color.DarkGoldenrod, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor12", 180, LoadPack.Translate("Stocks - Réservations"), ParamType.COLOR, System.Drawing.Color.Purple, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor13", 130, LoadPack.Translate("Saisie par clic"), ParamType.COLOR, System.Drawing.Color.DarkSeaGreen, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor14", 140, LoadPack.Translate("Saisie par clavier"), ParamType.COLOR, System.Drawing.Color.Black, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor15", 210, LoadPack.Translate("Total demandé"), ParamType.COLOR, System.Drawing.Color.Black, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor16", 60, LoadPack.Translate("Performance des ventes sur le total de stock"), ParamType.COLOR, System.Drawing.Color.IndianRed, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor17", 10, LoadPack.Translate("Commandes clients"), ParamType.COLOR, System.Drawing.Color.Violet, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor18", 160, LoadPack.Translate("Stock début"), ParamType.COLOR, System.Drawing.Color.DarkGoldenrod, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor19", 40, LoadPack.Translate("Commandes internes +"), ParamType.COLOR, System.Drawing.Color.Olive, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor20", 230, LoadPack.Translate("Transferts +"), ParamType.COLOR, System.Drawing.Color.DarkSlateBlue, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor21", 220, LoadPack.Translate("Transferts -"), ParamType.COLOR, System.Drawing.Color.DarkSlateGray, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor22", 250, LoadPack.Translate("Transit +"), ParamType.COLOR, System.Drawing.Color.DarkSlateBlue, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor23", 240, LoadPack.Translate("Transit -"), ParamType.COLOR, System.Drawing.Color.DarkSlateGray, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor24", 260, LoadPack.Translate("Ventes en solde"), ParamType.COLOR, System.Drawing.Color.DarkGray, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor25", 70, LoadPack.Translate("Performance des ventes sur le total des ventes"), ParamType.COLOR, System.Drawing.Color.LawnGreen, ParamLocation.CLIENT, LoadPack.Translate("")));
            Params.AddParam(new Param("EcritureLine", "EcritureLinecolor26", 150, LoadPack.Translate("Stock d'alerte"), ParamType.COLOR, System.Drawing.Color.Bisque, ParamLocation.CLIENT, LoadPack.Translate("")));


            #endregion EcritureLine

        }

        /// <summary>
        /// Applies the stored values after the base class has applied its own. Each statement pairs
        /// a key registered in SetParamsList with the typed getter for that key's kind. A few
        /// properties get fixed values instead of stored ones: UTarificationA, TaxeTarificationA,
        /// USous_Famille, RbRemise and DateDActivation.
        /// </summary>
        public override void ApplyParams(IParamsValues ParamsValues)
        {
            base.ApplyParams(ParamsValues);
            
            // All assignments below target this one Comportement object obtained from
            // ParamsValues.
            var Comportement = ParamsValues.Comportement;
            // Enum parameters arrive as integers through GetInt32. Several keys differ from their
            // property names, for example ParamsPhoneDefaut goes to TypePhone, ParamsTypeMembre to
            // TypeMembre and TypeJdS to AffJourSemaine.
            Comportement.TypeMagasin = ParamsValues.GetInt32("TypeMagasin");
            Comportement.TypeVendeur = ParamsValues.GetInt32("TypeVendeur");
            Comportement.TypePhone = ParamsValues.GetInt32("ParamsPhoneDefaut");
            Comportement.TypeMembre = ParamsValues.GetInt32("ParamsTypeMembre");
            Comportement.TypeModele = ParamsValues.GetInt32("TypeModele");
            Comportement.AffJourSemaine = ParamsValues.GetInt32("TypeJdS");
            Comportement.ADispo = ParamsValues.GetBool("ADispo");

            Comportement.UCategorie1 = ParamsValues.GetInt32("ParamsClassUseCat1");
            Comportement.UCategorie2 = ParamsValues.GetInt32("ParamsClassUseCat2");
            Comportement.UCategorie3 = ParamsValues.GetInt32("ParamsClassUseCat3");
            Comportement.UCategorie4 = ParamsValues.GetInt32("ParamsClassUseCat4");
            Comportement.Categorie1 = ParamsValues.GetString("ParamsClassNameCat1");
            Comportement.Categorie2 = ParamsValues.GetString("ParamsClassNameCat2");
            Comportement.Categorie3 = ParamsValues.GetString("ParamsClassNameCat3");
            Comportement.Categorie4 = ParamsValues.GetString("ParamsClassNameCat4");
            Comportement.UNiveau1 = ParamsValues.GetInt32("ParamsClassUseNiv1");
            Comportement.UNiveau2 = ParamsValues.GetInt32("ParamsClassUseNiv2");
            Comportement.UNiveau3 = ParamsValues.GetInt32("ParamsClassUseNiv3");
            Comportement.UNiveau4 = ParamsValues.GetInt32("ParamsClassUseNiv4");
            Comportement.Niveau1 = ParamsValues.GetString("ParamsClassNameNiv1");
            Comportement.Niveau2 = ParamsValues.GetString("ParamsClassNameNiv2");
            Comportement.Niveau3 = ParamsValues.GetString("ParamsClassNameNiv3");
            Comportement.Niveau4 = ParamsValues.GetString("ParamsClassNameNiv4");
            // Tarification A has no usage or tax parameter, so its usage is set to 1 here. Letters
            // B to F read the keys generated by the loop in SetParamsList.
            Comportement.UTarificationA = 1;
            Comportement.UTarificationB = ParamsValues.GetInt32("ParamsClassUsePVB");
            Comportement.UTarificationC = ParamsValues.GetInt32("ParamsClassUsePVC");
            Comportement.UTarificationD = ParamsValues.GetInt32("ParamsClassUsePVD");
            Comportement.UTarificationE = ParamsValues.GetInt32("ParamsClassUsePVE");
            Comportement.UTarificationF = ParamsValues.GetInt32("ParamsClassUsePVF");
            // Tax type for A is set to 0. B to F read their ParamsClassTaxePV keys, which default
            // to TVA.
            Comportement.TaxeTarificationA = 0;
            Comportement.TaxeTarificationB = ParamsValues.GetInt32("ParamsClassTaxePVB");
            Comportement.TaxeTarificationC = ParamsValues.GetInt32("ParamsClassTaxePVC");
            Comportement.TaxeTarificationD = ParamsValues.GetInt32("ParamsClassTaxePVD");
            Comportement.TaxeTarificationE = ParamsValues.GetInt32("ParamsClassTaxePVE");
            Comportement.TaxeTarificationF = ParamsValues.GetInt32("ParamsClassTaxePVF");
            // All six names are read, because the loop registers a name for each letter, A
            // included.
            Comportement.TarificationA = ParamsValues.GetString("ParamsClassNamePVA");
            Comportement.TarificationB = ParamsValues.GetString("ParamsClassNamePVB");
            Comportement.TarificationC = ParamsValues.GetString("ParamsClassNamePVC");
            Comportement.TarificationD = ParamsValues.GetString("ParamsClassNamePVD");
            Comportement.TarificationE = ParamsValues.GetString("ParamsClassNamePVE");
            Comportement.TarificationF = ParamsValues.GetString("ParamsClassNamePVF");


            // The ID defaults are read as texts, since they were registered with CID_DEFAULT
            // converted to a string.
            Comportement.PaysDefaut = ParamsValues.GetString("PaysDefaut");
            Comportement.MonnaieDefaut = ParamsValues.GetString("MonnaieDefaut");
            Comportement.CollectionDefaut = ParamsValues.GetString("CollectionDefaut");
            // Read as a decimal. With the default 2.00 from the scaled constructor, MultFourDefaut
            // is 2.00.
            Comportement.MultFourDefaut = ParamsValues.GetDecimal("MultFourDefaut");
            Comportement.SocieteDefaut = ParamsValues.GetString("SocieteDefaut");
            Comportement.DepotDefaut = ParamsValues.GetString("DepotDefaut");

            Comportement.CreaFourMarqAssocie = ParamsValues.GetBool("MarqFournAssocies");
            Comportement.EvtClient1 = ParamsValues.GetString("EvenementClient1");
            Comportement.EvtClient2 = ParamsValues.GetString("EvenementClient2");

            // Explicit cast of the untyped value. It succeeds only if the value stored under
            // ParamsArrondi is an Arrondi or null.
            Comportement.Arrondi = (Arrondi)ParamsValues.GetValue("ParamsArrondi");
            // Sub-family usage has no parameter and is set to 0 on every apply.
            Comportement.USous_Famille = 0;

            Comportement.ULibCritere = ParamsValues.GetInt32("LibCritereUse");
            Comportement.ULibModeles = ParamsValues.GetInt32("LibModeleUse");
            Comportement.CodeFournisseur = ParamsValues.GetBool("ParamCodeFournisseur");

            // Reads the purchase-code alphabet, then enforces a length of 1 to 10 characters.
            Comportement.MotAchatCode = ParamsValues.GetString("MotPACode");
            // Length guard. "ABCDEFGHIJ" (10 characters) is kept, while an empty text or an
            // 11-character value fails and becomes ten question marks. Any value that gets past
            // this block has 1 to 10 characters.
            if ((Comportement.MotAchatCode.Length < 1)
                || (Comportement.MotAchatCode.Length > 10))
            {
                Comportement.MotAchatCode = "??????????";
            }

            // Copies the force, default and visibility settings of the label, tax and size-grid
            // triples, then the barcode and creation switches.
            Comportement.ForceEtiquette = ParamsValues.GetBool("ParamForceEtiquette");
            Comportement.ForceTaxe = ParamsValues.GetBool("ParamForceTaxe");
            Comportement.ForceGrilleTaille = ParamsValues.GetBool("ParamForceGrilleTaille");
            Comportement.EtiquetteDefault = ParamsValues.GetString("ParamEtiquetteDefault");
            Comportement.TaxeDefault = ParamsValues.GetString("ParamTaxeDefault");
            Comportement.GrilleTailleDefault = ParamsValues.GetString("ParamGrilleTailleDefault");
            Comportement.VisibleEtiquette = ParamsValues.GetBool("ParamVisibleEtiquette");
            Comportement.VisibleTaxe = ParamsValues.GetBool("ParamVisibleTaxe");
            Comportement.VisibleGrille = ParamsValues.GetBool("ParamVisibleGrilleTaille");
            Comportement.GenerationGencod = ParamsValues.GetBool("ParamGenerationGencod");
            Comportement.GenerationAllArticle = ParamsValues.GetBool("ParamGenerationAllArticle");
            Comportement.GenerationAllPrix = ParamsValues.GetBool("ParamGenerationAllPrix");
            Comportement.CreationPrixCatalogue = ParamsValues.GetBool("ParamCreationPrixCatalogue");
            // The barcode mask is copied as a raw text, with no check of its content here.
            Comportement.MaskGencod = ParamsValues.GetString("ParamMaskGencod");

            // Price and entry methods are read as integers from their ENUM parameters.
            Comportement.PolitiquePrixBoutique = ParamsValues.GetInt32("OptionsPolitiquePrixBoutique");
            Comportement.PolitiqueDeSaisie = ParamsValues.GetInt32("OptionsPolitiqueDeSaisie");
            Comportement.PolitiquePrixCession = ParamsValues.GetInt32("OptionsPolitiquePrixCession");
            Comportement.PolitiquePrixCessionVte = ParamsValues.GetInt32("OptionsPolitiquePrixCessionVte");

            Comportement.ParametreTraAvancee = ParamsValues.GetBool("OptionsParametreTraAvancee");
            Comportement.ModificationEmetteur = ParamsValues.GetBool("OptionsModificationEmetteur");
            Comportement.OptionsSaisieNegatif = ParamsValues.GetBool("OptionsSaisieNegatif");
            Comportement.OptionsOneFournisseur = ParamsValues.GetBool("OptionsOneFournisseur");
            // GenerationScriptGencod has to be set before the test below, because that test reads
            // it from Comportement rather than from ParamsValues.
            Comportement.GenerationScriptGencod = ParamsValues.GetBool("ParamGenerationScriptGencod");
            // Date keeps only the calendar day of each bound, so a stored time of day never
            // reaches DateDebutSolde or DateFinSolde.
            Comportement.DateDebutSolde = ParamsValues.GetDateTime("ParamDateSoleDebut").Date;
            Comportement.DateFinSolde = ParamsValues.GetDateTime("ParamDateSoleFin").Date;

            Comportement.TypeCritere = ParamsValues.GetInt32("TypeCritere");
            Comportement.MonnaiesSynchrone = ParamsValues.GetBool("MonnaiesSynchrone");
            // The script parameters are parsed only while script generation is on. When it is off,
            // this block is skipped and GenerationScriptGencodParams keeps whatever it already
            // held.
            if (Comportement.GenerationScriptGencod)
            {
                // The stored text holds only the inner elements, so it is wrapped first. The
                // wrapper is a prolog declaring utf-16, a ScriptGencodParams root with the xsi and
                // xsd namespaces, and a ScriptGencods element, and SerializableXml deserialises
                // the result.
                var sgp = SerializableXml<ScriptGencodParams>.LoadFromXML("<?xml version=\"1.0\" encoding=\"utf-16\" ?>\n<ScriptGencodParams xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n<ScriptGencods>"+ ParamsValues.GetString("ParamGenerationScriptGencodParams")+"</ScriptGencods></ScriptGencodParams>");
                // A non-null result is used as it is.
                if(sgp != null)
                    Comportement.GenerationScriptGencodParams= sgp;
                else
                {
                    // A null result is replaced by an empty ScriptGencodParams, so the property is
                    // never left null while the switch is on.
                    Comportement.GenerationScriptGencodParams= new ScriptGencodParams();

                    // The warning goes to the thread logger, and execution continues.
                    ULog.ThreadLog.Warning("Problème de lecture sur GenerationScriptGencodParams");
                }

            }

            // The decimal count comes from ParamTailleDecimal, which defaults to 2.
            Comportement.TailleDecimal = ParamsValues.GetInt32("ParamTailleDecimal");
            // The discount flag is forced to true on every apply, whatever is stored.
            Comportement.RbRemise = true;
            // The activation date is set to a constant built in code rather than read from a
            // parameter.
            Comportement.DateDActivation = new DateTime(2000, 1, 1);
            // Read with GetBool from the ParamsPlanAchatTempReel key into PlanAchatTempReel.
            Comportement.PlanAchatTempReel = ParamsValues.GetBool("ParamsPlanAchatTempReel");

            // The filter list is copied as the single comma-separated text it was stored as.
            Comportement.PrincipauxFiltre = ParamsValues.GetString("ParamsPrincipauxFiltre");

        }

        /// <summary>
        /// Builds a new array of six entries on each call: five PluginCronTache scheduled tasks
        /// followed by one PluginMAJTraitment. Each task pairs a translated label with the Type
        /// that implements it and a type-name string, usually in "Namespace.Type,Assembly" form.
        /// The geolocation task passes an empty string instead.
        /// </summary>
        protected override PluginEntry[] GetEntries()
        {

            // All tasks except the restocking one carry a CSTRights constant, and the
            // defective-goods task also passes a translated "Système" text before its right. The
            // last entry uses the untranslated code MAJINVBAR, the fully qualified MAJInvBar type
            // and its own right.
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Réapprovisionnement par stocks d'alerte"),typeof(TacheCronReappro),"StockIdeal.Reappro,StockIdeal"),
                new PluginCronTache(LoadPack.Translate("Localisation de villes"),typeof(TacheCronCoordonnees),"",CSTRights.GEOLOCALISATION),
                new PluginCronTache(LoadPack.Translate("Préparation d'inventaire"),typeof(TacheCronPrepInv),"Inventaires.InvPreparationCtrl",CSTRights.PREPA_INVENTAIRE),
                new PluginCronTache(LoadPack.Translate("SMS et Mailing automatique"),typeof(TacheCronSMSAuto),"Mailing.AutoSMS",CSTRights.MAILING_AUTO),
                new PluginCronTache(LoadPack.Translate("Gestion des défectueux"),typeof(TacheCronGDefectueux),"CronDesigner.CronTabConfControls.ArgsGDefectueux, CronDesigner",LoadPack.Translate("Système"), CSTRights.DEFECTUEUX_SCRIPT),
                new PluginMAJTraitment("MAJINVBAR",typeof(RepGestionBase.Utilitaire.MAJInvBar),CSTRights.FORCEACCESSFICHIER)
            };

        }
    }
}
