/*
 * Binds the shared reference-table import to the categorie1 table. Rows are found or created by
 * their libelle and mapped through ref_categorie1.code_categorie1, with their own import type and
 * translated progress titles.
 */
using System.Windows.Forms;
using TextBox=System.Windows.Forms.TextBox;
using mellaNia;
using logger ;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication ;
using TemplateObjet ;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Imports level-1 categories with the shared behaviour; code in code_categorie1, label in
    /// libelle.
    /// </summary>
    public class ICategorie1 : IBaseGeneral
    {
        public ICategorie1(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }
        public override TImp TypeImport { get { return TImp.Cat1 ; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des catégories 1"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des catégories 1"); } }

        public override string Table
        {
            get
            {
                return "categorie1";
            }
        }
        public override string Nom
        {
            get
            {
                return "libelle";
            }
        }
        public override string Code
        {
            get
            {
                return "code_categorie1";
            }
        }
    }
}
