// Addition for 018 to the replacement of the product's DesignProgress library (not in this repository): 018's files import its Forms namespace but call nothing in it.
namespace DesignProgress.Forms
{
    internal static partial class EspaceForms { }
}
