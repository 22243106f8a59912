/*
 * Wraps one membre row held in a single TClassTable, with typed accessors, validation that returns
 * numeric codes, and a save that can also post the member through FidelisaApi. The private
 * constructor registers a handler that runs after saving and before commit. While
 * _Membre.IsPrimaryKey is false, that handler creates and saves a MetierCarteClient of the chosen
 * card type, and ListCheckData requires no_type_carte in that same case. ListCheckData also loads
 * the family chief's country to check, and sometimes swap, the two phone numbers, so it changes
 * fields while validating. Instances come only from LoadFromMembre and CreateClient.
 */
using ralrifen_Systeme;
using RepCommon;
using RepMetier;
using System.Collections.Generic;
using RepGestionBase;

namespace torbeZo
{
    /// <summary>
    /// 
    /// </summary>
    public class MetierMembre : CMetier
    {
        /// <summary>
        /// The only table, assigned in NewClass; every accessor indexes it by column name.
        /// </summary>
        private TClassTable _Membre;

        /// <summary>
        /// Private, so both static factories pass through here and each instance registers the card
        /// handler once.
        /// </summary>
        private MetierMembre()
        {
            base.EvApresSauvegardeAvantCommit += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // A card is created only while IsPrimaryKey is false. ListCheckData code 6
                // requires no_type_carte in that case, and the (long) unboxing below depends on
                // it.
                if (!_Membre.IsPrimaryKey)
                {
                    MetierCarteClient cartec = new MetierCarteClient();
                    // The emission date is the local clock at save time.
                    cartec.SetCarteClientDateEmit(System.DateTime.Now);
                    cartec.SetCarteClientNoTypeCarte(e.ContexteMetier, (long)_Membre["no_type_carte"]);
                    // The member number for the card is taken with GetMagicField, not with the
                    // indexer used elsewhere.
                    cartec.SetCarteClientNoMembre(_Membre.GetMagicField("no_membre"));
                    // Saved through the event's context, inside the member's save transaction.
                    cartec.Sauvegarde(e.ContexteMetier);
                }
            };
        }

        /// <summary>
        /// Sauvegarde a la fidelisa
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Reload"></param>
        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            // FidelisaApi mode is read from the user parameters; setting ImportFidelisa to true
            // takes the plain path below instead.
            if (ralrifen_Systeme.Utilitaire.FidelisaApi.IsFidelisa(ContexteMetier.UserParams) && !ImportFidelisa)
            {
                // Reload is forced to true and the caller's value is ignored.
                // GetMembreNoMembre().Value below needs no_membre to be set after the save, or it
                // throws.
                base.Sauvegarde(ContexteMetier, true);
                ralrifen_Systeme.Utilitaire.FidelisaApi api = new ralrifen_Systeme.Utilitaire.FidelisaApi(ContexteMetier, true);

                // Posts the member by number, using an API object built on the same context.
                api.PostClient(ContexteMetier, GetMembreNoMembre().Value, null);
            }
            else
            {
                // Without FidelisaApi mode, or while ImportFidelisa is true, the caller's Reload
                // is honoured.
                base.Sauvegarde(ContexteMetier, Reload);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        [ErreurAttribut(@"1 : Le nom n'est pas définie
                         2 : Date 1 incohérente
                         3 : Date 2 incohérente
                         4 : Date 3 incohérente
                         5 : l'email n'est pas correct
                         6 : le type de carte n'est pas défini
                         7 : La famille client n'est pas définie
                         8 : La date de compte n'est pas renseigné 
                         13 : Le téléphone portable n'est pas correct
                         14 : Le téléphone fixe n'est pas correct")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Codes are added in the order 1 to 7, then 13 and 14, then 8; an empty list means the
            // member passed every check.
            List<int> l = new List<int>();
            if (_Membre["nom"] == null || (string)_Membre["nom"] == "") l.Add(1);

            // Each date is a day, month and year triple in which 0 means unset. A nonzero year
            // below 1850, a nonzero month above 12 or a nonzero day above 31 fails. For example,
            // aa1 1790 gives code 2 and all zeros pass. Days are only bounded by 31, so day 31
            // with month 2 passes.
            if ((GetMembreAA1() < 1850 && GetMembreAA1() != 0) ||
                (GetMembreMM1() > 12 && GetMembreMM1() != 0) ||
                (GetMembreJJ1() > 31 && GetMembreJJ1() != 0)) l.Add(2);

            if ((GetMembreAA2() < 1850 && GetMembreAA2() != 0) ||
               (GetMembreMM2() > 12 && GetMembreMM2() != 0) ||
               (GetMembreJJ2() > 31 && GetMembreJJ2() != 0)) l.Add(3);

            if ((GetMembreAA3() < 1850 && GetMembreAA3() != 0) ||
               (GetMembreMM3() > 12 && GetMembreMM3() != 0) ||
               (GetMembreJJ3() > 31 && GetMembreJJ3() != 0)) l.Add(4);

            // An empty mail is accepted; only a non-empty one must pass IsMail, the same rule as
            // the IsMail property.
            if (GetMembreMail() != "" && !TemplateObjet.API.FormatString.IsMail(GetMembreMail())) l.Add(5);

            // The card type is required only while IsPrimaryKey is false, which is the case where
            // the save handler creates a card.
            if (!_Membre.IsPrimaryKey && _Membre["no_type_carte"] == null) l.Add(6);
            // The phone checks need the family, so with no family only code 7 is added and the
            // phones are left untouched.
            if (_Membre["no_familleclient"] == null) l.Add(7); else
            {
                // The phone regexes come from the country of the family chief's address, not from
                // this member.
                MetierClient ClientChef = MetierClient.LoadChefFromFamille(ContexteMetier, (long)_Membre["no_familleclient"], null);
                // ToString of a null country number gives an empty string.
                MetierPays _Pays = MetierPays.LoadFromPays(ContexteMetier, ClientChef.GetAdressesNoPays().ToString());

                // The original values are kept in locals, so the second swap test reads the
                // original tel2 even after the first block has changed the fields.
                string tel1 = GetMembreTel1();
                string tel2 = GetMembreTel2();
                // A number in tel1 that only fits the tel2 format is moved to tel2, when tel2 is
                // empty or is itself moved to tel1.
                if (tel1 != "" && TemplateObjet.API.FormatString.IsPhone(tel1, _Pays.GetPaysRegexTel2()) && !TemplateObjet.API.FormatString.IsPhone(tel1, _Pays.GetPaysRegexTel1())
                    && (tel2 == "" || (TemplateObjet.API.FormatString.IsPhone(tel2, _Pays.GetPaysRegexTel1()) && !TemplateObjet.API.FormatString.IsPhone(tel2, _Pays.GetPaysRegexTel2()))))
                {
                    // Example: tel1 A fits only the Tel2 regex and tel2 B fits only the Tel1
                    // regex. This block gives tel1 "" and tel2 A, then the next block sets tel1 to
                    // B, so the two numbers swap. With tel2 empty, A simply moves to tel2.
                    SetMembreTel2(tel1);
                    SetMembreTel1("");
                }
                if (tel2 != "" && TemplateObjet.API.FormatString.IsPhone(tel2, _Pays.GetPaysRegexTel1()) && !TemplateObjet.API.FormatString.IsPhone(tel2, _Pays.GetPaysRegexTel2()))
                {
                    SetMembreTel1(tel2);
                }

                // Validation runs on the values after any swap, so a moved number is checked
                // against the regex of its new slot.
                if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel1(), _Pays.GetPaysRegexTel1())) l.Add(13);
                if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel2(), _Pays.GetPaysRegexTel2())) l.Add(14);
            }


            // A nonzero starting balance needs its date. SetCompteDepart fills that date whenever
            // the amount changes.
            if (_Membre["comptedepart"] != null && (decimal)_Membre["comptedepart"] != 0m && _Membre["datecomptedepart"] == null) l.Add(8);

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
            // Always opened in Create mode, unlike MetierAdresses, which can use InsertNow.
            _Membre = new TClassTable(Parent, new MetierClient.Ref_Membre(TypeRW.Write, TypeInsWrite.Create), ContexteCMetier);

            return new TClassTable[] { _Membre };
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Contexte"></param>
        /// <param name="No_Membre"></param>
        /// <returns></returns>
        public static MetierMembre LoadFromMembre(ContexteMetier Contexte, long No_Membre)
        {
            MetierMembre metierMembre = new MetierMembre();
            // The number is formatted into the WHERE text; for example, 42 gives "membre.no_membre
            // = 42".
            metierMembre.Load(Contexte, new ChampWhere("membre", string.Format("membre.no_membre = {0}", No_Membre)));
            return metierMembre;
        }




        /// <summary>
        /// 
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public static MetierMembre CreateClient(ContexteMetier ctx)
        {
            // Returns an unsaved member filled with defaults from the user parameters; the caller
            // sets the rest and saves.
            MetierMembre _MetierClient = new MetierMembre();
            // IdentDefaut passes through SetMembreIdent, so it is trimmed and lowercased.
            _MetierClient.SetMembreIdent(ctx.UserParams.GetString("IdentDefaut"));
            _MetierClient.SetMembreSexe((Sexe)ctx.UserParams.GetValue("SexeDefaut"));
            // ParamsMailing true selects PostOK, otherwise Ko; the value is stored in bit 0 of
            // flag.
            _MetierClient.SetMembreTypeMailingMembre(ctx.UserParams.GetBool("ParamsMailing") ? TypeMailingMembre.PostOK : TypeMailingMembre.Ko);
            return _MetierClient;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long? GetMembreNoMembre()
        {
            return (long?)_Membre["no_membre"];
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long GetMembreNoFamilleClient()
        {
            // Unboxes to a non-nullable long, so it throws when no_familleclient is null, the case
            // ListCheckData reports as code 7.
            return (long)_Membre["no_familleclient"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreIdent()
        {
            return (string)_Membre["ident"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreNom()
        {
            return (string)_Membre["nom"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembrePrenom()
        {
            return (string)_Membre["prenom"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreTel2()
        {
            return (string)_Membre["tel2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreTel1()
        {
            return (string)_Membre["tel1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreMail()
        {
            return (string)_Membre["mail"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreJJ1()
        {
            // The date parts unbox to short and throw on null; GetAge checks for null before
            // calling them.
            return (short)_Membre["jj1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreJJ2()
        {
            return (short)_Membre["jj2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreJJ3()
        {
            return (short)_Membre["jj3"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreMM1()
        {
            return (short)_Membre["mm1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreMM2()
        {
            return (short)_Membre["mm2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreMM3()
        {
            return (short)_Membre["mm3"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreAA1()
        {
            return (short)_Membre["aa1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreAA2()
        {
            return (short)_Membre["aa2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreAA3()
        {
            return (short)_Membre["aa3"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreCrit1()
        {
            return (short)_Membre["crit1"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreCrit2()
        {
            return (short)_Membre["crit2"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short GetMembreCrit3()
        {
            return (short)_Membre["crit3"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Sexe GetMembreSexe()
        {
            // Convert.ToInt16 accepts whatever numeric type the column holds, while SetMembreSexe
            // stores an int. A plain unboxing cast would require the exact boxed type.
            return (Sexe)System.Convert.ToInt16(_Membre["sexe"]);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="datecomptedepart"></param>
        public void SetDateCompteDepart(System.DateTime? datecomptedepart)
        {
            _Membre["datecomptedepart"] = datecomptedepart;
        }


        /// <summary>
        /// si mise à jour du compte = remise à jour de la date de reglement
        /// </summary>
        /// <param name="comptedepart"></param>
        public void SetCompteDepart(decimal? comptedepart)
        {
            // The comparison runs before the assignment. Any change, including from or to null,
            // resets the date; setting the same amount leaves the date as it is.
            if ((decimal?)_Membre["comptedepart"] != comptedepart)
            {
                // The new date is one month before now, with the time cut to midnight. AddMonths
                // keeps the day number, clamped to the last day of a shorter month.
                SetDateCompteDepart(new System.DateTime?(System.DateTime.Now.AddMonths(-1)).Value.Date);
            }
            _Membre["comptedepart"] = comptedepart;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public System.DateTime? GetDateCompteDepart()
        {
            return (System.DateTime?)_Membre["datecomptedepart"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public decimal? GetCompteDepart()
        {
            return (decimal?)_Membre["comptedepart"];
        }


        /// <summary>
        /// 
        /// </summary>
        private int Flag
        {
            get
            {
                // Unboxes to int, so a null flag throws here, including when
                // SetMembreTypeMailingMembre reads it first.
                return (int)_Membre["flag"];
            }
            set
            {
                _Membre["flag"] = value;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public TypeMailingMembre GetMembreTypeMailingMembre()
        {
            // Only bit 0 of flag is read, which gives 0 or 1 as the mailing type; the other bits
            // are ignored.
            return (TypeMailingMembre)(this.Flag & 1);
        }

        public int GetAge()
        {
            // Age is computed only when day, month and year 1 are all non-null, otherwise 0.
            // Stored zeros are not nulls and still go to CalculAge.
            return _Membre["jj1"] != null && _Membre["mm1"] != null && _Membre["aa1"] != null ? TemplateObjet.API.FormatDate.CalculAge(GetMembreJJ1(), GetMembreMM1(), GetMembreAA1()) : 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool GetMembreChef()
        {
            return (bool)_Membre["chef"];
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetMembreMemo()
        {
            return (string)_Membre["memo"];
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="memo"></param>
        public void SetMembreMemo(string memo)
        {
            _Membre["memo"] = memo;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="TypeMailingMembre"></param>
        public void SetMembreTypeMailingMembre(TypeMailingMembre TypeMailingMembre)
        {

            // -2 has every bit set except bit 0, so this clears bit 0 and adds the type's value.
            // Example: flag 7 with a type of value 0 gives 6, and value 1 then gives 7 again.
            this.Flag = (this.Flag & -2) + (int)TypeMailingMembre;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool GetMembreOkMail()
        {
            return (bool)_Membre["okmail"];
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="OkMail"></param>
        public void SetMembreOkMail(bool OkMail)
        {
            _Membre["okmail"] = OkMail;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="NoFamilleClient"></param>
        public void SetMembreNoFamilleClient(long NoFamilleClient)
        {
            _Membre["no_familleclient"] = NoFamilleClient;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Chef"></param>
        public void SetMembreChef(bool Chef)
        {
            _Membre["chef"] = Chef;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="ident"></param>
        public void SetMembreIdent(string ident)
        {
            // Trimmed and lowercased before storage, and a null argument throws; the text setters
            // below follow the same pattern.
            _Membre["ident"] = ident.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="nom"></param>
        public void SetMembreNom(string nom)
        {
            _Membre["nom"] = nom.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="prenom"></param>
        public void SetMembrePrenom(string prenom)
        {
            _Membre["prenom"] = prenom.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="tel2"></param>
        public void SetMembreTel2(string tel2)
        {
            // Phones are stored trimmed and lowercased, and ListCheckData checks these stored
            // forms against the country regexes.
            _Membre["tel2"] = tel2.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="tel1"></param>
        public void SetMembreTel1(string tel1)
        {
            _Membre["tel1"] = tel1.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="mail"></param>
        public void SetMembreMail(string mail)
        {
            _Membre["mail"] = mail.Trim().ToLower();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="jj1"></param>
        public void SetMembreJJ1(short jj1)
        {
            _Membre["jj1"] = jj1;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="jj2"></param>
        public void SetMembreJJ2(short jj2)
        {
            _Membre["jj2"] = jj2;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="jj3"></param>
        public void SetMembreJJ3(short jj3)
        {
            _Membre["jj3"] = jj3;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="mm1"></param>
        public void SetMembreMM1(short mm1)
        {
            _Membre["mm1"] = mm1;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="mm2"></param>
        public void SetMembreMM2(short mm2)
        {
            _Membre["mm2"] = mm2;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="mm3"></param>
        public void SetMembreMM3(short mm3)
        {
            _Membre["mm3"] = mm3;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="aa1"></param>
        public void SetMembreAA1(short aa1)
        {
            _Membre["aa1"] = aa1;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="aa2"></param>
        public void SetMembreAA2(short aa2)
        {
            _Membre["aa2"] = aa2;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="aa3"></param>
        public void SetMembreAA3(short aa3)
        {
            _Membre["aa3"] = aa3;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Crit1"></param>
        public void SetMembreCrit1(short Crit1)
        {
            _Membre["crit1"] = Crit1;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Crit2"></param>
        public void SetMembreCrit2(short Crit2)
        {
            _Membre["crit2"] = Crit2;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Crit3"></param>
        public void SetMembreCrit3(short Crit3)
        {
            _Membre["crit3"] = Crit3;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Sexe"></param>
        public void SetMembreSexe(Sexe Sexe)
        {
            // Stored as an int; GetMembreSexe converts it back through Convert.ToInt16.
            _Membre["sexe"] = (int)Sexe;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="no_type_carte"></param>
        public void SetNoTypeCarte(long? no_type_carte)
        {
            // Needed while IsPrimaryKey is false, because both ListCheckData code 6 and the save
            // handler's card type read it.
            _Membre["no_type_carte"] = no_type_carte;
        }

        /// <summary>
        /// regarde si l'email est au format mail ou vide
        /// </summary>
        public bool IsMail
        {
            get
            {
                // True when the mail is empty or well formed, matching code 5 of ListCheckData.
                return (GetMembreMail() != "" && !TemplateObjet.API.FormatString.IsMail(GetMembreMail())) ? false : true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsPostEMail
        {
            get
            {
                // True only when the mail passes IsMail and okmail is true, so an empty mail with
                // okmail set also counts.
                return (IsMail && GetMembreOkMail()) ? true : false;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public bool ImportFidelisa = false;
    }
}
