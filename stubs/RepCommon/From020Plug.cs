// Additions for 020_norteRo (restocking, inventories) to the replacement of the product's RepCommon library (not in this repository): the header kind and state of a shop's movement (mvtmagasin.typeent, mvtmagasin.maj), the shop columns that PMagasin formats.
namespace RepCommon
{
    /// <summary>Sorte d'en-tête d'un mouvement magasin (mvtmagasin.typeent, valeurs de MetierMvt.TypeRealMvt).</summary>
    public enum TypePresEnt { TpeCommande = 0x10 }

    /// <summary>Etat d'un mouvement magasin (mvtmagasin.maj) : 2, enregistré et pas encore traité par la réplication.</summary>
    public enum Mouvement_MajEtat { Mouvement_Etat_NonReplique = (int)OpMaj.Modif }
}

namespace RepCommon
{
    public static partial class ProcedureFormatage
    {
        /// <summary>Nombre de colonnes de ChampSqlMagasin.</summary>
        public const int NbSqlField_Magasin = 4;

        /// <summary>Colonnes du magasin d'alias Alias que PMagasin met en forme : code, nom, ville, société.</summary>
        public static string ChampSqlMagasin(string Alias)
        {
            return string.Format("{0}.code_magasin, {0}.nom, {0}.ville, {0}.t_nomsociete", Alias);
        }

        /// <summary>Les Nb valeurs de la ligne à partir de la colonne Debut.</summary>
        public static object[] ExtractObjects(System.Data.IDataRecord Reader, int Debut, int Nb)
        {
            object[] V = new object[Nb];
            for (int i = 0; i < Nb; i++) V[i] = Reader.GetValue(Debut + i);
            return V;
        }
    }
}
