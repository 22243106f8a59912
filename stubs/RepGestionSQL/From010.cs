// Additions for 010 to the replacement of the product's RepGestionSQL library: a reading run for a window (the window is handed to the result handlers).
namespace RepGestionSQL
{
    public partial class SQLDirectReader
    {
        public void Execute(TemplateObjet.ProgressTraitment Parent, object Owner)
        {
            Execute(Parent, new object[] { Owner });
        }
    }
}
