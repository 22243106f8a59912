/*
 * Imports brands into the marque table through the base IBaseGeneral flow. It uses "nom" as the
 * Nom column and "code_marque" as the Code column. Two hooks extend the generated insert.
 * GenerationFieldInsert adds the default country from the user parameters. AddInsert nests a link
 * instruction in the insert, pairing the brand with the current supplier number.
 */
using System.Windows.Forms;
using Common;
using TextBox=System.Windows.Forms.TextBox;
using mellaNia;
using logger ;
using Microsoft.VisualBasic ;
using ErreurNotifier=logger.Error;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication ;
using TemplateObjet ;
using RepGestionStock;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    public class IMarque : IBaseGeneral
    {
        public IMarque(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }

        public override TImp TypeImport { get { return TImp.Marque ; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des marques"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des marques"); } }

        public override string Table
        {
            get
            {
                return "marque";
            }
        }
        public override string Nom
        {
            get
            {
                return "nom";
            }
        }
        public override string Code
        {
            get
            {
                return "code_marque";
            }
        }

        protected override void GenerationFieldInsert(_ImportBase ImportBase, Fields Fields)
        {
            Fields.Add(new Field("no_pays", _UserParams.LocalComportement.PaysDefaut));
        }

        protected override void AddInsert(_ImportBase ImportBase, Instruction Instruction)
        {
            // The link goes into the marque insert's own Instructions list, the same nesting
            // ISous_Famille uses for ref_famille. Here no_marque is given an empty value and
            // no_fournisseur takes _No_Fournisseur.
            InstInsLien Lien = new InstInsLien("lienfourmarque", new Field("no_marque", ""), new Field("no_fournisseur", _No_Fournisseur));
            Instruction.Instructions.Add(Lien);
        }
    }
}
