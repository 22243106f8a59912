/*
 * Manages one "profil" record: user name, contact fields, icon, start plugin, work hours, days and
 * months, rights, password hash and data filters. NewClass creates the single Profil table, and
 * every getter and setter reads or writes its fields through _Profil. Work days and months live in
 * two bool arrays that are rebuilt from comma lists after each load and written back into those
 * lists when variables are updated. IsAdmin treats profile number 16384 as the administrator; most
 * getters and setters then force fixed values (full rights, no filters, always active, full-day
 * hours). During a save, old and new rights are captured before commit, and each right that
 * changed is written to the NF525 audit log after the save.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using IOLicence;
using LoadResources;
using RepCommon;
using RepGestionBase;
using RepMetier;
using TemplateObjet;
using logger;
using piu_Systeme.Parametre;
using RepGestionBase.Replication;
using System.Drawing.Imaging;
using TemplateObjet.ParamsControl;
using Constantes = RepCommon.Constantes;
using PlugIns;
#endregion

namespace norteRo.Metier.BaseSetup
{
    public class MetierProfil : CMetier
    {
        /// <summary>
        /// Sole table of this business object, assigned in NewClass; every accessor below
        /// dereferences it.
        /// </summary>
        private TClassTable _Profil;
        readonly private IOLicence.IOLicence _Licence;
        readonly private ParamsSet _Set;

        /// <summary>
        /// Null unless both the licence and the parameter set were given to the constructor.
        /// </summary>
        public MetierParametre MetierParametre => _MetierParametre;
        private MetierParametre _MetierParametre;

        /// <summary>
        /// Same as the full constructor with a null plugin list.
        /// </summary>
        public MetierProfil(IOLicence.IOLicence Licence, ParamsSet Set) : this(null, Licence, Set) { }

        /// <summary>
        /// Indexed by (int)DayOfWeek, so 0 is Sunday and 6 is Saturday; all true until a load
        /// replaces it.
        /// </summary>
        private bool[] _Days = new[] { true, true, true, true, true, true, true };
        /// <summary>
        /// Index 0 is month 1 (January) and index 11 is month 12.
        /// </summary>
        private bool[] _Months = new[] { true, true, true, true, true, true, true, true, true, true, true, true };

        public MetierProfil(List<PluginMetier> PluginMetiers, IOLicence.IOLicence Licence, ParamsSet Set) : base(PluginMetiers)
        {
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.Prioritaire;
            SegmentationMagasin = false;

            _Licence = Licence;
            _Set = Set;

            if (Licence != null && Set != null)
            {
                _MetierParametre = new MetierParametre(Licence, Set, new MetierParametre.ParamLocationParam(new ParamLocation[1]), "", "", false);
                // The parameter plugin is only added when _MetierParametre was built just above.
                AddPlugin(_MetierParametre.CreatePluginMetier("profil"));
            }

            NewMetier();

            // After a load, the in-memory arrays are rebuilt from the stored comma lists.
            EvApresLoad += (sender, e) =>
            {
                // Reset to all false first, so any day missing from the stored string is off.
                _Days = new[] { false, false, false, false, false, false, false };
                // Example: ",1,3," splits into "", "1", "3", "": the empty parts are skipped and
                // _Days[1] and _Days[3] become true; non-numeric or out-of-range parts throw and
                // are silently ignored.
                var days = ((string)_Profil["workstrdays"]).Split(',');
                foreach (var day in days)
                    try { if (day != "") _Days[Convert.ToInt32(day)] = true; }
                    catch { }

                _Months = new[] { false, false, false, false, false, false, false, false, false, false, false, false };
                // Month numbers are 1-based in the string, so "12" sets _Months[11].
                var months = ((string)_Profil["workstrmonths"]).Split(',');
                foreach (var month in months)
                    try { if (month != "") _Months[Convert.ToInt32(month) - 1] = true; }
                    catch { }

                // For the administrator, any stored data filter is cleared after loading.
                if ((long)_Profil["no_profil"] == 16384)
                {
                    SetProfilXMLFilter(""); // Les filtres sont inopérants pour administrateur (Super User)
                }
            };

            // Writes the arrays back to the record, with a comma before and after every number,
            // the same format as the defaults in Ref_Profil.
            EvMiseAjourVariable += (sender, e) =>
            {
                var days = new StringBuilder();
                days.Append(",");
                // Example: only Monday and Wednesday true gives ",1,3,"; all false gives ",".
                for (var i = 0; i < 7; i++)
                    if (_Days[i])
                    {
                        days.Append(i.ToString());
                        days.Append(",");
                    }
                _Profil["workstrdays"] = days.ToString();

                var months = new StringBuilder();
                months.Append(",");
                for (var i = 0; i < 12; i++)
                    if (_Months[i])
                    {
                        months.Append((i + 1).ToString());
                        months.Append(",");
                    }
                _Profil["workstrmonths"] = months.ToString();
            };

            // Locals shared by the two save handlers below; the after-save handler reads them, so
            // it depends on EvApresSauvegardeAvantCommit having filled them earlier in the same
            // save.
            Rights newr = null, oldr = null;
            EvApresSauvegardeAvantCommit += (sender, e) =>
            {
                newr = GetProfilRights();
                // GetOldProfilRights reads the field's old value, so the comparison is between the
                // edited rights and the rights as they were before the edit.
                oldr = GetOldProfilRights();
            };

            EvApresSauvegarde += (sender, e) =>
            {
                // Each right active before and no longer fully contained logs a deactivation;
                // rights whose description is empty are not logged.
                foreach (var strRight in oldr.GetActifRights())
                    if (!newr.ContainsAll(strRight))
                        if (EnumDescription.ReturnDescription(strRight) != "")
                            e.ContexteMetier.Logs.NF525.Audit130_HabilitationUtilisateur((ulong)GetNoProfil().Value, LoadPack.StringFormat("Désactivation du droit : {0}", EnumDescription.ReturnDescription(strRight)), null);

                // The mirror check: each newly active right logs an activation. On creation, the
                // old rights are empty, so every active right is logged.
                foreach (var strRight in newr.GetActifRights())
                    if (!oldr.ContainsAll(strRight))
                        if (EnumDescription.ReturnDescription(strRight) != "")
                            e.ContexteMetier.Logs.NF525.Audit130_HabilitationUtilisateur((ulong)GetNoProfil().Value, LoadPack.StringFormat("Activation du droit : {0}", EnumDescription.ReturnDescription(strRight)), null);

            };
        }

        /// <underDoc>
        /// Retourne le tableau des tables d'une classe.
        /// </underDoc>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Kept in _Profil so that the accessors can reach the row created here.
            _Profil = new Profil(Parent, ContexteCMetier);
            return new[] { _Profil };
        }

        public string GetProfilUtilisateur()
        {
            return (string)_Profil["utilisateur"];
        }

        public PluginEntry GetProfilStartProg()
        {
            // An empty identifier, or one that GetPluginEntry fails to resolve, makes this method
            // return null.
            var pluginstr = (string)_Profil["startprog"];
           
            if (pluginstr!="")
            {
                try
                {
                    return PluginManager.DefaultManager.GetPluginEntry(pluginstr);
                }
                catch
                {
                }
            }
            return null;
        }

        public Image GetProfilIcon(ref SizeF Size)
        {
            try
            {
                // The icon is stored as a base64 string. Size is passed by reference to the
                // decoder, and any decoding failure returns null.
                return ((string)_Profil["icon"]).Trim().ImgFromBase64(ref Size);
            }
            catch
            {
                return null;
            }
        }

        public string GetProfilTel()
        {
            return (string)_Profil["tel"];
        }

        public string GetProfilPoste()
        {
            return (string)_Profil["poste"];
        }

        public string GetProfilEmail()
        {
            return (string)_Profil["email"];
        }

        public string GetProfilXMLFilter()
        {
            // Mirrors SetProfilXMLFilter: the administrator never has a filter.
            if (IsAdmin()) return ""; // Les filtres sont inopérants pour administrateur (Super User)

            return (string)_Profil["datafilters"];
        }

        public bool GetProfilOutSideAllowed()
        {
            // Only the value 1 means allowed; any other integer reads as false.
            return ((int)_Profil["outside_allowed"] == 1);
        }

        public TokenKind GetProfilTypeProg()
        {
            return (TokenKind)_Profil["type_prog"];
        }

        public long GetProfilNoSequencePhoto()
        {
            var Val = _Profil["no_sequencephoto"];
            // A missing photo sequence reads as 0, matching SetProfilNoSequencePhoto, which stores
            // 0 as null.
            if (Val == null) return 0;
            return (long)Val;
        }

        public long GetProfilNoMagasin()
        {
            return (long)_Profil["no_magasin"];
        }

        public bool GetProfilGroupe()
        {
            if (IsAdmin()) return false;

            // Bit 0 of flag marks a group profile; the other bits are left to other uses and are
            // preserved by SetProfilGroupe.
            return ((int)_Profil["flag"] & 1) == 1;
        }

        public bool GetProfilActif()
        {
            if (IsAdmin()) return true; // Si Administrateur toujours actif

            // Any positive work value counts as active.
            return (int)_Profil["work"] > 0; ;
        }


        /// <summary>
        /// Builds a map from each group number, as a string, to the rights parsed from that group's
        /// row. Child rows without a groupededroitgroupe table are skipped, and a repeated group
        /// number makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, Rights> GetRightsGroupeProfil()
        {
            var ret = new Dictionary<string, Rights>();

            var groupededroit = _Profil.GetTables("groupededroit");
            if (groupededroit != null)
                foreach (TClassTable Groupededroit in (TClassTable)groupededroit)
                {
                    var groupededroit1 = Groupededroit.GetTable("groupededroitgroupe");
                    if (groupededroit1 != null)
                        ret.Add(groupededroit1["no_groupe_profils"].ToString(), Rights.FromString((string)groupededroit1["rights"]));
                }

            return ret;
        }

        public DateTime GetProfilWorkHourStart()
        {
            DateTime val;
            if (IsAdmin()) val = StringSQL.FromSQLDateTime("0001-01-01 00:00:00");
            else val = new DateTime(((TimeSpan)_Profil["workhourstart"]).Ticks);
            // Keeps only hour, minute and second on date 0001-01-01; example: 08:30:00 gives
            // 0001-01-01 08:30:00.
            return new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, val.Hour, val.Minute, val.Second);
        }

        public DateTime GetProfilWorkHourEnd()
        {
            DateTime val;
            // The administrator's window always ends at 23:59:59, pairing with 00:00:00 as the
            // start.
            if (IsAdmin()) val = StringSQL.FromSQLDateTime("0001-01-01 23:59:59");
            else val = new DateTime(((TimeSpan)_Profil["workhourend"]).Ticks);
            return new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, val.Hour, val.Minute, val.Second);
        }

        public bool GetProfilWorkDays(DayOfWeek Day)
        {
            if (IsAdmin()) return true;
            // Reads the in-memory array, which reflects unsaved SetProfilWorkDays calls.
            return _Days[(int)Day];
        }

        public bool GetProfilWorkMonths(int Month)
        {
            if (IsAdmin()) return true;
            // The administrator check comes first, so for the administrator any month, even out of
            // range, returns true.
            if (Month < 1 || Month > 12) throw new UEG_Exception(16777378, LoadPack.Translate("Le mois est compris entre 1 et 12"));
            return _Months[Month - 1];
        }

        public Rights GetProfilRights()
        {
            if (IsAdmin()) // Si Administrateur tous les droits
            {
                return new Rights(true);
            }

            // Rights are held as a serialized string in the record and parsed on each call.
            return Rights.FromString((string)_Profil["rights"]);
        }

        public Rights GetOldProfilRights()
        {
            if (IsAdmin()) // Si Administrateur tous les droits
            {
                return new Rights(true);
            }

            // A null old value means the record is being created, so the previous rights are
            // empty.
            if (_Profil.GetOldValue("rights") != null)
                return Rights.FromString((string)_Profil.GetOldValue("rights"));

            // Il s'agit d'une création donc pas de droit avant
            return Rights.FromString("");
        }


        public long? GetNoProfil()
        {
            // Nullable because a new record may not have a number yet.
            return (long?)_Profil["no_profil"];
        }

        public void SetProfilUtilisateur(string Utilisateur)
        {
            // Stored trimmed and lower-cased, so "  Anne " becomes "anne"; a null argument throws
            // before assignment.
            _Profil["utilisateur"] = Utilisateur.Trim().ToLower();
        }

        public void SetProfilStartProg(PluginEntry PluginEntry)
        {
            // Stores the plugin's unique identifier, which GetProfilStartProg resolves back; null
            // stores "", which reads back as null.
            if (PluginEntry != null)
            {
                _Profil["startprog"] = PluginEntry.GetUniqueIdentifier();
            }
            else
            {
                _Profil["startprog"] = "";
            }
        }


        public void SetProfilIcon(Image ImgDefault)
        {
            var strimg = "";
            try
            {
                if (ImgDefault != null)
                {
                    // The image is passed through LoadPack.RetailImg with 128 before encoding.
                    var newimg = LoadPack.RetailImg(ImgDefault, 128);

                    var imgformat = ImageFormat.Jpeg;
                    // GIF, PNG and icon sources keep their own format; every other source is
                    // re-encoded as JPEG.
                    var isgifpngico = (ImgDefault.RawFormat.Guid == ImageFormat.Gif.Guid) || (ImgDefault.RawFormat.Guid == ImageFormat.Png.Guid) || (ImgDefault.RawFormat.Guid == ImageFormat.Icon.Guid);
                    if (isgifpngico) imgformat = ImgDefault.RawFormat;

                    strimg = newimg.ImgToSQL(imgformat).Trim();
                }
            }
            catch
            {
            }

            // A null image or any failure while encoding stores "", which clears the icon.
            _Profil["icon"] = strimg.Trim();
        }


        public void SetProfilTel(string Tel)
        {
            // Like the other contact setters, the value is trimmed and lower-cased.
            _Profil["tel"] = Tel.Trim().ToLower();
        }

        public void SetProfilPoste(string Poste)
        {
            _Profil["poste"] = Poste.Trim().ToLower();
        }

        public void SetProfilEmail(string EMail)
        {
            _Profil["email"] = EMail.Trim().ToLower();
        }

        public void SetProfilXMLFilter(string XMLFilter)
        {
            // The administrator's filter is always forced to empty, whatever is passed.
            if (IsAdmin())
            {
                _Profil["datafilters"] = ""; // Les filtres sont inopérants pour administrateur (Super User)
                return;
            }

            _Profil["datafilters"] = XMLFilter;
        }

        public void SetProfilOutSideAllowed(bool OutSideAllowed)
        {
            // Stores 1 or 0, matching the read in GetProfilOutSideAllowed.
            _Profil["outside_allowed"] = OutSideAllowed ? 1 : 0;
        }

        public void SetProfilTypeProg(TokenKind TokenKind)
        {
            _Profil["type_prog"] = (int)TokenKind;
        }

        public void SetProfilNoSequencePhoto(long? No_Sequencephoto)
        {
            // Both null and 0 are stored as null, so the getter reads either back as 0.
            if (No_Sequencephoto == null)
            {
                _Profil["no_sequencephoto"] = null;
                return;
            }
            if (No_Sequencephoto.Value == 0)
            {
                _Profil["no_sequencephoto"] = null;
                return;
            }
            _Profil["no_sequencephoto"] = No_Sequencephoto;
        }

        public void SetProfilNoMagasin(long No_Magasin)
        {
            _Profil["no_magasin"] = No_Magasin;
        }

        public void SetProfilGroupe(bool Groupe)
        {
            if (IsAdmin()) Groupe = false;
            // Pas d'utilisation du modifydata
            _Profil["flag"] = Groupe ? ((int)_Profil["flag"] & 2147483646) + 1 : (int)_Profil["flag"] & 2147483646;
        }

        public void SetProfilActif(bool Actif)
        {
            // The administrator cannot be made inactive.
            if (IsAdmin()) Actif = true;
            _Profil["work"] = Actif ? 1 : 0;
        }

        public void SetProfilWorkHourStart(DateTime WorkHourStart)
        {
            // For the administrator, the argument is replaced by the full-day start of 00:00:00.
            if (IsAdmin()) WorkHourStart = StringSQL.FromSQLDateTime("0001-01-01 00:00:00");
            _Profil["workhourstart"] = WorkHourStart;
        }

        public void SetProfilWorkHourEnd(DateTime WorkHourEnd)
        {
            if (IsAdmin()) WorkHourEnd = StringSQL.FromSQLDateTime("0001-01-01 23:59:59");
            _Profil["workhourend"] = WorkHourEnd;
        }

        public void SetProfilWorkDays(DayOfWeek Day, bool Actif)
        {
            if (IsAdmin()) Actif = true;

            // Only changes memory; it reaches workstrdays when EvMiseAjourVariable runs.
            _Days[(int)Day] = Actif;
        }

        public void SetProfilWorkMonths(int Month, bool Actif)
        {
            // The range check runs before the administrator override, so an invalid month throws
            // even for the administrator.
            if (Month < 1 || Month > 12) throw new UEG_Exception(16777378, LoadPack.Translate("Le mois est compris entre 1 et 12"));
            if (IsAdmin()) Actif = true;
            _Months[Month - 1] = Actif;
        }

        public void SetProfilRights(Rights Rights)
        {
            if (IsAdmin()) // Si Administrateur tous les droits
            {
                // The administrator always stores full rights, whatever is passed.
                _Profil["rights"] = new Rights(true).SaveToString();
                return;
            }

            _Profil["rights"] = Rights.SaveToString();
        }

        public void SetProfilPassword(string Password)
        {
            Password = Password.Trim();
            // The hash is stored as "_" followed by the hex MD5 of the UTF-8 password; the same
            // format is used in ProfilChangePassword.
            if (Password.Length != 0) // Si mot de passe vide on considère qu'il ne faut pas le changer
                _Profil["password"] = "_" + Md5Hash.HexaHash(Encoding.UTF8.GetBytes(Password));
        }

        public bool IsAdmin()
        {
            // A record with no number yet is never the administrator.
            if (_Profil["no_profil"] == null) return false;
            return ((long)_Profil["no_profil"] == 16384);
        }
        public static MetierProfil LoadFromProfil(ContexteMetier Contexte, string No_Profil, List<PluginMetier> PluginMetiers,
                                                                          IOLicence.IOLicence Licence, ParamsSet Set)
        {
            var newMetier = new MetierProfil(PluginMetiers, Licence, Set);
            // An unparsable number leaves noProfil at 0, so the filter becomes no_profil = 0.
            long.TryParse(No_Profil, out var noProfil);
            newMetier.Load(Contexte, new ChampWhere("profil", $"profil.no_profil = {noProfil}"));
            return newMetier;
        }


        public static MetierProfil CloneFromProfil(ContexteMetier Contexte, string No_Profil, List<PluginMetier> PluginMetiers,
                                                                          IOLicence.IOLicence Licence, ParamsSet Set)
        {
            var newMetier = new MetierProfil(PluginMetiers, Licence, Set);
            long.TryParse(No_Profil, out var noProfil);
            newMetier.Load(Contexte, new ChampWhere("profil", $"profil.no_profil = {noProfil}"));

            // Réinitialisation pour le nouveau
            newMetier.SetProfilEmail("");
            // An empty password is ignored by SetProfilPassword, so the loaded hash is left in
            // place here.
            newMetier.SetProfilPassword("");
            newMetier.SetProfilUtilisateur("");
            newMetier.SetProfilTel("");
            newMetier.SetProfilPoste("");
            // Called after the identity fields are blanked, so the copy starts without the
            // source's name and contact details.
            newMetier.CloneNew();
            return newMetier;
        }

        public override Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            // Deleting the administrator profile throws. Otherwise, the profile row and its
            // params_profil and params_magasin_profil rows are quarantined together.
            if (IsAdmin()) throw new UEG_Exception(33554599);
            var lInstructions = new Instructions
            {
                new InstructionQuarantaine("profil", No_Metier, Quarantaine),
                new InstQuanrantaineWithCondition("params_profil", "no_profil = {0}", Quarantaine, new Field("no_profil", No_Metier)),
                new InstQuanrantaineWithCondition("params_magasin_profil", "no_profil = {0}", Quarantaine, new Field("no_profil", No_Metier))
            };
            return lInstructions;
        }

        [ErreurAttribut("1 : Nom du profil non défini\r\n" +
                        "                         2 : Magasin du profil non défini\r\n" +
                        "                         3 : Type de programme\r\n" +
                        "                         4 : \\/ : ? * < > | dans le nom non supporter\r\n" +
                        "                         5 : Le mots de passe doit être définie")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Codes match the attribute list, and every check runs. Example: user name "a/b" with
            // store 0 gives [2, 4].
            var ListErreur = new List<int>();
            // A null or empty name yields code 1; the character check below also skips null names.
            if (GetProfilUtilisateur() == "" || GetProfilUtilisateur() == null)
                ListErreur.Add(1);
            if (GetProfilNoMagasin() == 0)
                ListErreur.Add(2);
            // Only a negative program type is rejected.
            if (GetProfilTypeProg() < 0)
                ListErreur.Add(3);
            if (GetProfilUtilisateur() != null && (GetProfilUtilisateur().IndexOf('\\') >= 0 ||
                GetProfilUtilisateur().IndexOf('/') >= 0 ||
                GetProfilUtilisateur().IndexOf(':') >= 0 ||
                GetProfilUtilisateur().IndexOf('?') >= 0 ||
                GetProfilUtilisateur().IndexOf('*') >= 0 ||
                GetProfilUtilisateur().IndexOf('>') >= 0 ||
                GetProfilUtilisateur().IndexOf('<') >= 0 ||
                GetProfilUtilisateur().IndexOf('|') >= 0))
                ListErreur.Add(4);

            // A password is required only when creating a record; existing records may keep theirs
            // unchanged.
            if (IsCreation())
            {
                if (_Profil["password"] == null || ((string)_Profil["password"] == ""))
                    ListErreur.Add(5);
            }

            return ListErreur;
        }

        /// <summary>
        /// Works on the profile number alone, without loading the record, and sends the update
        /// through the replicator silently at priority level.
        /// </summary>
        public static void ProfilChangePassword(ContexteMetier ContexteMetier, string new_password, string No_Profil)
        {
            var Fields = new Fields();
            new_password = new_password.Trim();
            // A blank new password leaves Fields empty, but the update instruction is still built
            // and sent.
            if (new_password.Length != 0) // Si mot de passe vide on considère qu'il ne faut pas le changer
                Fields.Add(new Field("password", "_" + Md5Hash.HexaHash(Encoding.UTF8.GetBytes(new_password))));

            var Instructions = new Instructions();
            Instructions.Add(new InsUpdateMagic("profil", Fields, No_Profil));
            ContexteMetier.SendToReplicateur(Instructions, Constantes.RepPriorities.Prioritaire, Constantes.JobTypes.ExecSILENT);
        }
        //*****************************
        //* Classe des référence
        //*****************************
        class Ref_Profil : TRefTable
        {
            /// <summary>
            /// Reference table that supplies the defaults for a new profile.
            /// </summary>
            public Ref_Profil() : base("profil")
            {
                EvConstruction += (sender, e) =>
                {
                    // The quarantaine field is forced to read-only.
                    e.Parent.Comportement.Force(RepCommon.TypeRW.LECTURE, "quarantaine");
                    // Defaults: working hours 08:00:00 to 21:59:59, every day and month in the
                    // serializer's comma format, full rights, flag 0 and work 0, so a new profile
                    // starts inactive.
                    e.Parent.SetLecture("workhourstart", StringSQL.FromSQLDateTime("08:00:00"));
                    e.Parent.SetLecture("workhourend", StringSQL.FromSQLDateTime("21:59:59"));
                    e.Parent.SetLecture("workstrdays", ",0,1,2,3,4,5,6,");
                    e.Parent.SetLecture("workstrmonths", ",1,2,3,4,5,6,7,8,9,10,11,12,");
                    e.Parent.SetLecture("rights", new Rights(true).SaveToString());
                    e.Parent.SetLecture("flag", 0);
                    e.Parent.SetLecture("work", 0);
                };
            }
        }

        private class Profil : TClassTable
        {
            public Profil(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier) : base(Parent, new Ref_Profil(), ContexteCMetier)
            {
            }

            /// <summary>
            /// Adds an InsRevUser instruction, keyed by no_profil, after the base write
            /// instructions, but only when the user name was modified.
            /// </summary>
            protected override List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
            {
                var Instructions = new List<Instruction>();
                Instructions.AddRange(base.ConstructionWrite(Fields, ref Pos));
                if (GetIsModifDonnee("utilisateur"))
                    Instructions.Add(new InsRevUser(Fields.ReturnObject("no_profil")));
                return Instructions;
            }
        }
    }
}
