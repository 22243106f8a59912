/*
 * Business object for a brand record. It loads a marque row with its contacts and supplier links,
 * exposes field getters and setters, validates the data and saves it. NewClass builds the root row
 * _Marque, and the construction handler in Ref_Marque attaches the contactmarque table and two
 * views of lienfourmarque: a read view and a writable view reached as "lien". Setters trim and
 * mostly lower-case strings before storing them, and GetContactMarque deletes any contact whose
 * quarantine state is not Stock. When ForceFournisseur is set on a new brand, Sauvegarde first
 * creates a supplier filled from the brand fields, so ListCheckData skips its no-supplier error in
 * that case.
 */
using System.Collections.Generic;
using logger;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
    public class MetierMarque: CMetier
    {
        /// <summary>
        /// Root brand row, created in NewClass. Every getter and setter reads it or one of its
        /// child tables, so it must be built before any of them is called.
        /// </summary>
        private TClassTable _Marque;

        /// <summary>
        /// Only acts when the brand row is new. Sauvegarde then auto-creates a supplier, and
        /// ListCheckData stops requiring a supplier link.
        /// </summary>
        private bool _ForceFournisseur = false;

        /// <summary>
        /// Supplier row created by AddFournisseur on the first save of a new brand. It is kept so
        /// that a later save of the same still-new brand copies the brand fields into it again
        /// instead of adding a second link.
        /// </summary>
        private TClassTable _FournisseurAuto;

        public bool ForceFournisseur
        {
            get { return _ForceFournisseur; }
            set { _ForceFournisseur = value; }
        }

        public MetierMarque(List<PluginMetier> PluginMetiers = null)
            : base(PluginMetiers)
        {
            // These two settings are applied after the base constructor, so they override whatever
            // CMetier set.
            TransactionClient = false;
            RepPriorities = RepPriorities.Serveur;
        }
        /// <summary>
        /// The single returned row becomes the root that the rest of the class works on through
        /// _Marque.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Marque = new TClassTable(Parent, new Ref_Marque(), ContexteCMetier);
            return new[] { _Marque };
        }

        #region Getter

        public string GetMarqueNom()
        {
            return (string)_Marque["nom"];
        }
        public string GetMarqueAdresse1()
        {
            return (string)_Marque["adresse1"];
        }
        public string GetMarqueAdresse2()
        {
            return (string)_Marque["adresse2"];
        }
        public string GetMarqueAdresse3()
        {
            return (string)_Marque["adresse3"];
        }
        public string GetMarqueCodePostal()
        {
            return (string)_Marque["code_postal"];
        }
        public string GetMarqueVille()
        {
            return (string)_Marque["ville"];
        }
        public string GetMarqueTel1()
        {
            return (string)_Marque["tel1"];
        }
        public string GetMarqueTel2()
        {
            return (string)_Marque["tel2"];
        }
        public string GetMarqueFax()
        {
            return (string)_Marque["fax"];
        }
        public string GetMarqueMailSC()
        {
            return (string)_Marque["mail_sc"];
        }
        public string GetMarqueMailSL()
        {
            return (string)_Marque["mail_sl"];
        }
        public string GetMarqueMailSU()
        {
            return (string)_Marque["mail_su"];
        }
        public long GetMarqueNoPays()
        {
            return (long)_Marque["no_pays"];
        }
        /// <summary>
        /// A brand not yet saved may have no no_marque value. That null maps to 0, while
        /// GetMarqueNoPays casts with no such fallback.
        /// </summary>
        public long GetMarqueNoMarque()
        {
            var noMarque = _Marque["no_marque"];
            return (noMarque == null) ? 0 : (long)noMarque;
        }
        /// <summary>
        /// Returned as object so a null value passes through unchanged. SetMarqueNoFournisseur only
        /// accepts null or a long.
        /// </summary>
        public object GetMarqueNoFournisseur()
        {
            return _Marque["no_fournisseur"];
        }
        /// <summary>
        /// The contact getters and setters below all index the contactmarque child table by the
        /// MagicNumber that AddContactMarque returns.
        /// </summary>
        public string GetContactMarqueNom(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["nom"];
        }
        public string GetContactMarquePrenom(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["prenom"];
        }
        public string GetContactMarqueAdresse1(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["adresse1"];
        }
        public string GetContactMarqueAdresse2(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["adresse2"];
        }
        public string GetContactMarqueAdresse3(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["adresse3"];
        }
        public string GetContactMarqueCodePostal(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["code_postal"];
        }
        public string GetContactMarqueVille(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["ville"];
        }
        public string GetContactMarqueTel1(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["tel1"];
        }
        public string GetContactMarqueTel2(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["tel2"];
        }

        public string GetContactMarqueTel3(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["tel3"];
        }

        public string GetContactMarqueFax(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["fax"];
        }
        public string GetContactMarqueMail1(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["mail1"];
        }
        public string GetContactMarqueMail2(MagicNumber MagicContactMarque)
        {
            return (string)_Marque.GetTables("contactmarque")[MagicContactMarque]["mail2"];
        }
        public long GetContactMarqueNoPays(MagicNumber MagicContactMarque)
        {
            return (long)_Marque.GetTables("contactmarque")[MagicContactMarque]["no_pays"];
        }

        /// <summary>
        /// Reads the contacts in A_Afficher. Contacts in Stock quarantine are returned, and every
        /// other contact is deleted from the table, so calling this getter changes the data.
        /// ListCheckData calls it, so validation also removes those contacts.
        /// </summary>
        public List<ContactMarque> GetContactMarque()
        {
            var result = new List<ContactMarque>();
            foreach (TClassTable classTable in _Marque.GetTables("contactmarque").A_Afficher)
            {
                if (((TypeQuarantaine)classTable["quarantaine"]) == TypeQuarantaine.Stock)
                {
                    result.Add(new ContactMarque(classTable));
                }
                else
                {
                    classTable.Delete();
                }
            }
            return result;
        }

        public ContactMarque GetContactMarque(MagicNumber MagicContactMarque)
        {
            return new ContactMarque(_Marque.GetTables("contactmarque")[MagicContactMarque]);
        }

        /// <summary>
        /// Supplier ids come from the read view lienfourmarque and are returned as strings, one per
        /// link, in table order.
        /// </summary>
        public List<string> GetFournisseur()
        {
            var result = new List<string>();
            foreach (var foc in _Marque.GetTables("lienfourmarque"))
            {
                result.Add(foc["no_fournisseur"].ToString());
            }
            return result;
        }

        /// <summary>
        /// Adds a link row through the read view. Only no_fournisseur is set, which
        /// Ref_FournisseurR leaves writable. The returned MagicNumber can be passed to
        /// DeleteFournisseur(MagicNumber).
        /// </summary>
        public MagicNumber AddFournisseur(long No_Fournisseur)
        {
            var foc = _Marque.GetTables("lienfourmarque").AddNewClassTable();
            foc["no_fournisseur"] = No_Fournisseur;
            return foc.MagicNumber;
        }
        public MagicNumber AddContactMarque()
        {
            var cm = _Marque.GetTables("contactmarque").AddNewClassTable();
            return cm.MagicNumber;
        }
        public void DeleteContactMarque(MagicNumber MagicContactMarque)
        {
            _Marque.GetTables("contactmarque").Delete(MagicContactMarque);
        }
        /// <summary>
        /// Only the first link whose no_fournisseur equals the argument is removed, because the
        /// loop breaks on that match. Deletion happens after the loop, and nothing changes when no
        /// link matches.
        /// </summary>
        public void DeleteFournisseur(long No_Fournisseur)
        {
            MagicNumber AD = null;
            foreach (var foc in _Marque.GetTables("lienfourmarque"))
            {
                if (((long)foc["no_fournisseur"]) == No_Fournisseur)
                {
                    AD = foc.MagicNumber;
                    break;
                }
            }
            if (AD != null)
                _Marque.GetTables("lienfourmarque").Delete(AD);
        }
        
        public void DeleteFournisseur(MagicNumber MagicFournisseur)
        {
            _Marque.GetTables("lienfourmarque").Delete(MagicFournisseur);
        }

        #endregion

        #region Setter

        /// <summary>
        /// Nom is trimmed and lower-cased, so " ACME " is stored as "acme". A null argument throws
        /// at Trim. A name made only of spaces becomes "", which ListCheckData then reports as code
        /// 1.
        /// </summary>
        public void SetMarqueNom(string Nom)
        {
            _Marque["nom"] = Nom.Trim().ToLower();
        }
        public void SetMarqueAdresse1(string Adresse1)
        {
            // Address lines are trimmed but keep their case. Postcode, city, phones, fax and mails
            // below are also lower-cased.
            _Marque["adresse1"] = Adresse1.Trim();
        }
        public void SetMarqueAdresse2(string Adresse2)
        {
            _Marque["adresse2"] = Adresse2.Trim();
        }
        public void SetMarqueAdresse3(string Adresse3)
        {
            _Marque["adresse3"] = Adresse3.Trim();
        }
        public void SetMarqueCodePostal(string Code_Postal)
        {
            _Marque["code_postal"] = Code_Postal.Trim().ToLower();
        }
        public void SetMarqueVille(string Ville)
        {
            _Marque["ville"] = Ville.Trim().ToLower();
        }
        public void SetMarqueTel1(string Tel1)
        {
            _Marque["tel1"] = Tel1.Trim().ToLower();
        }
        public void SetMarqueTel2(string Tel2)
        {
            _Marque["tel2"] = Tel2.Trim().ToLower();
        }
        public void SetMarqueFax(string Fax)
        {
            _Marque["fax"] = Fax.Trim().ToLower();
        }
        public void SetMarqueMailSC(string Mail_SC)
        {
            _Marque["mail_sc"] = Mail_SC.Trim().ToLower();
        }
        public void SetMarqueMailSL(string Mail_SL)
        {
            _Marque["mail_sl"] = Mail_SL.Trim().ToLower();
        }
        public void SetMarqueMailSU(string Mail_SU)
        {
            _Marque["mail_su"] = Mail_SU.Trim().ToLower();
        }
        /// <summary>
        /// When no argument is given, the default constant shown is stored. ListCheckData only
        /// reports code 2 when the stored value is 0.
        /// </summary>
        public void SetMarqueNoPays(long No_Pays = 1949696)
        {
            _Marque["no_pays"] = No_Pays;
        }
        public void SetMarqueNoMarque(long No_Marque)
        {
            _Marque["no_marque"] = No_Marque;
        }

        /// <summary>
        /// Only null or a boxed long is accepted. Passing 5L stores it, while passing the int 5 is
        /// not a long and throws UEG_Exception.
        /// </summary>
        public void SetMarqueNoFournisseur(object No_Fournisseur)
        {
            if (No_Fournisseur == null||No_Fournisseur is long)
                _Marque["no_fournisseur"] = No_Fournisseur;
            else
                throw new UEG_Exception(0x10000A2, LoadResources.LoadPack.Translate("La valeur de no_fournisseur ne peut être qu'un long ou null"));
        } 
        public void SetContactMarqueNom(MagicNumber MagicContactMarque, string Nom)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["nom"] = Nom.Trim().ToLower();
        }
        public void SetContactMarquePrenom(MagicNumber MagicContactMarque, string Prenom)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["prenom"] = Prenom.Trim().ToLower();
        }
        public void SetContactMarqueAdresse1(MagicNumber MagicContactMarque, string Adresse1)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["adresse1"] = Adresse1.Trim();
        }
        public void SetContactMarqueAdresse2(MagicNumber MagicContactMarque, string Adresse2)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["adresse2"] = Adresse2.Trim();
        }
        public void SetContactMarqueAdresse3(MagicNumber MagicContactMarque, string Adresse3)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["adresse3"] = Adresse3.Trim();
        }
        public void SetContactMarqueCodePostal(MagicNumber MagicContactMarque, string Code_Postal)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["code_postal"] = Code_Postal.Trim().ToLower();
        }
        public void SetContactMarqueVille(MagicNumber MagicContactMarque, string Ville)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["ville"] = Ville.Trim().ToLower();
        }
        public void SetContactMarqueTel1(MagicNumber MagicContactMarque, string Tel1)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["tel1"] = Tel1.Trim().ToLower();
        }
        public void SetContactMarqueTel2(MagicNumber MagicContactMarque, string Tel2)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["tel2"] = Tel2.Trim().ToLower();
        }
        public void SetContactMarqueTel3(MagicNumber MagicContactMarque, string Tel3)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["tel3"] = Tel3.Trim().ToLower();
        }
        public void SetContactMarqueFax(MagicNumber MagicContactMarque, string Fax)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["fax"] = Fax.Trim().ToLower();
        }
        public void SetContactMarqueMail1(MagicNumber MagicContactMarque, string Mail1)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["mail1"] = Mail1.Trim().ToLower();
        }
        public void SetContactMarqueMail2(MagicNumber MagicContactMarque, string Mail2)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["mail2"] = Mail2.Trim().ToLower();
        }
        public void SetContactMarqueNoPays(MagicNumber MagicContactMarque, long No_Pays = 1949696)
        {
            _Marque.GetTables("contactmarque")[MagicContactMarque]["no_pays"] = No_Pays;
        }

        /// <summary>
        /// Wraps one contact row in its own business object. ListCheckData uses it to collect each
        /// contact's own error codes.
        /// </summary>
        public MetierContactMarque CreateMetierContactMarque(MagicNumber MagicContactMarque)
        {
            return new MetierContactMarque(_Marque.GetTables("contactmarque")[MagicContactMarque], null);
        }
        #endregion

        #region fonctions
        
        /// <summary>
        /// If No_Marque is not a valid number, TryParse leaves noMarque at 0, and the filter
        /// becomes marque.no_marque = 0. Because the value is parsed to a long, only digits reach
        /// the formatted where clause.
        /// </summary>
        public static MetierMarque LoadFromMarque(ContexteMetier Contexte, string No_Marque, List<PluginMetier> PluginMetiers)
        {
            MetierMarque Ret = new MetierMarque(PluginMetiers);
            long noMarque;
            long.TryParse(No_Marque, out noMarque);
            Ret.Load(Contexte,
                        new ChampWhere("marque", string.Format("marque.no_marque = {0}", noMarque)));

            return Ret;
        }


        /// <summary>
        /// The auto supplier must be created before base.Sauvegarde so that it is saved together
        /// with the new brand. Nothing is added when the brand already exists or ForceFournisseur
        /// is false.
        /// </summary>
        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload)
        {
            if (_Marque.IsCreation && _ForceFournisseur)
                AddFournisseur();

            base.Sauvegarde(ContexteMetier, Reload);
        }

        /// <summary>
        /// Works on the writable view "lien". With no link yet, it adds one, copies the brand
        /// fields into its fournisseur row and gives that row the brand's no_marque. If links exist
        /// but one was auto-created earlier, it only copies the fields again. If links exist and
        /// none was auto-created, it does nothing.
        /// </summary>
        private void AddFournisseur()
        {
            TClassTables lien = _Marque.GetTables("lien");
            if (lien.Count == 0)
            {
                TClassTable cl = lien.AddNewClassTable();
                _FournisseurAuto = cl.GetTable("fournisseur");

                _AffectFournisseurAuto();

                _FournisseurAuto.SetChampDonnee("no_marque", _Marque.GetChampDonnee("no_marque"));
            }
            else if (_FournisseurAuto != null)
            {
                _AffectFournisseurAuto();
            }
        }
        /// <summary>
        /// The supplier copies the brand's stored values, which the setters have already
        /// normalised, and gets empty accounting and client codes. GetMarqueNoPays casts directly,
        /// so a missing no_pays on the brand fails here.
        /// </summary>
        private void _AffectFournisseurAuto()
        {
            _FournisseurAuto["nom"] = this.GetMarqueNom();
            _FournisseurAuto["adresse1"] = GetMarqueAdresse1();
            _FournisseurAuto["adresse2"] = GetMarqueAdresse2();
            _FournisseurAuto["adresse3"] = GetMarqueAdresse3();
            _FournisseurAuto["code_postal"] = GetMarqueCodePostal();
            _FournisseurAuto["ville"] = GetMarqueVille();
            _FournisseurAuto["tel1"] = GetMarqueTel1();
            _FournisseurAuto["tel2"] = GetMarqueTel2();
            _FournisseurAuto["fax"] = GetMarqueFax();
            _FournisseurAuto["mail_sc"] = GetMarqueMailSC();
            _FournisseurAuto["mail_sl"] = GetMarqueMailSL();
            _FournisseurAuto["mail_su"] = GetMarqueMailSU();
            _FournisseurAuto["no_pays"] = GetMarqueNoPays();
            _FournisseurAuto["code_compta"]="";
            _FournisseurAuto["code_client"]="";
        }

        #endregion

        /// <summary>
        ///1 : Le nom de la marque n'est pas défini
        /// 2 : Le pays de la marque n'est pas défini
        /// 3 : La marque ne contien aucun fournisseur
        /// 101 : Le nom du contacte n'est pas défini
        /// 102 : Le pays du contacte n'est pas défini
        /// </summary>
        [ErreurAttribut(@"1 : Le nom de la marque n'est pas défini
                         2 : Le pays de la marque n'est pas défini
                         3 : La marque ne contien aucun fournisseur
                         101 : Le nom du contacte n'est pas défini
                         102 : Le pays du contacte n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // All failing codes are collected rather than stopping at the first one. For example,
            // a brand with an empty name and no_pays 0 returns [1, 2] plus any contact codes.
            List<int> Ret = new List<int>();
            if (GetMarqueNom() == "" || GetMarqueNom() == null)
            {
                Ret.Add(1);
            }
            if (GetMarqueNoPays() == 0)
            {
                Ret.Add(2);
            }
            // Code 3 requires no link in either view. It is skipped only for a new brand with
            // ForceFournisseur set, because Sauvegarde will add the supplier link before saving.
            if ((!_Marque.IsCreation || !ForceFournisseur) &&
            _Marque.GetTables("lien").Count == 0 && _Marque.GetTables("lienfourmarque").Count == 0)
            {
                Ret.Add(3);
            }

            // Only contacts kept by GetContactMarque are checked, and that call deletes the others
            // as a side effect. Each contact's codes are appended after the brand's own codes.
            foreach (ContactMarque item in GetContactMarque())
            {
                var met = CreateMetierContactMarque(item.MagicRef);
                Ret.AddRange(met.ListCheckData(ContexteMetier));
            }
            return Ret;
        }
        #region Class ContactMarque

        /// <summary>
        /// Read-only view of one contact row, returned by GetContactMarque. MagicRef is the key
        /// that the MetierMarque contact methods accept.
        /// </summary>
        public class ContactMarque : AutoMetierData, IContact
        {
            private readonly TClassTable _ContactMarque;

            public MagicNumber MagicRef
            {
                get { return _ContactMarque.MagicNumber; }
            }

            internal ContactMarque(TClassTable ContactMarque)
                : base(ContactMarque)
            {
                _ContactMarque = ContactMarque;
            }

            public string Nom { get { return (string)_ContactMarque["nom"]; } }
            public string Prenom { get { return (string)_ContactMarque["prenom"]; } }
            public string Adresse1 { get { return (string)_ContactMarque["adresse1"]; } }
            public string Adresse2 { get { return (string)_ContactMarque["adresse2"]; } }
            public string Adresse3 { get { return (string)_ContactMarque["adresse3"]; } }
            public string Code_Postal { get { return (string)_ContactMarque["code_postal"]; } }
            public string Ville { get { return (string)_ContactMarque["ville"]; } }

            /// <summary>
            /// Pays and Province come from the row's "pays" child table rather than from the
            /// contact row itself.
            /// </summary>
            public string Pays
            {
                get
                {
                    return (string)_ContactMarque.GetTable("pays")["pays"];
                }
            }

            public string Province
            {
                get
                {
                    return (string)_ContactMarque.GetTable("pays")["province"];
                }
            }

            public string Tel1 { get { return (string)_ContactMarque["tel1"]; } }
            public string Tel2 { get { return (string)_ContactMarque["tel2"]; } }
            public string Tel3 { get { return (string)_ContactMarque["tel3"]; } }
            public string Fax { get { return (string)_ContactMarque["fax"]; } }
            public string Mail1 { get { return (string)_ContactMarque["mail1"]; } }
            public string Mail2 { get { return (string)_ContactMarque["mail2"]; } }
            public TypeQuarantaine Quarantaine
            {
                get { return (TypeQuarantaine)_ContactMarque["quarantaine"]; }
            }
        }

        #endregion

        #region Class Ref

        private class Ref_Marque : TRefTable
        {
            public Ref_Marque()
                : base("marque")
            {
                // Runs when a marque row is built. It attaches the contact table and both
                // lienfourmarque views, and keeps quarantaine read-only on the brand row.
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new MetierContactMarque.Ref_ContactMarque());
                    new TClassTables(e.Parent, new Ref_LienFourMarqueR());
                    new TClassTables(e.Parent, new Ref_LienFourMarqueW());
                    e.Parent.Comportement.Force(TypeRW.Read, "quarantaine");
                };
            }
        }

        /// <summary>
        /// Read view of brand–supplier links, used by GetFournisseur, AddFournisseur(long) and
        /// DeleteFournisseur. Each link row carries a Ref_FournisseurR supplier row.
        /// </summary>
        private class Ref_LienFourMarqueR : TRefTable
        {
            public Ref_LienFourMarqueR()
                : base("lienfourmarque")
            {
                TypeInsWrite = TypeInsWrite.Inheritance;
                EvConstruction += (sender, e) =>
                {
                    new RepMetier.TClassTable(e.Parent, new MetierMarque.Ref_FournisseurR());
                };
            }
        }

        private class Ref_FournisseurR : TRefTable
        {
            public Ref_FournisseurR()
                : base("fournisseur", "fou")
            {
                // The table is declared Write, then on construction every column is forced to Read
                // except no_fournisseur. Only the supplier key can therefore be written through
                // this view.
                TypeRW = TypeRW.Write;
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Read);
                    e.Parent.Comportement.Force(TypeRW.Write, "no_fournisseur");
                };
            }
        }

        /// <summary>
        /// Writable view of the same lienfourmarque table, reached as "lien" in AddFournisseur and
        /// ListCheckData. Its supplier rows use Ref_FournisseurW, so a full supplier can be created
        /// through it.
        /// </summary>
        private class Ref_LienFourMarqueW : TRefTable
        {
            public Ref_LienFourMarqueW()
                : base("lienfourmarque", "lien")
            {
                TypeInsWrite = TypeInsWrite.Inheritance;
                TypeRW = TypeRW.ReadWrite; // car sinon on ne peut pas etre en lecture seule
                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_FournisseurW());
                };
            }
        }

        private class Ref_FournisseurW : TRefTable
        {
            public Ref_FournisseurW()
                : base("fournisseur")
            {
                // The supplier row is read-write so that _AffectFournisseurAuto can fill it. Its
                // quarantaine column stays read-only.
                TypeRW = TypeRW.ReadWrite;  // car sinon on ne peut pas etre en ecriture seule
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.Force(TypeRW.Read, "quarantaine");
                };
            }
        }

        #endregion
     }
}
