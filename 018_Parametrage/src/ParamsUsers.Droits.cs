namespace Parametrage
{
    using IOLicence;
    using ParamsControl = TemplateObjet.ParamsControl;

    public partial class ParamsUsers
    {
        /// <summary>
        /// Droit de modifier le paramètre : ceux de l'utilisateur (profil, poste, fichier local) sont toujours
        /// modifiables ; ceux du magasin, du service ou de la base demandent le droit d'administration.
        /// </summary>
        private bool HasRight(ParamsControl.Param Param)
        {
            switch (Param.SaveMethod)
            {
                case ParamsControl.ParamLocation.Profil:
                case ParamsControl.ParamLocation.LocalUser:
                case ParamsControl.ParamLocation.Xml:
                    return true;
                default:
                    Rights Droits = PlugIns.PluginManager.DefaultManager.CurrentRights;
                    return Droits != null && Droits.ContainsAll(CSTRights.Right_Admin_System);
            }
        }
    }
}
