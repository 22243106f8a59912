/*
 * Wraps one contactmarque row, a contact tied to a marque, in a CMetier. NewClass builds the row's
 * TClassTable from Ref_ContactMarque, and that reference's construction handler attaches a
 * read-only pays sub-table and seeds quarantaine, nom and prenom. Getters cast columns out of that
 * table, setters trim the text and mostly lowercase it before storing, and ListCheckData reports
 * numbered errors from the stored values. LoadFromContactMarque is the entry point for an existing
 * row, while the internal constructor wraps a table built elsewhere and turns off the marque
 * check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using RepCommon.Constantes;
using RepMetier;
using RepGestionBase;
using LoadResources;

namespace norteRo.Metier.BaseSetup
{
    public class MetierContactMarque : CMetier
    {
        /// <summary>
        /// Row table set either by NewClass or by the internal constructor; every getter and setter
        /// goes through it.
        /// </summary>
        private TClassTable _ContactMarque;
        /// <summary>
        /// True only when the object is built through the internal constructor; it makes
        /// ListCheckData skip error 103, so the marque number is not required in that case.
        /// </summary>
        private bool _Marque;

        public MetierContactMarque(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.eContactMarque;
        }

        /// <summary>
        /// Wraps a table the caller supplies instead of letting NewClass create one, and registers
        /// it as the only entry in ClassTables so the base class works on that same table.
        /// </summary>
        internal MetierContactMarque(TClassTable ClassTable, List<PluginMetier> PluginMetiers = null) : base(PluginMetiers, false)
        {
            _Marque = true;

            _ContactMarque = ClassTable;

            ClassTables = new[] { _ContactMarque };
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Keeps the created table in the field so the getters and setters address the same
            // instance the base class receives.
            _ContactMarque = new TClassTable(Parent, new Ref_ContactMarque(), ContexteCMetier);

            return new[] { _ContactMarque };
        }

        #region Get - Retovoi la valeur

        public string GetContactMarqueNom()
        {
            return (string)_ContactMarque["nom"];
        }
        public string GetContactMarquePrenom()
        {
            return (string)_ContactMarque["prenom"];
        }
        public string GetContactMarqueAdresse1()
        {
            return (string)_ContactMarque["adresse1"];
        }
        public string GetContactMarqueAdresse2()
        {
            return (string)_ContactMarque["adresse2"];
        }
        public string GetContactMarqueAdresse3()
        {
            return (string)_ContactMarque["adresse3"];
        }
        public string GetContactMarqueCodePostal()
        {
            return (string)_ContactMarque["code_postal"];
        }
        public string GetContactMarqueVille()
        {
            return (string)_ContactMarque["ville"];
        }
        public string GetContactMarqueTel1()
        {
            return (string)_ContactMarque["tel1"];
        }
        public string GetContactMarqueTel2()
        {
            return (string)_ContactMarque["tel2"];
        }
        public string GetContactMarqueTel3()
        {
            return (string)_ContactMarque["tel3"];
        }
        public string GetContactMarqueFax()
        {
            return (string)_ContactMarque["fax"];
        }
        public string GetContactMarqueMail1()
        {
            return (string)_ContactMarque["mail1"];
        }
        public string GetContactMarqueMail2()
        {
            return (string)_ContactMarque["mail2"];
        }
        public long GetContactMarqueNoPays()
        {
            // A missing country number reads as 0, which ListCheckData treats as error 102.
            if (_ContactMarque["no_pays"] == null)
                return 0;
            return (long)_ContactMarque["no_pays"];
        }
        public long GetContactMarqueNoMarque()
        {
            // Same null-to-0 rule as the country number; 0 leads to error 103 unless _Marque is
            // set.
            if (_ContactMarque["no_marque"] == null)
                return 0;
            return (long)_ContactMarque["no_marque"];
        }
        public long GetContactMarqueQuarantaine()
        {
            // Unboxed without a null check; the Ref_ContactMarque construction handler gives
            // quarantaine 0 through SetLecture.
            return (long)_ContactMarque["quarantaine"];
        }

        #endregion

        #region Set - Defini la valeur

        public void SetContactMarqueNom(string Nom)
        {
            // A null argument throws from Trim; the stored name is lowercased, so " ABC " becomes
            // "abc".
            _ContactMarque["nom"] = Nom.Trim().ToLower();
        }
        public void SetContactMarquePrenom(string Prenom)
        {
            _ContactMarque["prenom"] = Prenom.Trim().ToLower();
        }
        public void SetContactMarqueAdresse1(string Adresse1)
        {
            // Address lines are trimmed but keep their case, unlike the other text setters in this
            // class.
            _ContactMarque["adresse1"] = Adresse1.Trim();
        }
        public void SetContactMarqueAdresse2(string Adresse2)
        {
            _ContactMarque["adresse2"] = Adresse2.Trim();
        }
        public void SetContactMarqueAdresse3(string Adresse3)
        {
            _ContactMarque["adresse3"] = Adresse3.Trim();
        }

        public void SetContactMarqueCodePostal(string Code_Postal)
        {
            _ContactMarque["code_postal"] = Code_Postal.Trim().ToLower();
        }
        public void SetContactMarqueVille(string Ville)
        {
            _ContactMarque["ville"] = Ville.Trim().ToLower();
        }
        public void SetContactMarqueTel1(string Tel1)
        {
            _ContactMarque["tel1"] = Tel1.Trim().ToLower();
        }
        public void SetContactMarqueTel2(string Tel2)
        {
            _ContactMarque["tel2"] = Tel2.Trim().ToLower();
        }
        public void SetContactMarqueTel3(string Tel3)
        {
            _ContactMarque["tel3"] = Tel3.Trim().ToLower();
        }
        public void SetContactMarqueFax(string Fax)
        {
            _ContactMarque["fax"] = Fax.Trim().ToLower();
        }
        public void SetContactMarqueMail1(string Mail1)
        {
            _ContactMarque["mail1"] = Mail1.Trim().ToLower();
        }
        public void SetContactMarqueMail2(string Mail2)
        {
            _ContactMarque["mail2"] = Mail2.Trim().ToLower();
        }
        /// <summary>
        /// Writes the number straight into the no_pays column, using the default argument when the
        /// caller passes none.
        /// </summary>
        public void SetContactMarqueNoPays(long No_Pays = 1949696)
        {
            _ContactMarque["no_pays"] = No_Pays;
        }
        /// <summary>
        /// Unlike the overload above, this reads the pays row that matches the number and attaches
        /// it as the "pays" sub-table instead of setting the no_pays column.
        /// </summary>
        public void SetContactMarqueNoPays(ContexteMetier Contexte, long No_Pays = 1949696)
        {
            // Built with the base class's _ContexteCMetier rather than with a fresh context.
            TClassTable table = new TClassTable(new Ref_Pays(), _ContexteCMetier);

            table.Read(Contexte, new ChampWhere("pays", "pays.no_pays = " + No_Pays));

            _ContactMarque.SetTable("pays", table);
        }

        public void SetContactMarqueNoMarque(long No_Marque)
        {
            _ContactMarque["no_marque"] = No_Marque;
        }
        #endregion

        #region Static - charge un ContactMarque spécifique

        public static MetierContactMarque LoadFromContactMarque(ContexteMetier Contexte, string No_ContactMarque, List<PluginMetier> PluginMetiers = null)
        {
            MetierContactMarque metier = new MetierContactMarque(PluginMetiers);

            long no_contactmarque;
            // A string that does not parse leaves the number at 0, so the filter becomes
            // "contactmarque.no_contactmarque = 0".
            long.TryParse(No_ContactMarque, out no_contactmarque);

            metier.Load(Contexte, new ChampWhere("contactmarque", "contactmarque.no_contactmarque = " + no_contactmarque));

            return metier;
        }

        #endregion

        #region Ref_ContactMarque

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        internal class Ref_ContactMarque : TRefTable
        {
            public Ref_ContactMarque() : base("contactmarque")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // Constructing a TClassTable with e.Parent as its parent links a pays table
                    // under each new contactmarque table.
                    TClassTable TableNewAttribut = new TClassTable(e.Parent, new Ref_Pays());

                    // Because nom and prenom start as "", a fresh record fails check 101 until at
                    // least one of them is set to a non-empty value.
                    e.Parent.SetLecture("quarantaine", 0);
                    e.Parent.SetLecture("prenom", "");
                    e.Parent.SetLecture("nom", "");
                };
            }
        }

        #endregion

        #region Ref_Pays

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        internal class Ref_Pays : TRefTable
        {
            public Ref_Pays() : base("pays")
            {
                // Marks the pays table as eLectureSeule; in this class country rows are read and
                // attached, and no setter writes to their columns.
                TypeRW = RepCommon.TypeRW.eLectureSeule;

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // On the pays table, quarantaine is forced to eLecture.
                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region Erreur

        [ErreurAttribut("101 : Le nom du contacte n'est pas défini\r\n" +
                        "                         102 : Le pays n'est pas défini\r\n" +
                        "                         103 : La marque n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();

            // Error 101 fires when both names are empty strings or when either one is null; for
            // example nom "" with prenom "abc" passes, while a null nom fails even if prenom is
            // set.
            if ((GetContactMarqueNom() == "" && GetContactMarquePrenom() == "") || GetContactMarqueNom() == null || GetContactMarquePrenom() == null)
                Erreurs.Add(101);
            if (GetContactMarqueNoPays() == 0)
                Erreurs.Add(102);
            // Instances made through the internal constructor skip error 103 entirely.
            if (!_Marque && GetContactMarqueNoMarque() == 0)
                Erreurs.Add(103);

            return Erreurs;
        }

        #endregion
    }
}
