/*
 * Loads, builds and edits a client stored as a familleclient row with child membre and adresses
 * rows. Typed getters and setters read and write the columns, trimming, lowercasing or packing
 * values into flag bits. The static loaders each call Load with a where clause on familleclient
 * and usually one on membre, while static helpers send replication instructions that change which
 * member is chef or add external keys. SendMessage sends a message to the member's mail and to one
 * suitable phone as SMS. The duplicate search builds a SQL query per reference member that scores
 * edit distances on chosen fields, then groups near matches and loads each one.
 */
namespace torbeZo
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using LoadResources;
    using RepGestionBase;
    using RepMetier.TBase;
    using RepGestionSQL;
    using RepCommon;
    using TemplateObjet;
    using TemplateObjet.API;
    using ralrifen_Systeme.Utilitaire;
    using RepMetier;
    using RepGestionBase.Replication;
    using RepGestionBase.Utilitaire.IMessage;

    public partial class MetierClient : CMetier
    {
        /// <summary>
        /// Ne recharge pas les cartes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Membre"></param>
        /// <returns></returns>
        public static MetierClient LoadFromClient(ContexteMetier Contexte, long No_Membre, List<PluginMetier> PluginMetiers = null)
        {
            // The family is found through a subquery on membre, and the membre clause keeps only
            // the requested member row next to it.
            MetierClient mc = new MetierClient();
            mc.Load(Contexte,
                    new ChampWhere("familleclient",
                                   String.Format("familleclient.no_familleclient IN(SELECT no_familleclient FROM membre WHERE no_membre = {0})", No_Membre)),
                    new ChampWhere("membre",
                                   String.Format("membre.no_membre = {0}", No_Membre)));

            return mc;
        }

        /// <summary>
        /// Ne recharge pas les cartes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Famille"></param>
        /// <returns></returns>
        public static MetierClient LoadChefFromFamille(ContexteMetier Contexte, long No_Famille, List<PluginMetier> PluginMetiers = null)
        {
            // Only the family number is used; the membre clause keeps rows with chef = true, so
            // the loaded member is the family's chef when one exists.
            MetierClient mc = new MetierClient();
            mc.Load(Contexte,
                    new ChampWhere("familleclient",
                                   String.Format("familleclient.no_familleclient = {0}", No_Famille)),
                    new ChampWhere("membre",
                                   String.Format("membre.chef = true")));

            return mc;
        }

        /// <summary>
        /// Ne recharge pas les cartes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Mail"></param>
        /// <returns></returns>
        public static MetierClient LoadMail(ContexteMetier Contexte, string Mail, List<PluginMetier> PluginMetiers = null)
        {
            MetierClient mc = new MetierClient();
            // The mail is trimmed and lowercased the same way SetMembreMail stores it, so
            // surrounding spaces and case do not prevent a match.
            Mail = Mail.Trim().ToLower();
            mc.Load(Contexte,
                    new ChampWhere("familleclient",
                                   String.Format("familleclient.no_familleclient IN(SELECT no_familleclient FROM membre WHERE mail = '{0}')", FormatString.SqlEscape(Mail))),
                    new ChampWhere("membre",
                                   String.Format("membre.mail = '{0}'", FormatString.SqlEscape(Mail))));

            return mc;
        }

        /// <summary>
        /// Ne recharge pas les cartes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Prefix"></param>
        /// <param name="CodeExterne"></param>
        /// <returns></returns>
        public static MetierClient LoadCleExterne(ContexteMetier Contexte, string Prefix, string CodeExterne, List<PluginMetier> PluginMetiers = null)
        {
            MetierClient mc = new MetierClient();
            // Unlike the other loaders, only a familleclient clause is passed, so membre rows are
            // not narrowed to the member holding the key. The family is found through cachemembre
            // rows whose prefix and cle equal the trimmed arguments.
            mc.Load(Contexte,
                    new ChampWhere("familleclient",
                                   String.Format("familleclient.no_familleclient IN(SELECT no_familleclient FROM membre LEFT JOIN cachemembre ON (cachemembre.no_membre = membre.no_membre) WHERE cachemembre.prefix = '{0}' AND cachemembre.cle = '{1}')", FormatString.SqlEscape(Prefix.Trim()), FormatString.SqlEscape(CodeExterne.Trim()))));

            return mc;
        }

        /// <summary>
        /// Ne recharge pas les cartes !
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static MetierClient LoadCode(ContexteMetier Contexte, string Code, List<PluginMetier> PluginMetiers = null)
        {
            MetierClient mc = new MetierClient();
            // Leading zeros are stripped before lowercasing, so " 000123AB " becomes "123ab". Both
            // clauses follow membre, carte, codecarte and code to find the member owning that code
            // and its family.
            Code = Code.Trim().TrimStart(new char[] { '0' }).ToLower();
            mc.Load(Contexte,
                    new ChampWhere("familleclient",
                                   String.Format("familleclient.no_familleclient IN(SELECT no_familleclient FROM membre LEFT JOIN carte USING(no_membre) LEFT JOIN codecarte USING (no_carte) LEFT JOIN code USING(no_code) WHERE code = '{0}')", FormatString.SqlEscape(Code))),
                    new ChampWhere("membre",
                                   String.Format("membre.no_membre IN(SELECT no_membre FROM membre LEFT JOIN carte USING(no_membre) LEFT JOIN codecarte USING (no_carte) LEFT JOIN code USING(no_code) WHERE code = '{0}')", FormatString.SqlEscape(Code))));

            return mc;
        }

        /// <summary>
        /// Each part goes through FormatString.StylePrenom, and the three are joined by single
        /// spaces in the order ident, prenom, nom.
        /// </summary>
        public string GetMembreFullName()
        {
            return FormatString.StylePrenom(this.GetMembreIdent()) + " " + FormatString.StylePrenom(this.GetMembrePrenom()) + " " + FormatString.StylePrenom(this.GetMembreNom());
        }

        /// <summary>
        /// Uses the private constructor that marks the record for UI insertion and presets
        /// no_membre (and no_adresses when given), then applies the same defaults as CreateClient.
        /// </summary>
        public static MetierClient CreerAvecNumeroInterne(ContexteMetier ctx, long no_membre, long? no_adresse = null)
        {
            var mc = new MetierClient(no_membre, no_adresse);
            Creation(mc, ctx);

            return mc;
        }

        /// <summary>
        /// Starts a blank client, chef by default from the constructor, and fills defaults from the
        /// user parameters through Creation.
        /// </summary>
        public static MetierClient CreateClient(ContexteMetier ctx)
        {
            MetierClient mc = new MetierClient();
            Creation(mc, ctx);
            return mc;
        }

        /// <summary>
        /// Defaults come from ctx.UserParams: IdentDefaut sets ident, SexeDefaut and
        /// TypeCompteDefaut are cast to their enums, and ParamsMailing chooses between Mailing and
        /// NoMailing.
        /// </summary>
        private static void Creation(MetierClient metierclient, ContexteMetier ctx)
        {
            metierclient.SetMembreIdent(ctx.UserParams.GetString("IdentDefaut"));
            metierclient.SetMembreSexe((Sexe)ctx.UserParams.GetValue("SexeDefaut"));
            metierclient.SetMembreTypeMailingMembre(ctx.UserParams.GetBool("ParamsMailing") ? TypeMailingMembre.Mailing : TypeMailingMembre.NoMailing);
            metierclient.SetFamilleClientTypeCompte((TypeCompte)ctx.UserParams.GetValue("TypeCompteDefaut"));
        }





        /// <summary>
        /// Keeps the client type in step with the raison sociale. A non-empty value makes the
        /// family Entreprise, and an empty one turns Entreprise back into Particulier while other
        /// types stay. The argument is trimmed first, so "  " counts as empty, and a null argument
        /// throws on Trim.
        /// </summary>
        public void SetMembreRaisonSocial(string RaisonSocial)
        {
            _Membre["raisonsociale"] = RaisonSocial.Trim();

            if (GetMembreRaisonSocial() != "" && GetMembreRaisonSocial() != null)
            {
                SetFamilleClientTypeClient(TypeClient.Entreprise);
            }
            else
            {
                if (GetFamilleClientTypeClient() == TypeClient.Entreprise)
                    SetFamilleClientTypeClient(TypeClient.Particulier);
            }
        }

        /// <summary>
        /// NAF, SIRET and TVA values are uppercased but not trimmed.
        /// </summary>
        public void SetMembreNAF(string NAF)
        {
            _Membre["code_naf"] = NAF.ToUpper();
        }

        public void SetMembreSIRET(string SIRET)
        {
            _Membre["siret"] = SIRET.ToUpper();
        }

        public void SetMembreTVAIntra(string TVAIntra)
        {
            _Membre["tva_intra"] = TVAIntra.ToUpper();
        }

        public void SetDateCompteDepart(DateTime? datecomptedepart)
        {
            _Membre["datecomptedepart"] = datecomptedepart;
        }

        /// <summary>
        /// decimal(10,2)
        /// </summary>
        /// <param name="comptedepart">decimal(10,2)</param>
        public void SetCompteDepart(decimal? comptedepart)
        {
            // The old amount is compared before it is overwritten. Any change, including to or
            // from null, stamps the start date as midnight one month before today, which also
            // satisfies check code 8 in ListCheckData.
            if (this.GetCompteDepart() != comptedepart)
            {
                this.SetDateCompteDepart(DateTime.Now.AddMonths(-1).Date);
            }

            _Membre["comptedepart"] = comptedepart;
        }

        /// <summary>
        /// Kept on familleclient only; the before-commit handler copies code_barre to a new card
        /// when the member has none.
        /// </summary>
        public void SetCodeBarre(string code_barre)
        {
            _FamilleClient["code_barre"] = code_barre;
        }

        /// <summary>
        /// When the member has no card, n_point is copied to the new card. Otherwise, once
        /// _Membre.IsPrimaryKey is true, it is pushed to the card found by GetCarteNoCarte on save.
        /// </summary>
        public void SetNPoint(int n_point)
        {
            _FamilleClient["n_point"] = n_point;
        }


        /// <summary>
        /// The save handler reads this as the type of the card it creates for a member with no
        /// cards. ListCheckData reports code 6 when it is missing while _Membre.IsPrimaryKey is
        /// false and no card is loaded.
        /// </summary>
        public void SetNoTypeCarte(long? no_type_carte)
        {
            _Membre["no_type_carte"] = no_type_carte;
        }

        /// <summary>
        /// Permet de modifier le mot de passe du client dans le Back-office
        /// </summary>
        /// <param name="MotDePasse"></param>
        public void SetMembreMotDePasse(string MotDePasse)
        {
            // Stored exactly as given, with no trimming or other transformation.
            _Membre["motdepasse"] = MotDePasse;
        }

        public string GetMembreRaisonSocial()
        {
            return ((string)_Membre["raisonsociale"]);
        }

        public string GetMembreNAF()
        {
            return ((string)_Membre["code_naf"]);
        }

        public string GetMembreSIRET()
        {
            return ((string)_Membre["siret"]);
        }

        public string GetMembreTVAIntra()
        {
            return ((string)_Membre["tva_intra"]);
        }

        public DateTime? GetDateCompteDepart()
        {
            return ((DateTime?)_Membre["datecomptedepart"]);
        }

        /// <summary>
        /// decimal(10,2)
        /// </summary>
        /// <returns>decimal(10,2)</returns>
        public decimal? GetCompteDepart()
        {
            return ((decimal?)_Membre["comptedepart"]);
        }

        public long GetCarteNoCarte()
        {
            // Takes the first carte row under the membre table; with no card row, the [0] index
            // throws.
            return (long)this._FamilleClient.GetTable("membre").GetTables("carte")[0]["no_carte"];
        }

        public long? GetMembreNoMembre()
        {
            return ((long?)_Membre["no_membre"]);
        }
        public long? GetFamilleClientNoFamilleClient()
        {
            return ((long?)_FamilleClient["no_familleclient"]);
        }
        public string GetMembreIdent()
        {
            return ((string)_Membre["ident"]);
        }
        public string GetMembreNom()
        {
            return ((string)_Membre["nom"]);
        }
        public string GetMembrePrenom()
        {
            return ((string)_Membre["prenom"]);
        }
        public string GetMembreTel2()
        {
            return ((string)_Membre["tel2"]);
        }
        public string GetMembreTel1()
        {
            return ((string)_Membre["tel1"]);
        }
        public string GetMembreMail()
        {
            return ((string)_Membre["mail"]);
        }
        public bool GetMembreOkMail()
        {
            return ((bool)_Membre["okmail"]);
        }
        public short GetMembreJJ1()
        {
            return ((short)_Membre["jj1"]);
        }
        public short GetMembreJJ2()
        {
            return ((short)_Membre["jj2"]);
        }
        public short GetMembreJJ3()
        {
            return ((short)_Membre["jj3"]);
        }
        public short GetMembreMM1()
        {
            return ((short)_Membre["mm1"]);
        }
        public short GetMembreMM2()
        {
            return ((short)_Membre["mm2"]);
        }
        public short GetMembreMM3()
        {
            return ((short)_Membre["mm3"]);
        }
        public short GetMembreAA1()
        {
            return ((short)_Membre["aa1"]);
        }
        public short GetMembreAA2()
        {
            return ((short)_Membre["aa2"]);
        }
        public short GetMembreAA3()
        {
            return ((short)_Membre["aa3"]);
        }
        public short GetMembreCrit1()
        {
            return ((short)_Membre["crit1"]);
        }
        public short GetMembreCrit2()
        {
            return ((short)_Membre["crit2"]);
        }
        public short GetMembreCrit3()
        {
            return ((short)_Membre["crit3"]);
        }
        /// <summary>
        /// Convert.ToInt16 accepts whatever numeric type the column holds, unlike the direct
        /// (short) casts used for the date parts.
        /// </summary>
        public Sexe GetMembreSexe()
        {
            return ((Sexe)Convert.ToInt16(_Membre["sexe"]));
        }


        /// <summary>
        /// The mailing mode lives in bit 0 of membre.flag; the other bits are ignored here and
        /// preserved by the setter.
        /// </summary>
        public TypeMailingMembre GetMembreTypeMailingMembre()
        {
            return ((TypeMailingMembre)(((int)_Membre["flag"]) & 1));
        }

        /// <summary>
        /// Stored as an int, so any nonzero value reads as true; the setter writes only 0 or 1.
        /// </summary>
        public bool GetMembreQuarantaine()
        {
            return ((int)_Membre["quarantaine"] != 0);
        }

        public void SetMembreQuarantaine(bool quarantaine)
        {
            _Membre["quarantaine"] = (quarantaine ? 1 : 0);
        }

        public DateTime GetMembreLastMajDate()
        {
            return (DateTime)this._Membre["t_lastmaj"];
        }

        /// <summary>
        /// Age is computed only when day, month and year are all present and nonzero; a birth date
        /// with day and month but year 0 returns 0.
        /// </summary>
        public int GetAge()
        {
            if (_Membre["jj1"] != null &&
                _Membre["mm1"] != null &&
                _Membre["aa1"] != null &&
                ((short)_Membre["jj1"] != 0) &&
                ((short)_Membre["mm1"] != 0) &&
                ((short)_Membre["aa1"] != 0))
            {
                return FormatDate.CalculAge(GetMembreJJ1(), GetMembreMM1(), GetMembreAA1());
            }
            return 0;
        }

        /// <summary>
        /// An empty mail counts as valid, so the property is false only for a non-empty string that
        /// FormatString.IsMail rejects.
        /// </summary>
        public bool IsMail
        {
            get
            {
                if ((GetMembreMail() != "") && !FormatString.IsMail(GetMembreMail()))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Needs okmail as well as IsMail; since IsMail is true for an empty mail, okmail alone
        /// decides in that case.
        /// </summary>
        public bool IsPostEMail
        {
            get
            {
                if (this.IsMail == true && GetMembreOkMail() == true)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Uses the same completeness test as GetAge. Parts that form no real date, such as day 31
        /// in month 2, make the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime? GetMembreDateDeNaissance()
        {
            if (_Membre["jj1"] != null &&
                _Membre["mm1"] != null &&
                _Membre["aa1"] != null &&
                ((short)_Membre["jj1"] != 0) &&
                ((short)_Membre["mm1"] != 0) &&
                ((short)_Membre["aa1"] != 0))
            {
                return new DateTime(GetMembreAA1(), GetMembreMM1(), GetMembreJJ1());
            }

            return null;
        }

        public bool GetMembreChef()
        {
            return ((bool)_Membre["chef"]);
        }

        public string GetMembreMemo()
        {
            return ((string)_Membre["memo"]);
        }

        /// <summary>
        /// The address getters read the adresses child row created by Ref_FamilleCLient, which
        /// Ref_Adresses fills with empty strings.
        /// </summary>
        public string GetAdressesAdresse1()
        {
            return ((string)_FamilleClient.GetTable("adresses")["adresse1"]);
        }
        public string GetAdressesAdresse2()
        {
            return ((string)_FamilleClient.GetTable("adresses")["adresse2"]);
        }
        public string GetAdressesAdresse3()
        {
            return ((string)_FamilleClient.GetTable("adresses")["adresse3"]);
        }
        public string GetAdressesCodePostal()
        {
            return ((string)_FamilleClient.GetTable("adresses")["code_postal"]);
        }
        public string GetAdressesVille()
        {
            return ((string)_FamilleClient.GetTable("adresses")["ville"]);
        }
        public string GetAdressesFax()
        {
            return ((string)_FamilleClient.GetTable("adresses")["fax"]);
        }
        public string GetAdressesTel1()
        {
            return ((string)_FamilleClient.GetTable("adresses")["tel1"]);
        }
        /// <summary>
        /// The cast to a non-nullable long throws when no_pays is null, the case ListCheckData
        /// reports as code 10.
        /// </summary>
        public long GetAdressesNoPays()
        {
            return (long)_FamilleClient.GetTable("adresses")["no_pays"];
        }

        public DateTime GetFamilleClientDateCreate()
        {
            return (DateTime)_FamilleClient["date_create"];
        }
        public void SetMembreMemo(string memo)
        {
            _Membre["memo"] = memo;
        }
        public void SetMembreTypeMailingMembre(TypeMailingMembre TypeMailingMembre)
        {
            // Clears bit 0 and adds the mode: with flag 6 (binary 110), a mode worth 1 gives 7 and
            // a mode worth 0 leaves 6. Higher bits of flag are kept.
            int flag = (int)_Membre["flag"];
            flag = (flag & ~1) + (int)TypeMailingMembre;
            _Membre["flag"] = flag;
        }
        public void SetMembreNoFamilleClient(long NoFamilleClient)
        {
            _Membre["no_familleclient"] = NoFamilleClient;
        }
        public void SetMembreChef(bool Chef)
        {
            _Membre["chef"] = Chef;
        }

        /// <summary>
        /// Ident, nom, prenom, phones and mail are trimmed and lowercased, and a null argument
        /// throws; GetMembreFullName restyles the names for display.
        /// </summary>
        public void SetMembreIdent(string ident)
        {
            _Membre["ident"] = ident.Trim().ToLower();
        }
        public void SetMembreNom(string nom)
        {
            _Membre["nom"] = nom.Trim().ToLower();
        }
        public void SetMembrePrenom(string prenom)
        {
            _Membre["prenom"] = prenom.Trim().ToLower();
        }
        public void SetMembreTel2(string tel2)
        {
            _Membre["tel2"] = tel2.Trim().ToLower();
        }
        public void SetMembreTel1(string tel1)
        {
            _Membre["tel1"] = tel1.Trim().ToLower();
        }
        public void SetMembreMail(string mail)
        {
            _Membre["mail"] = mail.Trim().ToLower();
        }
        public void SetMembreOkMail(bool OkMail)
        {
            _Membre["okmail"] = OkMail;
        }
        public void SetMembreJJ1(short jj1)
        {
            _Membre["jj1"] = jj1;
        }
        public void SetMembreJJ2(short jj2)
        {
            _Membre["jj2"] = jj2;
        }
        public void SetMembreJJ3(short jj3)
        {
            _Membre["jj3"] = jj3;
        }
        public void SetMembreMM1(short mm1)
        {
            _Membre["mm1"] = mm1;
        }
        public void SetMembreMM2(short mm2)
        {
            _Membre["mm2"] = mm2;
        }
        public void SetMembreMM3(short mm3)
        {
            _Membre["mm3"] = mm3;
        }
        public void SetMembreAA1(short aa1)
        {
            _Membre["aa1"] = aa1;
        }
        public void SetMembreAA2(short aa2)
        {
            _Membre["aa2"] = aa2;
        }
        public void SetMembreAA3(short aa3)
        {
            _Membre["aa3"] = aa3;
        }
        public void SetMembreCrit1(short Crit1)
        {
            _Membre["crit1"] = Crit1;
        }
        public void SetMembreCrit2(short Crit2)
        {
            _Membre["crit2"] = Crit2;
        }
        public void SetMembreCrit3(short Crit3)
        {
            _Membre["crit3"] = Crit3;
        }
        public void SetMembreSexe(Sexe Sexe)
        {
            _Membre["sexe"] = (short)Sexe;
        }

        /// <summary>
        /// A date fills year, month and day through the typed setters; null writes 0 into the three
        /// parts, the value the completeness tests treat as unknown.
        /// </summary>
        public void SetMembreDateDeNaissance(DateTime? Date)
        {
            if (Date != null)
            {
                SetMembreAA1((short)Date.Value.Year);
                SetMembreMM1((short)Date.Value.Month);
                SetMembreJJ1((short)Date.Value.Day);
            }
            else
            {
                _Membre["jj1"] = 0;
                _Membre["mm1"] = 0;
                _Membre["aa1"] = 0;
            }
        }

        public override string GetQualification()
        {
            // Returns nom, prenom, code postal and mail inside brackets, with a leading space.
            return String.Format(" [{0} {1} {2} {3}]", GetMembreNom(), GetMembrePrenom(), GetAdressesCodePostal(), GetMembreMail());
        }
        //familleclient-adresses
        public void SetAdressesAdresse1(string adresse1)
        {
            // Street lines keep their case and are only trimmed, while postal code, town, phone
            // and fax are also lowercased.
            _FamilleClient.GetTable("adresses")["adresse1"] = adresse1.Trim();
        }
        public void SetAdressesAdresse2(string adresse2)
        {
            _FamilleClient.GetTable("adresses")["adresse2"] = adresse2.Trim();
        }
        public void SetAdressesAdresse3(string adresse3)
        {
            _FamilleClient.GetTable("adresses")["adresse3"] = adresse3.Trim();
        }
        public void SetAdressesCodePostal(string code_postal)
        {
            _FamilleClient.GetTable("adresses")["code_postal"] = code_postal.Trim().ToLower();
        }
        public void SetAdressesVille(string ville)
        {
            _FamilleClient.GetTable("adresses")["ville"] = ville.Trim().ToLower();
        }
        public void SetAdressesFax(string fax)
        {
            _FamilleClient.GetTable("adresses")["fax"] = fax.Trim().ToLower();
        }
        public void SetAdressesTel1(string tel1)
        {
            _FamilleClient.GetTable("adresses")["tel1"] = tel1.Trim().ToLower();
        }
        public void SetAdressesNoPays(long? no_pays)
        {
            // Null is accepted here, but GetAdressesNoPays casts to a non-nullable long.
            _FamilleClient.GetTable("adresses")["no_pays"] = no_pays;
        }
        // familleclient
        public void SetFamilleClientDateCreate(DateTime date_create)
        {
            _FamilleClient["date_create"] = date_create;
        }

        /// <summary>
        /// Shared by the account-type and client-type accessors: bit 0 holds the TypeCompte and
        /// bits 1 to 4 (mask 30) hold the TypeClient.
        /// </summary>
        private int Flag
        {
            get
            {
                return (int)_FamilleClient["flag"];
            }
            set
            {
                _FamilleClient["flag"] = value;
            }
        }

        public void SetFamilleClientNoMagasin(long no_magasin)
        {
            _FamilleClient["no_magasin"] = no_magasin;
        }
        public void SetFamilleClientTypeClient(TypeClient TypeClient)
        {
            // A family with a raison sociale cannot be set to Particulier; that request is turned
            // into Entreprise.
            if (!string.IsNullOrEmpty(GetMembreRaisonSocial()) && TypeClient == TypeClient.Particulier)
            {
                TypeClient = TypeClient.Entreprise;
            }

            // Clears bits 1 to 4 and adds the type: Flag 7 (00111) becomes 1 after masking, so a
            // type worth 4 gives 5, and bit 0 with the TypeCompte is kept.
            this.Flag = (this.Flag & ~30) + (int)TypeClient;
        }
        public void SetFamilleClientTypeCompte(TypeCompte TypeCompte)
        {
            // Clears only bit 0, leaving the TypeClient bits untouched.
            this.Flag = (this.Flag & ~1) + (int)TypeCompte;
        }
        public TypeClient GetFamilleClientTypeClient()
        {
            return ((TypeClient)(Flag & 30));
        }
        public TypeCompte GetFamilleClientTypeCompte()
        {
            return ((TypeCompte)(Flag & 1));
        }
        public long GetFamilleClientNoMagasin()
        {
            return (long)_FamilleClient["no_magasin"];
        }

        public static void ToChef(ContexteMetier ContexteMetier, long No_Membre)
        {
            // Two instructions go in one batch: first every member of No_Membre's family gets chef
            // false, then No_Membre gets chef true. In the reverse order, the first update would
            // also clear the new chef.
            RepGestionBase.Replication.Instructions listinst = new RepGestionBase.Replication.Instructions();

            listinst.Add(new RepGestionBase.Replication.InsUpdateConditionMagic("membre",
                                                new Field[] { new Field("chef", false) },
                                                "membre.no_familleclient IN(SELECT no_familleclient FROM membre WHERE no_membre = {0})",
                                                new Field[] { new Field("no_membre", No_Membre) }));

            listinst.Add(new RepGestionBase.Replication.InsUpdateMagic("membre", new Field[] { new Field("chef", true) }, No_Membre));

            ContexteMetier.SendToReplicateur(listinst);
        }

        public static void ToClient(ContexteMetier ContexteMetier, long No_Membre)
        {
            // Members who are already chef are left unchanged. Otherwise chef is set and the
            // client saved through Sauvegarde, so the save handlers run too. Unlike ToChef, the
            // other members of the family keep their chef flag.
            MetierClient Client = LoadFromClient(ContexteMetier, No_Membre);

            if (Client.GetMembreChef() == false)
            {
                // On Recupere le No unique en BRANCHANT la replication pour remettre a 0 la TD !
                HashSet<string> PathReplication = new HashSet<string>();
                PathReplication.Add("membre");
                Client._FamilleClient.CloneTClassTable(PathReplication);
                Client.SetMembreChef(true);
                Client.Sauvegarde(ContexteMetier);
            }
        }

        public static void ToMembre(ContexteMetier ContexteMetier, long No_Membre_De, long No_Membre_Ver)
        {
            MetierMembre Membre = MetierMembre.LoadFromMembre(ContexteMetier, No_Membre_De);
            // The target family is read from No_Membre_Ver; the (long) cast needs that member row
            // to exist.
            long No_FamilleClient = (long)ContexteMetier.SQLReader(string.Format("SELECT no_familleclient FROM membre WHERE no_membre = {0}", No_Membre_Ver));

            RepGestionBase.Replication.Instructions listinst = new RepGestionBase.Replication.Instructions();

#pragma warning disable 618
            // Moves No_Membre_De into that family as a non-chef member through a single
            // replication update.
            listinst.Add(new RepGestionBase.Replication.InsUpdateMagic("membre", new Field[] { new Field("no_familleclient", No_FamilleClient), new Field("chef", false) }, No_Membre_De));
#pragma warning restore 618

            ContexteMetier.SendToReplicateur(listinst);
        }

        public string GetAdressesRaisonSociale()
        {
            return ((string)_FamilleClient.GetTable("adresses")["raisonsociale"]);
        }

        public void SetAdressesRaisonSociale(string raisonsociale)
        {
            _FamilleClient.GetTable("adresses")["raisonsociale"] = raisonsociale;
        }

        public bool SendMessage(ContexteMetier ContexteMetier, bool isMail, bool IsSMS, string Sujet = "", string Body = "", IEnumerable<UMessageAttachment> Attachments = null)
        {
            ralrifen_Systeme.IMail.UMessage UMessage = new ralrifen_Systeme.IMail.UMessage();

            UMessage.Subject = Sujet;
            UMessage.Priority = IMailPriorities.Medium;
            // SmallBody holds at most the first 160 characters, converted by ConvertHtmlMsg, so a
            // 200-character body is cut to 160 before conversion; BigBody keeps the full text.
            UMessage.SmallBody = ralrifen_Systeme.IMail.UMessage.ConvertHtmlMsg(Body.Length > 160 ? Body.Substring(0, 160) : Body);
            UMessage.BigBody = Body;

            // The mail is added only when requested and when the stored mail passes IsMail.
            if (isMail && this.IsMail)
            {
                UMessage.AddRecipient(this.GetMembreMail());
            }

            if (IsSMS)
            {
                // The country's codeiso, read from pays, decides whether a phone can take SMS and
                // how it is written in international form. tel1 is tried first and tel2 only when
                // tel1 is not compatible, so at most one SMS recipient is added.
                string codeiso = (string)ContexteMetier.SQLReader(string.Format("SELECT codeiso FROM pays WHERE no_pays = {0}", this.GetAdressesNoPays()));

                if (ralrifen_Systeme.IMail.UMessageSMS.IsCompatible(this.GetMembreTel1(), codeiso))
                {
                    UMessage.AddRecipient("sms://" + ralrifen_Systeme.IMail.UMessageSMS.IntPhoneNumber(this.GetMembreTel1(), codeiso));
                }
                else if (ralrifen_Systeme.IMail.UMessageSMS.IsCompatible(this.GetMembreTel2(), codeiso))
                {
                    UMessage.AddRecipient("sms://" + ralrifen_Systeme.IMail.UMessageSMS.IntPhoneNumber(this.GetMembreTel2(), codeiso));
                }
            }

            // With no recipient, nothing is logged or sent and false is returned.
            if(UMessage.Recipients.Length == 0)
            {
                return false;
            }

            if (Attachments != null)
            {
                foreach (UMessageAttachment Tmp in Attachments)
                {
                    UMessage.AddAttachment(Tmp);
                }
            }
            // Each recipient is logged under "MsgCli" with the body, uppercased nom, prenom and
            // code postal, before the single Send call.
            using (ContexteMetier.UseLog("MsgCli"))
            {
                foreach (string Recipient in UMessage.Recipients)
                {
                    ContexteMetier.Logs.Info(string.Format("{1} {2} {3} {4} <br/> {0}", Body, Recipient, this.GetMembreNom().ToUpper(), this.GetMembrePrenom(), this.GetAdressesCodePostal()));
                }
                UMessage.Send(ContexteMetier);
            }
            return true;
        }



        public override string ToString()
        {

            #region stringbuilder construction de la chaine
            // Builds one line of 16 fields, each followed by ';', so the line ends with a
            // separator. Semicolons inside values become commas so fields never split, and a null
            // text field appends nothing.
            StringBuilder stb = new StringBuilder();
            stb.Append(this.GetMembreIdent()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetMembreNom()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetMembrePrenom()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetMembreTel1()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetMembreTel2()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetMembreSexe().ToString());
            stb.Append(';');
            stb.Append(this.GetMembreMail()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesAdresse1()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesAdresse2()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesAdresse3()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesCodePostal()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesVille()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesTel1()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesFax()?.Replace(';', ','));
            stb.Append(';');
            stb.Append(this.GetAdressesNoPays().ToString());
            stb.Append(';');
            stb.Append(StringSQL.FormatSQLDate(this.GetFamilleClientDateCreate()));
            stb.Append(';');
            #endregion

            return stb.ToString();
        }

        public List<string> ObtenirClesExterieures(ContexteMetier ctx, string prefix)
        {
            // Returns the distinct keys stored in cachemembre for this member and the trimmed
            // prefix, read from the database rather than from the loaded record.
            return ctx.SqlQueryList<string>(string.Format("SELECT DISTINCT cle FROM cachemembre WHERE no_membre = {0} AND prefix = '{1}'", this.GetMembreNoMembre(), FormatString.SqlEscape(prefix.Trim())), 0);
        }

        public void AjoutCleExterieure(ContexteMetier ctx, string prefix, string cle)
        {
            // A record not yet stored has no member number to attach the key to, so the method
            // refuses it.
            if (this.IsCreation())
                throw new Exception("AjoutCleExterieure ne fonctionne que sur les membres créés et existants dans la base !");

            RepGestionBase.Replication.Instructions instructions = new RepGestionBase.Replication.Instructions();
            instructions.Add(new RepGestionBase.Replication.InsInsertMagic("cachemembre", new Field[] {
                new Field("prefix", prefix),
                new Field("cle", cle),
                new Field("no_membre", this.GetMembreNoMembre()) }));

            // The insert uses this object's replication priority and is addressed with the
            // family's no_magasin as the only target.
            ctx.SendToReplicateur(instructions, this.RepPriorities, Constantes.JobTypes.Insert, new string[] { this.GetFamilleClientNoMagasin().ToString() });
        }

        /// <summary>
        /// Anonyme client au sens du RGPD
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="quarantaine"></param>
        public void AnonymisationRGPD(ContexteMetier ctx, bool quarantaine = true)
        {
            // The mail becomes the member number followed by a fixed domain, so it stays distinct
            // per member. Nom and prenom go through the lowercasing setters and are stored as
            // "rgpd". Phones are emptied, and okmail and mailing are turned off.
            this.SetMembreMail(this.GetMembreNoMembre() + "@nowhere.com");
            this.SetMembreNom("RGPD");
            this.SetMembrePrenom("RGPD");
            this.SetMembreTel1("");
            this.SetMembreTel2("");
            this.SetMembreOkMail(false);
            this.SetMembreTypeMailingMembre(TypeMailingMembre.NoMailing);

            // Quarantine is set by default; in either case the result is saved at once through
            // Sauvegarde.
            if(quarantaine)
                this.SetMembreQuarantaine(true);

            this.Sauvegarde(ctx);
        }

        #region Client en doublon
        /// <summary>
        /// Each flag selects a group of fields for CreateQuery; All sets every bit and Aucun sets
        /// none.
        /// </summary>
        [Flags]
        public enum RechercheCorrespondance : ushort
        {
            All = 0xFFFF,
            Aucun = 0x0,
            NomPrenom = 0x0001,
            Adresse = 0x0002,
            CodePostalVille = 0x0004,
            Tel = 0x0008,
            Mail = 0x0010,

        }

        /// <summary>
        /// Holds one reference member and the members found close to it; CompareTo orders by member
        /// number only.
        /// </summary>
        public class ClientDouble : IComparable<ClientDouble>
        {
            public long No_Membre;
            public MetierClient MetierClient;
            public List<ClientIndice> MembreFusion = new List<ClientIndice>();
            public int CompareTo(ClientDouble other)
            {
                return this.No_Membre.CompareTo(other.No_Membre);
            }
        }

        /// <summary>
        /// One candidate duplicate. Indice is the summed edit distance divided by the summed
        /// tolerances, and it is below 1 for every kept entry. MembreNotDouble becomes true when
        /// membrenotdouble links the two members in either direction.
        /// </summary>
        public class ClientIndice :IComparable<ClientIndice>
        {
            public long No_Membre;
            public double Indice;
            public MetierClient MetierClient;
            public bool MembreNotDouble;
            public int CompareTo(ClientIndice other)
            {
                return this.No_Membre.CompareTo(other.No_Membre);
            }
        }
        
        /// <summary>
        /// Retourne les clients en doublons
        /// </summary>
        /// <param name="ContexteMetier">The Context</param>
        /// <param name="RechercheCorrespondance">Tri sur les champs</param>
        /// <returns></returns>
        public static List<ClientDouble> RetourClientEnDoublon(ContexteMetier ContexteMetier, MetierClient.RechercheCorrespondance RechercheCorrespondance = MetierClient.RechercheCorrespondance.All)
        {
            List<ClientDouble> listeCe = new List<ClientDouble>();


            List<long> ListeNumeroClient = new List<long>();
            // At most 1000 members are examined, in ascending t_lastmaj order, so the least
            // recently updated come first.
            ContexteMetier.SQLReader(string.Format("SELECT no_Membre from membre ORDER BY t_lastmaj LIMIT 1000"), delegate (SQLReaderResult data) 
            {
                ListeNumeroClient.Add(data.DataReader.GetInt64(0));
            });


            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate("Traitement en cours"), LoadPack.Translate("Recherche des clients en doublons"), true));
            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, ListeNumeroClient.Count);

            // The same ClientDouble is reused until it collects a match; a fresh one is created
            // only after it has been added to the result.
            ClientDouble clientdouble = new ClientDouble();
            HashSet<long> clientenfusion = new HashSet<long>();
            foreach (long no_membreFusion in ListeNumeroClient)
            {
                // A member already found as a match of an earlier reference does not start its own
                // group, but it can still appear as a match in later groups.
                if (clientenfusion.Contains(no_membreFusion) == false)
                {

                    clientdouble.No_Membre = no_membreFusion;

                    ContexteMetier.SQLReader(CreateQuery(ContexteMetier, (long)no_membreFusion, RechercheCorrespondance), delegate(SQLReaderResult data)
                    {
                        ClientIndice ClientIndice = new ClientIndice();
                        ClientIndice.No_Membre = (long)data.DataReader.GetInt64(0);
                        int ValeurCorrespondance = data.DataReader.GetInt32(1);
                        int ValeurMaximum = data.DataReader.GetInt32(2);

                        // With NomPrenom only, the tolerances sum to 4: distances 1 and 0 give 1/4
                        // = 0.25 and the member is kept, while 2 and 2 give 4/4 = 1 and it is
                        // dropped. With Aucun the maximum is 0, 0.0/0.0 is NaN, NaN < 1 is false,
                        // and nothing is kept.
                        ClientIndice.Indice = (double)ValeurCorrespondance / (double)ValeurMaximum;


                        if (ClientIndice.Indice < (double)1)
                        {
                            if (clientenfusion.Contains(ClientIndice.No_Membre) == false)
                            {
                                clientenfusion.Add(ClientIndice.No_Membre);
                            }
                            clientdouble.MembreFusion.Add(ClientIndice);
                        }
                    });

                    // Progress counts only the members that started a search, so skipped members
                    // do not advance it.
                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                    if (clientdouble.MembreFusion.Count > 0)
                    {
                        listeCe.Add(clientdouble);
                        clientdouble = new ClientDouble();
                    }

                }
            }

            // The second pass loads full clients for every group and every match, costing one
            // LoadFromClient per entry plus one membrenotdouble query per pair.
            foreach (ClientDouble Tmp in listeCe)
            {
                Tmp.MetierClient = MetierClient.LoadFromClient(ContexteMetier, Tmp.No_Membre);
                foreach (ClientIndice Indice in Tmp.MembreFusion)
                {
                    Indice.MetierClient = MetierClient.LoadFromClient(ContexteMetier, Indice.No_Membre);
                    ContexteMetier.SQLReader(string.Format("SELECT no_membre FROM membrenotdouble WHERE (no_membre = {0} AND no_membredouble = {1}) OR (no_membre = {1} AND no_membredouble = {0})", Tmp.No_Membre, Indice.No_Membre), delegate(SQLReaderResult data)
                    {
                        Indice.MembreNotDouble = true;
                    });
                }

            }
            return listeCe;
        }

        /// <summary>
        /// Création de la chaine SQL de récupération des clients en doublon!
        /// </summary>
        /// <param name="ContexrMetier">ContexteMetier</param>
        /// <param name="No_Membre">Client de référence</param>
        /// <param name="RechercheCorrespondance">Colonne de recherche</param>
        /// <returns></returns>
        public static string CreateQuery(ContexteMetier ContexrMetier, long No_Membre, MetierClient.RechercheCorrespondance RechercheCorrespondance = MetierClient.RechercheCorrespondance.All)
        {
            // The reference member is loaded for its field values. Each selected group adds a
            // weighted distance to the score column and a matching condition to the WHERE clause,
            // using the same fields and tolerances in both.
            int TotalNiveauDisantance = 0;
            StringBuilder Text = new StringBuilder();
            MetierClient Client = MetierClient.LoadFromClient(ContexrMetier, No_Membre);


            Text.Insert(0, string.Format("SELECT m.no_membre,  "));

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.NomPrenom) == MetierClient.RechercheCorrespondance.NomPrenom)
            {
                // Tolerances are 2 for names, mail, phones, fax and code postal, 4 for ville and 5
                // for each address line; with All they sum to 35.
                CorrespondanceQueryDisantance(Text, "m.nom", Client.GetMembreNom(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "m.prenom", Client.GetMembrePrenom(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
            }


            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Adresse) == MetierClient.RechercheCorrespondance.Adresse)
            {
                CorrespondanceQueryDisantance(Text, "ad.adresse1", Client.GetAdressesAdresse1(), 5, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "ad.adresse2", Client.GetAdressesAdresse2(), 5, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "ad.adresse3", Client.GetAdressesAdresse3(), 5, ref TotalNiveauDisantance);
                Text.Append(" + ");
            }


            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.CodePostalVille) == MetierClient.RechercheCorrespondance.CodePostalVille)
            {
                CorrespondanceQueryDisantance(Text, "ad.code_postal", Client.GetAdressesCodePostal(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "ad.ville", Client.GetAdressesVille(), 4, ref TotalNiveauDisantance);
                Text.Append(" + ");
            }


            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Mail) == MetierClient.RechercheCorrespondance.Mail)
            {
                CorrespondanceQueryDisantance(Text, "m.mail", Client.GetMembreMail(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
            }

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Tel) == MetierClient.RechercheCorrespondance.Tel)
            {
                CorrespondanceQueryDisantance(Text, "m.tel1", Client.GetMembreTel1(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "m.tel2", Client.GetMembreTel2(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "ad.tel1", Client.GetAdressesTel1(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
                CorrespondanceQueryDisantance(Text, "ad.fax", Client.GetAdressesFax(), 2, ref TotalNiveauDisantance);
                Text.Append(" + ");
            }
            // Every term is followed by " + ", so the literal 0 closes the sum; the second column
            // is the total tolerance, giving "+ 0, 35" with All.
            Text.Append(string.Format(" 0, {0} ", TotalNiveauDisantance));

            Text.Append("FROM membre AS m ");

            // familleclient is joined to reach no_adresses, so address fields are compared on the
            // family's address.
            Text.Append("LEFT JOIN familleclient AS fc USING(no_familleclient) ");
            Text.Append("LEFT JOIN adresses AS ad USING(no_adresses) ");
            Text.Append("WHERE ");

            // Each field must also be within its tolerance on its own, so a low total cannot hide
            // one field that is far off; an empty column on the candidate side passes.
            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.NomPrenom) == MetierClient.RechercheCorrespondance.NomPrenom)
            {
                CorrespondanceQuery(Text, "m.nom", Client.GetMembreNom(), 2);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "m.prenom", Client.GetMembrePrenom(), 2);
                Text.Append(" AND ");
            }

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Adresse) == MetierClient.RechercheCorrespondance.Adresse)
            {
                CorrespondanceQuery(Text, "ad.adresse1", Client.GetAdressesAdresse1(), 5);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "ad.adresse2", Client.GetAdressesAdresse2(), 5);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "ad.adresse3", Client.GetAdressesAdresse3(), 5);
                Text.Append(" AND ");
            }

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.CodePostalVille) == MetierClient.RechercheCorrespondance.CodePostalVille)
            {
                CorrespondanceQuery(Text, "ad.code_postal", Client.GetAdressesCodePostal(), 2);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "ad.ville", Client.GetAdressesVille(), 4);
                Text.Append(" AND ");
            }

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Mail) == MetierClient.RechercheCorrespondance.Mail)
            {
                CorrespondanceQuery(Text, "m.mail", Client.GetMembreMail(), 2);
                Text.Append(" AND ");
            }

            if ((RechercheCorrespondance & MetierClient.RechercheCorrespondance.Tel) == MetierClient.RechercheCorrespondance.Tel)
            {
                CorrespondanceQuery(Text, "m.tel1", Client.GetMembreTel1(), 2);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "m.tel2", Client.GetMembreTel2(), 2);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "ad.tel1", Client.GetAdressesTel1(), 2);
                Text.Append(" AND ");
                CorrespondanceQuery(Text, "ad.fax", Client.GetAdressesFax(), 2);
                Text.Append(" AND ");
            }

            // Each condition ends with " AND ", which this last test closes while leaving the
            // reference member out of its own results.
            Text.Append(" m.no_membre <> " + No_Membre + " ");
            return Text.ToString();


        }

        /// <summary>
        /// Création d'une condition SQL de recherche avec puissance de recherche active
        /// </summary>
        /// <param name="query">La requete à étoffé (pointeur)</param>
        /// <param name="Champ">Colonne de la table testé</param>
        /// <param name="Chaine">La chaine dont la puissance doit etre analysé sur le champ</param>
        /// <param name="Tolerance">La tolerance de recherche sur la constante de recheche dans le champ</param>
        public static void CorrespondanceQuery(StringBuilder query, string Champ, string Chaine, int Tolerance)
        {
            // With "l'Ile" on m.nom and tolerance 2, this appends "(CASE WHEN m.nom = '' THEN true
            // ELSE levenshtein(unaccent('l''ile'), unaccent(lower(m.nom))) <= 2 END)". Quotes are
            // doubled and the reference is lowercased here, while the column is lowercased in SQL.
            // An empty reference appends true, which filters nothing.
            if (Chaine != "")
            {
                query.AppendFormat("(CASE WHEN {0} = '' THEN true ELSE levenshtein(unaccent('{1}'), unaccent(lower({0}))) <= {2} END)", Champ, Chaine.Replace("'", "''").ToLower(), Tolerance);
            }
            else
            {
                query.Append("true");
            }
        }

        /// <summary>
        /// Création d'une condition SQL de recherche avec puissance de recherche disante
        /// </summary>
        /// <param name="query">La requete à étoffé (pointeur)</param>
        /// <param name="Champ">Colonne de la table testé</param>
        /// <param name="Chaine">La chaine dont la puissance doit etre analysé sur le champ</param>
        /// <param name="Tolerance">La tolerance de recherche sur la constante de recheche dans le champ</param>
        /// <param name="Cpt">Le poids de la recherche (poids plus ou moins lourd suivant la pertinance de la recherche si 0 totale pertinance)</param>
        public static void CorrespondanceQueryDisantance(StringBuilder query, string Champ, string Chaine, int Tolerance, ref int Cpt)
        {
            // Appends the raw edit distance, or the tolerance itself when the candidate column is
            // empty; an empty reference appends the tolerance as a constant. Cpt always grows by
            // the tolerance, so missing data on either side scores as the full allowance for that
            // field.
            if (Chaine != "")
            {
                query.AppendFormat("(CASE WHEN {0} = '' THEN {2} ELSE levenshtein(unaccent('{1}'), unaccent(lower({0}))) END)", Champ, Chaine.Replace("'", "''").ToLower(), Tolerance);
            }
            else
            {
                query.Append(Tolerance.ToString());
            }
            Cpt += Tolerance;
        }
        #endregion
    }
}
