/*
 * Defines the option objects in which card and automatic-discount settings are kept and serialised
 * to XML. TOptionCarte holds the settings shared by every card kind. TRemise and TDeclancheur
 * derive from it, and TFidelite and TPoint derive from TDeclancheur, each constructor setting
 * ActionCarte to its own kind. SerialiseurOption wraps one TOptionCarte and lists the subclasses
 * so any of them can round-trip through its base-typed field. TOptionChAuto, with its TPaliers
 * thresholds, is what MetierParamCHAuto keeps in its "paramobject" column, while OptionCP,
 * OptionCPXml and DonneeCarteInterne are flat settings and data holders.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using RepGestionBase;
using RepGestionBase.Tools;
using RepMetier;
using RepCommon;
using ModReg;
using hCaisse;
using torbeZoCommonsClass;
using torbeZo._ParamCarteDetenteur;

namespace torbeZo
{
    /// <summary>
    /// Ne devrait pas etre utilise, gardee pour compatibilite
    /// </summary>
    [Obsolete]
    public class DonneeCarteInterne
    {
        public string No_Membre = "";
        public string MotDePasse = "";
        public string Code = "";
        /// <summary>
        /// Unlike the other strings it has no initial value, so it stays null until set.
        /// </summary>
        public string No_CP_Carte;
        public string No_CP_Param = "";
        public DateTime Date_Vte;
        public decimal Montant;
        public DateTime DateDeb;
        public OptionCP Option;
        public RepGestionBase.Replication.MagicNumber MagicModReg;
        public IModReg ModReg;
    }

    /// <summary>
    /// Wraps one OptionCP so it can be written and read as XML through SerializableXml.
    /// </summary>
    public class OptionCPXml : SerializableXml<OptionCPXml>
    {
        /// <summary>
        /// Initialised so a new wrapper already holds default options instead of null.
        /// </summary>
        public OptionCP OptionCP = new OptionCP();
    }

    /// <summary>
    /// All fields are public and carry their defaults here; for example, ValeurMax is on with
    /// MaxValue 200, NombreDeJour is 365, and Rechargeable and RecalculValidite start true.
    /// </summary>
    public class OptionCP
    {
        public bool UtilisableUneFois = false;
        public Validite TypeValidite;
        public bool ImprimeLeCode = false;
        public bool DemanderLePW = false;
        public bool DemanderDateDeb = false;
        public bool ActiverBonus = false;
        public bool ADateDebut = false;
        public bool ADateFin = false;
        /// <summary>
        /// DateDebut and DateFin keep DateTime's default value unless set; ADateDebut and ADateFin
        /// are separate flags.
        /// </summary>
        public DateTime DateDebut;
        public DateTime DateFin;
        public decimal P100 = 0;
        public bool ForceBarre;
        public bool CodePre;
        public bool Rechargeable = true;
        public bool RecalculValidite = true;
        /// <summary>
        /// Si Montant &lt; 0
        /// Si true, le montant n'est pas décalculée
        /// Si false, le montant est ramené à 0
        /// </summary>
        public bool ResetMontantSiRechercheDatePerime = true;
        public int NombreDeJour = 365;
        public string ScriptDate = "";
        public bool ValeurMax = true;
        public decimal MaxValue = 200;
        public string TextCarte = "";
        public bool CreerCarte = true;
        public bool LierAvecAcheteur = true;
        public bool DebordementPlaton = true;
        public bool EncodageDefaut = true;
        /// <summary>
        /// Default code template; &lt;id&gt; and &lt;key&gt; are placeholders kept as literal text
        /// in this string.
        /// </summary>
        public string FormatCode = @"27<id>______<key>";
        public string CodeDeReconnaissance = "";
    }

    /// <summary>
    /// The XmlInclude list tells the XML serializer which subclasses may appear in the OptionCarte
    /// field, so an instance of a listed type can be written and read back through it.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(TOptionCarte))]
    [System.Xml.Serialization.XmlInclude(typeof(TRemise))]
    [System.Xml.Serialization.XmlInclude(typeof(TPoint))]
    [System.Xml.Serialization.XmlInclude(typeof(TFidelite))]
    [System.Xml.Serialization.XmlInclude(typeof(TDeclancheur))]
    public class SerialiseurOption : SerializableXml<SerialiseurOption>
    {
        public TOptionCarte OptionCarte;
        /// <summary>
        /// A public parameterless constructor is required for XML deserialisation.
        /// </summary>
        public SerialiseurOption()
        {
        }
        /// <summary>
        /// Stores the given object itself, not a copy, so later changes to it show through the
        /// wrapper.
        /// </summary>
        public SerialiseurOption(TOptionCarte OptionCarte)
        {
            this.OptionCarte = OptionCarte;
        }
    }

    /// <summary>
    /// Adds palier settings shared by threshold-based cards; the defaults are one palier triggered
    /// by Montant, with no repeat, gift or cheque.
    /// </summary>
    [Serializable]
    public class TDeclancheur : TOptionCarte
    {
        int _NbPalier = 1;
        Declancheur _Declancheur = Declancheur.Montant;
        bool _Repeat = false;
        bool _Cadeaux = false;
        bool _Cheque = false;
        public Declancheur Declancheur { get { return _Declancheur; } set { _Declancheur = value; } }
        public bool Repeat { get { return _Repeat; } set { _Repeat = value; } }
        public int NbPalier { get { return _NbPalier; } set { _NbPalier = value; } }
        public bool Cadeau { get { return _Cadeaux; } set { _Cadeaux = value; } }
        public bool Cheque { get { return _Cheque; } set { _Cheque = value; } }
    }

    /// <summary>
    /// Fidelity card whose lists are exposed get-only, so callers change their contents but never
    /// replace them.
    /// </summary>
    [Serializable]
    public class TFidelite : TDeclancheur
    {
        List<decimal> _Paliers = new List<decimal>();
        List<decimal> _PointCadeaux = new List<decimal>();
        Avantage _Avantage = Avantage.Remise;
        bool _CompteurStrict = false;
        bool _Reset = false;
        bool _NoDebitEncours;
        /// <summary>
        /// Liste des pourcentages
        /// </summary>
        List<decimal> _ListPourcentage = new List<decimal>();

        /// <summary>
        /// Liste des montants des bons
        /// </summary>
        List<decimal> _ListMontant = new List<decimal>();

        string _MessageTicket = "";
        /// <summary>
        /// The base constructors run first and set Aucune, then this body sets CarteFidelite, so
        /// the subclass kind wins.
        /// </summary>
        public TFidelite() { ActionCarte = TypeCarte.CarteFidelite; }
        public bool NoDebitEncours { get { return _NoDebitEncours; } set { _NoDebitEncours = value; } }
        public bool Reset { get { return _Reset; } set { _Reset = value; } }
        public bool CompteurStrict { get { return _CompteurStrict; } set { _CompteurStrict = value; } }
        public Avantage Avantage { get { return _Avantage; } set { _Avantage = value; } }

        /// <summary>
        /// Renvoi le dernier palier atteind
        /// </summary>
        /// <param name="Ref">Compteur ou montant accumulé</param>
        public int ReturnPalier(decimal Ref)
        {
            // Scans down from the last palier allowed by both NbPalier and the list size,
            // returning the first index whose threshold is at most Ref. For example, Paliers [100,
            // 200, 500] with NbPalier 2 and Ref 300 starts at index 1 and returns 1, while Ref 50
            // returns -1. With thresholds in ascending order this is the highest palier reached.
            for (int i = Math.Min(NbPalier, _Paliers.Count) - 1; i >= 0; i--)
                if (_Paliers[i] <= Ref) return i;
            return -1;
        }
        public List<decimal> Paliers { get { return _Paliers; } }
        public List<decimal> PointCadeaux { get { return _PointCadeaux; } }
        public List<decimal> ListPourcentage { get { return _ListPourcentage; } }
        public List<decimal> ListMontant { get { return _ListMontant; } }
        public string MessageTicket { get { return _MessageTicket; } set { _MessageTicket = value; } }
    }

    /// <summary>
    /// Settings shared by all card kinds, each behind a backing field that holds its default.
    /// </summary>
    [Serializable]
    public class TOptionCarte
    {
        /// <summary>
        /// Protected so subclasses can read or set the version directly.
        /// </summary>
        protected decimal _Version = 1;
        TypeCarte _ActionCarte;
        string _FormatCode = "";
        bool _EncodageDefaut = true;
        bool _AutoEditeEtiq;
        Validite _Validite;
        int _NbJour = 365;
        /// <summary>
        /// Default date template with &lt;EndDay&gt; and &lt;Year&gt; placeholders, kept as literal
        /// text.
        /// </summary>
        string _ScriptDate = "<EndDay>/12/<Year>";
        bool _Filtre;
        string _DonneeFiltre = "";
        bool _SansSolde;
        string _MessageFin = "";
        bool _AutoModifValidite = false;
        bool _GenerationBon = false;
        bool _SansRemise = true;
        bool _SansRB = true;
        bool _ArtErr = true;
        /// <summary>
        /// Starts as Arrondi.Empty() rather than null.
        /// </summary>
        TemplateObjet.ParamsControl.TypeParametre.Arrondi _Arrondi = TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();

        /// <summary>
        /// Base kind Aucune; each subclass constructor body runs after this one and overrides it.
        /// </summary>
        public TOptionCarte() { ActionCarte = TypeCarte.Aucune; }

        public bool GenerationBon { get { return _GenerationBon; } set { _GenerationBon = value; } }

        public TemplateObjet.ParamsControl.TypeParametre.Arrondi Arrondi
        {
            get { return _Arrondi; }
            set { _Arrondi = value; }
        }

        public bool ArtErr
        {
            get { return _ArtErr; }
            set { _ArtErr = value; }
        }

        public bool SansRemise
        {
            get { return _SansRemise; }
            set { _SansRemise = value; }
        }
        public bool SansRB { get { return _SansRB; } set { _SansRB = value; } }
        public decimal Version { get { return _Version; } set { _Version = value; } }
        public TypeCarte ActionCarte { get { return _ActionCarte; } set { _ActionCarte = value; } }
        public string FormatCode { get { return _FormatCode; } set { _FormatCode = value; } }
        public bool EncodageDefaut { get { return _EncodageDefaut; } set { _EncodageDefaut = value; } }
        public bool AutoEditeEtiq { get { return _AutoEditeEtiq; } set { _AutoEditeEtiq = value; } }
        public Validite Validite { get { return _Validite; } set { _Validite = value; } }
        public int NbJour { get { return _NbJour; } set { _NbJour = value; } }
        public string ScriptDate { get { return _ScriptDate; } set { _ScriptDate = value; } }
        public bool Filtre { get { return _Filtre; } set { _Filtre = value; } }
        public string DonneeFiltre { get { return _DonneeFiltre; } set { _DonneeFiltre = value; } }
        public bool SansSolde { get { return _SansSolde; } set { _SansSolde = value; } }
        public string MessageFin { get { return _MessageFin; } set { _MessageFin = value; } }
        public bool AutoModifValidite { get { return _AutoModifValidite; } set { _AutoModifValidite = value; } }
    }

    /// <summary>
    /// Options of one automatic discount, stored as XML in paramchauto.paramobject and checked by
    /// MetierParamCHAuto.ListCheckData.
    /// </summary>
    [Serializable]
    public class TOptionChAuto : SerializableXml<TOptionChAuto>
    {
        protected decimal _Version = 1;
        TypeChAuto _TypeChAuto;
        string _DonneeFiltre = "";
        bool _Filtre;
        CalculChAuto _CalculChAuto;
        bool _Repeat = false;
        /// <summary>
        /// Independent of Paliers.Count; the setter stores any value as given, 0 and negatives
        /// included.
        /// </summary>
        int _NbPalier = 1;
        List<TPaliers> _Paliers = new List<TPaliers>();

        bool _SansRemise = true;
        bool _ArtErr = true;

        TemplateObjet.ParamsControl.TypeParametre.Arrondi _Arrondi = TemplateObjet.ParamsControl.TypeParametre.Arrondi.Empty();
        bool _DDEnJour = true;
        int _DDNJour = 0;
        /// <summary>
        /// Both fixed dates default to the day the object is created, with the time stripped, so
        /// instances built on different days differ until set.
        /// </summary>
        DateTime _DDDateFixe = DateTime.Now.Date;
        bool _DFEnJour = true;
        int _DFNJour = 0;
        DateTime _DFDateFixe = DateTime.Now.Date;

        public bool DDEnJour { get { return _DDEnJour; } set { _DDEnJour = value; } }
        public int DDNJour { get { return _DDNJour; } set { _DDNJour = value; } }
        public DateTime DDDateFixe { get { return _DDDateFixe; } set { _DDDateFixe = value; } }
        public bool DFEnJour { get { return _DFEnJour; } set { _DFEnJour = value; } }
        public int DFNJour { get { return _DFNJour; } set { _DFNJour = value; } }
        public DateTime DFDateFixe { get { return _DFDateFixe; } set { _DFDateFixe = value; } }

        public TemplateObjet.ParamsControl.TypeParametre.Arrondi Arrondi
        {
            get { return _Arrondi; }
            set { _Arrondi = value; }
        }

        /// <summary>
        /// Threshold and discount pair; the parameterless constructor allows rebuilding from XML,
        /// and the two-argument constructor takes Seuil first.
        /// </summary>
        public class TPaliers
        {
            public decimal Seuil;
            public decimal Remise;
            public TPaliers() { }
            public TPaliers(decimal Seuil, decimal Remise)
            {
                this.Remise = Remise;
                this.Seuil = Seuil;
            }
        }
        public bool Repeat { get { return _Repeat; } set { _Repeat = value; } }
        public int NbPalier {
            get { return _NbPalier; }
            set
            {
                _NbPalier = value;
            }
        }

        /// <summary>
        /// Get-only, so the list is filled in place and never replaced; a new object starts with it
        /// empty.
        /// </summary>
        public List<TPaliers> Paliers {
            get
            { return _Paliers; }
        }
        public CalculChAuto CalculChAuto { get { return _CalculChAuto; } set { _CalculChAuto = value; } }
        public TypeChAuto TypeChAuto { get { return _TypeChAuto; } set { _TypeChAuto = value; } }
        public bool Filtre { get { return _Filtre; } set { _Filtre = value; } }
        public string DonneeFiltre { get { return _DonneeFiltre; } set { _DonneeFiltre = value; } }

        public bool SansRemise {
            get { return _SansRemise; }
            set { _SansRemise = value; }
        }
        /// <summary>
        /// Auto-property defaulting to true, like SansRemise and ArtErr.
        /// </summary>
        public bool SansFidelite { get; set; } = true;

        public bool ArtErr
        {
            get { return _ArtErr; }
            set { _ArtErr = value; }
        }
    }



    /// <summary>
    /// Point card; Paliers holds one inner list per palier, and the first element of each inner
    /// list is that palier's threshold.
    /// </summary>
    [Serializable]
    public class TPoint : TDeclancheur
    {
        int _PointDefaut;
        bool _Montant;
        bool _Pourcentage;
        bool _Reset;
        bool _ResetPoint;
        /// <summary>
        /// Double tableau
        /// 1er Tableau les paliers où les niveaux
        /// 2eme tableau la conversion en points des Montants
        /// </summary>
        List<List<decimal>> _Paliers = new List<List<decimal>>();

        /// <summary>
        /// Tableau les conversions des Montants
        /// </summary>
        List<List<decimal>> _ListMontant = new List<List<decimal>>();

        /// <summary>
        /// Tableau les conversions des points en pourcentages
        /// </summary>
        List<List<decimal>> _ListPourcentage = new List<List<decimal>>();
        bool _NoDebitEncours;
        bool _PointFlottant;
        int _NMoisPointFlottant = 24;

        bool _VenteEnPoint;
        decimal _APoint;
        int _PointMin;
        int _CptMin;
        bool _AffectationAuto;

        public bool AffectationAuto { get { return _AffectationAuto; } set { _AffectationAuto = value; } }
        public int CptMin { get { return _CptMin; } set { _CptMin = value; } }
        /// <summary>
        /// Defaults to true, unlike the other bool flags of this class, which start false.
        /// </summary>
        public bool VenteUniquePoint { get; set; } = true;
        public int PointMin { get { return _PointMin; } set { _PointMin = value; } }
        public decimal APoint { get { return _APoint; } set { _APoint = value; } }
        public bool VenteEnPoint { get { return _VenteEnPoint; } set { _VenteEnPoint = value; } }
        public bool PointFlottant { get { return _PointFlottant; } set { _PointFlottant = value; } }
        public int NMoisPointFlottant { get { return _NMoisPointFlottant; } set { _NMoisPointFlottant = value; } }

        public bool NoDebitEncours { get { return _NoDebitEncours; } set { _NoDebitEncours = value; } }
        public bool ResetPoint { get { return _ResetPoint; } set { _ResetPoint = value; } }
        public bool Reset { get { return _Reset; } set { _Reset = value; } }
        public bool Montant { get { return _Montant; } set { _Montant = value; } }
        public bool Pourcentage { get { return _Pourcentage; } set { _Pourcentage = value; } }
        public List<List<decimal>> Paliers { get { return _Paliers; } }
        public List<List<decimal>> ListMontant { get { return _ListMontant; } }
        public List<List<decimal>> ListPourcentage { get { return _ListPourcentage; } }


        public int PointDefaut { get { return _PointDefaut; } set { _PointDefaut = value; } }
        /// <summary>
        /// Sets CartePoint after the base constructors have set Aucune.
        /// </summary>
        public TPoint() { ActionCarte = TypeCarte.CartePoint; }
        /// <summary>
        /// Renvoi le dernier palier atteind
        /// </summary>
        /// <param name="Ref">Compteur ou montant accumulé</param>
        public int ReturnPalier(decimal Ref)
        {
            // Same downward scan as TFidelite.ReturnPalier, but on each inner list's first
            // element, so every inner list in the scanned range must hold a value or indexing
            // throws. For example, Paliers [[0, 1], [50, 2]] with NbPalier 1 and Ref 60 only looks
            // at index 0 and returns 0.
            for (int i = Math.Min(NbPalier, _Paliers.Count) - 1; i >= 0; i--)
                if (_Paliers[i][0] <= Ref) return i;
            return -1;
        }
    }

    /// <summary>
    /// Discount card; ForcerPourcentageDefaut and MeilleurPrixDeVente start false and
    /// PourcentageDefaut starts at 0.
    /// </summary>
    [Serializable]
    public class TRemise : TOptionCarte
    {
        decimal _PourcentageDefaut = 0;
        bool _ForcerPourcentageDefaut = false;
        public bool ForcerPourcentageDefaut { get { return _ForcerPourcentageDefaut; } set { _ForcerPourcentageDefaut = value; } }
        bool _MeilleurPrixDeVente = false;
        public bool MeilleurPrixDeVente { get { return _MeilleurPrixDeVente; } set { _MeilleurPrixDeVente = value; } }
        public decimal PourcentageDefaut { get { return _PourcentageDefaut; } set { _PourcentageDefaut = value; } }
        /// <summary>
        /// Sets CarteRemise after the base constructor has set Aucune.
        /// </summary>
        public TRemise() { ActionCarte = TypeCarte.CarteRemise; }
    }

}
