/*
 * Manages one shop record from the magasin table, with its logo photo rows, through a CMetier
 * subclass whose getters and setters read and write the root row _Magasin built in NewClass. The
 * constructor wires the load and save events. After load, the shop number goes to the optional
 * parameter module. Before save, the old exterieur and enpvht flags are captured and the country
 * rule for enpvht is applied; after save, changes to those flags are audited; before commit, the
 * order of all shops is renumbered when _Magasin.IsPrimaryKey is false. Static factories load a
 * shop by number, create one with the next free code and user defaults, or clone one with its
 * contact fields blanked, and static helpers renumber shop order, count opening days and build
 * quarantine instructions. The nested Magasins class reads every shop read-only into a list and
 * two lookup maps.
 */
using IOLicence;
using LoadResources;
using piu_Systeme.Parametre;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet.ParamsControl;
using static RepMetier.CMetier;
using static RepMetier.TRefTable;
using static piu_Systeme.Parametre.MetierParametre;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Business object for a single shop; every public accessor goes through _Magasin, so an
    /// instance must have been built by the constructor (which calls NewMetier) before any getter
    /// or setter is used.
    /// </summary>
    public class MetierMagasin : CMetier
    {
        #region Déclarations
        /// <summary>
        /// Root row of the magasin table, assigned in NewClass; the event handlers, getters and
        /// setters all read this same instance.
        /// </summary>
        TClassTable _Magasin;
        /// <summary>
        /// Parameter module scoped to the shop location; it stays null unless both a licence and a
        /// parameter set were passed to the constructor.
        /// </summary>
        MetierParametre _MetierParametre;
        IOLicence.IOLicence _Licence;
        ParamsSet _Set;
        #endregion

        #region Controle de Validation des données
        [ErreurAttribut(@"1 : Nom du magasin non défini
                         2 : Monnaies secondaire non définie
                         3 : Monnaies prinsipal non définie
                         4 : Pays non défini
                         5 : Société non défini
                         6 : Depôt non défini
                         7 : Un magasin ne peut pas être son propre dépôt")]
        public override System.Collections.Generic.List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Collects every failing rule rather than stopping at the first, so an empty list
            // means the shop passed all seven checks.
            List<int> retour = new List<int>();

            // The empty-string comparison comes first, but == on strings does not throw on null,
            // so a null name is still reported as error 1.
            if (GetMagasinNom() == "" || GetMagasinNom() == null)
                retour.Add(1);
            // A secondary currency is optional: null passes, and only a value that is present but
            // equal to 0 is reported.
            if (GetMagasinNoMonnaiesSD() != null && (long)GetMagasinNoMonnaiesSD() == 0)
                retour.Add(2);
            if (GetMagasinNoMonnaies() == 0)
                retour.Add(3);
            if (GetMagasinNoPays() == 0)
                retour.Add(4);
            if (GetMagasinNoSociete() == 0)
                retour.Add(5);
            // The depot is optional too; both depot checks run only when code_depot holds a value.
            if (GetMagasinNoMagasinDepot() != null)
            {
                if (GetMagasinNoMagasinDepot() == 0)
                    retour.Add(6);
                // The self-reference check is skipped while IsCreation() is true and runs only for
                // a shop that is already being edited.
                if (!this.IsCreation())
                {
                    // Compares the two lifted long values; for example depot 42 on shop 42 yields
                    // error 7.
                    if (GetMagasinNoMagasinDepot() == GetMagasinNoMagasin())
                        retour.Add(7);
                }
            }


            return retour;
        }
        #endregion
        #region Propriétés
        /// <summary>
        /// Returns null when the instance was built without both a licence and a parameter set.
        /// </summary>
        public MetierParametre MetierParametre
        {
            get
            {
                return _MetierParametre;
            }
        }
        #endregion


        #region Classes des tables
        /// <summary>
        /// Table definition for the root shop row; its construction handler attaches the photo
        /// child tables and adjusts column behaviour.
        /// </summary>
        class Ref_Magasin : TRefTable
        {
            public Ref_Magasin() : base("magasin")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    //Fils                    
                    new TClassTables(e.Parent, new Ref_MagasinPhoto());

                    // Forces the quarantaine column into write mode for this row.
                    e.Parent.Comportement.Force(TypeRW.Ecrit, new string[] { "quarantaine" });
                    // Passes false to SetLecture for the exterieur column; GetMagasinExterieur
                    // still reads that column through the row indexer.
                    e.Parent.SetLecture("exterieur", false);
                };
            }
        }


        /// <summary>
        /// Child table holding one row per logo type, pointing to a stored photo through
        /// no_sequencephoto.
        /// </summary>
        class Ref_MagasinPhoto : TRefTable
        {
            public Ref_MagasinPhoto() : base("magasinphoto")
            {
                // With UpdateElseInsert, writing a photo row updates an existing row first and
                // inserts only when none is found.
                TypeInsWrite = TypeInsWrite.UpdateElseInsert;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    // Each photo row gets a single sequencephoto child so the linked photo record
                    // is loaded alongside it.
                    new TClassTable(e.Parent, new Ref_SequencePhoto());
                };
            }
        }

        /// <summary>
        /// Read-only table definition for the photo sequence record referenced by a shop photo.
        /// </summary>
        class Ref_SequencePhoto : TRefTable
        {
            public Ref_SequencePhoto() : base("sequencephoto")
            {
                TypeRW = TypeRW.Lecture;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    // Every column is first allowed, then no_sequencephoto is forced back to read
                    // mode, so that key is read but never written from here.
                    e.Parent.Comportement.ForceAll(TypeRW.Autorise);
                    e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "no_sequencephoto" });
                };
            }
        }

        /// <summary>
        /// Root row class for the shop; it adds revision instructions on top of the normal write
        /// instructions.
        /// </summary>
        class cMagasin : TClassTable
        {
            public cMagasin(TClassTable Parent, ContexteCMetier ContexteCMetier)
                : base(Parent, new Ref_Magasin(), ContexteCMetier)
            {
            }

            /// <summary>
            /// Builds the write instructions for the row; Pos is passed through by reference so the
            /// base class can advance it.
            /// </summary>
            protected override List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
            {
                List<Instruction> retour = new List<Instruction>();


                // The base row write comes first, so the revision instructions are added after the
                // data they refer to.
                retour.AddRange(base.ConstructionWrite(Fields, ref Pos));


                // Any change to an address, contact, name, currency, company or federal/provincial
                // code field bumps the revision of this shop, identified by its no_magasin field.
                if (GetIsModifDonnee("no_pays", "adresse1", "adresse2", "adresse3", "code_postal", "ville", "tel1", "fax", "mail1", "nom", "no_monnaies", "no_societe", "codefederal", "codeprovinciale"))
                    retour.Add(new InsRevEntite(Fields.ReturnObject("no_magasin")));


                // A change of company or currency also bumps the revision of the company itself,
                // using the current no_societe value; both revisions can be added in the same
                // write.
                if (GetIsModifDonnee("no_societe", "no_monnaies"))
                    retour.Add(new InsRevEntite(new Field("no_societe", (long)this["no_societe"])));
                return retour;
            }
        }
        #endregion


        #region Consultation des données

        /// <summary>
        /// Est un canada mais pas en France
        /// </summary>
        /// <returns></returns>
        public bool IsCanada()
        {
            // The result is cached in the iscanada field, so the country list is checked only
            // while that field is still null.
            if (_Magasin["iscanada"] == null)
            {
                _Magasin["iscanada"] = false;
                // When the country number is in this fixed list, the shop is flagged and enpvht is
                // forced to true as a side effect. A later change of country does not re-run the
                // check once the cache is set.
                if (new List<long> { 589824, 638976, 655360, 720896, 704512, 688128, 606208, 671744, 573440, 737280, 622592, 4096000, 4112384 }.Contains(GetMagasinNoPays()))
                {
                    _Magasin["iscanada"] = true;
                    this.SetMagasinEnPvht(true);
                    return true;
                }
                else
                    return false;

            }

            // Cached path; it returns whatever was stored by an earlier call, without re-reading
            // the country.
            return (bool)_Magasin["iscanada"];
        }
        public short GetMagasinCodeMagasin()
        {
            // Convert.ToInt16 accepts any numeric type stored in the field, unlike the direct
            // casts used by most other getters.
            return Convert.ToInt16(_Magasin["code_magasin"]);
        }

        public short GetMagasinOrderMagasin()
        {
            return Convert.ToInt16(_Magasin["ordermagasin"]);
        }
        public bool GetMagasinExterieur()
        {
            return (bool)_Magasin["exterieur"];
        }

        public bool GetMagasinEnPvht()
        {
            return (bool)_Magasin["enpvht"];
        }

        public long GetMagasinNoRevEntiter()
        {
            return (long)_Magasin["no_rev_entite"];
        }
        /// <summary>
        /// Returns null when no depot is set; IsNoMagasinDepot gives the same answer as a boolean.
        /// </summary>
        public Nullable<long> GetMagasinNoMagasinDepot()
        {
            // Direct unboxing casts such as this one need the field to hold exactly the boxed type
            // cast to, or they throw InvalidCastException.
            return (Nullable<long>)_Magasin["code_depot"];
        }

        public long GetMagasinNoSociete()
        {
            return (long)_Magasin["no_societe"];
        }

        public string GetMagasinNom()
        {
            return (string)_Magasin["nom"];
        }

        public string GetMagasinSociete()
        {
            return (string)_Magasin["t_nomsociete"];
        }

        public string GetMagasinAdresse1()
        {
            return (string)_Magasin["adresse1"];
        }

        public string GetMagasinAdresse2()
        {
            return (string)_Magasin["adresse2"];
        }

        public string GetMagasinAdresse3()
        {
            return (string)_Magasin["adresse3"];
        }

        public string GetMagasinCodePostal()
        {
            return (string)_Magasin["code_postal"];
        }

        public string GetMagasinVille()
        {
            return (string)_Magasin["ville"];
        }

        public string GetMagasinTel1()
        {
            return (string)_Magasin["tel1"];
        }

        public string GetMagasinTel2()
        {
            return (string)_Magasin["tel2"];
        }

        public string GetMagasinTel3()
        {
            return (string)_Magasin["tel3"];
        }

        public string GetMagasinFax()
        {
            return (string)_Magasin["fax"];
        }

        public string GetMagasinMail1()
        {
            return (string)_Magasin["mail1"];
        }

        public string GetMagasinWeb1()
        {
            return (string)_Magasin["web1"];
        }

        public long GetMagasinNoPays()
        {
            return (long)_Magasin["no_pays"];
        }
        public long GetMagasinNoMonnaies()
        {
            return (long)_Magasin["no_monnaies"];
        }
        /// <summary>
        /// Returned as object because the secondary currency may be null; SetMagasinNoMonnaiesSD
        /// only stores null or a long.
        /// </summary>
        public Object GetMagasinNoMonnaiesSD()
        {
            return _Magasin["no_double_monnaie"];
        }

        public MagasinSituationsGeo GetMagasinSituationGeo()
        {
            return (MagasinSituationsGeo)_Magasin["situationgeo"];
        }

        public long GetMagasinNoMagasin()
        {
            return (long)_Magasin["no_magasin"];
        }

        /// <summary>
        /// Uses as, so a null or non-string value gives null instead of throwing.
        /// </summary>
        public string GetMagasinLibFacturation()
        {
            return _Magasin["fact_lib"] as string;
        }

        public JourBase GetMagasinJourOuverture()
        {
            return (JourBase)_Magasin["jourouverture"];
        }

        public MagasinTailles GetMagasinTaille()
        {
            return (MagasinTailles)_Magasin["taille"];
        }

        public MagasinAttributes GetMagasinAttrs()
        {
            return (MagasinAttributes)_Magasin["attrs"];
        }

        /// <summary>
        /// Returns the sequence number of the first photo row of the requested logo type.
        /// </summary>
        public Nullable<long> GetMagasinPhoto(LogoMagasin LogoMagasin)
        {
            TClassTables magasinsphotos = _Magasin.GetTables("magasinphoto");

            foreach (TClassTable photo in magasinsphotos)
            {
                if ((LogoMagasin)photo["type"] == LogoMagasin)
                {
                    // A matching row already marked for deletion ends the search, so the method
                    // falls through to 0 just as if no photo existed.
                    if (photo.A_Supprimer)
                        break; ;
                    // The stored value may itself be null, so callers can receive null as well as
                    // 0 for a missing photo.
                    return (long?)photo["no_sequencephoto"];
                }
            }
            // 0 is the "no photo" answer both when no row has this type and when the matching row
            // is pending deletion.
            return 0;
        }

        public string GetMagasinCodeFederal()
        {
            return (string)_Magasin["codefederal"];
        }

        public string GetMagasinCodeProvinciale()
        {
            return (string)_Magasin["codeprovinciale"];
        }

        #endregion
        #region Ecriture des données
        /// <summary>
        /// Convenience overload that builds the object with no plugins.
        /// </summary>
        private MetierMagasin(IOLicence.IOLicence Licence, ParamsSet Set) : this(null, Licence, Set)
        {

        }

        public MetierMagasin(List<PluginMetier> PluginMetiers = null, IOLicence.IOLicence Licence = null, ParamsSet Set = null)
            : base(PluginMetiers, false)
        {

            // Marks saves as client transactions, sends replication at IRNetWrite priority and
            // turns off per-shop segmentation for this object.
            this.TransactionClient = true;
            this.RepPriorities = RepPriorities.IRNetWrite;
            this.SegmentationMagasin = false;
            _Licence = Licence;
            _Set = Set;

            // The parameter module is created only when both the set and the licence are given;
            // its plugin is then added under the key magasin.
            if (Set != null && Licence != null)
            {
                _MetierParametre = new MetierParametre(Licence, Set, new MetierParametre.ParamLocationParam(new ParamLocation[] { ParamLocation.Magasin }), "", "", false);
                this.AddPlugin(_MetierParametre.CreatePluginMetier("magasin"));
            }

            // NewMetier must run before the event handlers below, which read _Magasin when they
            // fire.
            this.NewMetier();

            // After each load, the loaded shop number is passed to the parameter module as a
            // string so its parameters follow this shop.
            this.EvApresLoad += new EventHandler<ContexteMetierForLoadEventArgs>(delegate (object sender, ContexteMetierForLoadEventArgs e)
            {
                if (_MetierParametre != null)
                    _MetierParametre.No_Magasin = Convert.ToString(_Magasin["no_magasin"]);
            });

            
            // These captured locals carry the pre-save flag values from the before-save handler to
            // the after-save handler of the same instance. When no old value is present they keep
            // what they held before, false on a first save.
            bool extold = false;
            bool enpvhtold = false;

            this.EvAvantSauvegarde += new EventHandler<ContexteMetierEventArgs>(delegate (Object sender, ContexteMetierEventArgs e)
            {
                if (_Magasin.GetOldValue("exterieur") != null)
                {
                    extold = (bool)_Magasin.GetOldValue("exterieur");
                }
                if (_Magasin.GetOldValue("enpvht") != null)
                {
                    enpvhtold = (bool)_Magasin.GetOldValue("enpvht");
                }
                // Called before writing so that a matching country has enpvht set, and iscanada
                // cached, in the data being saved.
                IsCanada();
            });


            this.EvApresSauvegarde += new EventHandler<ContexteMetierNoReturnsEventArgs>(delegate (Object sender, ContexteMetierNoReturnsEventArgs e)
            {
                // Logs an NF525 parameter-change audit only when the flag actually changed, with
                // old and new values as text, for example "False" then "True".
                if (extold != GetMagasinExterieur())
                    e.ContexteMetier.Logs.NF525.Audit270_ModificationParametre(LoadPack.StringFormat("Magasin {0} de vente extérieur", GetMagasinCodeMagasin()), extold.ToString(), GetMagasinExterieur().ToString());
                if (enpvhtold != GetMagasinEnPvht())
                    e.ContexteMetier.Logs.NF525.Audit270_ModificationParametre(LoadPack.StringFormat("Magasin {0} de vente en PVHT", GetMagasinCodeMagasin()), enpvhtold.ToString(), GetMagasinEnPvht().ToString());
            });

            this.EvApresSauvegardeAvantCommit += new EventHandler<ContexteMetierNoReturnsEnTransactionEventArgs>(delegate (Object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // Runs inside the transaction, before commit and only while _Magasin.IsPrimaryKey
                // is false. It renumbers every shop from the current ordermagasin order and places
                // this row, addressed by its magic field, last.
                if (!_Magasin.IsPrimaryKey)
                    SetOrderMagasin(e.ContexteMetier, e.ContexteMetier.SqlQueryListInt64("SELECT no_magasin FROM magasin ORDER BY ordermagasin"), _Magasin.GetMagicField("no_magasin"));
            });

        }
        /// <summary>
        /// Called by the base class to create the root rows; here that is only the shop row, which
        /// is also kept in _Magasin.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Magasin = new cMagasin(Parent, ContexteCMetier);
            return new TClassTable[] { _Magasin };
        }

        public void SetMagasinCodeFederal(string codefederal)
        {
            // A null argument throws on Trim, and the same holds for every string setter below.
            _Magasin["codefederal"] = codefederal.Trim();
        }

        public void SetMagasinCodeProvinciale(string codeprovinciale)
        {
            _Magasin["codeprovinciale"] = codeprovinciale.Trim();
        }

        public void SetMagasinEnPvht(bool EnPvht)
        {
            _Magasin["enpvht"] = EnPvht;
        }

        public void SetMagasinExterieur(bool Exterieur)
        {
            _Magasin["exterieur"] = Exterieur;
        }

        public void SetMagasinCodeMagasin(short CodeMagasin)
        {
            // The code can be set only while IsPrimaryKey is false; otherwise the call does
            // nothing and raises no error.
            if (!_Magasin.IsPrimaryKey)
            {
                // Accepted range is 0 to 10000 inclusive; a negative short or anything above 10000
                // throws.
                if (CodeMagasin >= 0 && CodeMagasin <= 10000)
                {
                    _Magasin["code_magasin"] = CodeMagasin;
                    // Setting the code also sets the display order to the same value; for example
                    // code 13 gives ordermagasin 13.
                    SetMagasinOrderMagasin(CodeMagasin);
                }

                else
                    throw new logger.UEG_Exception(TListErreur.MaFClserreur,
                        LoadPack.StringFormat("La valeur de code_magasin ne peut être : {0}. Elle doit être comprise entre 0 et 10 000", CodeMagasin));
            }

        }

        public void SetMagasinOrderMagasin(short ordermagasin)
        {
            _Magasin["ordermagasin"] = ordermagasin;
        }

        public void SetMagasinNoMagasinDepot(Object No_Magasin)
        {
            // Only null or a boxed long is accepted; a boxed int such as 5 is rejected with an
            // exception, even though its value would fit.
            if (No_Magasin == null || No_Magasin is long)
                _Magasin["code_depot"] = No_Magasin;
            else
                throw new logger.UEG_Exception(TListErreur.MaFClserreur,
                    LoadPack.Translate("La valeur de no_magasin ne peut être qu'un long ou null"));

        }

        public void SetMagasinNoSociete(Object No_Societe)
        {
            // Unlike the depot and secondary-currency setters, this one stores whatever object it
            // is given, without a type check.
            _Magasin["no_societe"] = No_Societe;
        }

        public void SetMagasinNom(string Nom)
        {
            // Names are trimmed and lowered, so " Centre " is stored as "centre"; the address
            // lines, billing label and federal/provincial codes are trimmed but keep their case.
            _Magasin["nom"] = Nom.Trim().ToLower();
        }

        public void SetMagasinAdresse1(string Adresse1)
        {
            _Magasin["adresse1"] = Adresse1.Trim();
        }

        public void SetMagasinAdresse2(string Adresse2)
        {
            _Magasin["adresse2"] = Adresse2.Trim();
        }

        public void SetMagasinAdresse3(string Adresse3)
        {
            _Magasin["adresse3"] = Adresse3.Trim();
        }

        public void SetMagasinCodePostal(string Code_Postal)
        {
            _Magasin["code_postal"] = Code_Postal.Trim().ToLower();
        }

        public void SetMagasinVille(string Ville)
        {
            _Magasin["ville"] = Ville.Trim().ToLower();
        }

        public void SetMagasinTel1(string Tel1)
        {
            _Magasin["tel1"] = Tel1.Trim().ToLower();
        }

        public void SetMagasinTel2(string Tel2)
        {
            _Magasin["tel2"] = Tel2.Trim().ToLower();
        }

        public void SetMagasinTel3(string Tel3)
        {
            _Magasin["tel3"] = Tel3.Trim().ToLower();
        }

        public void SetMagasinFax(string Fax)
        {
            _Magasin["fax"] = Fax.Trim().ToLower();
        }

        public void SetMagasinWeb1(string Web1)
        {
            _Magasin["web1"] = Web1.Trim().ToLower();
        }

        public void SetMagasinMail1(string Mail1)
        {
            _Magasin["mail1"] = Mail1.Trim().ToLower();
        }

        /// <summary>
        /// Called without an argument, this stores the default country number given in the
        /// signature.
        /// </summary>
        public void SetMagasinNoPays(long No_Pays = 1949696)
        {
            _Magasin["no_pays"] = No_Pays;
        }

        public void SetMagasinNoMonnaies(long No_Monnaies)
        {
            _Magasin["no_monnaies"] = No_Monnaies;
        }

        public void SetMagasinNoMonnaiesSD(Object No_Monnaies)
        {
            if (No_Monnaies == null || No_Monnaies is long)
                _Magasin["no_double_monnaie"] = No_Monnaies;
            else
                throw new logger.UEG_Exception(TListErreur.MaFClserreur,
                                 LoadPack.Translate("La valeur de No_Monnaies ne peut être qu'un long ou null"));
            
        }

        public void SetMagasinSituationGeo(MagasinSituationsGeo MagasinSituationsGeo)
        {
            // Enumerations are stored as int; the matching getters cast the field back to the enum
            // type.
            _Magasin["situationgeo"] = (int)MagasinSituationsGeo;
        }

        public void SetMagasinJourOuverture(JourBase Jour)
        {
            _Magasin["jourouverture"] = (int)Jour;
        }

        public void SetMagasinTaille(MagasinTailles MagasinTailles)
        {
            _Magasin["taille"] = (int)MagasinTailles;
        }

        public void SetMagasinAttrs(MagasinAttributes MagasinAttributes)
        {
            _Magasin["attrs"] = (int)MagasinAttributes;
        }

        /// <summary>
        /// Updates, removes or adds the photo for one logo type; at most one existing row is
        /// touched, because each branch breaks out of the loop.
        /// </summary>
        public void SetMagasinPhoto(LogoMagasin LogoMagasin, long? No_SequencePhoto)
        {
            bool setted = false;
            TClassTables magasinsphotos = _Magasin.GetTables("magasinphoto");

            foreach (TClassTable photo in magasinsphotos)
            {
                if ((LogoMagasin)photo["type"] == LogoMagasin)
                {
                    setted = true;
                    // A null or 0 sequence means "no photo", so the matching row is marked for
                    // deletion.
                    if (!No_SequencePhoto.HasValue || No_SequencePhoto.Value == 0)
                    { 
                        photo.Delete();
                        break;
                    }
                    // Restore clears any pending deletion before the new sequence is stored, so
                    // re-setting a photo after DeleteMagasinPhoto keeps the row.
                    photo.Restore();
                    photo["no_sequencephoto"] = No_SequencePhoto;
                    break;
                }
            }

            // A new row is added only when no row of this type exists and the requested value is
            // not 0.
            if (!setted)
            {
                if (No_SequencePhoto != 0)
                {
                    TClassTable clt = magasinsphotos.AddNewClassTable();
                    clt["type"] = (int)LogoMagasin;
                    clt["no_sequencephoto"] = No_SequencePhoto;
                }
            }

        }

        public void SetMagasinLibFacturation(string FactLib)
        {
            _Magasin["fact_lib"] = FactLib.Trim();
        }

        /// <summary>
        /// True when a depot is set, whatever its value, including 0.
        /// </summary>
        public bool IsNoMagasinDepot()
        {
            return (_Magasin["code_depot"] != null);
        }

        public bool IsNoMonnaiesSD()
        {
            return (_Magasin["no_double_monnaie"] != null);
        }

        /// <summary>
        /// Unlike SetMagasinPhoto, this marks every row of the given type for deletion, not just
        /// the first one.
        /// </summary>
        public void DeleteMagasinPhoto(LogoMagasin LogoMagasin)
        {
            TClassTables magasinsphotos = _Magasin.GetTables("magasinphoto");
            foreach (TClassTable photo in magasinsphotos)
            {
                if ((LogoMagasin)photo["type"] == LogoMagasin)
                {
                    photo.Delete();
                }
            }
        }
        #endregion

        /// <summary>
        /// Parses the shop number text; TryParse leaves 0 on failure, so "abc" or an empty string
        /// becomes 0 and selects no_magasin = 0.
        /// </summary>
        static long ToNoMagasin(string No_Magasin)
        {
            long no;
            long.TryParse(No_Magasin, out no);
            return no;
        }

        /// <summary>
        /// The condition is built from the parsed long, so only digits reach the SQL text.
        /// </summary>
        static public MetierMagasin LoadFromMagasin(ContexteMetier Contexte, string No_Magasin, List<PluginMetier> PluginMetiers = null, IOLicence.IOLicence Licence = null, ParamsSet Set = null)
        {
            MetierMagasin _metier = new MetierMagasin(PluginMetiers, Licence, Set);

            _metier.Load(Contexte, new ChampWhere("magasin", "magasin.no_magasin = " + ToNoMagasin(No_Magasin)));

            return (_metier);
        }

        public static MetierMagasin LoadFromMagasin(ContexteMetier Contexte, long No_Magasin, List<PluginMetier> PluginMetiers = null, IOLicence.IOLicence Licence = null, ParamsSet Set = null)
        {
            MetierMagasin _metier = new MetierMagasin(PluginMetiers, Licence, Set);

            _metier.Load(Contexte, new ChampWhere("magasin", "magasin.no_magasin = " + No_Magasin));

            return (_metier);
        }



        /// <summary>
        /// Builds an unsaved shop whose code is one more than the highest existing code, with
        /// defaults taken from the user's local settings.
        /// </summary>
        static public MetierMagasin CreateMetierMagasin(ContexteMetier Contexte, List<PluginMetier> PluginMetiers = null, IOLicence.IOLicence Licence = null, ParamsSet Set = null)
        {

            MetierMagasin Metier = new MetierMagasin(PluginMetiers, Licence, Set);

            // COALESCE makes an empty table return 0, so the first shop gets code 1; a highest
            // code of 12 gives 13.
            SQLDirectReader SQLDirreader = new SQLDirectReader(Contexte.Pool, TypeQuery.Text, "SELECT COALESCE(MAX(code_magasin), 0) FROM magasin");

            SQLDirreader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                //Recuperation du code Magasin Max
                Metier.SetMagasinCodeMagasin((short)(Convert.ToInt16(SqlDataResult.ScalarResult) + 1));

            });

            // The query runs synchronously here, so the code is already set when the defaults
            // below are applied.
            SQLDirreader.Execute(Contexte.ProgressTraitment);

            //Valeur par defaut
            //Pays
            Metier.SetMagasinNoPays(Convert.ToInt64(Contexte.UserParams.LocalComportement.PaysDefaut));
            //Monnaie
            Metier.SetMagasinNoMonnaies(Convert.ToInt64(Contexte.UserParams.LocalComportement.MonnaieDefaut));
            //Société
            Metier.SetMagasinNoSociete(Convert.ToInt64(Contexte.UserParams.LocalComportement.SocieteDefaut));
            //Depot
            Metier.SetMagasinNoMagasinDepot(Convert.ToInt64(Contexte.UserParams.LocalComportement.DepotDefaut));
            //Jour ouvert
            Metier.SetMagasinJourOuverture(JourBase.OpenedSunday);

            return Metier;
        }
        /// <summary>
        /// Loads an existing shop, blanks its identity and contact fields and turns it into a new
        /// record with the next free code.
        /// </summary>
        static public MetierMagasin CloneFromMagasin(ContexteMetier Contexte, string No_Magasin, List<PluginMetier> PluginMetiers = null, IOLicence.IOLicence Licence = null, ParamsSet Set = null)
        {

            MetierMagasin Metier = new MetierMagasin(PluginMetiers, Licence, Set);

            Metier.Load(Contexte, new ChampWhere("magasin", "magasin.no_magasin = " + ToNoMagasin(No_Magasin)));
            // Clears the parameter module's shop number so the copy is not tied to the parameters
            // of the source shop.
            if (Metier._MetierParametre != null)
                Metier._MetierParametre.No_Magasin = "";

            // Country, currencies, company, depot, opening days, size, attributes, photos, billing
            // label, federal/provincial codes and the exterieur/enpvht flags are not reset here.
            Metier.SetMagasinAdresse1("");
            Metier.SetMagasinAdresse2("");
            Metier.SetMagasinAdresse3("");
            Metier.SetMagasinCodePostal("");
            Metier.SetMagasinFax("");
            Metier.SetMagasinMail1("");
            Metier.SetMagasinNom("");
            Metier.SetMagasinTel1("");
            Metier.SetMagasinTel2("");
            Metier.SetMagasinTel3("");
            Metier.SetMagasinVille("");
            Metier.SetMagasinWeb1("");

            // The code is assigned only after CloneNew; SetMagasinCodeMagasin ignores any value
            // while IsPrimaryKey is true.
            Metier.CloneNew();

            // Same next-code lookup as CreateMetierMagasin: the highest existing code plus one, or
            // 1 when the table is empty.
            SQLDirectReader SQLDirreader = new SQLDirectReader(Contexte.Pool, TypeQuery.Text, "SELECT COALESCE(MAX(code_magasin), 0) FROM magasin");

            SQLDirreader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                //Recuperation du code Magasin Max
                Metier.SetMagasinCodeMagasin((short)(Convert.ToInt16(SqlDataResult.ScalarResult) + 1));

            });

            SQLDirreader.Execute(Contexte.ProgressTraitment);


            return Metier;
        }

        /// <summary>
        /// Met à jour les ordermagasin
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Magasins"></param>
        static public void SetOrderMagasin(ContexteMetier ContexteMetier, List<long> Magasins, RepGestionBase.Replication.MagicField MagicField = null)
        {
            // Assigns orders 0, 1, 2 … in list order; for example shops [7, 3, 12] get 0, 1 and 2,
            // and a magic field, when given, gets 3.
            Instructions ListIns = new Instructions();
            int orderMagasin = 0;
            foreach (long NoMag in Magasins)
            {
                ListIns.Add(new InsUpdateMagic("magasin", new Field("ordermagasin", orderMagasin++), NoMag));
            }
            // The row addressed by the magic field is updated after the listed shops, so it always
            // takes the last position.
            if (MagicField != null)
                ListIns.Add(new InsUpdateMagic("magasin", new Field("ordermagasin", orderMagasin), MagicField));


            // The updates are not run directly but handed to the replicator as a foreground job at
            // IRNetWrite priority.
            ContexteMetier.SendToReplicateur(ListIns, RepPriorities.IRNetWrite, JobTypes.JobForeground, null, false);


        }


        /// <summary>
        /// Instruction pour faire basculer en quarantaine
        /// </summary>   
        /// <returns></returns> 
        public override Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {


            #region Instructions
            // Deleting a shop does not remove rows: it sends the shop and its two parameter tables
            // into the given quarantine state.
            Instructions Instructions = new Instructions();

            Instructions.Add(new MagasinQuarantaine(No_Metier, Quarantaine));

            // The shop's rows in params_magasin and params_magasin_profil are quarantined with the
            // same state, matched on no_magasin.
            Instructions.Add(new InstQuanrantaineWithCondition("params_magasin", "no_magasin = {0}", Quarantaine, new Field("no_magasin", No_Metier)));
            Instructions.Add(new InstQuanrantaineWithCondition("params_magasin_profil", "no_magasin = {0}", Quarantaine, new Field("no_magasin", No_Metier)));

            #endregion

            //Renvoi le résultat
            return (Instructions);

        }

        /// <param name="ouverture"></param>
        /// <param name="nbDays"></param>
        /// <returns></returns>
        public static DateTime NextOpenDay(JourBase ouverture, int nbDays)
        {
            // The count starts from the current date and time, so the time of day is kept in the
            // result.
            DateTime date = DateTime.Now;
            // When every day is open, or none is set (unknown shop, empty mask), this is plain date
            // arithmetic.
            if ((ouverture == JourBase.Always) || (ouverture == JourBase.Nothing))
                return date.AddDays(nbDays);
            // Walks forward one day at a time, counting a day when its bit is set; the bit index
            // is DayOfWeek, from Sunday 0 to Saturday 6.
            int i = 0;
            while (i < nbDays)
            {
                // Today is tested before the date moves. With nbDays = 2 on a Monday and a
                // Monday-to-Friday mask, Monday counts 1, Tuesday counts 2, and Wednesday is
                // returned.
                if (((int)ouverture & 1 << (int)date.DayOfWeek) > 0)
                {
                    i++;
                }
                date = date.AddDays(1);
            }
            // The date returned is the day after the nbDays-th open day; nbDays of 0 or less
            // returns the current moment unchanged.
            return (date);
        }

        /// <summary>
        /// Uses the opening-day mask of the loaded shop.
        /// </summary>
        public DateTime NextOpenDay(int nbDays)
        {
            return NextOpenDay(GetMagasinJourOuverture(), nbDays);
        }

        /// <summary>
        /// When no row matches, the mask stays Nothing and every day counts as open.
        /// </summary>
        public static DateTime NextOpenDay(ContexteMetier ctx, string no_magasin, int nbDays)
        {
            JourBase ouverture = JourBase.Nothing;
            // The shop number is parsed to a long first, so an unparsable string looks up shop 0.
            var direader = new SQLDirectReader(ctx.Pool, $"SELECT jourouverture FROM magasin WHERE no_magasin = {ToNoMagasin(no_magasin)}");
            direader.OnData(delegate (SQLDirectReader reader, SQLReaderResult result) {
                while (result.DataReader.Read())
                {
                    // CancelCheck runs for each row read, letting the surrounding progress
                    // operation stop the read.
                    reader.CancelCheck();
                    // If several rows came back, the last one read would set the mask.
                    ouverture = (JourBase)result.DataReader.GetInt32(0);
                }
            });
            direader.Execute(ctx.ProgressTraitment);
            return NextOpenDay(ouverture, nbDays);
        }

        /// <summary>
        /// Read-only snapshot of every shop, indexed by code and by shop number; it can only be
        /// built through LoadMagasins.
        /// </summary>
        public class Magasins
        {
            /// <summary>
            /// The list keeps the read order, and the two maps give constant-time lookups into the
            /// same Magasin objects.
            /// </summary>
            private List<Magasin> _ListMagasins = new List<Magasin>();
            private Dictionary<int, Magasin> _DicCodeMag = new Dictionary<int, Magasin>();
            private Dictionary<long, Magasin> _DicNoMag = new Dictionary<long, Magasin>();
            private Magasins()
            {

            }


            private void _LoadMagasins(ContexteMetier ContexteMetier)
            {
                // Reads through Ref_MagasinAll, which is read-only and attaches no photo children,
                // so every shop row is loaded without its logos.
                TClassTable rootMagasin = new TClassTables(null, new Ref_MagasinAll(), new ContexteCMetier());
                rootMagasin.Read(ContexteMetier);
                foreach (TClassTable Magasin in rootMagasin)
                {
                    Magasin magasin = new Magasin(Magasin);
                    _ListMagasins.Add(magasin);
                    // Duplicate numbers make Dictionary.Add throw and stop the load; a duplicate code keeps the last shop.
                    _DicCodeMag[magasin.CodeMagasin] = magasin;
                    _DicNoMag.Add(magasin.No_Magasin, magasin);
                }
            }

            /// <summary>
            /// Returns null instead of throwing when no shop has this code.
            /// </summary>
            public Magasin GetCodeMagasin(int code)
            {
                if (_DicCodeMag.ContainsKey(code))
                    return _DicCodeMag[code];
                return null;
            }

            /// <summary>
            /// Returns null when the number is not loaded.
            /// </summary>
            public Magasin GetMagasin(long no_magasin)
            {
                if (_DicNoMag.ContainsKey(no_magasin))
                    return _DicNoMag[no_magasin];
                return null;
            }

            public List<Magasin> GetMagasins()
            {
                // Returns the internal list itself, so changes made by a caller show up in this
                // cache.
                return _ListMagasins;
            }

            public static Magasins LoadMagasins(ContexteMetier ContexteMetier)
            {
                Magasins ls = new Magasins();
                ls._LoadMagasins(ContexteMetier);
                return ls;
            }

            /// <summary>
            /// Lightweight read-only view over one loaded shop row.
            /// </summary>
            public class Magasin : MetierData
            {
                TClassTable _Magasin;
                public short CodeMagasin
                {
                    get
                    {
                        // Converts through int and then truncates to short without an overflow
                        // check; shop codes set through SetMagasinCodeMagasin stay within 0 to
                        // 10000 and therefore fit.
                        return unchecked((short)Convert.ToInt32(_Magasin["code_magasin"]));
                    }
                }

                public short OrderMagasin
                {
                    get
                    {
                        // Direct unboxing: the field must hold a boxed short, otherwise this
                        // throws InvalidCastException.
                        return (short)_Magasin["ordermagasin"];
                    }
                }

                public long No_Magasin
                {
                    get
                    {
                        return (long)_Magasin["no_magasin"];
                    }
                }

                public string Ville
                {
                    get
                    {
                        return (string)_Magasin["ville"];
                    }
                }

                public string Nom
                {
                    get
                    {
                        return (string)_Magasin["nom"];
                    }
                }

                public string NomSociete
                {
                    get
                    {
                        return (string)_Magasin["t_nomsociete"];
                    }
                }

                public string Symbole
                {
                    get
                    {
                        return (string)_Magasin["t_symbole"];
                    }
                }

                public object[] Libelle
                {
                    get
                    {
                        // Fixed column order for display: order, code, name, city, company name.
                        return new object[] { OrderMagasin, CodeMagasin, Nom, Ville, NomSociete };
                    }
                }

                public bool enpvht
                {
                    get
                    {
                        return (bool)_Magasin["enpvht"];
                    }
                }
                internal Magasin(TClassTable Magasin) : base(Magasin)
                {
                    _Magasin = Magasin;
                }

            }

            /// <summary>
            /// Read-only definition of the magasin table used by the Magasins snapshot.
            /// </summary>
            class Ref_MagasinAll : TRefTable
            {
                public Ref_MagasinAll() : base("magasin")
                {
                    TypeRW = TypeRW.Lecture;
                    EvConstruction += delegate (object sender, EventArgsConstruction e)
                    {
                        // The construction handler does nothing, so unlike Ref_Magasin no photo
                        // child tables or column rules are attached.
                        return;
                    };
                }
            }
        }
    }
}
