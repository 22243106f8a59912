using Listes;
using norteRo.Metier.Mouvement;

namespace LanveTo
{
    /// <summary>
    /// Liste des types de bon de mouvement : une ligne par type de Liste, remplie par
    /// AppelLigneParLigne (description, puis le type lui-même, rendu par Selected).
    /// </summary>
    public class IBrowseBonMvtType : BrowseMem<MetierMvt.TypeRealMvt>
    {
    }
}
