/*
 * Inserts two codes sharing one random text, each bound through critcode to its own model and
 * colour but to a shared size. It then searches that text, padded with spaces, in a ControlCode on
 * a shown form. Two matches open the Ambiguite pick list. The test selects the row showing the
 * second model's code and checks that the search's end event carries that model's colour line.
 * Only the code rows are deleted afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using global::LectureCodeBarres;
using global::norteRo;
using global::PlugIns;
using global::TemplateObjet.ParamsControl;
using Tests.LanveTo;
using Xunit;

namespace Tests.LectureCodeBarres
{
    // 015 in the client: its settings plug-in loaded from the program's folder, and the code box searching through
    // norteRo's QueVeuxTu on the service (Tests.LanveTo.ServiceFixture: the service console, the client logged in).
    public class LectureCodeBarresJobs : IClassFixture<ServiceFixture>
    {
        [Fact]
        public void CodeOfTwoArticlesOpensThePickListAndThePickedOneIsRaised()
        {
            string Code = "t" + new Random().Next(100000, 999999);
            // 16384 × 700 plus an even number from 2 to 15998, so No is even and No + 1 odd:
            // 11468800 + 2 × 37 gives 11468874 and 11468875.
            long No = 16384L * 700 + new Random().Next(1, 8000) * 2;
            Jobs.Sql("INSERT INTO code (no_code, code, type) VALUES (@p0, @p2, 5), (@p1, @p2, 5)", No, No + 1, Code);
            // ON CONFLICT DO NOTHING lets a later run that draws the same numbers reuse model,
            // colour and size rows left behind, since only code rows are deleted.
            Jobs.Sql("INSERT INTO modele (no_modele, code_modele, libelle) VALUES (@p0, 'MA' || @p0, 'M'), (@p1, 'MB' || @p1, 'M') ON CONFLICT DO NOTHING", No, No + 1);
            Jobs.Sql("INSERT INTO critmod (no_critmod, no_modele) VALUES (@p0, @p0), (@p1, @p1) ON CONFLICT DO NOTHING", No, No + 1);
            Jobs.Sql("INSERT INTO libtaille (no_libtaille, libelle) VALUES (@p0, 'T') ON CONFLICT DO NOTHING", No);
            // Code No points to colour No and code No + 1 to colour No + 1, both with size No.
            Jobs.Sql("INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES (@p0, @p0, @p0), (@p1, @p0, @p1)", No, No + 1);
            try
            {
                using (var F = new AvForm.VForm())
                {
                    var Box = new ControlCode { TypeRecherche = TypeRecherche.Article };
                    F.Controls.Add(Box);
                    F.Controls.Add(new TextBox());
                    F.Show();
                    EventArgsSelect Choisi = null;
                    Box.EvRechercheTerminee += (s, e) => Choisi = e;
                    // Surrounding spaces are added yet two matches are still expected, so the
                    // search must ignore blanks around the code.
                    Box.RechercheParCode(" " + Code + " ");
                    Jobs.Pump(() => Application.OpenForms.OfType<Ambiguite>().Any());
                    Ambiguite A = Application.OpenForms.OfType<Ambiguite>().First();
                    var Liste = (global::Listes.BListView)A.Controls["bList"];
                    Assert.Equal(2, Liste.Items.Count);
                    // The row the user picks is the one showing the second model's code.
                    Liste.Selected = Enumerable.Range(0, 2).Single(k => Convert.ToString(Liste.Items[k].data[1].donnee).IndexOf("MB" + (No + 1), StringComparison.OrdinalIgnoreCase) >= 0);
                    ((Button)A.Controls["vSelect"]).PerformClick();
                    Assert.NotNull(Choisi);
                    var Article = Assert.IsType<QueVeuxTu.RetourArticle>(Choisi.Parametre);
                    // No_CritMod equal to No + 1 shows that the picked row was raised, not the
                    // first match.
                    Assert.Equal(No + 1, Article.No_CritMod);
                }
            }
            finally { Jobs.Sql("DELETE FROM code WHERE code = @p0", Code); }
        }
    }
}
