// Additions for 021_mellaNia to the replacement of the product's RepGestionSQL library (not in this repository).
namespace RepGestionSQL
{
    public partial class SQLDirectReader
    {
        /// <summary>ContextReturnData, sous le nom que les importateurs de 021 lisent.</summary>
        public object ContextReturnDatas { get { return ContextReturnData; } }
    }
}
