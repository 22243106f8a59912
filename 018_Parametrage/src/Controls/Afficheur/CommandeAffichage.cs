/*
 * Plain data record for one display command. It holds two display types, each with a blink flag
 * and its own scroll and on/off values, plus a line-management type, the text and a delay. Every
 * numeric field defaults to 1000 except Delay, which defaults to 10000.
 */
using TemplateObjet;

namespace Parametrage.Controls.Afficheur
{
    public class CommandeAffichage
    {
        public TypeAffichage TypeAffichage1;

        public bool Clignotement1;

        public TypeAffichage TypeAffichage2;

        public bool Clignotement2;

        public bool Temps;

        public TypeGestionLigne TypeGestionLigne;

        public string Text = "";

        public int Defilement1 = 1000;

        public int CliOn1 = 1000;

        public int CliOff1 = 1000;

        public int Defilement2 = 1000;

        public int CliOn2 = 1000;

        public int CliOff2 = 1000;

        public int Delay = 10000;

        public int DefilementGestion = 1000;
    }
}
