// Additions for 014 to the replacement of the product's RepMetier library (not in this repository): work on a connection of the context's pool.
using RepGestionSQL;

namespace RepGestionBase
{
    public static partial class ContexteMetierRequetes
    {
        /// <summary>Prend une connexion de la réserve du contexte, la passe à Traitement (Raw.SQLConnection) puis la rend.</summary>
        public static void SQLReader(this ContexteMetier Contexte, SQLDirectReader.RawTraitementEventHandler Traitement)
        {
            SQLDirectReader Reader = new SQLDirectReader(Contexte.Pool, new SQLQuery[0]);
            Reader.RawTraitement += R => Traitement(R);
            Reader.Execute(Contexte.ProgressTraitment);
        }
    }
}

namespace RepGestionBase.Replication
{
    public static partial class NoReturnsFrom014
    {
        /// <summary>Retour de la première instruction sur la table (null si aucune).</summary>
        public static NoReturn ReturnNoReturn(this NoReturns Retours, string Table) { return Retours.ListReturn.Find(N => N.Table == Table); }
    }
}
