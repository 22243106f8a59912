// Additions for 018 to the stand-in of the replication service: the import of a replication schema (importschrep), the confirmation of an external application's pairing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using LoadResources;
using NetworkLayer.Comm;
using RepClient.Utilitaires;
using TemplateObjet;
using WebServiceCore.API;
using static RepClient.Utilitaires.ExpSchema;
using Cmd = RepGestionBase.Replication.Instruction;

namespace RepDaemon
{
    /// <summary>
    /// importschrep "ExportSchema XML" : le schéma de la réplication d'un fichier d'export écrit dans la base, en une transaction, selon ses choix :
    /// sociétés, monnaies, magasins et groupes de magasins ; profils, groupes de profils et paramètres ; services et leurs tâches planifiées.
    /// Les profils (services) absents du fichier sont mis en quarantaine si DelProfils (DelServices). Réservé au profil superviseur (16384).
    /// </summary>
    public partial class RepQueryImportSchema : RepQuery
    {
        public RepQueryImportSchema(RepDaemon daemon) : base(daemon, "importschrep", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            if (context.NoProfil != "16384") throw new UnauthorizedAccessException(LoadPack.Translate("Seul le profil superviseur importe un schéma de réplication"));
            ExportSchema S = ExportSchema.LoadFromXMLWithError(data);
            IDbConnection cnx = Daemon.SqlPool.GetConnection(tt);
            try
            {
                using (IDbTransaction tx = cnx.BeginTransaction())
                {
                    if (S.traiterMagasins)
                    {
                        foreach (ExpSchemaSociete s in S.Societes)
                            _Ecrit(cnx, "societe", "no_societe", "no_societe:b no_pays:b no_sequencephoto:b nom adresse1 adresse2 adresse3 code_postal ville tel1 fax date_exercice:t siret ordrecheque mail1 web1",
                                s.No_societe, s.No_pays, s.No_sequencephoto, s.Nom, s.Adresse1, s.Adresse2, s.Adresse3, s.Code_postal, s.Ville, s.Tel, s.Fax, s.Date_exercice, s.Siret, s.Ordrecheque, s.Mail, s.Web);
                        foreach (ExpSchemaMonnaie m in S.Monnaies)
                            _Ecrit(cnx, "monnaies", "no_monnaies", "no_monnaies:b nom symbole code_int flag:i", m.no_monnaie, m.nom, m.symbole, m.code_int, m.flag);
                        foreach (ExpSchemaMagasin m in S.Magasins)
                            _Ecrit(cnx, "magasin", "no_magasin", "no_magasin:b code_magasin:i no_societe:b no_pays:b no_monnaies:b no_double_monnaie:b nom adresse1 adresse2 adresse3 code_postal ville tel1 tel2 tel3 fax mail1 web1 flag:i code_depot:b jourouverture:i",
                                m.No_magasin, m.Code_Magasin, m.No_societe, m.No_pays, m.No_monnaies, m.No_double_monnaie, m.Nom, m.Adresse1, m.Adresse2, m.Adresse3, m.Code_postal, m.Ville, m.Tel1, m.Tel2, m.Tel3, m.Fax, m.Mail, m.Web, m.Flag, m.Code_depot, m.JourOuverture);
                        foreach (ExpSchemaGroupeMagasins g in S.GroupesMagasins)
                        {
                            _Ecrit(cnx, "groupe_magasins", "no_groupe_magasins", "no_groupe_magasins:b libelle", g.No_Groupe_Magasins, g.Libelle);
                            foreach (int code in g.Magasins)
                                _Execute(cnx, "INSERT INTO magasin_groupe (no_groupe_magasins, no_magasin) SELECT @p0, no_magasin FROM magasin WHERE code_magasin = @p1 ON CONFLICT DO NOTHING", long.Parse(g.No_Groupe_Magasins), code);
                        }
                    }
                    if (S.traiterProfils)
                    {
                        foreach (ExpSchemaProfil p in S.Profils)
                            _Ecrit(cnx, "profil", "no_profil", "no_profil:b no_sequencephoto:b no_magasin:b utilisateur password type_prog:i sqlpoint rights startprog icon flag:i datafilters tel poste email work:i workhourstart:h workhourend:h workstrdays workstrmonths outside_allowed:i",
                                p.No_profil, p.No_sequencephoto, p.No_magasin, p.Utilisateur, p.Password, p.Type_prog, p.Sqlpoint, p.Rights, p.Startprog, p.Icon, p.Flag, p.Datafilters, p.Tel, p.Poste, p.Mail, p.Work, p.Workhourstart, p.Workhourend, p.Workstrdays, p.Workstrmonths, p.Outsideallowed);
                        if (S.DelProfils)
                            _Execute(cnx, "UPDATE profil SET quarantaine = 1 WHERE no_profil <> ALL(@p0) AND no_profil <> 16384", _Numeros(S.Profils, p => p.No_profil));
                        foreach (ExpSchemaGroupeProfils g in S.GroupeProfil)
                            _Ecrit(cnx, "groupe_profils", "no_groupe_profils", "no_groupe_profils:b groupname rights", g.no_groupe_profils, g.groupname, g.rights);
                        foreach (ExpSchemaGroupeProfilsComposition c in S.GroupeProfilsCompositions)
                            _Execute(cnx, "INSERT INTO groupe_profils_composition (no_groupe_profils, no_profil, actif) SELECT g.no_groupe_profils, p.no_profil, @p2 FROM groupe_profils g, profil p WHERE g.groupname = @p0 AND p.utilisateur = @p1 ON CONFLICT (no_groupe_profils, no_profil) DO UPDATE SET actif = EXCLUDED.actif", c.groupname, c.profils, c.actif);
                        foreach (ExpSchemaParamBase p in S.ParamsBase)
                            _Ecrit(cnx, "params_base", "no_params_base", "no_params_base:b params_key params_value flag:i", p.No_ParamsBase, p.Params_key, p.Params_value, p.Flag);
                        foreach (ExpSchemaParamMagasin p in S.ParamsMagasin)
                            _Ecrit(cnx, "params_magasin", "no_params_magasin", "no_params_magasin:b no_magasin:b params_key params_value flag:i", p.No_params_magasin, p.No_magasin, p.Params_key, p.Params_value, p.Flag);
                        foreach (ExpSchemaParamMagasinProfil p in S.ParamsMagasinProfil)
                            _Ecrit(cnx, "params_magasin_profil", "no_params_magasin_profil", "no_params_magasin_profil:b no_magasin:b no_profil:b params_key params_value flag:i", p.No_params_magasin_profil, p.No_magasin, p.No_profil, p.Params_key, p.Params_value, p.Flag);
                        foreach (ExpSchemaParamProfil p in S.ParamsProfil)
                            _Ecrit(cnx, "params_profil", "no_params_profil", "no_params_profil:b no_profil:b params_key params_value flag:i", p.No_params_profil, p.No_profil, p.Params_key, p.Params_value, p.Flag);
                    }
                    if (S.traiterServices)
                    {
                        foreach (ExpSchemaRep r in S.Services)
                        {
                            _Ecrit(cnx, "rep_replicateur", "no_rep_replicateur", "no_rep_replicateur:b no_magasin:b no_replicateur_maitre:b url port:i complete_name pem_certificate repconf extraconf no_groupe_magasins:b action:i",
                                r.No_Rep_Replicateur, r.No_Magasin, r.No_Replicateur_Maitre, r.URL, r.Port, r.CompleteName, r.PEMCertificate, r.RepConf, r.ExtraConf, r.No_Groupe_Magasins, r.Action);
                            _Execute(cnx, "DELETE FROM crontab WHERE no_rep_replicateur = @p0", long.Parse(r.No_Rep_Replicateur));
                            foreach (ExpSchemaCronTab c in r.ListesCronTab)
                                _Execute(cnx, "INSERT INTO crontab (no_rep_replicateur, libelle, no_profil, minutes, heures, jom, mois, annee, jos, operation, args, options, lastexecution, nextexecution) SELECT @p0, @p1, (SELECT no_profil FROM profil WHERE utilisateur = @p2), @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13",
                                    long.Parse(r.No_Rep_Replicateur), c.Libelle ?? "", c.User ?? "", c.Minutes ?? "*", c.Heures ?? "*", c.Jom ?? "*", c.Mois ?? "*", c.Annee ?? "*", c.Jos ?? "*", c.Operation ?? "", c.Args ?? "", c.Options ?? "", _Date(c.Lastexecution), _Date(c.Nextexecution));
                        }
                        if (S.DelServices)
                            _Execute(cnx, "UPDATE rep_replicateur SET quarantaine = 1 WHERE no_rep_replicateur <> ALL(@p0)", _Numeros(S.Services, r => r.No_Rep_Replicateur));
                    }
                    tx.Commit();
                }
            }
            finally { Daemon.SqlPool.Delock(cnx); }
            tt.Logs.Info(LoadPack.StringFormat("Schéma de réplication importé par {0}", context.Utilisateur));
            return "";
        }

        /// <summary>Ecrit la ligne de Table dont Cle est la première colonne (insérée ou mise à jour). Colonnes : "nom[:type]" (b bigint, i integer, t date, h heure, sinon texte).</summary>
        private static void _Ecrit(IDbConnection cnx, string Table, string Cle, string Colonnes, params object[] Valeurs)
        {
            string[] C = Colonnes.Split(' ');
            List<string> Noms = new List<string>(), Params = new List<string>(), Maj = new List<string>();
            object[] V = new object[C.Length];
            for (int i = 0; i < C.Length; i++)
            {
                string[] c = C[i].Split(':');
                string T = c.Length > 1 ? c[1] : "";
                object v = Valeurs[i];
                string s = v as string;
                V[i] = v == null || (s != null && s == "" && T != "") ? (object)DBNull.Value
                    : T == "b" ? Convert.ToInt64(v, CultureInfo.InvariantCulture) : T == "i" ? Convert.ToInt32(v, CultureInfo.InvariantCulture)
                    : T == "h" ? (object)((DateTime)v).TimeOfDay : T == "t" ? _Date((DateTime)v) : v is string ? v : Convert.ToString(v, CultureInfo.InvariantCulture);
                Noms.Add(c[0]);
                Params.Add("@p" + i);
                if (c[0] != Cle) Maj.Add(c[0] + " = EXCLUDED." + c[0]);
            }
            _Execute(cnx, "INSERT INTO " + Table + " (" + string.Join(", ", Noms) + ", quarantaine) VALUES (" + string.Join(", ", Params) + ", 0) ON CONFLICT (" + Cle + ") DO UPDATE SET " + string.Join(", ", Maj) + ", quarantaine = 0", V);
        }

        private static object _Date(DateTime D) { return D == DateTime.MinValue ? (object)DBNull.Value : D; }

        private static long[] _Numeros<T>(IEnumerable<T> Lignes, Func<T, string> No)
        {
            List<long> L = new List<long>();
            foreach (T l in Lignes) L.Add(long.Parse(No(l)));
            return L.ToArray();
        }

        private static void _Execute(IDbConnection cnx, string Sql, params object[] Valeurs)
        {
            using (IDbCommand c = Cmd._Command(cnx, Sql, Valeurs)) c.ExecuteNonQuery();
        }
    }
}

namespace RepGestionBase.API
{
    /// <summary>Contrôle d'accès du service : jumelage des applications externes (app_externe) avec un profil.</summary>
    public class ACL : IPHCAPI
    {
        /// <summary>Confirme le jumelage en attente de l'application (identifiant, code PIN affiché) avec le profil noProfil : elle est autorisée.</summary>
        [PHCAPI("id")]
        public bool ConfirmExternalApplicationBind(HttpComponentAPIManager api, string applicationGUID, string pinCode, string noProfil)
        {
            IDbConnection cnx = api.Service.SqlPool.GetConnection(new ProgressTraitment());
            try
            {
                using (IDbCommand c = Cmd._Command(cnx, "UPDATE app_externe SET status = 2, no_profil = @p2, association_date = now() WHERE guid = @p0 AND code_pin = @p1 AND status = 1 AND quarantaine = 0",
                    applicationGUID, int.Parse(pinCode), long.Parse(noProfil)))
                {
                    if (c.ExecuteNonQuery() == 0)
                        throw new InvalidOperationException(LoadPack.Translate("Aucune application en attente de jumelage ne répond à ce code"));
                }
            }
            finally { api.Service.SqlPool.Delock(cnx); }
            return true;
        }
    }
}
