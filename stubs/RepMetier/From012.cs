// Additions for 012_GestionVte to the replacement of the product's RepMetier library (not in this repository): a row placed in a
// list from elsewhere (LienTClassTable: 020's markdown plan puts each article's price row in its shop row's list).
namespace RepMetier
{
    public partial class TClassTable
    {
        /// <summary>
        /// Vrai si la ligne a été placée dans Liste depuis une autre ligne (sa ligne liée) : elle s'écrit avec celle-ci, une fois, et prend
        /// à sa création le numéro du parent de Liste et celui de la ligne dont elle dépend.
        /// </summary>
        internal bool _PlaceeDans(TClassTables Liste)
        {
            if (ParentList == Liste) return false;
            if (_Creation && Liste.Parent != null) _NumeroDe(Liste.Parent);
            if (_Creation && Parent != null && ParentList == null && !Parent._Creation) _NumeroDe(Parent);
            return true;
        }

        private void _NumeroDe(TClassTable Ligne)
        {
            string Cle = Ligne.Comportement.NomNo_Interne;
            if (this[Cle] == null && _Donnees.Find(F => F.Champ == Cle.ToLower()) == null) SetChampDonnee(Cle, Ligne.GetMagicField(Cle));
        }
    }
}
