// Additions for 006_lansaVex to the replacement of the product's ralrifen_Systeme library (not in this repository): the namespace 006 opens.
namespace ralrifen_Systeme.Erreur
{
    /// <summary>006 ouvre ce namespace (using ralrifen_Systeme.Erreur) sans rien y appeler.</summary>
    internal static partial class EspaceErreur { }
}
