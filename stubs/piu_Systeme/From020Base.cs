// Additions for 020_norteRo (payments) to the replacement of the product's piu_Systeme library (not in this repository): a namespace that MetierReglement imports without using anything from it.
namespace piu_Systeme.API { internal static partial class Marqueur { } }
