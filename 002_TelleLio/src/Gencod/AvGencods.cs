using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using Listes;
using LoadResources;
using VegaControl;
using norteRo.Metier.Mouvement;
using Metier_GenSous = norteRo.Metier.Mouvement.MetierGencod.TypeGencod;

namespace TelleLio.Gencod
{
    /// <summary>
    /// The barcodes of one model criterion, one row per size and code (ListeGencods): the model is
    /// loaded from the criterion number, each code typed in the grid goes to the model's barcode
    /// business object, and the rows always end with one empty entry per size for a new code.
    /// </summary>
    public class AvGencods : VUserControl
    {
        internal MetierModele _MetierModele;
        private MetierModele.CritMod _CritMod;
        private readonly VLabel _Critere = new VLabel();
        private readonly ListeGencods _Liste = new ListeGencods();
        private VCtrlHotSpot _Erreur;
        private string _Libelle = "";

        /// <summary>Raised when the model shown (and so Libelle) changes.</summary>
        public event EventHandler EvModificationLibelle;

        /// <summary>The model and criterion shown.</summary>
        public string Libelle { get { return _Libelle; } }

        /// <summary>Shows the criterion's label above the grid.</summary>
        public bool CritereVisible
        {
            get { return _Critere.Visible; }
            set { _Critere.Visible = value; }
        }

        public ListeGencods Liste { get { return _Liste; } }

        public AvGencods()
        {
            _Critere.Dock = DockStyle.Top;
            _Liste.Dock = DockStyle.Fill;
            _Liste.SaisieBox = true;
            // The size cell holds its order then its label: sorted by the order, showing the label.
            _Liste.Columns.AddRange(new BColumnHeader[] {
                new BColumnHeader(LoadPack.Translate("Taille"), 80) { procStyle = (p, c, v) => Convert.ToString(v[1]) },
                new BColumnHeader(LoadPack.Translate("Gencod"), 140) { ColonneEdit = true, TypeSaisie = _Liste.ControlSaisies.IndexOf(_Liste.SaisieGencod) } });
            _Liste.ValideEdit += delegate (object sender, EventArgsEdit e)
            {
                // The checked code (leading zeros removed by SaisieGencod) goes to the business object.
                ((Metier_GenSous)_Liste.Items[e.Ligne].data[_Liste.Columns.Count].donnee).Gencod = Convert.ToString(_Liste.Items[e.Ligne].data[e.Colonne].donnee);
            };
            Controls.Add(_Liste);
            Controls.Add(_Critere);
        }

        /// <summary>Loads the model of the criterion and its barcodes, then fills the grid.</summary>
        public void LectureCritMod(Int64 No_CritMod)
        {
            SGBDM.Action(FindForm(), (contexte) =>
            {
                _MetierModele = MetierModele.LoadFromCritMod(contexte.ContexteMetier, No_CritMod);
                _MetierModele.AddGencod(contexte.ContexteMetier);
            },
            (t) =>
            {
                _CritMod = _MetierModele.GetCritMod(No_CritMod);
                List<Metier_GenSous> lignes = new List<Metier_GenSous>();
                foreach (List<List<Metier_GenSous>> pages in _MetierModele.MetierGencod.GetGencod().Values)
                    foreach (List<Metier_GenSous> page in pages)
                        lignes.AddRange(page.FindAll(g => g.IsGencod));
                lignes.AddRange(_MetierModele.MetierGencod.AddPageGencod(_CritMod));
                _Liste.Liste = lignes;
                _Critere.Text = _CritMod.Libelle;
                _Libelle = _MetierModele.GetModeleLibelle() + " - " + _CritMod.Libelle;
                if (EvModificationLibelle != null)
                    EvModificationLibelle(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// False, with the error shown on the first repeated code, when one code stands on two rows.
        /// </summary>
        public bool ControleUniqueCode()
        {
            _Liste.ValideSaisie();
            HashSet<string> codes = new HashSet<string>();
            for (int i = 0; i < _Liste.Items.Count; i++)
            {
                Metier_GenSous g = (Metier_GenSous)_Liste.Items[i].data[_Liste.Columns.Count].donnee;
                if (g.IsGencod && !codes.Add(g.Gencod))
                {
                    _Liste.Selected = i;
                    GetErreur(150995095);
                    return false;
                }
            }
            return true;
        }

        /// <summary>Shows the coded error under the grid.</summary>
        public void GetErreur(int Code)
        {
            if (_Erreur != null)
                _Erreur.Close();
            _Erreur = new VCtrlHotSpot(_Liste, Code);
        }
    }
}
