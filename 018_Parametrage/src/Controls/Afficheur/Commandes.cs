/*
 * XML-serializable container for the ordered list of display commands. Two factories each return a
 * set holding a single command, with its text translated through the resource pack.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TemplateObjet.ParamsControl.TypeParametre;
using TemplateObjet;

namespace Parametrage.Controls.Afficheur
{
    [Serializable]
    [TypeConverter(typeof(TypeConverterXml<Commandes>))]
    public class Commandes : SerializableXml<Commandes>
    {
        public List<CommandeAffichage> CommandeAffichages = new List<CommandeAffichage>();

        public static Commandes Default()
        {
            // The collection initializer adds to the list already created by the field
            // initializer, so index 0 is the only entry.
            var r = new Commandes { CommandeAffichages = { new CommandeAffichage() } };
            r.CommandeAffichages[0].Text = LoadResources.LoadPack.Translate("Test Afficheur");
            return r;
        }


        /// <summary>
        /// End preset: the same single command, but display type 1 is set to DDroit, scroll 1 drops
        /// from 1000 to 250, Temps is enabled and Delay falls from 10000 to 3000.
        /// </summary>
        public static Commandes DefaultFin()
        {
            var r = new Commandes { CommandeAffichages = { new CommandeAffichage() } };
            r.CommandeAffichages[0].Text = LoadResources.LoadPack.Translate("Merci de votre visite");
            r.CommandeAffichages[0].TypeAffichage1 = TypeAffichage.DDroit;
            r.CommandeAffichages[0].Defilement1 = 250;
            r.CommandeAffichages[0].Temps = true;
            r.CommandeAffichages[0].Delay = 3000;
            return r;
        }

    }
}
