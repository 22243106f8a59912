/*
 * Describes the familleclient root table. Constructing a row also creates its adresses and membre
 * child rows with the same read-write and insert modes, stamps date_create with the current time,
 * and sets flag to 0 so the bit operations on Flag start from an int.
 */
namespace torbeZo
{
    using RepCommon;
    using RepMetier;
    using RepMetier.TBase;

    public partial class MetierClient : CMetier
    {
        internal class Ref_FamilleCLient : TRefTable
        {
            public Ref_FamilleCLient(TypeRW TypeRW, TypeInsWrite TypeInsWrite = TypeInsWrite.AddLecture)
                : base("familleclient")
            {
                this.TypeRW = TypeRW;
                this.TypeInsWrite = TypeInsWrite;

                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_Adresses(this.TypeRW, this.TypeInsWrite));
                    new TClassTable(e.Parent, new Ref_Membre(this.TypeRW, this.TypeInsWrite));

                    e.Parent["date_create"] = System.DateTime.Now;
                    e.Parent.SetLecture("flag", 0);
                };
            }
        }
    }
}
