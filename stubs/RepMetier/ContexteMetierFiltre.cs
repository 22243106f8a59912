// Replaces part of the product's RepMetier library (not in this repository): the user's forced filter of a business context, and its reader with the reader's handler.
using Filters;
using RepGestionSQL;

namespace RepGestionBase
{
    public static partial class ContexteMetierFiltre
    {
        /// <summary>Composant de filtres de l'utilisateur du contexte : les filtres de son profil (profil.datafilters) lui sont imposés, sauf à l'administrateur.</summary>
        public static UserFilterComponent CreateFilter(this ContexteMetier Contexte)
        {
            UserFilterComponent F = new UserFilterComponent(Contexte.Pool, Contexte.UserParams, Contexte.NoMagasin);
            F.RegisterAllFilters();
            long No;
            if (!Contexte.IsAdmin && Contexte.UserParams != null && long.TryParse(Contexte.UserParams.No_Profil, out No))
                F.ForceFilters(System.Convert.ToString(Contexte.SQLReaderParam("SELECT datafilters FROM profil WHERE no_profil = @p0", No)));
            return F;
        }

        /// <summary>Passe le résultat de la requête au traitement, avec le lecteur (pour ses contrôles d'annulation).</summary>
        public static void SQLReader(this ContexteMetier Contexte, string Query, SQLDirectReader.DataTraitmentEventHandler Traitement)
        {
            SQLDirectReader Reader = new SQLDirectReader(Contexte.Pool, Query);
            Reader.DatasTraitment += Traitement;
            Reader.Execute(Contexte.ProgressTraitment);
        }
    }
}
