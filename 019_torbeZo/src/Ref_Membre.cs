/*
 * Describes the membre table and its defaults: date parts and criteria as short 0, flag as int 0,
 * empty mail and phones, and okmail and chef false. The boxed types matter, since the getters
 * unbox with direct (short), (int) and (bool) casts.
 */
namespace torbeZo
{
    using RepCommon;
    using RepMetier;
    using RepMetier.TBase;

    public partial class MetierClient : CMetier
    {
        internal class Ref_Membre : TRefTable
        {
            public Ref_Membre(TypeRW TypeRW, TypeInsWrite TypeInsWrite = TypeInsWrite.AddLecture)
                : base("membre")
            {
                this.TypeRW = TypeRW;
                this.TypeInsWrite = TypeInsWrite;

                EvConstruction += (sender, e) =>
                {
                    e.Parent.SetLecture("aa1", (short)0);
                    e.Parent.SetLecture("aa2", (short)0);
                    e.Parent.SetLecture("aa3", (short)0);

                    e.Parent.SetLecture("mm1", (short)0);
                    e.Parent.SetLecture("mm2", (short)0);
                    e.Parent.SetLecture("mm3", (short)0);

                    e.Parent.SetLecture("jj1", (short)0);
                    e.Parent.SetLecture("jj2", (short)0);
                    e.Parent.SetLecture("jj3", (short)0);

                    e.Parent.SetLecture("crit1", (short)0);
                    e.Parent.SetLecture("crit2", (short)0);
                    e.Parent.SetLecture("crit3", (short)0);

                    e.Parent.SetLecture("flag", 0);
                    e.Parent.SetLecture("mail", "");
                    e.Parent.SetLecture("okmail", false);
                    e.Parent.SetLecture("tel1", "");
                    e.Parent.SetLecture("tel2", "");
                    e.Parent.SetLecture("chef", false);

                    // sexe is stored as a short, matching SetMembreSexe, and is read back through
                    // Convert.ToInt16.
                    e.Parent["sexe"] = (short)0;
                    e.Parent["memo"] = "";
                };
            }
        }
    }
}
