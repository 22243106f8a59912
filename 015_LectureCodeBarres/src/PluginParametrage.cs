/*
 * Plugin that declares the barcode-reading settings and exposes no entries. SetParamsList adds
 * three boolean settings, each stored per local user in the System group: key check (on by
 * default), alphanumeric barcodes (off) and partial barcode search (off). ApplyParams only calls
 * the base, and GetName identifies the plugin as LectureCodeBarres.
 */
using System;
using PlugIns;
using LoadResources;
using TemplateObjet.ParamsControl;
using PlugIns.data;
using IOLicence;


namespace LectureCodeBarres
{
   /// <summary>
   /// Définition du plugin pour le contrôle
   /// </summary>
   public class PluginParametrage : Plugin
   {
      /// <summary>
      /// Définition des différents paramètres
      /// </summary>
      public override void SetParamsList ( ParamsSet Params )
         {
         // The base list is filled first, then these three settings are added after it.
         base.SetParamsList ( Params );

         Params.AddParam ( new Param ( "System", "ParamsVerifeCle", LoadPack.Translate("Vérifier la clé des codes barres"), ParamType.Boolean, true, ParamLocation.LocalUser, 
            LoadPack.Translate("Vérifie la clé de contôle lors de la lecture d'un code barres") ) );

         Params.AddParam ( new Param ( "System", "ParamsVerifeAlpha", LoadPack.Translate ( "Autorise les codes barres alpha-numériques" ), ParamType.Boolean, false, ParamLocation.LocalUser,
            LoadPack.Translate ( "Autorise les codes barres alpha-numériques lors des ventes" ) ) );

         Params.AddParam(new Param("System", "ParamsCodeBarresparciel", LoadPack.Translate("Recherche de codes barres partiel"), ParamType.Boolean, false, ParamLocation.LocalUser,
            LoadPack.Translate("Recherche de codes barres partiel") ) );
         }
      /// <summary>
      /// Application des paramètres
      /// </summary>
      public override void ApplyParams ( IParamsValues ParamsValues )
         {
         base.ApplyParams ( ParamsValues );
         }

      protected override string GetName ()
         {
         return "LectureCodeBarres";
         }

      protected override PluginEntry[] GetEntries ()
         {
         // Returns an empty array rather than null, since the plugin only contributes settings.
         return new PluginEntry [ 0 ];
         }
      }
}
