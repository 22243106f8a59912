namespace Parametrage.Jumelage.Configurations
{
    /// <summary>
    /// Représente la base de la configuration d'un afficheur
    /// </summary>
    interface IAppConfigurator
    {
        /// <summary>
        /// Charger la configuration d'un afficheur
        /// </summary>
        /// <param name="configuration">Configuration en string</param>
        void LoadConfiguration(string configuration);

        /// <summary>
        /// Sauvegarde la configuration de l'afficheur
        /// </summary>
        string SaveConfiguration();
    }
}
