namespace FicheStock
{
    /// <summary>Styles de la liste des modèles de la fiche stock (index dans browse1.StyleCase).</summary>
    public enum TypeIcon { ModNormal = 0, ModLot = 1, ModService = 2, StockInférieurMin = 3, StockNormal = 4, StockSuffisant = 5, CmdNok = 6, ModelCommandeEtre0 = 7 }

    /// <summary>Données des lignes de la liste des modèles (ordre de browse1.SqlAddColSelect).</summary>
    public static class PosCustomData
    {
        public enum Params { NoDiaporama = 0, Modele = 1, Flag = 2, QteLot = 3 }
    }
}
