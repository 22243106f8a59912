// Additions for 001 to the stand-in of the replication service: a supervisor's password and right checked for another user's action (DemandePW).
using System;
using System.Data;
using IOLicence;
using LoadResources;
using NetworkLayer.Comm;
using TemplateObjet;

namespace RepDaemon
{
    /// <summary>
    /// userok "no_profil md5(mot de passe) droit" : réponse 0 si le profil a ce mot de passe et ce droit,
    /// Refuse s'il n'a pas le droit, Erreur si le profil ou le mot de passe ne va pas.
    /// </summary>
    public partial class RepQueryUserOk : RepQuery
    {
        public RepQueryUserOk(RepDaemon daemon) : base(daemon, "userok", true) { }

        protected override string Run(VNWSlot slot, RepSlotContext context, ProgressTraitment tt, string data)
        {
            string[] a = (data ?? "").Split(' ');
            long noProfil;
            long droit;
            if (a.Length != 3 || !long.TryParse(a[0], out noProfil) || !long.TryParse(a[2], out droit))
                throw new ArgumentException(LoadPack.Translate("Demande d'autorisation mal formée"));
            IDbConnection cnx = Daemon.SqlPool.GetConnection(tt);
            try
            {
                using (IDbCommand cmd = RepGestionBase.Replication.Instruction._Command(cnx, "SELECT password, rights FROM profil WHERE no_profil = @p0 AND quarantaine = 0", noProfil))
                {
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        if (!r.Read() || !string.Equals(r.GetValue(0).ToString(), "_" + a[1], StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException(LoadPack.Translate("Utilisateur ou mot de passe incorrect"));
                        if (!Rights.FromString(r.GetValue(1).ToString(), false).ContainsAll((CSTRights)droit))
                            throw new UnauthorizedAccessException(LoadPack.Translate("Ce profil n'a pas le droit demandé"));
                    }
                }
            }
            finally { Daemon.SqlPool.Delock(cnx); }
            return noProfil.ToString();
        }
    }
}
