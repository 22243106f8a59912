// Additions for 010 to the replacement of the product's piu_Systeme library: the planned update of the client (internaldatas 'RENSAREN_UPDATE').
using System;
using TemplateObjet;

namespace piu_Systeme.Parametre
{
    /// <summary>Mise à jour des postes clients demandée : version voulue et date prévue (DateTime.MaxValue : dès que possible).</summary>
    [Serializable]
    public partial class ParamMajRensaren : SerializableXml<ParamMajRensaren>
    {
        public string VersionWanted = "";
        public DateTime DateWanted = DateTime.MaxValue;
    }
}

namespace piu_Systeme.Parametre
{
    using TemplateObjet.ParamsControl;

    /// <summary>Paramètres d'un magasin et d'un profil : les valeurs par défaut des paramètres que les plug-ins déclarent (Set), puis celles que la base garde.</summary>
    public partial class MetierParametre
    {
        /// <summary>Lieux de paramètres pris en compte.</summary>
        public partial class ParamLocationParam
        {
            public readonly ParamLocation[] Locations;
            public ParamLocationParam(params ParamLocation[] Locations) { this.Locations = Locations ?? new ParamLocation[0]; }
        }

        /// <summary>Paramètres par défaut du jeu Set (Defaut : avant toute connexion, aucune ligne n'est lue).</summary>
        public static global::Parametre.ParamsUser CreateFromMagasinProfil(bool Defaut, IOLicence.IOLicence Licence, ParamsSet Set, ParamLocationParam Locations, string No_Magasin, string No_Profil)
        {
            global::Parametre.ParamsUser P = new global::Parametre.ParamsUser { No_Profil = No_Profil ?? "" };
            foreach (Param p in Set.Params)
                if (p.Defaut != null) P.Valeurs[p.Name] = p.Defaut;
            return P;
        }

        /// <summary>Paramètres de tous les lieux pour le magasin et le profil identifiés, lus dans la base du contexte (nom de l'utilisateur du contexte).</summary>
        public static global::Parametre.ParamsUser LoadFromAllMagasinProfil(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsSet Set, string No_Magasin, string No_Profil)
        {
            MetierParametre P = LoadFromAllMagasinProfil(Contexte.Pool, Licence, Set, No_Magasin, No_Profil);
            P.Username = Contexte.UserParams == null ? "" : Contexte.UserParams.Username;
            return P;
        }
    }
}
