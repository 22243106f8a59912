/*
 * Wraps one address row held in a single TClassTable and exposes it through typed getters and
 * setters keyed by column name. It also provides validation through ListCheckData and a
 * semicolon-separated text form. NewClass creates that table, so every accessor depends on it
 * having run first. The private constructor sets IsTypeInsWriteUI before NewMetier so that the
 * table is built in InsertNow mode rather than Create. A handler registered by Init runs after
 * saving and before commit, and relocalises the address through MetierClient when its postal code
 * or city changed. The static EnPrincipale reads the family, the member and the current family
 * address in one SQL query, then swaps the addresses through a single replication batch.
 */
using RepCommon;
using RepMetier;
using System.Collections.Generic;
using RepGestionBase;

namespace torbeZo
{
    /// <summary>
    /// 
    /// </summary>
    public class MetierAdresses : CMetier
    {
        /// <summary>
        /// The only table of this object, assigned in NewClass and indexed by column name in every
        /// accessor; it is null until NewClass has run.
        /// </summary>
        private TClassTable _Adresses;
        /// <summary>
        /// Read by NewClass to choose the write mode: InsertNow when true, Create otherwise. Only
        /// the numbered constructor sets it, and it does so before NewMetier.
        /// </summary>
        bool IsTypeInsWriteUI = false;

        /// <summary>
        /// permet de ne pas bloquer le traitement si le téléphone n'est pas au bon format
        /// </summary>
        public bool ForceInsertionPhone = true;


        /// <summary>
        /// 
        /// </summary>
        public MetierAdresses()
        {
            // Both constructors call Init, so each instance registers the localisation handler
            // once.
            Init();
        }

        /// <summary>
        /// Create a new address with an internal number
        /// </summary>
        /// <param name="no_adresse"></param>
        private MetierAdresses(long no_adresse) : base(false)
        {
            // Must come before NewMetier: _Adresses is only assigned in NewClass, which reads this
            // flag, and it is indexed on the next lines. The table therefore has to be built here
            // already in InsertNow mode.
            IsTypeInsWriteUI = true;
            NewMetier();
            // Writes the caller's number into the no_adresses column, which GetAdressesNoAdresses
            // returns.
            _Adresses["no_adresses"] = no_adresse;
            Init();

        }

        void Init()
        {
            // Runs inside the save transaction, after the row is written and before commit, so the
            // localisation call uses the same ContexteMetier as the save.
            EvApresSauvegardeAvantCommit += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                //si on a récupérer les coordonnées géographiques
                if (GetAdressesCodePostal() != "" && GetAdressesVille() != "")
                {
                    // IsGetModificationChamp limits the call to saves where the postal code or the
                    // city changed, so an edit of only adresse1 skips localisation.
                    if (_Adresses.IsGetModificationChamp("code_postal") || _Adresses.IsGetModificationChamp("ville"))
                    {
                        // Value throws InvalidOperationException when no_pays is null;
                        // ListCheckData reports that case as code 2.
                        MetierClient.Localisation(e.ContexteMetier, GetAdressesVille(), GetAdressesCodePostal(), GetAdressesNoPays().Value);
                    }
                }
            };
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="no_adresse"></param>
        /// <returns></returns>
        public static MetierAdresses CreerAvecNumeroInterne(long no_adresse)
        {
            // Only public way to reach the numbered constructor, which prepares a row in InsertNow
            // mode carrying the given number.
            return new MetierAdresses(no_adresse);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        [ErreurAttribut(@"1 : (désactivé)L'adresses n'est pas relié a un membre
                         2 : Le pays n'est pas défini
                         15 : Le téléphone sur l'adresse n'est pas correct
                         16 : Le fax n'est pas correct")]
        public override List<int> ListCheckData(RepGestionBase.ContexteMetier ContexteMetier)
        {
            // Codes are collected, not thrown, and code 1 is never added. With ForceInsertionPhone
            // at its default true, phone and fax faults add nothing either, so only code 2 can
            // appear in that mode.
            List<int> l = new List<int>();
            if (_Adresses["no_pays"] == null)
            {
                l.Add(2);
            }
            else
            {
                // The country row supplies the regexes that tel1 and fax are checked against.
                ralrifen_Systeme.MetierPays _Pays = ralrifen_Systeme.MetierPays.LoadFromPays(ContexteMetier, _Adresses["no_pays"].ToString());
                // With ForceInsertionPhone, an invalid number is kept but prefixed with "?!" and
                // logged as a warning, so the save is not blocked. Without it, the same two checks
                // add codes 15 and 16.
                if (ForceInsertionPhone)
                {
                    int errCount = 0;
                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesTel1(), _Pays.GetPaysRegexATel1()))
                    {
                        ContexteMetier.Logs.Warning(LoadResources.LoadPack.StringFormat("Le téléphone de l'adresse n'est pas correct {0}"), this.GetAdressesTel1());
                        // Example: a tel1 of "12" that fails the country regex is stored as
                        // "?!12".
                        SetAdressesTel1("?!" + this.GetAdressesTel1());
                        errCount++;
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesFax(), _Pays.GetPaysRegexAFax()))
                    {
                        ContexteMetier.Logs.Warning(LoadResources.LoadPack.StringFormat("Le Fax l'adresse n'est pas correct {0}"), this.GetAdressesFax());
                        SetAdressesFax("?!" + this.GetAdressesFax());
                        errCount++;
                    }
                    // After any fault, the whole address is logged once as its ToString line, so
                    // the record can be located.
                    if (errCount > 0) ContexteMetier.Logs.Warning(this.ToString());

                }
                else
                {
                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesTel1(), _Pays.GetPaysRegexATel1())) l.Add(15);

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesFax(), _Pays.GetPaysRegexAFax())) l.Add(16);
                }


            }

            return l;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ContexteCMetier"></param>
        /// <returns></returns>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Rows are opened for writing; IsTypeInsWriteUI picks InsertNow for the numbered
            // constructor and Create for the public one.
            _Adresses = new TClassTable(Parent,
                new MetierClient.Ref_Adresses(TypeRW.Write, IsTypeInsWriteUI ? TypeInsWrite.InsertNow : TypeInsWrite.Create),
                ContexteCMetier);

            return new TClassTable[] { _Adresses };
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_Adresses"></param>
        /// <returns></returns>
        public static MetierAdresses LoadFromAdresses(ContexteMetier Contexte, long No_Adresses)
        {
            MetierAdresses metierAdresses = new MetierAdresses();
            // The number is formatted into the WHERE text; for example, 42 gives
            // "adresses.no_adresses = 42".
            metierAdresses.Load(Contexte, new ChampWhere("adresses", string.Format("adresses.no_adresses = {0}", No_Adresses)));
            return metierAdresses;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long? GetAdressesNoAdresses()
        {
            return (long?)_Adresses["no_adresses"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long? GetAdressesNoMembre()
        {
            return (long?)_Adresses["no_membre"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="No_Membre"></param>
        public void SetAdressesNoMembre(long? No_Membre)
        {
            // A member number of 0 is stored as null, so 0 never reaches no_membre.
            if (No_Membre == 0) No_Membre = null;
            _Adresses["no_membre"] = No_Membre;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long? GetAdressesNoPays()
        {
            return (long?)_Adresses["no_pays"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="No_Pays"></param>
        public void SetAdressesNoPays(long? No_Pays)
        {
            _Adresses["no_pays"] = No_Pays;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesFax()
        {
            return (string)_Adresses["fax"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="fax"></param>
        public void SetAdressesFax(string fax)
        {
            _Adresses["fax"] = fax;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesLibelle()
        {
            return (string)_Adresses["libelle"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="libelle"></param>
        public void SetAdressesLibelle(string libelle)
        {
            // The label is stored lowercased; a null argument throws NullReferenceException.
            _Adresses["libelle"] = libelle.ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesMemo()
        {
            return (string)_Adresses["memo"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="memo"></param>
        public void SetAdressesMemo(string memo)
        {
            _Adresses["memo"] = memo;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesRaisonSociale()
        {
            return (string)_Adresses["raisonsociale"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="RaisonSociale"></param>
        public void SetAdressesRaisonSociale(string RaisonSociale)
        {
            _Adresses["raisonsociale"] = RaisonSociale;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesTel1()
        {
            return (string)_Adresses["tel1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="tel1"></param>
        public void SetAdressesTel1(string tel1)
        {
            _Adresses["tel1"] = tel1;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesAdresse1()
        {
            return (string)_Adresses["adresse1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="adresse1"></param>
        public void SetAdressesAdresse1(string adresse1)
        {
            _Adresses["adresse1"] = adresse1;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesAdresse2()
        {
            return (string)_Adresses["adresse2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="adresse2"></param>
        public void SetAdressesAdresse2(string adresse2)
        {
            _Adresses["adresse2"] = adresse2;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesAdresse3()
        {
            return (string)_Adresses["adresse3"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="adresse3"></param>
        public void SetAdressesAdresse3(string adresse3)
        {
            _Adresses["adresse3"] = adresse3;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesCodePostal()
        {
            return (string)_Adresses["code_postal"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="CodePostal"></param>
        public void SetAdressesCodePostal(string CodePostal)
        {
            _Adresses["code_postal"] = CodePostal;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetAdressesVille()
        {
            return (string)_Adresses["ville"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="ville"></param>
        public void SetAdressesVille(string ville)
        {
            _Adresses["ville"] = ville;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public TypeAdresses GetAdressesTypeAdresse()
        {
            return (TypeAdresses)_Adresses["typeadresse"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="TypeAdresse"></param>
        public void SetAdressesTypeAdresse(TypeAdresses TypeAdresse)
        {
            // Stored as the enum's int value; GetAdressesTypeAdresse casts it back.
            _Adresses["typeadresse"] = (int)TypeAdresse;
        }

        /// <summary>
        /// met une adresses en principal
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Adresses"></param>
        public static void EnPrincipale(ContexteMetier ContexteMetier, long No_Adresses)
        {

            // These stay null when the query returns no row, and any column read as DBNull also
            // leaves its variable null.
            long? no_adressesfamille = null, no_familleclient = null, no_membre = null;
            // One query links the address to its member, the member to its family, and the family
            // to its current address; No_Adresses is formatted into the SQL text. If the callback
            // runs for several rows, the last row's values remain.
            ContexteMetier.SQLReader($"SELECT f.no_adresses, f.no_familleclient, a.no_membre " +
                $"FROM familleclient as f " +
                $"LEFT JOIN membre USING(no_familleclient) " +
                $"LEFT JOIN adresses as a USING(no_membre) " +
                $"WHERE a.no_adresses = {No_Adresses}", (RepGestionSQL.SQLReaderResult data) =>
                {
                    if (!data.DataReader.IsDBNull(0)) no_adressesfamille = data.DataReader.GetInt64(0);
                    if (!data.DataReader.IsDBNull(1)) no_familleclient = data.DataReader.GetInt64(1);
                    if (!data.DataReader.IsDBNull(2)) no_membre = data.DataReader.GetInt64(2);
                });

            // Nothing is sent when the address is not found or the family has no current address.
            if (no_adressesfamille != null)
            {
                // All three updates go to the replicator in one Instructions batch. Example: take
                // family 7 with current address 10, and address 25 owned by member 3. Family 7
                // gets no_adresses 25, address 10 gets no_membre 3 and typeadresse 0, and address
                // 25 gets no_membre "%nil%".
                RepGestionBase.Replication.Instructions ins = new RepGestionBase.Replication.Instructions();
                //met l'autre en normale
                ins.Add(new RepGestionBase.Replication.InsUpdateMagic("familleclient", new RepGestionBase.Replication.Field[]{

                        new RepGestionBase.Replication.Field("no_adresses",No_Adresses )
                    }, no_familleclient.Value));
                // The former family address is handed to the member who owned No_Adresses, so the
                // two rows swap roles.
                ins.Add(new RepGestionBase.Replication.InsUpdateMagic("adresses", new RepGestionBase.Replication.Field[]{

                        new RepGestionBase.Replication.Field("no_membre",no_membre ),
                        new RepGestionBase.Replication.Field("typeadresse",0 )
                    }, no_adressesfamille.Value));
                //met la normale en famille
                ins.Add(new RepGestionBase.Replication.InsUpdateMagic("adresses", new RepGestionBase.Replication.Field[]{

                        new RepGestionBase.Replication.Field("no_membre","%nil%" ),
                    }, No_Adresses));
                ContexteMetier.SendToReplicateur(ins);
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds one line of ten fields, each followed by ';' including the last. Any ';'
            // inside a value becomes ',' so the fields can be split back apart.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            // The ?. operator turns a null field into an empty one; a null libelle yields a line
            // starting with ";".
            s.Append(GetAdressesLibelle()?.Replace(';', ','));
            s.Append(";");
            TypeAdresses adresse = GetAdressesTypeAdresse();
            s.Append(adresse.ToString());
            s.Append(";");
            s.Append(GetAdressesAdresse1()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesAdresse2()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesAdresse3()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesCodePostal()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesVille()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesTel1()?.Replace(';', ','));
            s.Append(";");
            s.Append(GetAdressesFax()?.Replace(';', ','));
            s.Append(";");
            var no_pays = GetAdressesNoPays();
            // A null country adds nothing, which leaves the last field empty.
            s.Append(no_pays != null ? no_pays.ToString() : null);
            s.Append(";");
            return s.ToString();
        }
    }
}
