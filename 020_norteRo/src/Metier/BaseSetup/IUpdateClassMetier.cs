/*
 * Contract to add or remove an entry identified by its No_Interne string.
 */
namespace norteRo.Metier.BaseSetup
{
    public interface IUpdateClassMetier
    {
        void Add(string No_Interne);
        void Remove(string No_Interne);
    }
}
