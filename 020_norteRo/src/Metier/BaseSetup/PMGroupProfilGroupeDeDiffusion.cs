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
    /// <summary>Permet de récupérer du setup directement la liste de tous groupe de diffusion</summary>
    public class PMGroupProfilGroupeDeDiffusion : PMGroupProfil
    {
        ///<summary>Récupére tous les groupe de profil de type groupe de diffusion</summary>
        public PMGroupProfilGroupeDeDiffusion() : base(TypeGroupProfil.GroupeDeDiffusion) { }
    }
}
