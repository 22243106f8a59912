// For 012's markdown plan window (PlanSolde), which creates the stock sheet by its type name and gives it its lists through
// TemplateRecord's interface: the sheet is that interface (its members stand in TabFicheStock.cs).
namespace FicheStock
{
    public partial class TabFicheStock : TemplateRecord.Block.ITabFicheStock { }
}
