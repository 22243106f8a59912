/*
 * Loads a movement from NoLig and NoMag with a parent VForm.
 */
using System.Windows.Forms;
using AvForm;

namespace TelleLio.Lieur
{
    public interface ILigneMouvement
    {
        void LoadMvt(string NoLig, string NoMag, VForm Parent);
    }
}
