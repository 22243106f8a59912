using TemplateObjet;
using RepCommon.Constantes;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using Npgsql;
using logger;
using LoadResources;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>Permet de récupérer du setup directement la liste de tous groupe de droit</summary>
    public class PMGroupProfilGroupeDeDroit : PMGroupProfil
    {
        ///<summary>Récupére tous les groupe de profil de type groupe de droit</summary>
        public PMGroupProfilGroupeDeDroit() : base(TypeGroupProfil.GroupeDeDroit) { }
    }
}
