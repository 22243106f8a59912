/*
 * Holds the client's state and save behaviour: the table fields, the card list and the options
 * read during checks and saves. The constructor hooks two events: after a load it reloads the
 * member's cards, and after a save, before commit, it creates or re-saves cards and, if postal
 * code or town changed, calls Localisation. Sauvegarde also posts through FidelisaApi when that
 * integration is enabled and the record was not itself imported. Localisation inserts a geolocated
 * code_postal row for unknown postal code and town pairs, caching country data in static
 * dictionaries.
 */
using LoadResources;
using System;
using System.Resources;

namespace torbeZo
{
    using System.Collections.Generic;
    using RepCommon;
    using RepGestionBase;
    using RepMetier;
    using RepMetier.TBase;

    public partial class MetierClient : CMetier
    {
        /// <summary>
        /// Bounds for the date parts checked by ListCheckData; a zero part is never checked.
        /// </summary>
        public const int MaxDay = 31;
        public const int MaxMonth = 12;
        public const int MinYear = 1850;
        
        /// <summary>
        /// Copied onto every card saved with the client; when true, Sauvegarde skips the
        /// FidelisaApi post.
        /// </summary>
        public bool ImportFidelisa = false;

        /// <summary>
        /// Per-process caches keyed by no_pays, shared by all instances. Localisation fills both
        /// dictionaries together and reads _paysNom only after _paysCodeIso holds the key.
        /// </summary>
        private static Dictionary<long, string> _paysCodeIso = new Dictionary<long,string>();
        private static Dictionary<long, string> _paysNom = new Dictionary<long,string>();

        private TClassTable _FamilleClient;
        private TClassTable _Membre;

        /// <summary>
        /// Filled by the after-load handler or ADDCarte, and saved by the before-commit handler.
        /// </summary>
        private List<MetierCarteClient> _ListMetierCarteClient = new List<MetierCarteClient>();

        private bool IsTypeInsWriteUI = false;

        /// <summary>
        /// Chooses, in ListCheckData, between marking bad phones with "?!" (true) and reporting
        /// codes 13 to 16.
        /// </summary>
        public bool ForceInsertionPhone = true;

        private MetierClient()
        {
            // New clients default to chef.
            SetMembreChef(true);
            this.EvApresLoad += (sender, e) =>
            {
                List<long> cartes = e.ContexteMetier.SqlQueryListInt64(string.Format("SELECT no_carte FROM carte WHERE no_membre = {0}", this.GetMembreNoMembre()));
                // The list is cleared first so that a reload does not double it.
                this._ListMetierCarteClient.Clear();

                foreach (long carte_no in cartes)
                {
                    this.ADDCarte(MetierCarteClient.LoadFromCarteClient(e.ContexteMetier, carte_no));
                }
            };

            this.EvApresSauvegardeAvantCommit += (sender, e) =>
            {
                // When _Membre.IsPrimaryKey is false, a member without cards gets one built from
                // no_type_carte, code_barre and n_point. The (long) cast needs no_type_carte,
                // which ListCheckData reports as code 6 when missing.
                if (this._Membre.IsPrimaryKey == false)
                {
                    if (this._ListMetierCarteClient.Count == 0)
                    {
                        MetierCarteClient mcc = new MetierCarteClient();
                        mcc.ImportFidelisa = this.ImportFidelisa;
                        mcc.SetCarteClientDateEmit(DateTime.Now);
                        mcc.SetCarteClientNoTypeCarte(e.ContexteMetier, (long)this._Membre["no_type_carte"]);
                        mcc.SetCarteClientNoMembre(this._Membre.GetMagicField("no_membre"));

                        if (this._FamilleClient["code_barre"] != null)
                        {
                            mcc.SetCode((string)this._FamilleClient["code_barre"]);
                        }

                        if (this._FamilleClient["n_point"] != null)
                        {
                            mcc.SetCarteClientNPoint((int)this._FamilleClient["n_point"]);
                        }

                        mcc.Sauvegarde(e.ContexteMetier, false);
                    }
                    else
                    {
                        // Existing cards are re-saved with the member number and the import flag.
                        foreach (MetierCarteClient mcc in this._ListMetierCarteClient)
                        {
                            mcc.ImportFidelisa = this.ImportFidelisa;
                            mcc.SetCarteClientNoMembre(this._Membre.GetMagicField("no_membre"));
                            mcc.Sauvegarde(e.ContexteMetier, false);
                        }
                    }
                }
                else if (this._FamilleClient["n_point"] != null)
                {
                    // Otherwise only the points count is pushed, and only to the card returned by
                    // GetCarteNoCarte, which throws if the member has no card.
                    MetierCarteClient carte = MetierCarteClient.LoadFromCarteClient(e.ContexteMetier, this.GetCarteNoCarte());
                    carte.SetCarteClientNPoint((int)this._FamilleClient["n_point"]);
                    carte.ImportFidelisa = this.ImportFidelisa;
                    carte.Sauvegarde(e.ContexteMetier, false);
                }

                // Geolocation runs only when both postal code and town are set and at least one of
                // them was modified.
                if (this.GetAdressesCodePostal() != "" && this.GetAdressesVille() != "")
                {
                    if (this._FamilleClient.GetTable("adresses").IsGetModificationChamp("code_postal") || this._FamilleClient.GetTable("adresses").IsGetModificationChamp("ville"))
                        Localisation(e.ContexteMetier, this.GetAdressesVille(), this.GetAdressesCodePostal(), this.GetAdressesNoPays());
                }
            };
        }

        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            if (ralrifen_Systeme.Utilitaire.FidelisaApi.IsFidelisa(ContexteMetier.UserParams) && !this.ImportFidelisa)
            {
                // On this path the record is always saved with reload, whatever the Reload
                // argument, and the member number is then posted; .Value throws if that number is
                // null.
                base.Sauvegarde(ContexteMetier, true);
                new ralrifen_Systeme.Utilitaire.FidelisaApi(ContexteMetier, true).PostClient(ContexteMetier, this.GetMembreNoMembre().Value);
            }
            else
            {
                base.Sauvegarde(ContexteMetier, Reload);
            }
        }

        public void ADDCarte(MetierCarteClient MetierCarteClient)
        {
            this._ListMetierCarteClient.Add(MetierCarteClient);
        }

        public List<MetierCarteClient> GetCartes()
        {
            // Returns the internal list itself, so cards added by the caller are saved with the
            // client.
            return this._ListMetierCarteClient;
        }

        private MetierClient(long no_membre, long? no_adresse_existant = null) : this()
        {
            // Set before NewMetier so that NewClass builds the tables in UI insert mode; no_membre
            // and no_adresses are written afterwards into the new rows.
            IsTypeInsWriteUI = true;
            NewMetier();
            _Membre["no_membre"] = no_membre;

            if (no_adresse_existant != null)
                _FamilleClient.GetTable("adresses")["no_adresses"] = no_adresse_existant.Value;
        }

        public override string RetourRef()
        {
            // Returns the first membre row's number, or "" when there is none.
            foreach (TClassTable Membre in _FamilleClient.GetTable("membre"))
            {
                return Membre["no_membre"].ToString();
            }
            return "";
        }

        public override RepGestionBase.Replication.Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            RepGestionBase.Replication.Instructions Instructions = new RepGestionBase.Replication.Instructions();
            // Deletion is expressed as a quarantine instruction on membre with the given mode, not
            // as a row delete.
            Instructions.Add(new RepGestionBase.Replication.InstructionQuarantaine("membre", No_Metier, Quarantaine));
            return Instructions;
        }

        public static void Localisation(ContexteMetier ContexteMetier, string ville, string code_postal, long no_pays)
        {
            string Select = string.Format("SELECT no_code_postal FROM code_postal as cp WHERE code_poste ='{0}' AND ville='{1}'", StringSQL.AddSlash(code_postal), StringSQL.AddSlash(ville));

            // Nothing happens when code_postal already has a row with this postal code and town,
            // compared exactly as given.
            if (((long?)ContexteMetier.SQLReader(Select)).HasValue == false)
            {
                RepGestionBase.Replication.InstructionInsert InsertCodePostal = null;
                string CodeIso = "";

                // Pour ne pas solliciter trop le metiercommun
                // on recupere les infos une seule fois avec les données en cache
                if (_paysCodeIso.ContainsKey(no_pays) == false)
                {
                    string sqlCodeIso = string.Format("SELECT codeiso FROM pays WHERE no_pays= {0}", no_pays);
                    string sqlPaysNom = string.Format("SELECT pays FROM pays WHERE no_pays= {0}", no_pays);

                    CodeIso = (string)ContexteMetier.SQLReader(sqlCodeIso);
                    _paysNom.Add(no_pays, (string)ContexteMetier.SQLReader(sqlPaysNom));
                    _paysCodeIso.Add(no_pays, CodeIso);
                } 
                else
                {
                    CodeIso = _paysCodeIso[no_pays];
                }

                // Codes longer than 4 characters are cut to the two characters starting at index 3
                // and lowercased, so a 6-character code keeps its fourth and fifth characters;
                // shorter codes are used unchanged.
                if (CodeIso.Length > 4)
                {
                    CodeIso = CodeIso.Substring(3, 2).ToLower();
                }

                // An empty code skips geolocation, and any exception during lookup or insert is
                // swallowed, so the client save is not affected.
                if (CodeIso != "")
                {
                    try
                    {
                        GeoLocalisation geoloc = new GeoLocalisation(code_postal, ville, _paysNom[no_pays], CodeIso);
                        Localisation config = geoloc.LocaliseVille(ContexteMetier);

                        RepGestionBase.Replication.Fields fieldsCodePostal = new RepGestionBase.Replication.Fields();
                        // The row is inserted with lowercase postal code and town, bureau false,
                        // and the latitude and longitude returned by LocaliseVille.
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("code_poste", code_postal.ToLower()));
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("ville", ville.ToLower()));
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("lat", config.lat));
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("lng", config.lng));
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("bureau", false));
                        fieldsCodePostal.Add(new RepGestionBase.Replication.Field("no_pays", no_pays));
                        InsertCodePostal = new RepGestionBase.Replication.InsInsertMagic("code_postal", fieldsCodePostal);

                        // envoi de la commande au réplicateur
                        ContexteMetier.SendToReplicateur(InsertCodePostal, Constantes.RepPriorities.BackgroundNormal, Constantes.JobTypes.Insert);
                    }
                    catch
                    {
                        // probleme pour localiser
                    }
                }

            }
        }
    }
}
