/*
 * Holds one label sheet group: its format number, plus sets of articles, lines, stores, brands and
 * document codes filled row by row. PromoSolde, TypeSolde and PlancheEtiquette are set afterwards.
 */
using System;
using System.Collections.Generic;
using EditionsSpec.Etiquettes;
using Port;

namespace ImpressionDirect.PlanchesEtiquettes
{
    public class PlancheResult
    {
        public readonly string NoEtiq;
        public readonly HashSet<string> Articles = new HashSet<string>();
        public readonly HashSet<string> LignesBons = new HashSet<string>();
        public readonly HashSet<string> Magasins = new HashSet<string>();
        public readonly HashSet<string> Marques = new HashSet<string>();
        public readonly HashSet<string> CodesBons = new HashSet<string>();

        // Usage externe
        public List<string> PromoSolde;
        public String TypeSolde;
        public PlancheEtiquettes PlancheEtiquette;

        internal PlancheResult(string noEtq)
        {
            NoEtiq = noEtq;
        }

        /// <summary>
        /// Needs PlancheEtiquette set. With CutAtMarque, NoFiltreMarque takes the last brand
        /// enumerated, which is the only one when the group was split by brand.
        /// </summary>
        public OptionBons MakeEltronArgs(ParamsEtiqEdit etqArgs)
        {
            OptionBons option = OptionBons.CreateFromConfigurationPlanche(PlancheEtiquette.ConfigurationTravail);

            if (etqArgs.CutAtMarque && Marques.Count > 0)
            {
                foreach(string mq in Marques)
                {
                    option.NoFiltreMarque = mq;
                }
            }

            option.Ligne = new List<string>();
            
            option.Ligne.AddRange(LignesBons);
            option.No_Etiquette = NoEtiq;

            return option;
        } 
    }
}
