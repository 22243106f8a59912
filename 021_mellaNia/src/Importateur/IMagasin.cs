/*
 * Imports shops into the magasin table, with an optional name and city. The constructor looks up
 * the column descriptors for nom and ville once. ImportSuite passes each line's values through
 * ALaBonneTaille with those descriptors and stores them in a _Magasin kept as DonneeSup.
 * GenerationField then writes whichever values were read. GenerationFieldInsert adds default
 * country, company and currency numbers taken from the user parameters instead of the line.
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
    public class IMagasin : IBaseGeneral
    {
        protected class _Magasin : _DonneeSup
        {
            /// <summary>
            /// Null, not empty, marks a field that is inactive in the import settings.
            /// GenerationField skips null values and writes every other value, including empty
            /// ones.
            /// </summary>
            public string Nom = "";
            public string Ville = "";
        }

        InfoTable _ITable;
        DescriptionChamp _INom;
        DescriptionChamp _IVille;

        public IMagasin(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
            // This runs after the base constructor, so _IExtracteur already holds whatever the
            // base constructor assigned.
            _ITable = _IExtracteur.InfoTables.ReturnObject("magasin");
            _INom = _ITable.Champs.ReturnObject("nom");
            _IVille = _ITable.Champs.ReturnObject("ville");
        }

        public override TImp TypeImport { get { return TImp.Magasin; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des magasins"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des magasins"); } }

        public override string Table
        {
            get
            {
                return "magasin";
            }
        }

        public override string Nom
        {
            get
            {
                return "code_magasin";
            }
        }
        public override string Code
        {
            get
            {
                return "code_magasin";
            }
        }

        protected override _DonneeSup ImportSuite(ProgressTraitment Source, int Cpt, string Ligne)
        {
            _Magasin Magasin = new _Magasin();

            InfoChamp Info = _InfoImportation[ChampDImportation.NomMagasin];
            // An inactive field sets Nom to null, so GenerationField leaves out the nom column
            // instead of writing a value. Ville below follows the same rule.
            if (Info.Actif == true)
                Magasin.Nom = ALaBonneTaille(Info.Champ, _INom);
            else                
                Magasin.Nom = null;

            Info = _InfoImportation[ChampDImportation.VilleMagasin];
            if (Info.Actif == true)
                Magasin.Ville = ALaBonneTaille(Info.Champ,  _IVille);
            else                
                Magasin.Ville = null;

            return Magasin;
        }

        protected override void GenerationField(_ImportBase ImportBase, Fields Fields)
        {
            // The cast has no null check and relies on ImportSuite in this class always returning
            // a _Magasin.
            _Magasin Magasin = (_Magasin)ImportBase.DonneeSup;
            if (Magasin.Nom != null)
                Fields.Add(new Field("nom", Magasin.Nom));

            if (Magasin.Ville != null)
                Fields.Add(new Field("ville", Magasin.Ville));
        }

        protected override void GenerationFieldInsert(_ImportBase ImportBase, Fields Fields)
        {
            // All three values come from _UserParams.LocalComportement, not from the imported
            // line.
            Fields.Add(new Field("no_pays", _UserParams.LocalComportement.PaysDefaut));
            Fields.Add(new Field("no_societe", _UserParams.LocalComportement.SocieteDefaut));
            Fields.Add(new Field("no_monnaies", _UserParams.LocalComportement.MonnaieDefaut));
        }
    }
}
