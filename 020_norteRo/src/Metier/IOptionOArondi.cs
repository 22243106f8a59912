/*
 * Contract for objects that supply a TypeParametre.Arrondi rounding setting.
 */
using TemplateObjet.ParamsControl;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;

namespace norteRo.Metier
{
    public interface IOptionOArondi
    {
        TypeParametre.Arrondi GetArrondi();
    }
}
