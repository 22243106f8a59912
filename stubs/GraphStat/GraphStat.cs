// Replaces the product's graph library (GraphStat, VReport.Graphs; not in this repository): series of values drawn as bars or lines with GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace VReport.Graphs
{
    /// <summary>Dessin d'une série : barres ou ligne brisée.</summary>
    public enum TypeGraphSerie { Sticks, Lines }
}

namespace VReport.Graphs.TypeDonnees
{
    /// <summary>Une série : son nom, le format de ses valeurs, et ses points (libellé, valeur) dans l'ordre.</summary>
    public partial class Serie
    {
        public readonly string Name;
        public readonly string Format;
        public readonly TypeGraphSerie Type;
        public readonly List<KeyValuePair<string, double>> Points = new List<KeyValuePair<string, double>>();

        public Serie(string Name, string Format, TypeGraphSerie Type)
        {
            this.Name = Name;
            this.Format = Format;
            this.Type = Type;
        }

        public void Add(string Libelle, double Valeur) { Points.Add(new KeyValuePair<string, double>(Libelle, Valeur)); }
        public void Clear() { Points.Clear(); }
    }
}

namespace GraphStat
{
    using VReport.Graphs;
    using VReport.Graphs.TypeDonnees;

    /// <summary>Séries montrées par un graphe, dans l'ordre où elles sont ajoutées.</summary>
    public partial class Series : List<Serie>
    {
        public void Add(string Nom, Serie Serie) { Add(Serie); }
    }

    /// <summary>
    /// Graphe : chaque série dans sa bande, ses points de gauche à droite (libellés sous l'axe), barres ou ligne,
    /// à l'échelle du plus grand point de la série. BeginGraph suspend le dessin, EndGraph le refait.
    /// </summary>
    public partial class Graph : Panel
    {
        private static readonly Color[] _Couleurs = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple, Color.Goldenrod };
        public readonly Series Stat = new Series();
        private int _Suspendu;

        public Graph()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void BeginGraph() { _Suspendu++; }

        public void EndGraph()
        {
            if (_Suspendu > 0) _Suspendu--;
            if (_Suspendu == 0) Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Suspendu > 0 || Stat.Count == 0) return;
            Graphics g = e.Graphics;
            const int marge = 40, legende = 16, bas = 18;
            int hauteur = Math.Max(40, ClientSize.Height / Stat.Count);
            for (int s = 0; s < Stat.Count; s++)
            {
                Serie serie = Stat[s];
                Color couleur = _Couleurs[s % _Couleurs.Length];
                Rectangle zone = new Rectangle(marge, s * hauteur + legende, Math.Max(10, ClientSize.Width - marge - 8), Math.Max(10, hauteur - legende - bas));
                using (Brush b = new SolidBrush(couleur))
                    g.DrawString(serie.Name, Font, b, marge, s * hauteur + 2);
                g.DrawLine(Pens.Gray, zone.Left, zone.Bottom, zone.Right, zone.Bottom);
                g.DrawLine(Pens.Gray, zone.Left, zone.Top, zone.Left, zone.Bottom);
                if (serie.Points.Count == 0) continue;
                double max = 0;
                foreach (KeyValuePair<string, double> p in serie.Points) max = Math.Max(max, Math.Abs(p.Value));
                if (max == 0) max = 1;
                g.DrawString(max.ToString(serie.Format, CultureInfo.CurrentCulture), Font, Brushes.Gray, 0, zone.Top);
                float pas = (float)zone.Width / serie.Points.Count;
                PointF? avant = null;
                for (int i = 0; i < serie.Points.Count; i++)
                {
                    float h = (float)(serie.Points[i].Value / max * zone.Height);
                    float x = zone.Left + i * pas;
                    if (serie.Type == TypeGraphSerie.Sticks)
                        using (Brush b = new SolidBrush(couleur))
                            g.FillRectangle(b, x + pas * 0.15f, zone.Bottom - Math.Max(0, h), pas * 0.7f, Math.Abs(h));
                    else
                    {
                        PointF p = new PointF(x + pas / 2, zone.Bottom - h);
                        using (Pen crayon = new Pen(couleur, 2))
                            if (avant.HasValue) g.DrawLine(crayon, avant.Value, p);
                        avant = p;
                    }
                    if (i % Math.Max(1, (int)Math.Ceiling(60 / Math.Max(1f, pas))) == 0)
                        g.DrawString(serie.Points[i].Key, Font, Brushes.Black, x, zone.Bottom + 2);
                }
            }
        }
    }
}
