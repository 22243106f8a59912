// Additions for 007 to the replacement of the product's AvForm library: a mark on a control with no message or with a coded error, the help
// codes of such marks, windows opened and found by their type.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>Codes d'aide des marques posées sur les zones de saisie.</summary>
    public enum AppHotPointInfo { aideTitreSite = 150994945 }

    public partial class VCtrlHotSpot
    {
        /// <summary>Marque la zone comme à corriger, sans message.</summary>
        public VCtrlHotSpot(Control Control) : this(Control, LoadResources.LoadPack.Translate("Valeur incorrecte")) { }

        /// <summary>Marque la zone avec l'erreur codée.</summary>
        public VCtrlHotSpot(Control Control, logger.UErrorInfo Erreur) : this(Control, unchecked((int)Erreur.IdErr)) { }
    }

    public partial class WindowsManager
    {
        /// <summary>Ouvre une fenêtre du type (Modale : attendue), de Owner ; rend la fenêtre.</summary>
        public Form Open(Form Owner, Type Type, bool Modale)
        {
            if (!typeof(Form).IsAssignableFrom(Type) || Type.IsAbstract) throw new ArgumentException(LoadResources.LoadPack.StringFormat("{0} n'est pas une fenêtre", Type.FullName));
            Form f = (Form)Activator.CreateInstance(Type);
            if (Modale) f.ShowDialog(Owner); else f.Show(Owner);
            return f;
        }

        /// <summary>Les fenêtres ouvertes de ce type.</summary>
        public List<Form> Search(Type Type)
        {
            List<Form> l = new List<Form>();
            foreach (Form f in Application.OpenForms) if (Type.IsInstanceOfType(f)) l.Add(f);
            return l;
        }
    }
}
