using System;
using TemplateObjet;
using PlugIns;
using PlugIns.Addons;
using IOLicence;

namespace LectureCodeBarres
{
   /// <summary>
   /// Définition du plugin pour le contrôle codebarre.
   /// </summary>
   public class PluginLectureCode : PluginComportement
      {
   /// <summary>
   /// Registers the behaviour under the given type with an empty name.
   /// </summary>
   public PluginLectureCode(Type Type)
      : base( "", Type )
         {
         }
      }
}
