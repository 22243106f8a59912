/*
 * Linking form exposing selected model keys, extra where-condition and table strings, and Show.
 */
using Browse;

namespace TelleLio.Lieur
{
    public interface IFormLierFiche : IFormLier
    {
        string NoCritModSelected { get; }
        string NoModeleSelected { get; }
        void ActiveSelectModele();
        string AddConditionWhere { set; }
        string AddTable { set; }
        void Show();
    }
}
