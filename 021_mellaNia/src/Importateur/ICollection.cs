/*
 * Imports collections into the collection table through the base IBaseGeneral flow and adds an
 * optional start date. For each line, ImportSuite parses the DateDebutCollection field and wraps
 * the date in a _DateCollection kept as the row's DonneeSup. GenerationField later reads that
 * object back and adds a date_debut field. A null DonneeSup comes from an inactive field or an
 * unparseable date, and in that case no date_debut field is written.
 */
using System;
using System.Collections;
using System.Drawing;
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
    public class ICollection : IBaseGeneral
    {
        private class _DateCollection : _DonneeSup
        {
            /// <summary>
            /// The object initializer in ImportSuite always overwrites this value, so the code
            /// shown never writes the MinValue default.
            /// </summary>
            public DateTime DateDebut = DateTime.MinValue;
        }

        public ICollection(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
        {
        }

        public override TImp TypeImport { get { return TImp.Collection; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des collections"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des collections"); } }

        public override string Table
        {
            get
            {
                return "collection";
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
                return "code_collection";
            }
        }

        protected override _DonneeSup ImportSuite(ProgressTraitment Source, int Cpt, string Ligne)
        {
            InfoChamp Info = _InfoImportation[ChampDImportation.DateDebutCollection];
            if (Info.Actif == true)
            {
                try
                {
                    // Any exception from DeFormatDate lands in the catch below. The catch reports
                    // the bad text and falls through to return null instead of rethrowing.
                    return new _DateCollection { DateDebut = DeFormatDate(Info.Champ, OptionImportion.TypeDate) };
                }
                catch
                {
                    MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", Info.Champ));
                }
            }

            return null;
        }

        protected override void GenerationField(_ImportBase ImportBase, Fields Fields)
        {
            // This null check matches the two null paths of ImportSuite. Without it, the cast
            // would yield null and reading DateDebut would throw.
            if (ImportBase.DonneeSup != null) 
            {
                _DateCollection Date = (_DateCollection)ImportBase.DonneeSup;
                Fields.Add(new Field("date_debut", Date.DateDebut));
            }
        }
    }
}
