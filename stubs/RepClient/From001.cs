// Additions for 001 to the replacement of the product's RepClient library: the signed-in profile's rights (read from profil) and the service's licence (none).
using System.Data;
using System.IO;
using IOLicence;
using RepClient.RepMessaging;

namespace RepClient
{
    public partial class RepStream
    {
        private RepConnectedUser _RightsUser;
        private Rights _CurrentRights = new Rights(false);

        /// <summary>Licence du service : aucune.</summary>
        public IOLicence.IOLicence CurrentLicence { get { return IOLicence.IOLicence.Aucune; } }

        /// <summary>Droits du profil identifié (colonne rights de profil), lus une fois par identification ; aucun hors connexion.</summary>
        public Rights CurrentRights
        {
            get
            {
                RepConnectedUser u = CurrentUser;
                if (u == null) return new Rights(false);
                if (u != _RightsUser)
                {
                    DataTable t = Select(new TemplateObjet.ProgressTraitment(), "SELECT rights FROM profil WHERE no_profil = @p0", long.Parse(u.No_Profil));
                    _CurrentRights = Rights.FromString(t.Rows.Count > 0 ? t.Rows[0][0].ToString() : "", false);
                    _RightsUser = u;
                }
                return _CurrentRights;
            }
        }
    }

    /// <summary>Codes de réponse du service.</summary>
    public static partial class GlobalEnum
    {
        public static partial class Answer
        {
            public const int Ok = 0;
            /// <summary>Le profil n'a pas le droit demandé.</summary>
            public const int Refused = 10;
            public const int NonIdentifie = 11;
            public const int Erreur = 12;
        }
    }
}
