/*
 * Describes the adresses table of the client tree. On construction, a new row gets empty strings
 * for its text columns, so getters return "" instead of null and the empty-string tests in
 * ListCheckData and CreateQuery apply to new clients.
 */
namespace torbeZo
{
    using RepCommon;
    using RepMetier;
    using RepMetier.TBase;

    public partial class MetierClient : CMetier
    {
        internal class Ref_Adresses : TRefTable
        {
            public Ref_Adresses(TypeRW TypeRW, TypeInsWrite TypeInsWrite = TypeInsWrite.AddLecture)
                : base("adresses")
            {
                this.TypeRW = TypeRW;
                this.TypeInsWrite = TypeInsWrite;

                EvConstruction += (sender, e) =>
                {
                    e.Parent["libelle"] = "";
                    e.Parent["memo"] = "";
                    e.Parent.SetLecture("adresse1", "");
                    e.Parent.SetLecture("adresse2", "");
                    e.Parent.SetLecture("adresse3", "");
                    e.Parent.SetLecture("tel1", "");
                    e.Parent.SetLecture("fax", "");
                    e.Parent.SetLecture("code_postal", "");
                    e.Parent.SetLecture("ville", "");
                    e.Parent.SetLecture("siret", "");
                    e.Parent.SetLecture("raisonsociale", "");
                    e.Parent.SetLecture("code_naf", "");
                    e.Parent.SetLecture("tva_intra", "");
                };
            }
        }
    }
}
