// Additions for 001 to the replacement of the product's RepGestionSQL library: a namespace that 001 imports without using anything from it.
namespace RepGestionSQL.Utils { internal static partial class Marqueur { } }

namespace RepGestionSQL
{
    public partial class SQLDirectReader
    {
        /// <summary>Données passées à Execute pour les traitements des résultats.</summary>
        public object[] ContextDatas = new object[0];

        public void Execute(TemplateObjet.ProgressTraitment Parent, params object[] Datas)
        {
            ContextDatas = Datas ?? new object[0];
            ((TemplateObjet.ProgressTraitment)this).Execute(Parent);
        }
    }
}
