// Replaces the product's utilitaires library (not in this repository): the user's inactivity on the station and the rights given on a folder.
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace utilitaires
{
    /// <summary>Inactivité de l'utilisateur : temps écoulé depuis sa dernière frappe ou son dernier geste de souris dans le programme.</summary>
    public partial class ComputerShutterDown : IMessageFilter
    {
        private static ComputerShutterDown _Filtre;
        private static DateTime _DerniereAction = DateTime.Now;

        public static TimeSpan GetUserInactivity()
        {
            if (_Filtre == null)
                Application.AddMessageFilter(_Filtre = new ComputerShutterDown());
            return DateTime.Now - _DerniereAction;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WM_KEYDOWN..WM_KEYUP, WM_MOUSEMOVE..WM_MOUSEWHEEL
            if ((m.Msg >= 0x100 && m.Msg <= 0x101) || (m.Msg >= 0x200 && m.Msg <= 0x20A))
                _DerniereAction = DateTime.Now;
            return false;
        }
    }

    public static partial class OsVersionHelper
    {
        /// <summary>Donne à User les droits Rights sur le dossier (systèmes Windows NT : les autres n'ont pas ces listes de droits).</summary>
        public static void AddDirectorySecurity(string Directory, string User, FileSystemRights Rights, AccessControlType Type)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            DirectoryInfo D = new DirectoryInfo(Directory);
            DirectorySecurity S = D.GetAccessControl();
            S.AddAccessRule(new FileSystemAccessRule(new NTAccount(User), Rights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, Type));
            D.SetAccessControl(S);
        }
    }
}
