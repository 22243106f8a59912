// Replaces the product's RepCommon library (not in this repository): shared constants, SQL text helpers and the database schema description.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace RepCommon
{
    /// <summary>Mode de traitement d'une instruction (Normal : envoyée par un client, c'est l'insertion que 022 InsSignerVente, InsRevEntite, InstArticle attendent ; Replicateur : déjà appliquée une fois).</summary>
    public enum TypeInstruction
    {
        Classic = 0, Normal = Classic, Replicateur = 1, Replication = Replicateur, IU = 2, ForceInsert = 3, Insert = Classic, INSERT = Insert, Insertion = Insert,
        Update = 5, UPDATE = Update, Modification = Update, AUCUN = 7, Assign = 8, Critmod = 9, Dis = 10, Local = 11,
        Poste = 12, Print = 13, Pull = 14, Push = 15, RepricationCalcul = 16, Return = 17, SOURCE = 18,
    }

    /// <summary>Etat d'une opération de réplication (colonne operations.flag).</summary>
    [Flags]
    public enum OperationFlag : uint
    {
        Differee = 1, Erreur = 2, HaveError = Erreur, FromOut = 4, JobException = 8, NotSoft = 16, NotExecutedYet = 32, ExecutionInterupted = 64,
    }

    public enum TypeQuarantaine { NonEnQuarantaine = 0, Valide = NonEnQuarantaine, None = NonEnQuarantaine, Quarantaine = 1, Bloquée = Quarantaine, desactivation = 2,
        Normal = NonEnQuarantaine, S_N = NonEnQuarantaine, S_Y = Quarantaine, Oui = Quarantaine, Non = NonEnQuarantaine, NORMAL = NonEnQuarantaine, eSansQuarantaine = NonEnQuarantaine, eAvecQuarantaine = Quarantaine, Stock = NonEnQuarantaine, Suppression = Quarantaine, Aucune = NonEnQuarantaine, Read = NonEnQuarantaine, Delete = Quarantaine, UnDelete = NonEnQuarantaine, Aucun = NonEnQuarantaine,
        /// <summary>012 : état d'une ligne active (0) ; mise en quarantaine d'une ligne de la base active, retour d'une ligne de la base en quarantaine.</summary>
        Undefined = NonEnQuarantaine, BaseActive = Quarantaine, BaseQuarantaine = NonEnQuarantaine,
        /// <summary>Critère exclu (désactivé) ; critère d'étape (créé, pas encore validé).</summary>
        Exclue = desactivation, Etape = 3, QUARANTAINE_MENSUELLE = Quarantaine,
        // 007 : suppression d'un transporteur.
        ValideSaufSiProduitDansWeb = Quarantaine, TotalementImpossible = desactivation }

    /// <summary>Type d'un code (table code) : codes d'articles (0, 1, 2 le code-barres gardé sans sa clé, 5, 10), de cartes client (3, 4, 8), de bons, de vendeurs.</summary>
    public enum TTypeDeCode { Critmod = 0, Taille = 1, CodeBarre = 2, EAN = CodeBarre, EAN13 = EAN, UPC = 10, Texte = 5, Bon = 6, Client = 4, Vendeur = 7,
        /// <summary>Code barre d'un article en stock (edStock) ; code barre d'un mouvement (edCdbMvt).</summary>
        edStock = CodeBarre, edCdbMvt = 9,
        em13 = EAN13, un = Taille, ean128 = CodeBarre, COUPON = Bon, EAN_13 = EAN13 }

    /// <summary>Conditions SQL qui choisissent les codes d'une famille dans la table code.</summary>
    public static partial class ConditionCode
    {
        private static string _Types(string Alias, params TTypeDeCode[] Types)
        {
            return Alias + ".type IN (" + string.Join(", ", Array.ConvertAll(Types, T => ((int)T).ToString())) + ")";
        }

        public static string RetourWhereArticle(string Alias) { return _Types(Alias, TTypeDeCode.Critmod, TTypeDeCode.Taille, TTypeDeCode.CodeBarre, TTypeDeCode.UPC, TTypeDeCode.Texte); }
        public static string RetourWhereBon(string Alias) { return _Types(Alias, TTypeDeCode.Bon); }
        /// <summary>Codes des cartes client : types 3, 4 (Client, celui que 019 AddCodeCarte donne) et 8, ceux que 020 TacheFidelisa exporte.</summary>
        public static string RetourWhereClient(string Alias) { return _Types(Alias, (TTypeDeCode)3, TTypeDeCode.Client, (TTypeDeCode)8); }
        public static string RetourWhereVendeur(string Alias) { return _Types(Alias, TTypeDeCode.Vendeur); }
    }

    public enum TypeDebit { Vente = 0, Annulation = 1, Debit = 2, FraisDeCaisse = 3 }

    /// <summary>Type d'un bon (entmvt.flag_type) : bits bas de MetierMvt.TypeUniversalMvt (0-63 réceptions, 64-127 réassorts, 128-255 ajustements, 256 et plus hors stock).
    /// Reception, Mouvement, Entree, Sortie, ExDepot qualifient sans bit propre (Reception | AE_Vente : AV).</summary>
    public enum TypeMvt { NonDefini = 0,
        Reception = 0, Mouvement = 0, Entree = 0, Sortie = 0, ExDepot = 0,
        ReceptionFournisseur = 0x01, Direct = ReceptionFournisseur, EntrerMvt = ReceptionFournisseur, ReceptionCommande = 0x02, ReceptionCde = ReceptionCommande,
        Reception_surCommande = ReceptionCommande, EntrerCommande = ReceptionCommande, ReceptionCb = 0x03, ReceptionRecMvt = 0x0B, EntrerBonTransfertMvt = 0x0C,
        ReceptionTransfert = 0x0D, Correction = 0x3F, ReceptionDepot = 0x40,
        Interne = 0x80, TransfertSortie = Interne, TransfertEntree = 0x81, AE = 0x82, Inventaire = 0x83, E_Inventaire = Inventaire, AE_Vente = 0x84,
        Reintegration = 0x85, Retour = Reintegration, AS = Reintegration, SferaVENTE = 0x88, Ajustement = 0x89, LotPlanEntrer = 0x8A,
        ChangementPrix = 0x100, Tarifer = 0x101, Etiquette = 0x103,
        /// <summary>Factures d'achat (rétro de prix, reports, acomptes...).</summary>
        PrixMarchandise = 0x200, FAct_Report, FAct_Acompte, FAct_Remise, FAct_Garde, FAct_OpenRec, FAvo_ArticleDivers, CFAct_Tombole, CFAct_Cadeau,
        /// <summary>Commandes (entcde) et sortes de saisie.</summary>
        Commande = 0x10000, CommandeFournisseur = Commande, CdeFourn = Commande, CdeCli = 0x10001, ECh = 0x20000, Stk, Mod, ModFourn,
        COMMANDE = Commande, BL_POINTAGE = ReceptionCommande, RepVteSurCde = 0x0E, RepVteSetLig = 0x0F,
        ChgPxCat = PrixMarchandise, LD = ReceptionFournisseur, RP_LD = ReceptionDepot, RF_AV = Retour, SF = Inventaire }

    /// <summary>Etat de mise à jour d'un bon (colonne maj) : Aucun brouillon, bits création, modification, suppression.</summary>
    public enum OpMaj { Valide = 0, NonImporte = 1, Aucun = 0, No = Aucun, Create = 1, Creation = Create, En_Cours = Create, Modif = 2, Delete = 4, All = Create | Modif | Delete, ISACTIF = Valide, Termine = Valide,
        /// <summary>Etats d'un mouvement magasin (mvtmagasin.maj) : moins de 1 brouillon ou erreur ; 1 enregistré, 2 modifié, 3 modifié en priorité, 4 à effacer ; 5 en attente de validation, 6 préparation ajoutée, 8 validé.</summary>
        Brouillon = 0, Default = Brouillon, Nothing = Brouillon, Aucune = Brouillon, RAS = Brouillon, Validate = Create, Modification = Modif, Update = Modif, UpdatePriorized = 3,
        Effacer = Delete, ALiquider = 5, Oa = ALiquider, Ajout = 6, OV = 8, Stock = OV, DejaTraite = Modif,
        /// <summary>Etats d'un plan de lots (lotplan.maj) : -1 désactivé (indisponible), 2 clôturé.</summary>
        NonMaj = -1, SelectMaj = 2,
        /// <summary>Mouvement validé, stock mis à jour (MajStkInd : par le magasin lui-même) ; états d'une commande (entcde.maj).</summary>
        MajStk = OV, MajStkInd = 7, brouillon = Brouillon, manque_bon = 5, termine_a_la_date = 6, commande_pas_entiere = 7, Suppression = Delete }

    /// <summary>Etat « maj » d'une ligne de vente.</summary>
    public enum Maj { Aucune = 0, Maj = 1 }

    /// <summary>Gestion du stock d'un modèle (bits AnalyseFLAG_GEST_STOCK du drapeau du modèle).</summary>
    public enum Warehouse { FLAG_GEST_STOCK_NONE = 0, FLAG_GEST_STOCK_MODEL = 1, FLAG_GEST_STOCK_COLOR_SIZE = 2, AnalyseFLAG_GEST_STOCK = 3 }

    /// <summary>Etats d'une commande client (réservation, commande internet : si_entcdecli.etat).</summary>
    public enum CdeClientState { [System.ComponentModel.Description("Nouvelle")] New = 0, Reservation = New, Creation = New,
        [System.ComponentModel.Description("En préparation")] Preparation = 1, ReservationPartielPrepa = Preparation, Prepare = Preparation,
        [System.ComponentModel.Description("Terminée")] Finished = 2, ReservationOkPrepa = Finished, Termine = Finished,
        [System.ComponentModel.Description("Annulée")] CancelByOwner = 3, ReservationCompletAnnule = CancelByOwner,
        [System.ComponentModel.Description("Annulée (non payée)")] CancelNotPaied = 4, ReservationAllAnnule = CancelNotPaied,
        [System.ComponentModel.Description("En attente de paiement")] Paying = 5, EnAttentePaiement = Paying,
        [System.ComponentModel.Description("En attente")] OnHold = 6,
        [System.ComponentModel.Description("En attente de complément")] WaintingForFurther = 7,
        [System.ComponentModel.Description("Partiellement expédiée")] FinishedPartial = 8,
        [System.ComponentModel.Description("Expédiée")] Sent = 9, Encours = Sent,
        [System.ComponentModel.Description("Contrôlée")] ControleOK = 10, vControlee = ControleOK,
        [System.ComponentModel.Description("Etiquetée")] vLabelise = 11,
        [System.ComponentModel.Description("A valider")] vAvalider = 12,
        [System.ComponentModel.Description("En attente d'OA validée")] vCde_Attente_OA_validee = 13 }

    /// <summary>Etat d'une demande de synchronisation d'un réplicateur.</summary>
    public enum RepSyncStates { Demandee = 0, EnCours = 1, Terminee = 2 }

    /// <summary>Tarif appliqué à une ligne de mouvement.</summary>
    public enum Tarification { Achat = 0, Vente = 1, Cession = 2,
        /// <summary>Tarif de vente d'une ligne : colonnes pva (A) à pvf (F) de l'article ; Aucune : pas de tarif.</summary>
        Aucune = -1, TarifA = 0, TarifB, TarifC, TarifD, TarifE, TarifF, Standard = TarifA }

    /// <summary>Document imprimé (archives fiscales).</summary>
    public enum TypeDocumment { Ticket = 0, Facture = 1, Duplicata = 2, Note = 3 }

    /// <summary>Niveaux de détail d'un plan d'achat (Taille : détail par taille).</summary>
    [Flags]
    public enum ElementDeSaisie { Aucun = 0, Magasin = 1, Niveau1 = 2, Niveau2 = 4, Niveau3 = 8, Niveau4 = 16, Modele = 32, Critmod = 64, Fournisseur = 128, Collection = 256, Taille = 8192 }

    /// <summary>Colonne du numéro interne d'un niveau de détail.</summary>
    public static partial class TagNInterne
    {
        public static string Return(ElementDeSaisie Element) { return "no_" + Element.ToString().ToLower(); }
    }

    /// <summary>Unité de mesure d'un modèle vendu à la mesure (taille en millièmes de l'unité).</summary>
    public enum SystemeMetrique { None = 0, Undefined = None, Aucun = None, Poids = 1, Longueur = 2, Volume = 3, Surface = 4, Cubage = 5, Smu = None,
        SM_METRE = Longueur, Metrique = None,
        Mass = Poids, Length = Longueur, Area = Surface, Liquide = 6, CLiter = 7 }

    /// <summary>Unités de longueur ; la valeur est le nombre de millimètres (unité de stockage) de l'unité.</summary>
    public enum UniteMettre { Undefined = 0, Millimetre = 1 }
    /// <summary>Unités de poids ; la valeur est le nombre de grammes (unité de stockage) de l'unité.</summary>
    public enum UnitePoid { Undefined = 0, Gramme = 1 }
    /// <summary>Unités de volume ; la valeur est le nombre de millilitres (unité de stockage) de l'unité.</summary>
    public enum UniteVolume { Undefined = 0, Millilitre = 1 }

    /// <summary>Sorte d'un modèle (4 bits bas de modele.flag, All est le masque).</summary>
    public enum TypeModeles
    {
        Article = 0, Normal = Article, modele = Article, Nothing = Article,
        Lot = 1, lot = Lot, StockArticle = Lot,
        Service = 2, service = Service,
        Ressource = 3,
        MODELE_SYSTEME = 4,
        All = 0xF,
    }

    /// <summary>Unités dans lesquelles une mesure est donnée ou voulue (Undefined : unité de stockage).</summary>
    public partial class ConvertionMetrique
    {
        public UniteMettre UniteMettre;
        public UnitePoid UnitePoid;
        public UniteVolume UniteVolume;

        /// <summary>Valeur donnée en Unite ramenée à l'unité de stockage (millimètres, puissance Exposant pour surface et cubage).</summary>
        public static int NormalisationValeur(int Valeur, UniteMettre Unite, int Exposant)
        {
            return Unite == UniteMettre.Undefined ? Valeur : Valeur * (int)Math.Pow((int)Unite, Exposant);
        }

        /// <summary>Poids donné en Unite ramené en grammes.</summary>
        public static int NormalisationValeur(int Valeur, UnitePoid Unite) { return Unite == UnitePoid.Undefined ? Valeur : Valeur * (int)Unite; }

        /// <summary>Volume donné en Unite ramené en millilitres.</summary>
        public static int NormalisationValeur(int Valeur, UniteVolume Unite) { return Unite == UniteVolume.Undefined ? Valeur : Valeur * (int)Unite; }

        /// <summary>Quantité dans l'unité : Qte articles de la taille Metrique (millièmes).</summary>
        public static string Qte(SystemeMetrique Systeme, decimal Qte, int Metrique)
        {
            return (Qte * Metrique / 1000m).ToString("0.###", CultureInfo.InvariantCulture);
        }

        public static string SymboleMetrique(SystemeMetrique Systeme)
        {
            switch (Systeme)
            {
                case SystemeMetrique.Poids: return "kg";
                case SystemeMetrique.Longueur: return "m";
                case SystemeMetrique.Volume: return "l";
                default: return "";
            }
        }
    }

    /// <summary>
    /// Drapeau « erreur si aucune ligne n'est modifiée » d'une instruction, et codes d'erreur des instructions.
    /// </summary>
    [Serializable]
    public partial struct Erreur
    {
        public const uint ErreurSql = 0x1000003;
        public const uint ErreurMagicNil = 0x1000120;
        public const uint ErreurQuarantaineMagasin = 0x1000121;

        private readonly bool _Valeur;
        private Erreur(bool Valeur) { _Valeur = Valeur; }
        public static implicit operator Erreur(bool Valeur) { return new Erreur(Valeur); }
        public static implicit operator bool(Erreur E) { return E._Valeur; }
    }

    /// <summary>Nature d'une table du schéma.</summary>
    public enum TypeTable { REAL_TABLE, VIEW }

    /// <summary>Objet nommé d'une liste TChamps.</summary>
    public interface INomme { string Nom { get; } }

    /// <summary>Liste d'objets nommés, recherche par nom sans tenir compte de la casse (null si absent).</summary>
    public partial class TChamps<T> : List<T> where T : INomme
    {
        public int ReturnPos(string Nom) { return FindIndex(O => string.Equals(O.Nom, Nom, StringComparison.OrdinalIgnoreCase)); }
        public T ReturnObject(string Nom) { int P = ReturnPos(Nom); return P < 0 ? default(T) : this[P]; }
    }

    /// <summary>Colonne d'une table.</summary>
    public partial class DescriptionChamp : INomme
    {
        public string Nom { get; set; }
        public string Type;
        /// <summary>Longueur maximale d'un texte (0 : sans limite).</summary>
        public int Taille;
        public bool Nullable = true;
        /// <summary>Coupe un texte à la longueur de la colonne.</summary>
        public string Limiter(string Valeur) { return Valeur != null && Taille > 0 && Valeur.Length > Taille ? Valeur.Substring(0, Taille) : Valeur; }
    }

    /// <summary>Clé étrangère : positions des colonnes de la table et table référencée.</summary>
    public partial class DescriptionRelation
    {
        public int[] Index = new int[0];
        public string ForeignTable = "";
        public string[] ForeignFields = new string[0];
    }

    /// <summary>Clé : liste de noms de colonnes (une clé étrangère est [colonne, table référencée]).</summary>
    public partial class Cle : List<string>
    {
        public Cle() { }
        public Cle(params string[] Champs) : base(Champs) { }
    }

    /// <summary>Description d'une table lue dans le catalogue de la base.</summary>
    public partial class InfoTable : INomme
    {
        public string Nom { get; set; }
        public string Table { get { return Nom; } }
        public TypeTable TypeTable = TypeTable.REAL_TABLE;
        public TChamps<DescriptionChamp> Champs = new TChamps<DescriptionChamp>();
        public Cle ClePrimaire = new Cle();
        /// <summary>Contraintes d'unicité (hors clé primaire).</summary>
        public List<Cle> ClesUniques = new List<Cle>();
        /// <summary>Clés étrangères de la table vers ses tables parentes.</summary>
        public List<DescriptionRelation> RelationMontante = new List<DescriptionRelation>();
    }

    /// <summary>Schéma d'une base : ses tables.</summary>
    public partial class InfoTables : TChamps<InfoTable> { }

    /// <summary>Mise en forme des valeurs dans le texte SQL.</summary>
    public static partial class StringSQL
    {
        public enum SqlCommonError { No, UniqueViolation, ForeignKeyViolation, Deadlock, Other }

        public static string FormatSQLDateTime(DateTime D) { return D.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }
        public static string FormatSQLDate(DateTime D) { return D.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
        public static DateTime FromSQLDateTime(string S)
        {
            return DateTime.Parse(S, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
        }
        public static string FormatSQLDecimal(decimal V) { return V.ToString(CultureInfo.InvariantCulture); }
        public static string FormatSQLDouble(double V) { return V.ToString("R", CultureInfo.InvariantCulture); }
        public static decimal SQLToDecimal(string S) { return string.IsNullOrEmpty(S) ? 0m : decimal.Parse(S, NumberStyles.Float, CultureInfo.InvariantCulture); }

        /// <summary>Double les apostrophes d'un texte mis entre quotes.</summary>
        public static string AddSlash(string S) { return S == null ? null : S.Replace("'", "''"); }

        /// <summary>Encode un document XML sans apostrophe (entité &amp;apos;) : il se place tel quel entre quotes SQL et reste le même XML.</summary>
        public static string EncodeSlash(string S) { return S == null ? null : S.Replace("'", "&apos;"); }
        /// <summary>Relit un document encodé par EncodeSlash (l'analyseur XML décode l'entité).</summary>
        public static string DecoSlash(string S) { return S; }

        /// <summary>Liste SQL de valeurs entre quotes pour IN(...).</summary>
        public static string GenerationIN(IEnumerable<string> Valeurs)
        {
            StringBuilder B = new StringBuilder();
            foreach (string V in Valeurs)
            {
                if (B.Length > 0) B.Append(", ");
                B.Append('\'').Append(AddSlash(V)).Append('\'');
            }
            return B.Length == 0 ? "NULL" : B.ToString();
        }
    }

    /// <summary>
    /// Lecteur qui convertit les valeurs au type demandé (GetString d'une date, GetInt32 d'un bigint...).
    /// </summary>
    public partial class DataVega : IDataReader
    {
        private readonly IDataReader _R;

        public DataVega(IDataReader Reader) { _R = Reader; }

        public object this[int i] { get { return _R[i]; } }
        public object this[string name] { get { return _R[name]; } }
        public int Depth { get { return _R.Depth; } }
        public bool IsClosed { get { return _R.IsClosed; } }
        public int RecordsAffected { get { return _R.RecordsAffected; } }
        public int FieldCount { get { return _R.FieldCount; } }
        public void Close() { _R.Close(); }
        public void Dispose() { _R.Dispose(); }
        public DataTable GetSchemaTable() { return _R.GetSchemaTable(); }
        public bool NextResult() { return _R.NextResult(); }
        public bool Read() { return _R.Read(); }
        public string GetName(int i) { return _R.GetName(i); }
        public string GetDataTypeName(int i) { return _R.GetDataTypeName(i); }
        public Type GetFieldType(int i) { return _R.GetFieldType(i); }
        public int GetOrdinal(string name) { return _R.GetOrdinal(name); }
        public object GetValue(int i) { return _R.GetValue(i); }
        public int GetValues(object[] values) { return _R.GetValues(values); }
        public bool IsDBNull(int i) { return _R.IsDBNull(i); }
        public IDataReader GetData(int i) { return _R.GetData(i); }
        public long GetBytes(int i, long o, byte[] b, int bo, int l) { return _R.GetBytes(i, o, b, bo, l); }
        public long GetChars(int i, long o, char[] b, int bo, int l) { return _R.GetChars(i, o, b, bo, l); }
        public Guid GetGuid(int i) { return _R.GetGuid(i); }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>La valeur, null pour un NULL : les lectures typées d'un NULL rendent la valeur par défaut du type (0, false, DateTime.MinValue).</summary>
        private object _N(int i) { object V = GetValue(i); return V is DBNull ? null : V; }
        public bool GetBoolean(int i) { object V = _N(i); return V is string ? ((string)V == "1" || ((string)V).ToLower() == "t" || ((string)V).ToLower() == "true") : Convert.ToBoolean(V, Inv); }
        public byte GetByte(int i) { return Convert.ToByte(_N(i), Inv); }
        public char GetChar(int i) { return Convert.ToChar(_N(i), Inv); }
        public short GetInt16(int i) { return Convert.ToInt16(_N(i), Inv); }
        public int GetInt32(int i) { return Convert.ToInt32(_N(i), Inv); }
        public long GetInt64(int i) { return Convert.ToInt64(_N(i), Inv); }
        public float GetFloat(int i) { return Convert.ToSingle(_N(i), Inv); }
        public double GetDouble(int i) { return Convert.ToDouble(_N(i), Inv); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(_N(i), Inv); }
        /// <summary>Date de la valeur (NULL : DateTime.MinValue ; une heure seule : ce jour-là).</summary>
        public DateTime GetDateTime(int i) { object V = _N(i); return V is TimeSpan ? DateTime.MinValue + (TimeSpan)V : Convert.ToDateTime(V, Inv); }

        /// <summary>Texte de la valeur (date au format SQL, nombre en culture invariante).</summary>
        public string GetString(int i)
        {
            object V = GetValue(i);
            // NULL donne null : 020 ScanStockIdealAlerts et MetierEntrer (TraitementLigne.TraiterLigne) le testent.
            if (V is DBNull) return null;
            if (V is DateTime) return StringSQL.FormatSQLDateTime((DateTime)V);
            if (V is bool) return (bool)V ? "1" : "0";
            return Convert.ToString(V, Inv);
        }
    }

    /// <summary>Lecteur des requêtes de mouvements : mêmes conversions que DataVega.</summary>
    public partial class DataZalvaren : DataVega
    {
        public DataZalvaren(IDataReader Reader) : base(Reader) { }
    }

    /// <summary>Procédures de formatage de valeurs pour l'affichage et les documents fiscaux.</summary>
    public static partial class ProcedureFormatage
    {
        private static long _Long(object[] Reader) { return Convert.ToInt64(Reader[0], CultureInfo.InvariantCulture); }

        /// <summary>Numéro interne affiché « r-n » (r : réplicateur, n : compteur), comme 001 ControlCode le relit.</summary>
        public static string PCode(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            return Convert.ToString(Reader[0], CultureInfo.InvariantCulture).FormatNoInterne();
        }

        /// <summary>Magasin affiché : « code nom ville société » (valeurs vides omises).</summary>
        public static string PMagasin(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            List<string> L = new List<string>();
            foreach (object O in Reader) { string T = Convert.ToString(O, CultureInfo.InvariantCulture).Trim(); if (T != "") L.Add(T); }
            return string.Join(" ", L);
        }

        /// <summary>Numéro de document NF525 : réplicateur puis compteur sur 9 chiffres (2000000003 : compteur 3 du réplicateur 2).</summary>
        public static string PFormatNF525DocumentNoInterne(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            long No = _Long(Reader);
            return (No & 16383).ToString(CultureInfo.InvariantCulture) + (No >> 14).ToString("D9", CultureInfo.InvariantCulture);
        }

        /// <summary>Numéro de document NF525 séparé : « réplicateur-compteur ».</summary>
        public static string PFormatNF525DocumentNoInterne2(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            long No = _Long(Reader);
            return (No & 16383).ToString(CultureInfo.InvariantCulture) + "-" + (No >> 14).ToString("D9", CultureInfo.InvariantCulture);
        }

        /// <summary>Date et heure d'un document NF525 : yyyyMMddHHmmss.</summary>
        public static string PFormatNF525DocumentGDH(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            return Convert.ToDateTime(Reader[0], CultureInfo.InvariantCulture).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>Version « majeure.mineure » d'un numéro de version (centièmes : 801 donne 8.01).</summary>
        public static string PFormatVersion(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            long V = _Long(Reader);
            return (V / 100) + "." + (V % 100).ToString("D2", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Outils sur les erreurs de la base.</summary>
    public static partial class VelneVan
    {
        /// <summary>Code SQLSTATE d'une erreur PostgreSQL ("" si ce n'en est pas une).</summary>
        public static string CodeErreur(Exception E)
        {
            Npgsql.PostgresException P = E as Npgsql.PostgresException;
            return P == null ? "" : P.SqlState;
        }
    }
}

namespace RepCommon.Constantes
{
    public enum RepPriorities { Normal = 0, mid = Normal, ReadLocalWriteAll = Normal, Membre = Normal, Metier = Normal, Basse = 1, BackgroundNormal = Basse, Haute = 2, Urgent = 3,
        InsertOnly = Normal, RepWallpaper = Basse, Admins = Normal, Instant = Haute, eContactMarque = Normal, eFamille = Normal, Normale = Normal, NoRead = Normal, Passif = Basse, AllUsers = Normal, eMotCle = Normal, TempsRéponseRapide = Haute, TLACORE = Normal, IRNetWrite = Normal, Prioritaire = Haute, eRayon = Normal, TempsRéponseMoyen = Normal, Common = Normal, VeryHigh = Haute, Serveur = Normal, ReadMore = Normal, PrioritySql = Haute, Sql = Normal, IDSExportationRefAna = Normal, Medium = Normal, Bon = Normal, HAUTE = Haute, RedoForPlu = Normal, High = Haute, New = Normal, AJ = Normal, Priority2 = Haute, Moyen = Normal, Interactif = Haute, PRIORITY_INIT = Haute, ASAP = Urgent, Bat = Basse, Higt = Haute, Synchro = Normal, PRIORITY_NORMAL = Normal,
        // 007
        YProduitsSansPhoto = Normal, RepliPriDatabase = Haute, Low = Basse, Default = Normal, Own_Company = Normal, WebSite = Normal }

    [Flags]
    public enum JobTypes { Standard = 0, immediat = Standard, Insert = Standard, JobUse = Standard, NoStore = 1, NoStoreOnTLR = 2,
        CustomReplication = Standard, Instructions = Standard, JobForeground = Standard, Direct = Standard, ExecSILENT = Standard, Sync = Standard, Execute = Standard, Replication = Standard, Save = Standard, Filtre = Standard, JobSql = Standard, ReplicateDatabase = Standard, WriteOnly = Standard, GENERATION_AUTO = Standard, User_Action = Standard, Inventaire = Standard, Rejouer_ici = Standard, Action = Standard, Purge = Standard, SQL = Standard, jtUpdateBuffered = Standard, Sender = Standard, JOB_CLIENT_PROCESS = Standard, Normal = Standard, User = Standard, Categorie = Standard,
        /// <summary>018 : opérations qu'un service de réplication prend en charge (aucun filtre : toutes).</summary>
        TJOB_RIEN = Standard, TJOB_OPERATIONS = 4, TJOB_INVENTAIRES = 8, Http_Json = Standard,
        // 007
        JB_DIRECT = Standard, ExecuteNonQueryString = Standard }
}
