/*
 * Manages one supplier record as a tree of rows: the "fournisseur" root row, its contacts, two
 * views of its supplier-to-brand links, and brand rows under those links. The root row is created
 * in NewClass and stored in _Fournisseur, which every getter, setter, check and save step reads,
 * so NewClass must have run before any of them. Setters trim and mostly lowercase text, and
 * ListCheckData turns missing data into numeric error codes. On saving a new supplier with
 * ForceMarque set, a brand is built from the supplier's own address fields and linked back to it.
 * After the save and before the commit, if SetPaZero was called, purchase prices of the supplier's
 * articles are zeroed through batched replication jobs, one store at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using LoadResources;
using logger;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierFournisseur : CMetier
    {
        #region Structures
        /// <summary>
        /// Stored as an int in the "gdefectueux" column by SetFournisseurGDefectueux and cast back
        /// by the getter; a new supplier defaults to Ajutement (1).
        /// </summary>
        public enum GDefectueux
        {
            [Description("Aucune gestion des défectueux")]
            Aucune = 0,
            [Description("Bon de destruction des défectueux")]
            Ajutement = 1,
            [Description("Retour fournisseur des défectueux")]
            RetourFour = 2
        }

        /// <summary>
        /// Read-only view over one contact row; each property reads its column on every access, so
        /// it reflects the row's current values rather than a snapshot.
        /// </summary>
        public class ContactFournisseur : MetierData, IContact
        {
            private TClassTable _ContactFournisseur;

            public MagicNumber MagicRef
            { get { return _ContactFournisseur.MagicNumber; } }

            /// <summary>
            /// Internal, so outside callers get instances only through GetContactFournisseur; the
            /// same row is given to the base class and kept for the properties.
            /// </summary>
            internal ContactFournisseur(TClassTable ContactMarque) : base(ContactMarque)
            {
                _ContactFournisseur = ContactMarque;
            }

            public string Nom => (string)_ContactFournisseur["nom"];

            public string Prenom => (string)_ContactFournisseur["prenom"];

            public string Adresse1 => (string)_ContactFournisseur["adresse1"];

            public string Adresse2 => (string)_ContactFournisseur["adresse2"];

            public string Adresse3 => (string)_ContactFournisseur["adresse3"];

            public string Code_Postal => (string)_ContactFournisseur["code_postal"];

            public string Ville => (string)_ContactFournisseur["ville"];

            /// <summary>
            /// Country and province are not columns of the contact row; they are read from its
            /// nested "pays" table.
            /// </summary>
            public string Pays => (string)_ContactFournisseur.GetTable("pays")["pays"];

            public string Province => (string)_ContactFournisseur.GetTable("pays")["province"];

            public string Tel1 => (string)_ContactFournisseur["tel1"];

            public string Tel2 => (string)_ContactFournisseur["tel2"];

            public string Tel3 => (string)_ContactFournisseur["tel3"];

            public string Fax => (string)_ContactFournisseur["fax"];

            public string Mail1 => (string)_ContactFournisseur["mail1"];

            public string Mail2 => (string)_ContactFournisseur["mail2"];

            /// <summary>
            /// Casts the stored value straight to TypeQuarantaine; GetContactFournisseur uses the
            /// same cast to decide which contacts to keep.
            /// </summary>
            public TypeQuarantaine Quarantaine => (TypeQuarantaine)_ContactFournisseur["quarantaine"];
        }
        #endregion


        #region StructureDeDonn䳠
        /// <summary>
        /// Root supplier row; assigned only in NewClass and shared by all accessors, AddMarque and
        /// the post-save handler.
        /// </summary>
        private TClassTable _Fournisseur;
        /// <summary>
        /// When true, Sauvegarde on a supplier still being created calls AddMarque so a brand is
        /// generated and linked.
        /// </summary>
        private bool _ForceMarque = false;
        public bool ForceMarque { get => _ForceMarque; set => _ForceMarque = value; }

        /// <summary>
        /// Table description for "fournisseur": on construction it attaches the contact collection
        /// and two collections over "lienfourmarque", then sets initial values (mult 2, franco 0,
        /// empty codes, gdefectueux Ajutement, affiliation false).
        /// </summary>
        private class Ref_Fournisseur : TRefTable
        {
            public Ref_Fournisseur() : base("fournisseur")
            {
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new MetierContactFournisseur.Ref_ContactFournisseur());
                    // Read-side link view, reached as GetTables("lienfourmarque");
                    // AddMarque(long), DeleteMarque and GetMarques work on it.
                    new TClassTables(e.Parent, new Ref_LienFourMarqueR());
                    // Write-side view of the same link table, registered under the name "lien";
                    // only the automatic brand creation adds rows here.
                    new TClassTables(e.Parent, new Ref_LienFourMarqueW());
                    e.Parent.SetLecture("mult", 2m);
                    e.Parent.Comportement.Force(TypeRW.N, "quarantaine"); //on force la quarantaine
                    e.Parent.SetLecture("franco", decimal.Zero);
                    e.Parent.SetLecture("code_compta", "");
                    e.Parent.SetLecture("code_client", "");
                    e.Parent.SetLecture("gdefectueux", (int)GDefectueux.Ajutement);
                    e.Parent.SetLecture("affiliation", false);
                };
            }
        }
        #region spécial Marque auto
        /// <summary>
        /// Link rows are written in IU mode, and each carries a brand row loaded through
        /// Ref_MarqueR.
        /// </summary>
        class Ref_LienFourMarqueR : TRefTable
        {
            public Ref_LienFourMarqueR() : base("lienfourmarque")
            {
                TypeInsWrite = TypeInsWrite.IU;//pas de i
                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_MarqueR());
                };
            }
        }

        /// <summary>
        /// Read-only brand under the "mar" name: every column is forced to N, then no_marque alone
        /// is set back to R, so only the brand number is read.
        /// </summary>
        class Ref_MarqueR : TRefTable
        {
            public Ref_MarqueR() : base("marque", "mar")
            {
                TypeRW = TypeRW.R;
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.N);
                    e.Parent.Comportement.Force(TypeRW.R, "no_marque");
                };
            }
        }
        /// <summary>
        /// Read-write link view under the name "lien"; its child Ref_MarqueW is the brand row
        /// AddMarque fills from the supplier data.
        /// </summary>
        class Ref_LienFourMarqueW : TRefTable
        {
            public Ref_LienFourMarqueW() : base("lienfourmarque", "lien")
            {
                TypeInsWrite = TypeInsWrite.IU;//pas de i
                TypeRW = TypeRW.RW;
                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_MarqueW());
                };
            }
        }

        /// <summary>
        /// Writable brand row whose columns are all read and written except quarantaine, which is
        /// forced to N.
        /// </summary>
        class Ref_MarqueW : TRefTable
        {
            public Ref_MarqueW() : base("marque")
            {
                TypeRW = TypeRW.RW;
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.Force(TypeRW.N, "quarantaine");
                };
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Client-side transaction at normal replication priority; the handler below runs after the
        /// save and before the commit, so it runs only when a save reaches that point.
        /// </summary>
        public MetierFournisseur(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.Normale;
            EvApresSauvegardeAvantCommit += (sender, e) =>
            {
                // Runs only when the "pazero" value is non-null and true; SetPaZero is the only
                // shown code that sets it.
                if(_Fournisseur["pazero"] != null && (bool)_Fournisseur["pazero"])
                {
                    //maj pa des article du fournisseur.
                    long oldmagasin = 0;
                    List<string> liste = new List<string>();
                    // Selects the articles of every model whose brand is linked to this supplier
                    // and that have any nonzero price field; ORDER BY no_magasin makes each
                    // store's articles arrive together, which the batching relies on.
                    e.ContexteMetier.SQLReader(string.Format(@"SELECT no_article, no_magasin
FROM modele
LEFT JOIN lienfourmarque USING(no_marque)
LEFT JOIN critmod USING(no_modele)
LEFT JOIN article USING(no_critmod) 
WHERE (pa <> 0 or pa_hc <> 0 or pamp <> 0) and no_fournisseur = {0} ORDER BY no_magasin, no_critmod", GetFournisseurNoFournisseur()), (data) =>
                    {
                        // On a change of store, the collected ids belong to the previous store and
                        // are sent before the current row is added. Example: rows (A1, store 5),
                        // (A2, store 5), (A3, store 7): at A3 the list holds 2 ids and 5 differs
                        // from 7, so one job for store 5 with [A1, A2] is sent and A3 starts a new
                        // list.
                        if (liste.Count > 0 && oldmagasin != 0 && oldmagasin != data.DataReader.GetInt64(1))
                        {
                            Instructions instructions = new Instructions();
                            InstructionUpdateMasse InsUp = new InstructionUpdateMasse("article", new Field[] { new Field("pa", 0), new Field("pa_hc", 0), new Field("pamp", 0) }, liste);
                            instructions.Add(InsUp);
                            // The job sets pa, pa_hc and pamp to 0 for the listed article ids, at
                            // low priority, targeted at the single store held in oldmagasin.
                            e.ContexteMetier.SendToReplicateur(instructions, Constantes.RepPriorities.Basse, Constantes.JobTypes.Instructions, new string[] { oldmagasin.ToString() }, false);
                            liste = new List<string>();
                        }
                        liste.Add(data.DataReader.GetString(0));
                        oldmagasin = data.DataReader.GetInt64(1);
                        // Caps a job at 1000 ids: after the 1000th id of a store the batch is sent
                        // at once and a fresh list starts. Example: 2500 articles in one store
                        // give jobs of 1000, 1000 and a final 500 sent after the read loop.
                        if (liste.Count >= 1000)
                        {
                            Instructions instructions = new Instructions();
                            InstructionUpdateMasse InsUp = new InstructionUpdateMasse("article", new Field[] { new Field("pa", 0), new Field("pa_hc", 0), new Field("pamp", 0) }, liste);
                            instructions.Add(InsUp);
                            e.ContexteMetier.SendToReplicateur(instructions, Constantes.RepPriorities.Basse, Constantes.JobTypes.Instructions, new string[] { oldmagasin.ToString() }, false);
                            liste = new List<string>();
                        }
                    });
                    // Sends what is left for the last store read, since no later store change
                    // exists to trigger it; an empty result sends nothing.
                    if (liste.Count > 0)
                    {
                        Instructions instructions = new Instructions();
                        InstructionUpdateMasse InsUp = new InstructionUpdateMasse("article", new Field[] { new Field("pa", 0), new Field("pa_hc", 0), new Field("pamp", 0) }, liste);
                        instructions.Add(InsUp);
                        e.ContexteMetier.SendToReplicateur(instructions, Constantes.RepPriorities.Basse, Constantes.JobTypes.Instructions, new string[] { oldmagasin.ToString() }, false);
                        liste = new List<string>();
                    }
                }
            };
        }
        #region Override de la class
        /// <summary>
        /// Builds the root row from Ref_Fournisseur with the given parent and context, keeps it in
        /// _Fournisseur, and returns it as the single row of this business object.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Fournisseur = new TClassTable(Parent, new Ref_Fournisseur(), ContexteCMetier);

            return new TClassTable[] { _Fournisseur };
        }
        #endregion
        #region Get
        public string GetFournisseurNom() => (string)_Fournisseur["nom"];

        public string GetFournisseurAdresse1() => (string)_Fournisseur["adresse1"];
        public string GetFournisseurAdresse2() => (string)_Fournisseur["adresse2"];
        public string GetFournisseurAdresse3() => (string)_Fournisseur["adresse3"];

        public string GetFournisseurCodePostal() => (string)_Fournisseur["code_postal"];

        public string GetFournisseurVille() => (string)_Fournisseur["ville"];

        public string GetFournisseurTel1() => (string)_Fournisseur["tel1"];

        public string GetFournisseurTel2() => (string)_Fournisseur["tel2"];

        public string GetFournisseurFax() => (string)_Fournisseur["fax"];

        public string GetFournisseurMailSC() => (string)_Fournisseur["mail_sc"];

        public string GetFournisseurMailSL() => (string)_Fournisseur["mail_sl"];

        public string GetFournisseurMailSU() => (string)_Fournisseur["mail_su"];

        public long GetFournisseurNoPays() => (long)_Fournisseur["no_pays"];

        /// <summary>
        /// A null supplier number reads as 0 instead of failing the cast; the price-zeroing query
        /// uses this value.
        /// </summary>
        public long GetFournisseurNoFournisseur() => (long?)_Fournisseur["no_fournisseur"] ?? 0;

        /// <summary>
        /// Returned as a raw object because SetFournisseurNoMarque stores either null or a boxed
        /// long.
        /// </summary>
        public object GetFournisseurNoMarque() => _Fournisseur["no_marque"];
        /// <summary>
        /// The "as string" casts give null for a non-string value instead of throwing.
        /// </summary>
        public string GetFournisseurLibPaiement() => _Fournisseur["paiment_lib"] as string;
        public string GetFournisseurDefCustomBon() => _Fournisseur["bon_cde_def_uid"] as string;
        public decimal GetFournisseurMulti() => (decimal)_Fournisseur["mult"];
        public decimal GetFournisseurFranco() => (decimal)_Fournisseur["franco"];
        public string GetFournisseurCodeCompta() => (string)_Fournisseur["code_compta"];
        public string GetFournisseurCodeClient() => (string)_Fournisseur["code_client"];
        public GDefectueux GetFournisseurGDefectueux() => (GDefectueux)_Fournisseur["gdefectueux"];

        /// <summary>
        /// Each contact getter looks the row up in "contactfournisseur" by MagicNumber on every
        /// call.
        /// </summary>
        public string GetContactFournisseurNom(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["nom"];

        public string GetContactFournisseurPrenom(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["prenom"];

        public string GetContactFournisseurAdresse1(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse1"];

        public string GetContactFournisseurAdresse2(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse2"];

        public string GetContactFournisseurAdresse3(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse3"];

        public string GetContactFournisseurCodePostal(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["code_postal"];

        public string GetContactFournisseurVille(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["ville"];

        public string GetContactFournisseurTel1(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel1"];

        public string GetContactFournisseurTel2(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel2"];

        public string GetContactFournisseurTel3(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel3"];

        public string GetContactFournisseurFax(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["fax"];

        public string GetContactFournisseurMail1(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["mail1"];

        public string GetContactFournisseurMail2(MagicNumber MagicContactFournisseur) => (string)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["mail2"];

        public long GetContactFournisseurNoPays(MagicNumber MagicContactFournisseur) => (long)_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["no_pays"];


        /// <summary>
        /// Returns displayable contacts whose quarantine is Normal and deletes every other
        /// displayable contact as a side effect, so calling it changes the contact collection;
        /// ListCheckData calls it too.
        /// </summary>
        public List<ContactFournisseur> GetContactFournisseur()
        {
            List<ContactFournisseur> liste = new List<ContactFournisseur>();
            foreach (TClassTable row in _Fournisseur.GetTables("contactfournisseur").A_Afficher)
            {
                if ((TypeQuarantaine)row["quarantaine"] == TypeQuarantaine.Normal)
                {
                    liste.Add(new ContactFournisseur(row));
                }
                else
                {
                    row.Delete();
                }
            }
            return liste;
        }

        /// <summary>
        /// Wraps the row for that MagicNumber with no quarantine filtering, unlike the list
        /// overload.
        /// </summary>
        public ContactFournisseur GetContactFournisseur(MagicNumber MagicContactFournisseur) =>
                new ContactFournisseur(_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]);

        /// <summary>
        /// Brand numbers of the displayable rows of the read-side link view, turned into strings
        /// with ToString.
        /// </summary>
        public List<string> GetMarques()
        {
            List<string> liste = new List<string>();

            foreach (TClassTable row in _Fournisseur.GetTables("lienfourmarque").A_Afficher)
            {
                liste.Add(row["no_marque"].ToString());
            }

            return liste;
        }

        public bool GetFournisseurAffiliation() => (bool)_Fournisseur["affiliation"];

        #endregion

        #region Set
        /// <summary>
        /// Adds a link row in the read-side view and returns its MagicNumber, which
        /// DeleteMarque(MagicNumber) accepts.
        /// </summary>
        public MagicNumber AddMarque(long No_Marque)
        {
            TClassTable row = _Fournisseur.GetTables("lienfourmarque").AddNewClassTable();

            row["no_marque"] = No_Marque;

            return row.MagicNumber;
        }

        public MagicNumber AddContactFournisseur()
        {
            return _Fournisseur.GetTables("contactfournisseur").AddNewClassTable().MagicNumber;
        }

        public void DeleteContactFournisseur(MagicNumber MagicContactFournisseur)
        {
            _Fournisseur.GetTables("contactfournisseur").Delete(MagicContactFournisseur);
        }

        /// <summary>
        /// Scans every link row of the read-side view, not only displayable ones, and deletes the
        /// first with that brand number; if none matches, nothing happens.
        /// </summary>
        public void DeleteMarque(long No_Marque)
        {
            MagicNumber MagicMarque = null;

            foreach (TClassTable row in _Fournisseur.GetTables("lienfourmarque"))
            {
                if ((long)row["no_marque"] == No_Marque)
                {
                    MagicMarque = row.MagicNumber;
                    break;
                }
            }

            if (MagicMarque != null)
            {
                _Fournisseur.GetTables("lienfourmarque").Delete(MagicMarque);
            }
        }

        public void DeleteMarque(MagicNumber MagicMarque)
        {
            _Fournisseur.GetTables("lienfourmarque").Delete(MagicMarque);
        }

        #region fournisseur

        public void SetFournisseurAffiliation(bool Affiliation) => _Fournisseur["affiliation"] = Affiliation;

        /// <summary>
        /// Arguments must be non-null because Trim is called on them; name, postal code, city,
        /// phones, mails and codes are also lowercased, while addresses and the payment label are
        /// only trimmed.
        /// </summary>
        public void SetFournisseurNom(string Nom) => _Fournisseur["nom"] = Nom.Trim().ToLower();

        public void SetFournisseurLibPaiement(string paiementlib) => _Fournisseur["paiment_lib"] = paiementlib.Trim();

        /// <summary>
        /// Unlike the other setters, null is accepted here and stored as an empty string.
        /// </summary>
        public void SetFournisseurDefCustomBon(string bonDef)
        {
            if (bonDef != null)
                _Fournisseur["bon_cde_def_uid"] = bonDef.Trim();
            else
                _Fournisseur["bon_cde_def_uid"] = "";
        }

        public void SetFournisseurAdresse1(string Adresse1) => _Fournisseur["adresse1"] = Adresse1.Trim();

        public void SetFournisseurAdresse2(string Adresse2) => _Fournisseur["adresse2"] = Adresse2.Trim();

        public void SetFournisseurAdresse3(string Adresse3) => _Fournisseur["adresse3"] = Adresse3.Trim();

        public void SetFournisseurCodePostal(string Code_Postal) => _Fournisseur["code_postal"] = Code_Postal.Trim().ToLower();

        public void SetFournisseurVille(string Ville) => _Fournisseur["ville"] = Ville.Trim().ToLower();

        public void SetFournisseurTel1(string Tel1) => _Fournisseur["tel1"] = Tel1.Trim().ToLower();

        public void SetFournisseurTel2(string Tel2) => _Fournisseur["tel2"] = Tel2.Trim().ToLower();

        public void SetFournisseurFax(string Fax) => _Fournisseur["fax"] = Fax.Trim().ToLower();

        public void SetFournisseurMailSC(string Mail_SC) => _Fournisseur["mail_sc"] = Mail_SC.Trim().ToLower();

        public void SetFournisseurMailSL(string Mail_SL) => _Fournisseur["mail_sl"] = Mail_SL.Trim().ToLower();

        public void SetFournisseurMailSU(string Mail_SU) => _Fournisseur["mail_su"] = Mail_SU.Trim().ToLower();

        /// <summary>
        /// Called with no argument, it stores a nonzero number, which satisfies check 2 of
        /// ListCheckData.
        /// </summary>
        public void SetFournisseurNoPays(long No_Pays = 1949696) => _Fournisseur["no_pays"] = No_Pays;

        /// <summary>
        /// Only null or a boxed long is accepted; a boxed int such as 5 is rejected with the
        /// exception even though its value fits.
        /// </summary>
        public void SetFournisseurNoMarque(object No_Marque)
        {
            if (No_Marque != null && !(No_Marque is long))
                throw new UEG_Exception(16777378, "La valeur de no_marque ne peut être qu'un long ou null".Translate());
            else
                _Fournisseur["no_marque"] = No_Marque;
        }

        public void SetFournisseurNoFournisseur(long No_Fournisseur) => _Fournisseur["no_fournisseur"] = No_Fournisseur;

        public void SetFournisseurMulti(decimal Multi) => _Fournisseur["mult"] = Multi;

        public void SetFournisseurCodeCompta(string Code_Compta) => _Fournisseur["code_compta"] = Code_Compta.Trim().ToLower();

        public void SetFournisseurCodeClient(string Code_Client) => _Fournisseur["code_client"] = Code_Client.Trim().ToLower();

        public void SetFournisseurFranco(decimal Franco) => _Fournisseur["franco"] = Franco;

        /// <summary>
        /// Stored as the enum's int value; GetFournisseurGDefectueux casts it back.
        /// </summary>
        public void SetFournisseurGDefectueux(GDefectueux GDefecteux) => _Fournisseur["gdefectueux"] = (int)GDefecteux;

        #endregion

        #region Contact
        /// <summary>
        /// Contact setters find the row by MagicNumber and apply the same normalization as the
        /// supplier setters; the argument must be non-null.
        /// </summary>
        public void SetContactFournisseurNom(MagicNumber MagicContactFournisseur, string Nom) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["nom"] = Nom.Trim().ToLower();

        public void SetContactFournisseurPrenom(MagicNumber MagicContactFournisseur, string Prenom) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["prenom"] = Prenom.Trim().ToLower();

        public void SetContactFournisseurAdresse1(MagicNumber MagicContactFournisseur, string Adresse1) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse1"] = Adresse1.Trim();

        public void SetContactFournisseurAdresse2(MagicNumber MagicContactFournisseur, string Adresse2) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse2"] = Adresse2.Trim();

        public void SetContactFournisseurAdresse3(MagicNumber MagicContactFournisseur, string Adresse3) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["adresse3"] = Adresse3.Trim();

        public void SetContactFournisseurCodePostal(MagicNumber MagicContactFournisseur, string Code_Postal) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["code_postal"] = Code_Postal.Trim().ToLower();

        public void SetContactFournisseurVille(MagicNumber MagicContactFournisseur, string Ville) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["ville"] = Ville.Trim().ToLower();

        public void SetContactFournisseurTel1(MagicNumber MagicContactFournisseur, string Tel1) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel1"] = Tel1.Trim().ToLower();

        public void SetContactFournisseurTel2(MagicNumber MagicContactFournisseur, string Tel2) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel2"] = Tel2.Trim().ToLower();

        public void SetContactFournisseurTel3(MagicNumber MagicContactFournisseur, string Tel3) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["tel3"] = Tel3.Trim().ToLower();

        public void SetContactFournisseurFax(MagicNumber MagicContactFournisseur, string Fax) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["fax"] = Fax.Trim().ToLower();

        public void SetContactFournisseurMail1(MagicNumber MagicContactFournisseur, string Mail1) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["mail1"] = Mail1.Trim().ToLower();

        public void SetContactFournisseurMail2(MagicNumber MagicContactFournisseur, string Mail2) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["mail2"] = Mail2.Trim().ToLower();

        public void SetContactFournisseurNoPays(MagicNumber MagicContactFournisseur, long No_Pays = 1949696) => _Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur]["no_pays"] = No_Pays;
        #endregion

        /// <summary>
        /// Creates the contact business object on the existing contact row with no plugins;
        /// ListCheckData uses it to check each contact.
        /// </summary>
        public MetierContactFournisseur CreateMetierContactFournisseur(MagicNumber MagicContactFournisseur) =>
                new MetierContactFournisseur(_Fournisseur.GetTables("contactfournisseur")[MagicContactFournisseur], null);

        #endregion

        /// <summary>
        /// If the text is not a valid long, TryParse leaves 0, so the load filter becomes
        /// no_fournisseur = 0. Example: "abc" gives "fournisseur.no_fournisseur = 0".
        /// </summary>
        public static MetierFournisseur LoadFromFournisseur(ContexteMetier Contexte, string No_Fournisseur, List<PluginMetier> PluginMetiers)
        {
            MetierFournisseur Fournisseur = new MetierFournisseur(PluginMetiers);
            long.TryParse(No_Fournisseur, out long NoFournisseur);
            Fournisseur.Load(Contexte, new ChampWhere("fournisseur", String.Format("fournisseur.no_fournisseur = {0}", NoFournisseur)));
            return Fournisseur;
        }

        /// <summary>
        /// The automatic brand is added before the base save so its rows are written in the same
        /// save as the new supplier.
        /// </summary>
        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload)
        {
            if (_Fournisseur.IsCreation && _ForceMarque)
                AddMarque();
            base.Sauvegarde(ContexteMetier, Reload);
        }

        /// <summary>
        /// Writable brand row created by AddMarque; keeping it lets a later save of a supplier
        /// still being created refresh that brand instead of adding a second one.
        /// </summary>
        TClassTable _MarqueAuto;
        void AddMarque()
        {
            //on crée la marque.
            var Marque = _Fournisseur.GetTables("lien");
            // A brand is created only while the "lien" view has no rows; otherwise only the brand
            // already kept in _MarqueAuto is refreshed.
            if(Marque.Count == 0)
            {
                var Marques = Marque.AddNewClassTable();
                // The new link row's "marque" child is the Ref_MarqueW brand, which is filled from
                // the supplier fields.
                _MarqueAuto = Marques.GetTable("marque");
                _AffectMarqueAuto();
                // When the supplier has no brand number, an extra instruction sets the supplier's
                // no_marque to the value taken from the brand's insert instruction, targeting the
                // supplier row by its MagicNumber, so the link can be set before the brand number
                // is known.
                if (_Fournisseur["no_marque"] == null)
                {
                    _Fournisseur.EvConstructionInstructions += (sender, e) =>
                    {
                        //on associe la marque au fournisseur
                        e.Instructions.Add(new InsUpdateMagic("fournisseur", ((InstructionIU)_MarqueAuto.Instruction).Fields.ReturnObject("no_marque"), _Fournisseur.MagicNumber));
                    };
                }
            }
            else if(_MarqueAuto != null)
            {
                _AffectMarqueAuto();
            }
        }

        /// <summary>
        /// Copies 13 supplier columns (name, three address lines, postal code, city, two phones,
        /// fax, three mails, country) into the brand row; the country getter casts to long
        /// directly.
        /// </summary>
        private void _AffectMarqueAuto()
        {
            _MarqueAuto["nom"] = GetFournisseurNom();
            _MarqueAuto["adresse1"] = GetFournisseurAdresse1();
            _MarqueAuto["adresse2"] = GetFournisseurAdresse2();
            _MarqueAuto["adresse3"] = GetFournisseurAdresse3();
            _MarqueAuto["code_postal"] = GetFournisseurCodePostal();
            _MarqueAuto["ville"] = GetFournisseurVille();
            _MarqueAuto["tel1"] = GetFournisseurTel1();
            _MarqueAuto["tel2"] = GetFournisseurTel2();
            _MarqueAuto["fax"] = GetFournisseurFax();
            _MarqueAuto["mail_sc"] = GetFournisseurMailSC();
            _MarqueAuto["mail_sl"] = GetFournisseurMailSL();
            _MarqueAuto["mail_su"] = GetFournisseurMailSU();
            _MarqueAuto["no_pays"] = GetFournisseurNoPays();
        }

        /// <summary>
        /// Returns error codes from the list above; an empty list means every check passed, and
        /// contact codes from each contact object are appended after the supplier's own.
        /// </summary>
        [ErreurAttribut(@"1 : Le nom du fournisseur n'est pas défini
                         2 : Le pays du fournisseur n'est pas défini
                         3 : Le fournisseur n'a pas de marque
                         101 : Le nom du contacte n'est pas défini
                         102 : Le pays du contacte n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> liste = new List<int>();

            // Both an empty and a null name give code 1.
            if (GetFournisseurNom() == "" || GetFournisseurNom() == null)
            {
                liste.Add(1);
            }

            if (GetFournisseurNoPays() == 0)
            {
                liste.Add(2);
            }

            // Code 3 applies only to an existing supplier with no rows in either link view; a
            // supplier still being created passes, since its brand can be made at save time.
            if (!_Fournisseur.IsCreation && _Fournisseur.GetTables("lien").Count == 0 && _Fournisseur.GetTables("lienfourmarque").Count == 0)
            {
                liste.Add(3);
            }

            // Iterates GetContactFournisseur, so quarantined contacts are deleted before the
            // remaining ones are checked.
            foreach (var item in GetContactFournisseur())
            {
                MetierContactFournisseur Contact = CreateMetierContactFournisseur(item.MagicRef);
                liste.AddRange(Contact.ListCheckData(ContexteMetier));
            }

            return liste;
        }

        /// <summary>
        /// True only on a modification where the stored affiliation was false and the current one
        /// is true, which is the false-to-true change; creations and true-to-false changes give
        /// false.
        /// </summary>
        public bool IsAffiliationActiver()
        {
            if (IsModification() && !(bool)_Fournisseur.GetOldValue("affiliation") && GetFournisseurAffiliation())
                return true;
            return false;
        }

        /// <summary>
        /// Sets the flag the post-save handler reads to zero the purchase prices of the supplier's
        /// articles; no shown code clears it.
        /// </summary>
        public void SetPaZero()
        {
            _Fournisseur["pazero"] = true;
        }
    }
}
