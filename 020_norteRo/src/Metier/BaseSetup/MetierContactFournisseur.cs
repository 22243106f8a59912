/*
 * Wraps one row of table contactfournisseur held in a TClassTable. The row comes either from an
 * existing table passed to the constructor or from NewClass, which builds it under a parent table.
 * The getters read its name, first name and country number, and ListCheckData turns them into
 * error codes. Ref_ContactFournisseur describes how each new row's table is built, including its
 * linked pays table.
 */
using System.Collections.Generic;
using RepMetier;
using RepGestionBase;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Business object for one supplier contact row (table contactfournisseur), built over a row of
    /// MetierFournisseur; its country is the linked "pays" row.
    /// </summary>
    public class MetierContactFournisseur : CMetier
    {
        private TClassTable _ContactFournisseur;

        internal MetierContactFournisseur(TClassTable ClassTable, List<PluginMetier> PluginMetiers = null) : base(PluginMetiers, false)
        {
            _ContactFournisseur = ClassTable;
            // ClassTables holds only this one table.
            ClassTables = new[] { _ContactFournisseur };
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Replaces the current table, so the getters afterwards read the newly built row.
            _ContactFournisseur = new TClassTable(Parent, new Ref_ContactFournisseur(), ContexteCMetier);
            return new[] { _ContactFournisseur };
        }

        public string GetContactFournisseurNom() => (string)_ContactFournisseur["nom"];
        public string GetContactFournisseurPrenom() => (string)_ContactFournisseur["prenom"];
        /// <summary>
        /// A null no_pays reads as 0, which ListCheckData reports as error 102.
        /// </summary>
        public long GetContactFournisseurNoPays() => _ContactFournisseur["no_pays"] == null ? 0 : (long)_ContactFournisseur["no_pays"];

        internal class Ref_ContactFournisseur : TRefTable
        {
            public Ref_ContactFournisseur() : base("contactfournisseur")
            {
                EvConstruction += delegate (object sender, TRefTable.EventArgsConstruction e)
                {
                    // Each time the reference builds a row's table, it attaches a linked pays
                    // table through MetierContactMarque.Ref_Pays, then calls SetLecture with 0 for
                    // quarantaine and empty strings for prenom and nom.
                    new TClassTable(e.Parent, new MetierContactMarque.Ref_Pays());
                    e.Parent.SetLecture("quarantaine", 0);
                    e.Parent.SetLecture("prenom", "");
                    e.Parent.SetLecture("nom", "");
                };
            }
        }

        [ErreurAttribut("101 : Le nom du contacte n'est pas défini\r\n" +
                        "                         102 : Le pays n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();
            // Error 101 when both names are empty strings or when either is null. For example, nom
            // "" with prenom "Jean" passes, while nom null fails whatever prenom is.
            if ((GetContactFournisseurNom() == "" && GetContactFournisseurPrenom() == "") || GetContactFournisseurNom() == null || GetContactFournisseurPrenom() == null)
                Erreurs.Add(101);
            if (GetContactFournisseurNoPays() == 0)
                Erreurs.Add(102);
            return Erreurs;
        }
    }
}
