using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rensaren
{
    /// <summary>
    /// Copie d'écran : fonctions Windows (user32 / gdi32) ; ailleurs (Mono sous X11) le même travail par
    /// Graphics.CopyFromScreen, un « DC de fenêtre » y étant le handle de la fenêtre (IntPtr.Zero : le bureau).
    /// </summary>
    public static class Gdi32
    {
        private static readonly bool _Windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        private static extern IntPtr _GetDesktopWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr _GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int _ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        private static extern bool _BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

        public static IntPtr GetDesktopWindow()
        {
            return _Windows ? _GetDesktopWindow() : IntPtr.Zero;
        }

        public static IntPtr GetWindowDC(IntPtr hWnd)
        {
            return _Windows ? _GetWindowDC(hWnd) : hWnd;
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return _Windows ? _ReleaseDC(hWnd, hDC) : 1;
        }

        public static bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop)
        {
            if (_Windows)
                return _BitBlt(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
            // hdcSrc : le handle de la fenêtre copiée (coordonnées de la fenêtre), ou IntPtr.Zero pour l'écran
            Control source = hdcSrc == IntPtr.Zero ? null : Control.FromHandle(hdcSrc);
            Point origine = source == null ? Point.Empty : (source.Parent == null ? source.Location : source.Parent.PointToScreen(source.Location));
            using (Graphics g = Graphics.FromHdc(hdcDest))
                g.CopyFromScreen(origine.X + nXSrc, origine.Y + nYSrc, nXDest, nYDest, new Size(nWidth, nHeight));
            return true;
        }
    }
}
