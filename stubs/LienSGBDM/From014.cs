// Additions for 014 to the plain stand-in for the product's Port library (device ports, not in this repository): a ticket or label printer is a
// stand-in that writes the bytes the code sends to the file that the port's setting names (a serial port's name: /dev/ttyS0, or any file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Port
{
    public abstract partial class TOptionPort
    {
        /// <summary>Ouvre le port en écriture (null : pas de port).</summary>
        public virtual Stream Ouvrir() { return null; }
    }

    public partial class OptionSerie
    {
        /// <summary>Le nom du port est celui du fichier où vont les octets envoyés à l'imprimante.</summary>
        public override Stream Ouvrir() { return new FileStream(NomPort, FileMode.Append, FileAccess.Write, FileShare.Read); }
    }

    /// <summary>Edition imprimée directement sur un port.</summary>
    public partial interface IEditPort
    {
        void Print(RepGestionBase.ContexteMetier ContexteMetier, params object[] donnees);
    }

    /// <summary>Imprimante ESC/POS sur un port : commandes, page de code, coupe.</summary>
    public partial class CodePos
    {
        public static readonly byte[] InitPrint = { 0x1B, 0x40 };
        public static readonly byte[] SelectTicket = { 0x1B, 0x63, 0x30, 0x02 };
        public static readonly byte[] FontANormal = { 0x1B, 0x21, 0x00 };
        public static readonly byte[] FontBNormal = { 0x1B, 0x21, 0x01 };
        public static readonly byte[] FontAGras = { 0x1B, 0x21, 0x08 };
        public static readonly byte[] FontADouble = { 0x1B, 0x21, 0x30 };
        public static readonly byte[] SautLigne = { 0x0A };
        public static readonly byte[] Centrer = { 0x1B, 0x61, 0x01 };
        public static readonly byte[] Gauche = { 0x1B, 0x61, 0x00 };
        /// <summary>Code barres EAN13 : suivi des 13 chiffres puis de FinChaine.</summary>
        public static readonly byte[] CodeBarres = { 0x1D, 0x6B, 0x02 };
        public static readonly byte[] FinChaine = { 0x00 };
        public static readonly byte[] Coupe = { 0x1D, 0x56, 0x42, 0x00 };
        /// <summary>Page de code PC850 (ESC t 2), celle du texte envoyé.</summary>
        public static readonly byte[] PageDeCode850 = { 0x1B, 0x74, 0x02 };

        private Stream _Flux;

        /// <summary>Page de code du texte envoyé (ASCII tant qu'aucune n'est choisie).</summary>
        public Encoding Encodage { get; set; } = Encoding.ASCII;

        /// <summary>Le port de l'imprimante.</summary>
        public TOptionPort OptionPort { get; set; }

        public CodePos() { }
        public CodePos(TOptionPort OptionPort) { this.OptionPort = OptionPort; }

        public TypeDePort TypeDePort { get { return OptionPort == null ? TypeDePort.Aucun : OptionPort.TypeDePort; } }

        /// <summary>Vrai si un port est réglé.</summary>
        public bool IsPort() { return TypeDePort != TypeDePort.Aucun; }

        public void Open() { _Flux = OptionPort.Ouvrir(); }

        public void Close()
        {
            if (_Flux != null) _Flux.Dispose();
            _Flux = null;
        }

        /// <summary>Envoie des commandes (octets) et du texte (dans la page de code choisie).</summary>
        public void Command(params object[] Parts)
        {
            foreach (object P in Parts)
            {
                byte[] B = P as byte[] ?? Encodage.GetBytes(Convert.ToString(P));
                _Flux.Write(B, 0, B.Length);
            }
        }

        /// <summary>Choisit la page de code PC850 pour la suite du texte.</summary>
        public void CommandCodePage()
        {
            Encodage = Encoding.GetEncoding(850);
            Command(PageDeCode850);
        }

        public void Write(string Texte) { Command(Texte); }
        public void WriteLn(string Texte) { Command(Texte, SautLigne); }

        /// <summary>Avance le papier et coupe le ticket.</summary>
        public void CutTicket() { Command(SautLigne, SautLigne, SautLigne, Coupe); }
    }

    /// <summary>Réglages des éditions sur port.</summary>
    public partial class Params
    {
        public enum ModesAffichageCritere { Aucune, Var1, Var2, Var1_2, Var3_2 }
        public enum ModesTriAffichageCritere { Modele, MarqueModele, RefFourClientModele }

        /// <summary>Présentation des lignes d'une édition.</summary>
        public partial class OptionsEdition
        {
            public bool AfficherCodeModele = true;
            public bool AfficherLibelleModele = true;
            public ModesAffichageCritere AffichageCriteres = ModesAffichageCritere.Var1_2;
            public ModesTriAffichageCritere TriCriteres = ModesTriAffichageCritere.Modele;
        }

        /// <summary>Impression des bons saisis par code barres : les entêtes choisies et la présentation.</summary>
        public partial class OptionSaisieBarre
        {
            public List<long> No_Entetes = new List<long>();
            public OptionsEdition OptionsEdition = new OptionsEdition();
        }
    }
}
