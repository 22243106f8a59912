// Replaces the product's piu_Historique library (not in this repository): the arguments of the history cron task.
using System.ComponentModel;

namespace piu_Historique
{
    /// <summary>Niveau de détail minimum des historiques récoltés.</summary>
    public enum TypeDeRecolte
    {
        [Description("Modèle")]
        Modele = 0,
        [Description("Critère")]
        Critere = 1,
        [Description("Taille")]
        Taille = 2,
    }

    /// <summary>Arguments de la tâche des historiques, enregistrés en XML.</summary>
    public partial class CronArgsHistorique : TemplateObjet.SerializableXml<CronArgsHistorique>
    {
        public TypeDeRecolte TypeDeRecolte = TypeDeRecolte.Modele;
        /// <summary>Les données sont aussi enregistrées au niveau des modèles permanents.</summary>
        public bool HPermanent;
    }
}
