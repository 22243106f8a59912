/*
 * Turns one line typed or scanned at the till into lookups and actions. An optional prefix
 * character, sometimes followed by a second one, chooses the kind of record to search or the
 * action to record, and the remaining text becomes the search value. Rechercher is the single
 * entry point: it decodes the prefix into Action and ChampRecherche, then calls the private
 * _Recherche* helpers, each of which hands one SQL string to the ContexteMetier's SQLReader with
 * SQLReader_DatasTraitment as the row callback. That callback turns every row into a
 * RetourRecherche subclass chosen by the row's first column and appends it to the shared
 * _Informations list, which Rechercher clears at the start of each non-empty search and then
 * inspects to decide on fallbacks. When a prefixed lookup finds nothing, the whole input is
 * searched again as an exact code across every kind of record, then as free text. No_Magasin,
 * SystemeMetrique and Taille are read during a search, so callers set them before calling
 * Rechercher.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Text;

using Npgsql;
using RepGestionSQL;
using RepGestionBase;
using RepCommon;
using RepClient;
using TemplateObjet;
using Filters;
using TemplateObjet.API;
using LoadResources;

namespace norteRo
{
    /// <summary>
    /// Cette classe s'occupe de rechercher via le clavier les articles, varte, codebarre...etc
    /// </summary>
    public class QueVeuxTu
    {
        #region Classes Defenition

        /// <summary>
        /// Pairs an untyped parameter object with a type name; instances are kept in the ParamsPlug
        /// list exposed further down.
        /// </summary>
        public class ParamPlugRecherche
        {
            public object Params = null;
            public string TypeName = "";
        }

        /// <summary>
        /// Classe contenant le résultat d'une recherche d'information.
        /// </summary>
        public abstract class RetourRecherche
        {
            public object Tag;
            /// <summary>
            /// Defaults to Action, which the action-type results keep; rows from the database
            /// overwrite it with the value of their first column.
            /// </summary>
            public TypeInformation TypeInformation = TypeInformation.Action;
            /// <summary>
            /// Dedup key: SQLReader_DatasTraitment keeps only the first row of a result set for
            /// each value returned here.
            /// </summary>
            public abstract string Cle();
        }
        /// <summary>
        /// A stock movement found by _RechercherMvt; its integer fields are filled from columns 1
        /// to 8 of that query.
        /// </summary>
        public class Retourmvt : RetourRecherche
        {
            public long? No_MvtMagasin = 0;
            public int TypeEnt = 0;
            public int SousType = 0;
            public int Maj = 0;
            public int QtCde = 0;
            public int QtCdeMvt = 0;
            public int Qt_A = 0;
            public int QtMvt = 0;
            /// <summary>
            /// Unlike the other result types, the key holds only the movement number with no
            /// TypeInformation prefix; dedup is done per query result and movement rows come from
            /// their own query, so this still tells them apart.
            /// </summary>
            public override string Cle()
            {
                return $"{No_MvtMagasin}";
            }
        }

        /// <summary>
        /// An article (model, criterion and size) found by code or by text; Action carries back the
        /// TAction written into column 1 when the query was built, so a return, a sale or a
        /// discount keeps its meaning on the row.
        /// </summary>
        public class RetourArticle : RetourRecherche
        {
            public TAction Action = TAction.Article;
            public long? No_CritMod = null;
            public long? No_LibTaille = null;
            public string No_Modele = "";
            public string Code = "";
            public string Code_Modele = "";
            public string CodeRef = "";
            public string LibelleModele = "";
            public string Niveau1 = "";
            public string Niveau2 = "";
            public string Niveau3 = "";
            public string Niveau4 = "";
            public string LibelleCrit = "";
            public string LibelleTaille = "";
            public string CodeEan = "";
            /// <summary>
            /// Code type from column 15; ean128 and em13 make the callback replace Code with
            /// CodeEan.
            /// </summary>
            public TTypeDeCode TypeCode;
            /// <summary>
            /// Stock of the shop in No_Magasin at query time, 0 when that shop has no article row.
            /// </summary>
            public int Stock;
            /// <summary>
            /// Bitwise OR of the model, criterion and article quarantine flags.
            /// </summary>
            public TypeQuarantaine Quarantaine;
            public string Marque = "";
            /// <summary>
            /// Key is action, criterion and size, e.g. Article (16), criterion 12 and size 3 give
            /// "16-12-3", so one article reached through two codes in the same result set is kept
            /// once.
            /// </summary>
            public override string Cle()
            {
                return $"{(int)Action}-{No_CritMod}-{No_LibTaille}";
            }
        }

        /// <summary>
        /// A voucher found by its exact code; TypeDeCode is the type of the matching code row.
        /// </summary>
        public class RetourBon : RetourRecherche
        {
            public long No_Bon = 0;
            public TTypeDeCode TypeDeCode = TTypeDeCode.Bon;
            public TType_Bon Type_Bon = TType_Bon.BEF;
            public decimal Montant = 0;
            public string Symbole = "";
            public DateTime Date_Validite = DateTime.MinValue;
            public override string Cle()
            {
                return $"{(int)TypeInformation}-{No_Bon}";
            }
        }
        /// <summary>
        /// An internal prepaid card; No_Magasins holds, as strings, the shop numbers linked to the
        /// card's parameter set through cp_magasin.
        /// </summary>
        public class RetourCarteInterne : RetourRecherche
        {
            public long? No_CP_Carte = null;
            public long No_CP_Param = 0;
            public long? No_Membre = null;
            public decimal Valeur = 0;
            /// <summary>
            /// Filled from cp_carte.code (column 8), while Code below comes from the code table
            /// (column 11).
            /// </summary>
            public string PW = "";
            public DateTime Date_Validite = DateTime.MinValue;
            public DateTime Date_Depart = DateTime.MinValue;
            public string SymboleMonataire = "";
            public bool Vendue = false;
            public string Code = "";
            public List<string> No_Magasins = new List<string>();
            public bool Verrou;
            public override string Cle()
            {
                // A missing card number is written as 0 in the key.
                return $"{(int)TypeInformation}-{No_CP_Carte ?? 0}";
            }
        }

        /// <summary>
        /// A client card holder found either by exact card code, where Type is the code type, or by
        /// text, where Type is the literal -1.
        /// </summary>
        public class RetourClient : RetourRecherche
        {
            public int Type = -1;
            public long? No_Membre = null;
            public long No_Carte = 0;
            public string Nom = "";
            public string Premon = "";
            public string Ville = "";
            public string Code = "";
            public string Code_Postal = "";
            public string Adresse1 = "";
            public string Adresse2 = "";
            public string Adresse3 = "";
            public string Email = "";
            public string RaisonSociale = "";
            public override string Cle()
            {
                return $"{(int)TypeInformation}-{No_Carte}";
            }
        }

        /// <summary>
        /// A payment method found by exact type_reg or by text over type_reg and libelle.
        /// </summary>
        public class RetourReglement : RetourRecherche
        {
            public long No_Reglement = 0;
            public string Type_Reg = "";
            public string Libelle = "";
            public override string Cle()
            {
                return $"{(int)TypeInformation}-{No_Reglement}";
            }
        }
        /// <summary>
        /// A sub-family found by exact code_rfs or by text over code_rfs and libelle.
        /// </summary>
        public class RetourSousFamille : RetourRecherche
        {
            public long? No_Sous_Famille = null;
            public string Code_RFS = "";
            public string Libelle = "";
            public override string Cle()
            {
                return $"{(int)TypeInformation}-{No_Sous_Famille}";
            }
        }
        /// <summary>
        /// A seller found by code, by seller number or by text over name and first name.
        /// </summary>
        public class RetourVendeur : RetourRecherche
        {
            public long No_Vendeur = 0;
            public int Code_Vendeur = 0;
            public string Nom = "";
            public string Premon = "";
            public override string Cle()
            {
                return $"{(int)TypeInformation}-{No_Vendeur}";
            }
        }

        /// <summary>
        /// Base for results not read from the database: Rechercher builds them directly from the
        /// prefix and adds them to _Informations without going through the dedup check.
        /// </summary>
        public class RetourAction : RetourRecherche
        {
            public TAction Action = TAction.Multiplicateur;
            public override string Cle()
            {
                // Key is the action value plus a dash, e.g. Multiplicateur (0x40) gives "64-".
                return $"{(int)Action}-{""}";
            }
        }
        /// <summary>
        /// Facteur is the number typed after the multiplier prefix: a quantity for Multiplicateur,
        /// a percentage for the P100 variants, 0 for "*d" with nothing after it.
        /// </summary>
        public class RetourMultiplicateur : RetourAction
        {
            public int Facteur = 0;
        }

        /// <summary>
        /// Built for AutoReg and AutoRemiseP100; CodeReglement holds the code typed before ':' and
        /// only one of Montant or Pourcentage is set, the other staying at 0.
        /// </summary>
        public class RetourRegAuto : RetourMultiplicateur
        {
            public string CodeReglement = "";
            public decimal Montant = 0;
            public decimal Pourcentage = 0;
        }
        /// <summary>
        /// Built from "*#" input: text before ':' goes to Commande and text after it to Nom, or the
        /// whole text to Nom when there is no ':'.
        /// </summary>
        public class RetourCommandeCaisse : RetourAction
        {
            public String Commande = "";
            public String Nom = "";
        }

        #endregion // Classes Defenition.

        /// <summary>
        /// Results of the current search, shared by every query callback of one Rechercher call; an
        /// empty input leaves the previous results in place.
        /// </summary>
        private List<RetourRecherche> _Informations = new List<RetourRecherche>();
        /// <summary>
        /// Shop whose article row supplies Stock and the article quarantine flag in the three
        /// article queries.
        /// </summary>
        private long _No_Magasin;
        /// <summary>
        /// Decoded prefix of the last non-empty input; reset to Indeterminer at its start and again
        /// when a prefixed lookup finds nothing.
        /// </summary>
        public TAction Action;
        public long No_Magasin
        {
            get { return _No_Magasin; }
            set { _No_Magasin = value; }
        }
        public List<RetourRecherche> Informations { get { return _Informations; } }

        /// <summary>
        /// Prefix characters; these defaults are overwritten in the constructor except Mvt and
        /// CommandeCaisse. Input is compared after Char.ToUpper, so a prefix only matches if it is
        /// uppercase or has no case, like '*' or '~'.
        /// </summary>
        public readonly char Multiplicateur = '*';
        public readonly char Retour = 'R';
        public readonly char Modification = 'M';
        public readonly char Solde = 'S';
        public readonly char RemiseArticle = 'E';
        public readonly char VenteEnPoint = 'F';
        public readonly char Client = 'C';
        /// <summary>
        /// Multiplicateur and Separateur share '*' by default, so input starting with '*' takes the
        /// multiplier branch, and the same character is stripped from the front of ChampRecherche
        /// after decoding.
        /// </summary>
        public readonly char Separateur = '*';
        public readonly char Article = 'A';
        public readonly char Reglement = 'G';
        public readonly char Sous_famille = 'T';
        public readonly char Bon = 'B';
        public readonly char Vendeur = 'V';
        public readonly char Modele = 'L';
        public readonly char ArticleModele = 'W';
        public readonly char Promo = 'P';
        public readonly char Defectueux = 'D';
        public readonly char CartePrePayer = 'Y';
        public readonly char Mvt = '~';
        public readonly char CommandeCaisse = '#';

        /// <summary>
        /// Input exactly as passed in, before escaping and lower-casing.
        /// </summary>
        string _CEstMoiQueTuRecherche = "";
        public string CEstMoiQueTuRecherche { get { return _CEstMoiQueTuRecherche; } }
        /// <summary>
        /// Search text left after the prefix is removed; _CalculQuery reads this field directly,
        /// and after a fruitless prefixed lookup it holds the whole lowered input again.
        /// </summary>
        public string ChampRecherche = "";

        /// <summary>
        /// SystemeMetrique and Taille are only used to convert a non-numeric value after the
        /// multiplier prefix through ConvertionMetrique.NormalisationValeur.
        /// </summary>
        private SystemeMetrique _SystemeMetrique;
        public SystemeMetrique SystemeMetrique { get { return _SystemeMetrique; } set { _SystemeMetrique = value; } }
        private int _Taille = 1;
        public int Taille { get { return _Taille; } set { _Taille = value; } }
        

        /// <summary>
        /// Context of the latest search; its SQLReader and CreateFilter serve every helper query,
        /// and a different incoming context cancels the progress of this one.
        /// </summary>
        private ContexteMetier _ContexteMetier = null;
        private List<ParamPlugRecherche> _ParamsPlug = new List<ParamPlugRecherche>();
        public List<ParamPlugRecherche> ParamsPlug { get { return _ParamsPlug; } }

        /// <summary>
        /// Each prefix becomes the first character of the translation of its label, so a
        /// translation must not be empty or indexing [0] throws IndexOutOfRangeException.
        /// </summary>
        public QueVeuxTu()
        {
            Multiplicateur = LoadPack.Translate("* Code Multiplicateur")[0];
            Retour = LoadPack.Translate("R Code Retour")[0];
            Defectueux = LoadPack.Translate("D Défectueux")[0];
            Modification = LoadPack.Translate("M Code Modification")[0];
            Solde = LoadPack.Translate("S Code Solde")[0];
            Promo = LoadPack.Translate("P Promotion")[0];
            Client = LoadPack.Translate("C Code Client")[0];
            Separateur = LoadPack.Translate("* Code Separateur")[0];
            Article = LoadPack.Translate("A Code Article")[0];
            Reglement = LoadPack.Translate("G Code Reglement")[0];
            Sous_famille = LoadPack.Translate("T Code sous_famille")[0];
            Bon = LoadPack.Translate("B Code Bon")[0];
            Vendeur = LoadPack.Translate("V Code Vendeur")[0];
            Modele = LoadPack.Translate("L Modeles")[0];
            ArticleModele = LoadPack.Translate("W Article ou Modeles")[0];
            CartePrePayer = LoadPack.Translate("Y Carte pré-payée")[0];
            RemiseArticle = LoadPack.Translate("E Remise article")[0];
            VenteEnPoint = LoadPack.Translate("F Vente en point")[0];
        }

        /// <summary>
        /// Flag values so that two-letter prefixes combine, e.g. "rs" gives Retour | Solde =
        /// 0x0003. The value is also written into the article queries as column 1 and read back
        /// with GetInt32, so every value has to fit an int. VENDRE is another name for Article.
        /// </summary>
        [Flags]
        public enum TAction
        {
            Indeterminer = 0,
            Retour = 0x0001,
            Solde = 0x0002,
            Modification = 0x0004,
            Client = 0x0008,
            Article = 0x0010,
            Reglement = 0x0020,
            Multiplicateur = 0x0040,
            Sous_famille = 0x0080,
            Bon = 0x0100,
            Vendeur = 0x0200,
            Modele = 0x0400,
            ArticleModele = 0x0800,
            Promo = 0x1000,
            Defectueux = 0x2000,
            CarteInterne = 0x4000,
            SoldeP100 = 0x8000,
            PomoP100 = 0x10000,
            RemiseP100 = 0x20000,
            P100 = 0x40000,
            DefectueP100 = 0x100000,
            AutoReg = 0x200000,
            AutoRemiseP100 = 0x400000,
            RemiseArticle = 0x800000,
            Mvt = 0x1000000,
            VenteEnPoint = 0x2000000,
            CommandeCaisse = 0x4000000,
            VENDRE = Article,
        }
        /// <summary>
        /// Written as the literal first column of every query and read back with GetInt32(0) to
        /// pick which result type a row becomes; Sousfamille is an alias of Sous_famille (2).
        /// </summary>
        public enum TypeInformation
        {
            [Description("Article")]
            Article = 0,
            [Description("Client")]
            Client = 1,
            [Description("Sous-Famille")]
            Sous_famille = 2,
            [Description("Bon")]
            Bon = 3,
            [Description("Règlement")]
            Reglement = 4,
            [Description("Vendeur")]
            Vendeur = 5,
            [Description("Action")]
            Action = 6,
            [Description("Carte pre-payée")]
            CarteInterne = 7,
            [Description("Mouvement")]
            Mouvement = 8,
            [Description("Carte de fidélité")]
            CarteFidelite = 9,
            Sousfamille = Sous_famille
        }

        /// <summary>
        /// Decodes the prefix, runs the matching lookups and fills Informations. The lock only
        /// guards the context swap: when a different ContexteMetier arrives while one is held, the
        /// old one's ProgressTraitment.UserCancel is called first. All parsing and querying after
        /// that runs outside the lock.
        /// </summary>
        public void Rechercher(ContexteMetier ContexteMetier, string CEstMoiQueTuRecherche)
        {
            lock (this)
            {
                if (_ContexteMetier != null && _ContexteMetier != ContexteMetier)
                {
                    _ContexteMetier.ProgressTraitment.UserCancel();
                }
                _ContexteMetier = ContexteMetier;
            }
            // The raw text is kept here; the parameter is then escaped and lowered, and all later
            // parsing works on that version.
            _CEstMoiQueTuRecherche = CEstMoiQueTuRecherche;
            // Pour ne pas avoir une erreur avec un ' dans la chaine !!!
            CEstMoiQueTuRecherche = StringSQL.AddSlash(CEstMoiQueTuRecherche).ToLower();

            // Values parsed by the multiplier branch, consumed only when the action results are
            // built further down.
            int Multiple = 0;
            decimal Montant = 0;
            decimal Pourcentage = 0;
            // Empty input does nothing: Action, ChampRecherche and Informations keep their values
            // from the previous call.
            if (CEstMoiQueTuRecherche != "")
            {
                // The input was lowered, so both options are uppercased back for comparison with
                // the prefix characters; Option1 is a space when the input has a single character.
                char Option0 = Char.ToUpper(CEstMoiQueTuRecherche[0]);
                char Option1 = ' ';
                if (CEstMoiQueTuRecherche.Length > 1)
                {
                    Option1 = Char.ToUpper(CEstMoiQueTuRecherche[1]);
                }

                Action = TAction.Indeterminer;
                // A prefix is accepted when the separator directly follows it (index 1, or 2 for
                // two-letter prefixes), or when the rest is numeric and longer than one character.
                // For example "r*abc" gives Retour with "*abc", later trimmed to "abc"; "r12345"
                // gives Retour with "12345"; "rx" stays undetermined.
                int PosSeparateur = CEstMoiQueTuRecherche.IndexOf(Separateur);
                // Default search text when no prefix is accepted.
                ChampRecherche = CEstMoiQueTuRecherche.Trim();
                _Informations.Clear();

                // Chaine concerne le defectueux
                if (Defectueux == Option0 && RemiseArticle == Option1)
                {
                    // Two-letter prefixes are tested first. The later single-letter branches look
                    // at the text after one character, which still starts with the second letter
                    // and has the separator at index 2, so they do not override a two-letter
                    // match.
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Defectueux | TAction.RemiseArticle;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne le defectueux
                else if (Defectueux == Option0 && Solde == Option1)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Solde | TAction.Defectueux;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne le defectueux
                else if (Defectueux == Option0 && Promo == Option1)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Promo | TAction.Defectueux;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne le retour avec remise article
                if (Retour == Option0 && RemiseArticle == Option1)
                {
                    // Starts a new if rather than an else, so it is evaluated even after a
                    // defective prefix matched; the first letters differ, so at most one of them
                    // applies.
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Retour | TAction.RemiseArticle;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne le retour d'une vente en point
                if (Retour == Option0 && VenteEnPoint == Option1)
                {
                    // Head of the main else-if chain: from here on at most one branch runs.
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Retour | TAction.VenteEnPoint;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la demande de retour avec changement ou modification
                else if (Retour == Option0 && Solde == Option1)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Retour | TAction.Solde;
                        ChampRecherche = Temp;
                    }
                }
                else if (Retour == Option0 && Promo == Option1)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(2);
                    if (PosSeparateur == 2 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Retour | TAction.Promo;
                        ChampRecherche = Temp;
                    }
                }
                else if (Multiplicateur == Option0)     // // Chaine concerne le multiplicateur
                {
                    // Multiplier: the character after '*' picks the variant. For example "*3"
                    // gives Multiplicateur with Facteur 3, "*%10" gives P100 with 10 and "*s20"
                    // gives SoldeP100 with 20; the sub-letters are literal and not taken from the
                    // translated prefixes.
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (Temp.Length >= 1)
                    {
                        char TypeAction = Temp.ToLower()[0];
                        switch (TypeAction)
                        {
                            // "*#12:abc" keeps "12:abc" as the search text; it is split on ':'
                            // when the result is built.
                            case '#':
                                //Commande caisse
                                Temp = Temp.Substring(1);
                                Action = TAction.CommandeCaisse;
                                ChampRecherche = Temp;
                                break;

                            // When the text after the sub-letter is not numeric, Action stays
                            // Indeterminer and the input falls through to the general search.
                            case '%':
                                Temp = Temp.Substring(1);
                                if (FormatString.IsNumeric(Temp))
                                {
                                    Action = TAction.P100;
                                    Multiple = Convert.ToInt32(Temp);
                                }
                                break;
                            case 'p':
                                Temp = Temp.Substring(1);
                                if (FormatString.IsNumeric(Temp))
                                {
                                    Action = TAction.PomoP100;
                                    Multiple = Convert.ToInt32(Temp);
                                }
                                break;
                            case 's':
                                Temp = Temp.Substring(1);
                                if (FormatString.IsNumeric(Temp))
                                {
                                    Action = TAction.SoldeP100;
                                    Multiple = Convert.ToInt32(Temp);
                                }
                                break;
                            case 'e':
                                Temp = Temp.Substring(1);
                                if (FormatString.IsNumeric(Temp))
                                {
                                    Action = TAction.RemiseP100;
                                    Multiple = Convert.ToInt32(Temp);
                                }
                                break;
                            // "*d" alone is accepted with a factor of 0; the other sub-letters
                            // need a number after them.
                            case 'd':
                                Temp = Temp.Substring(1);
                                if (Temp == "")
                                {
                                    Action = TAction.DefectueP100;
                                    Multiple = 0;
                                }
                                else if (FormatString.IsNumeric(Temp))
                                {
                                    Action = TAction.DefectueP100;
                                    Multiple = Convert.ToInt32(Temp);
                                }
                                break;
                            default:
                                // "*-" returns at once: results stay cleared and no search runs.
                                if (Temp == "-")
                                {
                                    return;
                                }
                                if (FormatString.IsNumeric(Temp))
                                {
                                    // If IsNumeric passes but TryParse fails, for example on a
                                    // value beyond int range, Action stays Indeterminer and the
                                    // text goes to the general search.
                                    if (int.TryParse(Temp, out Multiple))
                                    {
                                        Action = TAction.Multiplicateur;
                                    }
                                }
                                else
                                {
                                    // Any non-numeric text is converted with the current metric
                                    // system and size and always counts as a multiplier.
                                    Multiple = ConvertionMetrique.NormalisationValeur(Temp, _SystemeMetrique, _Taille);
                                    Action = TAction.Multiplicateur;
                                }
                                break;
                            // "*g<code>:<amount>" records an automatic payment and
                            // "*g%<code>:<percent>" an automatic percentage discount, with "re" as
                            // the code when none is given. E.g. "*gx1:20" gives AutoReg, code
                            // "x1", Montant 20, and "*g%:10" gives AutoRemiseP100, code "re",
                            // Pourcentage 10. Commas become dots before SQLToDecimal; anything
                            // other than two parts with a numeric second part leaves Action
                            // undetermined.
                            case 'g':
                                string[] Tab = Temp.Substring(1).Split(':');
                                if (Tab.Length == 2 && FormatString.IsNumeric(Tab[1]) && Tab[0].Length > 0)
                                {
                                    if (Tab[0][0] == '%')
                                    {
                                        string Temp3 = Tab[0].Substring(1);
                                        Action = TAction.AutoRemiseP100;
                                        if (Temp3.Length == 0)
                                        {
                                            ChampRecherche = "re";
                                        }
                                        else
                                        {
                                            ChampRecherche = Temp3;
                                        }
                                        Montant = 0;
                                        Pourcentage = RepCommon.StringSQL.SQLToDecimal(Tab[1].Replace(',', '.'));
                                    }
                                    else
                                    {
                                        Action = TAction.AutoReg;
                                        ChampRecherche = Tab[0];
                                        Pourcentage = 0;
                                        Montant = RepCommon.StringSQL.SQLToDecimal(Tab[1].Replace(',', '.'));
                                    }
                                }
                                break;
                        }
                    }
                }
                // Chaine concerne la demande de retour avec changement ou modification
                else if (Retour == Option0)
                {
                    // Single-letter prefixes: each keeps the text after the letter when the
                    // separator follows it or the rest is numeric and longer than one character.
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Retour;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne le defectueux
                else if (Defectueux == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Defectueux;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la demande de modification
                else if (Modification == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Modification;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la demande de solde
                else if (Solde == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Solde;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la remise article
                else if (RemiseArticle == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.RemiseArticle;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la vente en point
                else if (VenteEnPoint == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.VenteEnPoint;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concerne la promotion
                else if (Promo == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Promo;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un client
                else if (Client == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Client;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant une carte pré-payée
                else if (CartePrePayer == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.CarteInterne;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un article
                else if (Article == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Article;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un vendeur
                else if (Vendeur == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    // The length check is dropped here, so a single-digit seller number such as
                    // "v5" is accepted.
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp))
                    {
                        Action = TAction.Vendeur;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un bon
                else if (Bon == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Bon;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un mouvement
                else if (Mvt == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    // A movement prefix with unusable text returns at once, skipping the fallback
                    // search.
                    if (PosSeparateur == 1 || FormatString.IsNumeric(Temp) && Temp.Length > 1)
                    {
                        Action = TAction.Mvt;
                        ChampRecherche = Temp;
                    }
                    else return;
                }

                // Chaine concernant un reglement
                else if (Reglement == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    // Payment methods, models, article-or-model and sub-families accept only the
                    // separator form, e.g. "g*x1".
                    if (PosSeparateur == 1)
                    {
                        Action = TAction.Reglement;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un modele
                else if (Modele == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1)
                    {
                        Action = TAction.Modele;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un article ou un modele
                else if (ArticleModele == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1)
                    {
                        Action = TAction.ArticleModele;
                        ChampRecherche = Temp;
                    }
                }

                // Chaine concernant un sous_famille
                else if (Sous_famille == Option0)
                {
                    string Temp = CEstMoiQueTuRecherche.Substring(1);
                    if (PosSeparateur == 1)
                    {
                        Action = TAction.Sous_famille;
                        ChampRecherche = Temp;
                    }
                }

                // Suppression si le champ de recherche est commencé par
                // un séparateur.
                ChampRecherche = ChampRecherche.TrimStart(Separateur);

                // Lancement des actions si action (Article indeterminée/
                if ((Action & (TAction.Retour | TAction.Solde | TAction.Modification | TAction.Article | TAction.Promo | TAction.Defectueux | TAction.RemiseArticle | TAction.VenteEnPoint)) != 0)
                {
                    // With partial barcodes enabled, the code minus its last character is also
                    // tried against em13 codes, unless the text ends with a quote. Any action
                    // holding one of the masked flags, including combinations like Retour | Solde,
                    // lands here. This and the exact search below both add rows, and dedup is per
                    // query, so one article can appear twice.
                    if (ContexteMetier.UserParams.LocalComportement.ParamCodeBarres.Partiel && ChampRecherche.Length > 0 && ChampRecherche[ChampRecherche.Length - 1] != '\'')
                    {
                        _RechercheArticlePartiel(ChampRecherche.Trim().TrimStart('0'), Action);
                    }
                    // Leading zeros are dropped from the code before the exact lookup.
                    _RechercheArticle(ChampRecherche.TrimStart('0'), Action);
                }
                else if (Action == TAction.Modele)
                {
                    // Models are searched by words only.
                    _RechercheArticleText(ChampRecherche, Action);
                }
                else if (Action == TAction.ArticleModele)
                {
                    // Article or model: partial rows carry ArticleModele as their action while
                    // exact rows carry Article; the word search as Modele runs only when neither
                    // found anything.
                    if (ContexteMetier.UserParams.LocalComportement.ParamCodeBarres.Partiel && ChampRecherche.Length > 0 && ChampRecherche[ChampRecherche.Length - 1] != '\'')
                    {
                        _RechercheArticlePartiel(ChampRecherche.Trim().TrimStart('0'), Action);
                    }
                    _RechercheArticle(ChampRecherche.TrimStart('0'), TAction.Article);
                    if (_Informations.Count == 0)
                    {
                        _RechercheArticleText(ChampRecherche, TAction.Modele);
                    }
                }
                else if (Action == TAction.Client)
                {
                    // Exact card code first; text that is not numeric is also matched against the
                    // client search fields.
                    _RechercherClient(ChampRecherche.TrimStart('0'));
                    if (!FormatString.IsNumeric(ChampRecherche))
                    {
                        _RechercherClientText(ChampRecherche);
                    }
                }
                else if (Action == TAction.CarteInterne)
                {
                    _RechercherCarteInterne(ChampRecherche.TrimStart('0'));
                }
                else if (Action == TAction.Sous_famille)
                {
                    _RechercherSous_famille(ChampRecherche);
                }
                else if (Action == TAction.Bon)
                {
                    _RechercherBon(ChampRecherche.TrimStart('0'));
                }
                else if (Action == TAction.Multiplicateur) // Action multiplicateur
                {
                    // RetourMultiplicateur already defaults to Multiplicateur through
                    // RetourAction, so only the factor is set.
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.PomoP100) // Action multiplicateur
                {
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.Action = TAction.PomoP100;
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.SoldeP100) // Action multiplicateur
                {
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.Action = TAction.SoldeP100;
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.RemiseP100) // Action multiplicateur
                {
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.Action = TAction.RemiseP100;
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.DefectueP100) // Action multiplicateur
                {
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.Action = TAction.DefectueP100;
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.P100) // Action multiplicateur
                {
                    RetourMultiplicateur RetourMulti = new RetourMultiplicateur();
                    RetourMulti.Action = TAction.P100;
                    RetourMulti.TypeInformation = TypeInformation.Action;
                    RetourMulti.Facteur = Multiple;
                    _Informations.Add(RetourMulti);
                }
                else if (Action == TAction.AutoReg) // Action multiplicateur
                {
                    // CodeReglement takes the code typed before ':', after the leading separator
                    // has been trimmed.
                    RetourRegAuto RetourReg = new RetourRegAuto();
                    RetourReg.Action = TAction.AutoReg;
                    RetourReg.TypeInformation = TypeInformation.Action;
                    RetourReg.Montant = Montant;
                    RetourReg.CodeReglement = ChampRecherche;
                    _Informations.Add(RetourReg);
                }
                else if (Action == TAction.AutoRemiseP100)  // Action multiplicateur
                {
                    RetourRegAuto RetourReg = new RetourRegAuto();
                    RetourReg.Action = TAction.AutoRemiseP100;
                    RetourReg.TypeInformation = TypeInformation.Action;
                    RetourReg.Pourcentage = Pourcentage;
                    RetourReg.CodeReglement = ChampRecherche;
                    _Informations.Add(RetourReg);
                }
                else if (Action == TAction.CommandeCaisse)
                {
                    RetourCommandeCaisse RetourCmdCaisse = new RetourCommandeCaisse();
                    RetourCmdCaisse.Action = TAction.CommandeCaisse;
                    RetourCmdCaisse.TypeInformation = TypeInformation.Action;
                    // Splitting "12:abc" gives Commande "12" and Nom "abc"; "abc" alone gives Nom
                    // "abc" with Commande empty; parts after a second ':' are dropped.
                    string[] Tempo = ChampRecherche.Split(':');
                    if (Tempo.Length > 1)
                    {
                        RetourCmdCaisse.Commande = Tempo[0].ToLower();
                        RetourCmdCaisse.Nom = Tempo[1].ToLower();
                    }
                    else
                    {
                        RetourCmdCaisse.Nom = Tempo[0].ToLower();
                    }
                    _Informations.Add(RetourCmdCaisse);
                }
                else if (Action == TAction.Reglement)
                {
                    _RechercherReglement(ChampRecherche);
                }
                else if (Action == TAction.Vendeur)
                {
                    // Same two-step scheme as for clients: exact code or seller number, then names
                    // when the text is not numeric.
                    _RechercherVendeur(ChampRecherche.TrimStart('0'));
                    if (!FormatString.IsNumeric(ChampRecherche))
                    {
                        _RechercherVendeurText(ChampRecherche);
                    }
                }
                else if (Action == TAction.Mvt)
                {
                    // Stripped zeros are restored on the left when _RechercherMvt pads the text
                    // back to 13 characters.
                    _RechercherMvt(ChampRecherche.TrimStart('0'));
                }

                // Action results always add one item, so this only affects lookups: when a
                // prefixed lookup finds nothing, the whole escaped, lowered input, prefix
                // included, becomes the search text, e.g. "c*abc" with no client is searched as
                // "c*abc".
                if (Action != TAction.Indeterminer && _Informations.Count == 0)
                {
                    Action = TAction.Indeterminer;
                    ChampRecherche = CEstMoiQueTuRecherche;
                }

                // Chaine ne contenant pas de code specifique doit etre 
                // "article, vendeur, reglement, sous-famille, plug_recherche"
                if (Action == TAction.Indeterminer)
                {
                    // General search: the text is tried as an exact code against every kind of
                    // record, each query adding its own rows.
                    if (ContexteMetier.UserParams.LocalComportement.ParamCodeBarres.Partiel && ChampRecherche.Length > 0 && ChampRecherche[ChampRecherche.Length - 1] != '\'')
                    {
                        _RechercheArticlePartiel(ChampRecherche.Trim().TrimStart('0'), Action);
                    }
                    _RechercheArticle(ChampRecherche.TrimStart('0'), Action);
                    _RechercherClient(ChampRecherche.TrimStart('0'));
                    _RechercherCarteInterne(ChampRecherche.TrimStart('0'));
                    _RechercherBon(ChampRecherche.TrimStart('0'));
                    _RechercherVendeur(ChampRecherche.TrimStart('0'));
                    _RechercherReglement(ChampRecherche);
                    _RechercherSous_famille(ChampRecherche);

                    // Rien trouver en particulier, on cherche en texte
                    if (_Informations.Count == 0)
                    {
                        // Text searches on people, payment methods and sub-families are skipped
                        // for purely numeric input, while the article word search always runs.
                        if (!FormatString.IsNumeric(ChampRecherche))
                        {
                            _RechercherClientText(ChampRecherche);
                            _RechercherVendeurText(ChampRecherche);
                            _RechercherReglementText(ChampRecherche);
                            _RechercherSous_familleText(ChampRecherche);
                        }
                        _RechercheArticleText(ChampRecherche, Action);
                    }
                }
            }
        }

        /// <summary>
        /// The {1} slot is filled with the literal "{0}", leaving a placeholder where _CalculQuery
        /// inserts its column list. The matched text comes from the ChampRecherche field read
        /// inside _CalculQuery; every call here passes that same field.
        /// </summary>
        private void _RechercherVendeurText(string ChampRecherche)
        {
            string Query = string.Format("SELECT '{0}','-1', v.no_vendeur, v.code_vendeur, '', v.code_vendeur, v.nom, v.prenom, {1} FROM vendeur AS v WHERE v.quarantaine = 0 ", (int)TypeInformation.Vendeur, "{0}");
            string Champs = "v.nom, v.prenom";
            _ContexteMetier.SQLReader(_CalculQuery(Query, Champs), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Word search over re_client: each non-empty word adds its own join and an ILIKE prefix
        /// test, all ANDed, so "jean dup" needs one search row starting with "jean" and one
        /// starting with "dup" for the same member.
        /// </summary>
        private void _RechercherClientText(string ChampRecherche)
        {
            string Query = "";
            string jointures = "";
            {
                int i = 0;
                string[] Words = ChampRecherche.Split(' ');

                foreach (string wd in Words)
                {
                    if (wd != "")
                    {
                        // Alias numbers follow the word count, r0, r1 and so on, so each word gets
                        // an independent join.
                        jointures += $"LEFT JOIN re_client AS r{i} ON(r{i}.no_membre = m.no_membre) ";
                        Query += $"AND r{i}.champ ILIKE '{wd.Trim()}%'";
                        ++i;
                    }
                }
                
                string Request = $"SELECT '{(int)TypeInformation.Client}','-1', m.no_membre,c.no_carte,'', m.nom, m.prenom, ad.ville, co.code, ad.code_postal, ad.adresse1, ad.adresse2, ad.adresse3, m.mail, m.raisonsociale FROM membre AS m LEFT JOIN carte AS c ON(m.no_membre = c.no_membre) LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) LEFT JOIN code AS co ON(co.no_code = cc.no_code) LEFT JOIN familleclient AS fc ON(fc.no_familleclient = m.no_familleclient) LEFT JOIN adresses AS ad ON(ad.no_adresses = fc.no_adresses) {jointures} WHERE m.quarantaine = 0 {Query}";
                // The context's filter component is given the full request, and its SQLFilter,
                // when not empty, is ANDed onto the WHERE clause before the 50-row limit.
                UserFilterComponent ImpFilter = this._ContexteMetier.CreateFilter();
                ImpFilter.FilterQuery(Request);

                string sqlFilter = ImpFilter.SQLFilter;
                if (sqlFilter != "")
                {
                    Request = Request + " AND " + sqlFilter;
                }

                Request += " LIMIT 50";

                _ContexteMetier.SQLReader(Request, SQLReader_DatasTraitment);
            }
        }

        /// <summary>
        /// Matches a code row accepted by ConditionCode.RetourWhereVendeur for alias c, or the
        /// seller number itself through _CodeVendeur; e.g. "42" matches code '42' or code_vendeur
        /// '42'.
        /// </summary>
        private void _RechercherVendeur(string ChampRecherche)
        {
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}',c.type, v.no_vendeur, v.code_vendeur, '', v.code_vendeur, v.nom, v.prenom FROM vendeur AS v LEFT JOIN code AS c ON(v.no_code = c.no_code) WHERE (c.code = '{1}' AND ({2})){3}",
                (int)TypeInformation.Vendeur, ChampRecherche.Trim().TrimStart('0'), ConditionCode.RetourWhereVendeur("c"), _CodeVendeur(ChampRecherche)), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Adds the seller-number alternative only for integer text of at most six characters:
        /// "123456" yields it, "1234567" does not.
        /// </summary>
        private string _CodeVendeur(string ChampRecherche)
        {
            if (FormatString.IsInt64(ChampRecherche) && ChampRecherche.Length <= 6)
            {
                return string.Format(" OR v.code_vendeur = '{0}'", ChampRecherche);
            }
            return "";
        }

        /// <summary>
        /// Exact, non-quarantined match on type_reg; the text is not stripped of zeros here.
        /// </summary>
        private void _RechercherReglement(string ChampRecherche)
        {
            string Query = string.Format("SELECT '{0}','-1', r.no_reglement, r.type_reg, '', r.libelle FROM reglement AS r WHERE r.quarantaine = 0 AND r.type_reg = '{1}'", (int)TypeInformation.Reglement, ChampRecherche);

            _ContexteMetier.SQLReader(Query, SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Same template scheme as _RechercherVendeurText, over type_reg and libelle.
        /// </summary>
        private void _RechercherReglementText(string ChampRecherche)
        {
            string Query = string.Format("SELECT '{0}','-1', r.no_reglement, r.type_reg, '', r.libelle, {1} FROM reglement AS r WHERE r.quarantaine = 0 ", (int)TypeInformation.Reglement, "{0}");
            string Champs = "r.type_reg, r.libelle";

            _ContexteMetier.SQLReader(_CalculQuery(Query, Champs), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Rechercher les autres données que l'on peut avoir: client, article, reglement...etc
        /// </summary>
        /// <param name="ChampRecherche">Autre champ que l'on veut pour recherchers d'autres donnees.
        /// 1- les fiches clients avec numero telephone, cp_recherche...etc.
        /// 2- reglement avec libelle et type_regroupement...etc
        /// 3- article avec lib taille critere...etc....
        /// </param>
        private void _RechercherBon(string ChampRecherche)
        {
            // Exact code lookup restricted by ConditionCode.RetourWhereBon; column 1 is the code
            // type and columns 3 and 4 are blanks that keep the layout read by the callback.
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}', c.type, b.no_bon, '', '', b.type_bon, b.montant, m.symbole, b.date_Validite FROM bon AS b LEFT JOIN code AS c ON(b.no_code = c.no_code) LEFT JOIN monnaies AS m ON(m.no_monnaies = b.no_monnaies) WHERE c.code = '{1}' AND ({2})",
                (int)TypeInformation.Bon, ChampRecherche.Trim().TrimStart('0'), ConditionCode.RetourWhereBon("c")), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Rebuilds a movement number from a 13-digit code: the text is left-padded with zeros, the
        /// first four digits form the low part, the next eight are shifted left by 14 bits, and the
        /// last digit is not used. For example "0005000000071" gives (7 &lt;&lt; 14) + 5 = 114693.
        /// Text longer than 13 characters runs no query, and the digits must parse for
        /// Convert.ToInt64.
        /// </summary>
        private void _RechercherMvt(string ChampRecherche)
        {
            ChampRecherche = ChampRecherche.PadLeft(13, '0');
            if (ChampRecherche.Length == 13)
            {
                long valeur = (Convert.ToInt64(ChampRecherche.Substring(4, 8)) << 14) + Convert.ToInt64(ChampRecherche.Substring(0, 4));
                // Returns the movement with that number when its type is ENTMVTMAG or DREGLT, plus
                // every DREGLT movement sharing code_ent and no_collection with a DTVTE movement
                // of that number.
                _ContexteMetier.SQLReader($"SELECT '{(int)TypeInformation.Mouvement}', mm.typeent, mm.no_mvtmagasin, mm.soustype, mm.maj, mm.t_qt_cde, mm.t_qt_mvtcde, mm.t_qt_a, mm.t_qt_mvt  FROM mvtmagasin AS mm WHERE (mm.no_mvtmagasin IN({valeur}) AND (mm.typeent = {(int)TTable.ENTMVTMAG} OR mm.typeent = {(int)TTable.DREGLT})) OR (concat(mm.code_ent::varchar, '-', mm.no_collection::varchar) IN(SELECT concat(code_ent::varchar, '-', no_collection::varchar) FROM mvtmagasin AS mm1 WHERE mm1.no_mvtmagasin IN({valeur}) AND mm1.typeent = {(int)TTable.DTVTE}) AND mm.typeent = {(int)TTable.DREGLT})", SQLReader_DatasTraitment);
            }
        }
        private void _RechercherCarteInterne(string ChampRecherche)
        {
            // Grouping by card gathers every shop linked to the card's parameter set into one
            // array, read back as long[]; MIN picks one currency symbol among those shops'
            // currencies.
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}', '-1', cc.no_cp_carte, cc.no_cp_param, cc.no_membre, cc.valeur, cc.date_Validite, cc.date_depart, cc.code, cc.vendue, MIN(mo.symbole), c.code, cc.verrou, array_accum( pm.no_magasin) "+
                "FROM cp_carte AS cc LEFT JOIN code AS c ON(c.no_code = cc.no_code) LEFT JOIN cp_magasin AS pm ON(pm.no_cp_param = cc.no_cp_param) LEFT JOIN magasin AS m ON(m.no_magasin = pm.no_magasin) LEFT JOIN monnaies AS mo ON(m.no_monnaies = mo.no_monnaies) WHERE c.code = '{1}' AND ({2}) "+
                "GROUP BY cc.no_cp_carte, cc.no_cp_param, cc.no_membre, cc.valeur, cc.date_Validite, cc.date_depart, cc.code, cc.vendue, c.code, cc.verrou",
                (int)TypeInformation.CarteInterne, ChampRecherche.Trim().TrimStart('0'), ConditionCode.RetourWhereCarteInterne("c")), SQLReader_DatasTraitment);
        }

        private void _RechercherSous_famille(string ChampRecherche)
        {
            // Exact, non-quarantined match on code_rfs; column 5 repeats code_rfs to keep the
            // layout read by the callback.
            string Query = string.Format("SELECT '{0}', '-1', no_sous_famille, code_rfs, '', code_rfs,libelle FROM sous_famille WHERE quarantaine = 0 AND code_rfs = '{1}'", (int)TypeInformation.Sous_famille, ChampRecherche);

            _ContexteMetier.SQLReader(Query, SQLReader_DatasTraitment);
        }

        private void _RechercherSous_familleText(string ChampRecherche)
        {
            // Same template scheme as _RechercherVendeurText, over code_rfs and libelle.
            string Query = string.Format("SELECT '{0}', '-1', no_sous_famille, code_rfs, '', code_rfs,libelle, {1} FROM sous_famille WHERE quarantaine = 0 ", (int)TypeInformation.Sous_famille, "{0}");
            string Champs = "code_rfs, libelle";

            _ContexteMetier.SQLReader(_CalculQuery(Query, Champs), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Rechercher les autres données que l'on peut avoir: client, article, reglement...etc
        /// </summary>
        /// <param name="ChampRecherche">Autre champ que l'on veut pour recherchers d'autres donnees.
        /// 1- les fiches clients avec numero telephone, cp_recherche...etc.
        /// 2- reglement avec libelle et type_regroupement...etc
        /// 3- article avec lib taille critere...etc....
        /// </param>
        private void _RechercherClient(string ChampRecherche)
        {
            // Walks from the matching code through codecarte, carte and membre to the family
            // address; column 1 is the code type, column 4 a blank.
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}',c.type, m.no_membre, cc.no_carte,'', m.nom, m.prenom, ad.ville, c.code, ad.code_postal, ad.adresse1, ad.adresse2, ad.adresse3, m.mail, m.raisonsociale "+
                "FROM codecarte AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code) "+
                "LEFT JOIN carte AS ca ON (ca.no_carte = cc.no_carte) LEFT JOIN membre AS m "+
                "ON (m.no_membre = ca.no_membre) LEFT JOIN familleclient AS fc ON(fc.no_familleclient = m.no_familleclient) LEFT JOIN adresses AS ad ON(ad.no_adresses = fc.no_adresses) WHERE c.code = '{1}' AND ({2})",
                (int)TypeInformation.Client, ChampRecherche.Trim().TrimStart('0'), ConditionCode.RetourWhereClient("c")), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Rechercher les autres données que l'on peut avoir: client, article, reglement...etc
        /// </summary>
        /// <param name="Action">Action a effectuer si repertorier, modification, retour etc...</param>
        /// <param name="ChampRecherche">Autre champ que l'on veut pour recherchers d'autres donnees.
        /// 1- les fiches clients avec numero telephone, cp_recherche...etc.
        /// 2- reglement avec libelle et type_regroupement...etc
        /// 3- article avec lib taille critere...etc....
        /// </param>
        private void _RechercheArticle(string ChampRecherche, TAction Action)
        {
            // Exact code lookup restricted by ConditionCode.RetourWhereArticle. Column order must
            // match SQLReader_DatasTraitment: 16 is the smallest type-0 code of the same criterion
            // and size, 17 the stock of No_Magasin, 18 the ORed quarantine flags, 20 and 21 the
            // model and criterion coderef; the callback skips index 11.
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}','{3}', cc.no_critmod, cc.no_libtaille, c.code, m.code_modele, m.libelle,n1.libelle, n2.libelle, n3.libelle, n4.libelle,m.libelle , cm.libelle, lt.libelle, m.no_modele, c.type, (SELECT MIN(c1.code) FROM code As c1 LEFT JOIN critcode AS cc1 ON(c1.no_code = cc1.no_code) WHERE c1.type = 0 AND cc1.no_critmod = cc.no_critmod AND cc1.no_libtaille = cc.no_libtaille), COALESCE(a.stock, 0), COALESCE(m.quarantaine, 0) | COALESCE(cm.quarantaine, 0) | COALESCE(a.quarantaine, 0), ma.nom, m.coderef, cm.coderef " +
                "FROM critcode AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code) LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) "+
                "LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = cm.no_niveau1) LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = cm.no_niveau2) "+
                "LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = cm.no_niveau3) LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = cm.no_niveau4) "+
                "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) "+
                "LEFT JOIN article AS a ON(a.no_libtaille = cc.no_libtaille AND a.no_critmod = cc.no_critmod AND a.no_magasin = {4}) "+
                "LEFT JOIN marque As ma ON(ma.no_marque = m.no_marque) WHERE c.code = '{1}' AND ({2})",
                (int)TypeInformation.Article, ChampRecherche.Trim().TrimStart('0'), ConditionCode.RetourWhereArticle("c"), (int)Action, _No_Magasin), SQLReader_DatasTraitment);
        }

        /// <summary>
        /// Recherche le code article le plus proche
        /// </summary>
        private void _RechercheArticlePartiel(string ChampRecherche, TAction Action)
        {
            // Same columns as _RechercheArticle but matches the text minus its last character
            // among em13 codes only, e.g. "12345" becomes "1234"; Math.Max keeps an empty text
            // from giving a negative length.
            _ContexteMetier.SQLReader(string.Format("SELECT '{0}','{3}', cc.no_critmod, cc.no_libtaille, c.code, m.code_modele, m.libelle,n1.libelle, n2.libelle, n3.libelle, n4.libelle,m.libelle , cm.libelle, lt.libelle, m.no_modele, c.type, (SELECT MIN(c1.code) FROM code As c1 LEFT JOIN critcode AS cc1 ON(c1.no_code = cc1.no_code) WHERE c1.type = 0 AND cc1.no_critmod = cc.no_critmod AND cc1.no_libtaille = cc.no_libtaille), COALESCE(a.stock, 0), COALESCE(m.quarantaine, 0) | COALESCE(cm.quarantaine, 0) | COALESCE(a.quarantaine, 0), ma.nom, m.coderef, cm.coderef " +
                "FROM critcode AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code) LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) "+
                "LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = cm.no_niveau1) LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = cm.no_niveau2) "+
                "LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = cm.no_niveau3) LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = cm.no_niveau4) "+
                "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) "+
                "LEFT JOIN article AS a ON(a.no_libtaille = cc.no_libtaille AND a.no_critmod = cc.no_critmod AND a.no_magasin = {4}) "+
                "LEFT JOIN marque As ma ON(ma.no_marque = m.no_marque) WHERE c.code = '{1}' AND c.type = {2}",
                (int)TypeInformation.Article, ChampRecherche.Substring(0, System.Math.Max(0, ChampRecherche.Length - 1)), (int)TTypeDeCode.em13, (int)Action, _No_Magasin), SQLReader_DatasTraitment);
        }
        /// <summary>
        /// Rechercher les autres données que l'on peut avoir: client, article, reglement...etc
        /// </summary>
        /// <param name="Action">Action a effectuer si repertorier, modification, retour etc...</param>
        /// <param name="ChampRecherche">Autre champ que l'on veut pour recherchers d'autres donnees.
        /// 1- les fiches clients avec numero telephone, cp_recherche...etc.
        /// 2- reglement avec libelle et type_regroupement...etc
        /// 3- article avec lib taille critere...etc....
        /// </param>
        private void _RechercheArticleText(string ChampRecherche, TAction Action)
        {
            // Création des cols à rechercher et le filtre
            string Query = "";
            // Word search over re_critmod: each non-empty word adds a join and a LIKE prefix test,
            // all ANDed inside one parenthesis. Only rows with a code of type un and a
            // non-quarantined model and criterion are kept, DISTINCT and limited to 50.
            string Jointure = "";
            {
                // Création à la volée du filtre et des jointures en fonction du nombre de mots
                int Compt = 0;
                string[] Words = ChampRecherche.Split(' ');

                foreach (string wd in Words)
                {
                    if (wd != "")
                    {
                        Jointure += string.Format("LEFT JOIN re_critmod AS r{0} ON(r{0}.no_critmod = cc.no_critmod) ", Compt);
                        if (Compt == 0)
                        {
                            Query += "AND (";
                        }
                        else Query += "AND ";
                        Query += string.Format("r{0}.champ LIKE '{1}%'", Compt, wd.Trim());
                        ++Compt;
                    }
                }

                // Blank text yields no word, so no query runs.
                if (Compt == 0)
                {
                    return;
                }

                // An 8-character integer is also tried as model coderef plus criterion coderef:
                // "12345678" adds m.coderef = 123456 and cm.coderef = 78 as an alternative to the
                // word tests; both branches close the parenthesis opened by the first word.
                if (ChampRecherche.Length == 8 && FormatString.IsEntier(ChampRecherche))
                {
                    Query += $"or (m.coderef is not null and cm.coderef is not null and m.coderef = {ChampRecherche.Substring(0, 6)} and cm.coderef = {ChampRecherche.Substring(6, 2)}))";
                }
                else Query += ")";

                string Request = $"SELECT DISTINCT '{(int)TypeInformation.Article}','{(int)Action}', cc.no_critmod, cc.no_libtaille, c.code, m.code_modele,m.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle,m.libelle , cm.libelle, lt.libelle, m.no_modele, c.type, (SELECT MIN(c1.code) FROM code As c1 LEFT JOIN critcode AS cc1 ON(c1.no_code = cc1.no_code) WHERE c1.type = 0 AND cc1.no_critmod = cc.no_critmod AND cc1.no_libtaille = cc.no_libtaille), COALESCE(a.stock, 0), COALESCE(m.quarantaine, 0) | COALESCE(cm.quarantaine, 0) | COALESCE(a.quarantaine, 0), ma.nom, m.coderef, cm.coderef "+
                    $"FROM critcode AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code AND c.type = '{(int)TTypeDeCode.un}')"+
                    "LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) "+
                    "LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = cm.no_niveau1) LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = cm.no_niveau2) "+
                    "LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = cm.no_niveau3) LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = cm.no_niveau4) "+
                    "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) "+
                    $"LEFT JOIN article AS a ON(a.no_libtaille = cc.no_libtaille AND a.no_critmod = cc.no_critmod AND a.no_magasin = {_No_Magasin}) "+
                    $"LEFT JOIN marque As ma ON(ma.no_marque = m.no_marque) {Jointure} "+
                    $"WHERE cm.quarantaine = 0 AND m.quarantaine = 0 AND c.code IS not null {Query}";

                // Same filter step as in _RechercherClientText.
                UserFilterComponent ImpFilter = this._ContexteMetier.CreateFilter();
                ImpFilter.FilterQuery(Request);

                string sqlFilter = ImpFilter.SQLFilter;
                if (sqlFilter != "")
                {
                    Request = Request + " AND " + sqlFilter;
                }

                Request += " LIMIT 50";

                _ContexteMetier.SQLReader(Request, SQLReader_DatasTraitment);
            }
        }

        /// <summary>
        /// Row callback for every query: column 0 picks the result type and the other columns are
        /// read by fixed index, so each query's column order is tied to its case below. TestDoublon
        /// is new on each call, so rows are deduplicated within one query result, not across the
        /// several queries of a search.
        /// </summary>
        private void SQLReader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            Dictionary<String, Boolean> TestDoublon = new Dictionary<String, Boolean>();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                TypeInformation TypeInfo = (TypeInformation)SqlDataResult.DataReader.GetInt32(0);
                RetourRecherche Information = null;
                switch (TypeInfo)
                {
                    case TypeInformation.Article:
                        RetourArticle Article = new RetourArticle();
                        Article.TypeInformation = TypeInfo;
                        Article.Action = (TAction)SqlDataResult.DataReader.GetInt32(1);
                        Article.No_CritMod = SqlDataResult.DataReader.GetInt64(2);
                        Article.No_LibTaille = SqlDataResult.DataReader.GetInt64(3);
                        Article.Code = SqlDataResult.DataReader.GetString(4);
                        Article.Code_Modele = SqlDataResult.DataReader.GetString(5);
                        Article.LibelleModele = SqlDataResult.DataReader.GetString(6);
                        Article.Niveau1 = SqlDataResult.DataReader.GetString(7);
                        Article.Niveau2 = SqlDataResult.DataReader.GetString(8);
                        Article.Niveau3 = SqlDataResult.DataReader.GetString(9);
                        Article.Niveau4 = SqlDataResult.DataReader.GetString(10);
                        Article.LibelleCrit = SqlDataResult.DataReader.GetString(12);
                        Article.LibelleTaille = SqlDataResult.DataReader.GetString(13);
                        Article.No_Modele = SqlDataResult.DataReader.GetString(14);
                        Article.TypeCode = (TTypeDeCode)SqlDataResult.DataReader.GetInt32(15);
                        Article.CodeEan = SqlDataResult.DataReader.GetString(16);
                        Article.Stock = SqlDataResult.DataReader.GetInt32(17);
                        Article.Quarantaine = (TypeQuarantaine)SqlDataResult.DataReader.GetInt32(18);
                        Article.Marque = SqlDataResult.DataReader.GetString(19);
                        // CodeRef is built by ProcedureFormatage.PCodeRef from the raw model and
                        // criterion coderef values, which may be DBNull.
                        Article.CodeRef = ProcedureFormatage.PCodeRef(null, null, new object[] { SqlDataResult.DataReader.GetValue(20), SqlDataResult.DataReader.GetValue(21) });

                        // For ean128 and em13 codes the code shown becomes the smallest type-0
                        // code of the same criterion and size, from column 16.
                        if (Article.TypeCode == TTypeDeCode.ean128 || Article.TypeCode == TTypeDeCode.em13)
                        {
                            Article.Code = Article.CodeEan;
                        }
                        Information = Article;
                        break;
                    case TypeInformation.Bon:
                        Information = new RetourBon()
                        {
                            TypeInformation = TypeInfo,
                            TypeDeCode = (TTypeDeCode)SqlDataResult.DataReader.GetInt32(1),
                            No_Bon = SqlDataResult.DataReader.GetInt64(2),
                            Type_Bon = (TType_Bon)SqlDataResult.DataReader.GetInt32(5),
                            Montant = SqlDataResult.DataReader.GetDecimal(6),
                            Symbole = SqlDataResult.DataReader.GetString(7),
                            Date_Validite = SqlDataResult.DataReader.GetDateTime(8)
                        };
                        break;
                    case TypeInformation.CarteInterne:
                        RetourCarteInterne RetourCP = new RetourCarteInterne();
                        RetourCP.TypeInformation = TypeInfo;        // Type de l'information
                        RetourCP.No_CP_Carte = SqlDataResult.DataReader.GetInt64(2);
                        RetourCP.No_CP_Param = SqlDataResult.DataReader.GetInt64(3);
                        // The card may have no member, so column 4 is checked for DBNull before
                        // reading.
                        if (SqlDataResult.DataReader.IsDBNull(4))
                        {
                            RetourCP.No_Membre = null;
                        }
                        else
                        {
                            RetourCP.No_Membre = SqlDataResult.DataReader.GetInt64(4);
                        }
                        RetourCP.Valeur = SqlDataResult.DataReader.GetDecimal(5);
                        RetourCP.Date_Validite = SqlDataResult.DataReader.GetDateTime(6);
                        RetourCP.Date_Depart = SqlDataResult.DataReader.GetDateTime(7);
                        RetourCP.PW = SqlDataResult.DataReader.GetString(8);
                        RetourCP.Vendue = SqlDataResult.DataReader.GetBoolean(9);
                        RetourCP.SymboleMonataire = SqlDataResult.DataReader.GetString(10);
                        RetourCP.Code = SqlDataResult.DataReader.GetString(11);
                        RetourCP.Verrou = SqlDataResult.DataReader.GetBoolean(12);
                        // Column 13 is the aggregated shop array; each number is stored as a
                        // string.
                        foreach (long Int64Values in (long[])SqlDataResult.DataReader.GetValue(13))
                        {
                            RetourCP.No_Magasins.Add(Convert.ToString(Int64Values));
                        }
                        Information = RetourCP;
                        break;

                    case TypeInformation.Client:
                        // Column 4 is a blank placeholder and is skipped.
                        Information = new RetourClient()
                        {
                            TypeInformation = TypeInfo,
                            Type = SqlDataResult.DataReader.GetInt32(1),
                            No_Membre = SqlDataResult.DataReader.GetInt64(2),
                            No_Carte = SqlDataResult.DataReader.GetInt64(3),
                            Nom = SqlDataResult.DataReader.GetString(5),
                            Premon = SqlDataResult.DataReader.GetString(6),
                            Ville = SqlDataResult.DataReader.GetString(7),
                            Code = SqlDataResult.DataReader.GetString(8),
                            Code_Postal = SqlDataResult.DataReader.GetString(9),
                            Adresse1 = SqlDataResult.DataReader.GetString(10),
                            Adresse2 = SqlDataResult.DataReader.GetString(11),
                            Adresse3 = SqlDataResult.DataReader.GetString(12),
                            Email = SqlDataResult.DataReader.GetString(13),
                            RaisonSociale = SqlDataResult.DataReader.GetString(14)
                        };
                        break;

                    case TypeInformation.Reglement:
                        Information = new RetourReglement()
                        {
                            TypeInformation = TypeInfo,
                            No_Reglement = SqlDataResult.DataReader.GetInt64(2),
                            Type_Reg = SqlDataResult.DataReader.GetString(3),
                            Libelle = SqlDataResult.DataReader.GetString(5)
                        };
                        break;

                    case TypeInformation.Sous_famille:
                        // Code_RFS comes from column 3; column 5 repeats it for the shared layout.
                        Information = new RetourSousFamille()
                        {
                            TypeInformation = TypeInfo,
                            No_Sous_Famille = SqlDataResult.DataReader.GetInt64(2),
                            Code_RFS = SqlDataResult.DataReader.GetString(3),
                            Libelle = SqlDataResult.DataReader.GetString(6)
                        };
                        break;

                    case TypeInformation.Vendeur:
                        // Code_Vendeur is read from column 3, the seller's code_vendeur.
                        Information = new RetourVendeur()
                        {
                            TypeInformation = TypeInfo,
                            No_Vendeur = SqlDataResult.DataReader.GetInt64(2),
                            Code_Vendeur = SqlDataResult.DataReader.GetInt32(3),
                            Nom = SqlDataResult.DataReader.GetString(6),
                            Premon = SqlDataResult.DataReader.GetString(7)
                        };
                        break;
                    case TypeInformation.Mouvement:
                        Information = new Retourmvt()
                        {
                            TypeInformation = TypeInfo,
                            TypeEnt = SqlDataResult.DataReader.GetInt32(1),
                            No_MvtMagasin = SqlDataResult.DataReader.GetInt64(2),
                            SousType = SqlDataResult.DataReader.GetInt32(3),
                            Maj = SqlDataResult.DataReader.GetInt32(4),
                            QtCde = SqlDataResult.DataReader.GetInt32(5),
                            QtCdeMvt = SqlDataResult.DataReader.GetInt32(6),
                            Qt_A = SqlDataResult.DataReader.GetInt32(7),
                            QtMvt = SqlDataResult.DataReader.GetInt32(8)
                        };
                        break;
                }
                object[] tataArray = new object[SqlDataResult.DataReader.FieldCount];
                SqlDataResult.DataReader.GetValues(tataArray);
                // The first row for a key wins; later rows with the same Cle in this result set
                // are dropped.
                if (!TestDoublon.ContainsKey(Information.Cle()))
                {
                    _Informations.Add(Information);

                    TestDoublon.Add(Information.Cle(), true);
                }
            }
        }

        /// <summary>
        /// Builds a two-pass text query from a template holding a {0} slot: pass 0 keeps rows whose
        /// joined columns start with the text, pass 1 rows where a later word does, through a
        /// leading "% ". The two SELECTs are UNIONed and sorted by pass number, then by the
        /// columns, so start matches come first; LIMIT 50 applies to the whole union.
        /// </summary>
        private string _CalculQuery(string Query, string Champs)
        {
            StringBuilder Result = new StringBuilder();
            string[] Colonnes = Champs.Split(',');
            string sqlFilter = "";
            UserFilterComponent ImpFilter = this._ContexteMetier.CreateFilter();

            for (int i = 0; i < 2; ++i)
            {
                string symb = "";
                if (i == 1)
                {
                    symb = "% ";
                }

                StringBuilder BuildingQuery = new StringBuilder();
                
                int Compt = 0;
                string Cols = "";
                foreach (string col in Colonnes)
                {
                    // Columns are aliased compter0, compter1 and so on, plus a constant compter
                    // holding the pass number; for "v.nom, v.prenom" in pass 1 this gives "v.nom
                    // AS compter0, v.prenom AS compter1, 1 AS compter".
                    Cols += $"{col.Trim()} AS compter{Compt}, ";
                    Compt++;
                }
                Cols += $"{i} AS compter";
                BuildingQuery.AppendFormat(Query, Cols);

                if (Colonnes.Length > 1 && i > 0)
                {
                    string[] Words = StringSQL.AddSlash(ChampRecherche).Split(' ');
                    string ptaColonne = Colonnes[0];

                    for (int j = 1; j < Colonnes.Length; ++j)
                    {
                        ptaColonne = $"ADDSTR({ptaColonne}, ' ', {Colonnes[j]})";
                    }

                    // Columns are nested in ADDSTR(..., ' ', ...) calls and lowered; spaces in the
                    // text become "% ", so "jean du" gives LIKE 'jean% du%' in pass 0 and '% jean%
                    // du%' in pass 1. The text comes from the ChampRecherche field, already
                    // lowered in Rechercher.
                    BuildingQuery.AppendFormat(" AND (LOWER({0}) LIKE '{2}{1}%') ", ptaColonne, StringSQL.AddSlash(ChampRecherche.Replace(" ", "% ")), symb);
                }
                else
                {
                    string ptaColonne = Colonnes[0];

                    for (int j = 1; j < Colonnes.Length; ++j)
                    {
                        ptaColonne = $"ADDSTR({ptaColonne}, ' ', {Colonnes[j]})";
                    }

                    BuildingQuery.AppendFormat(" AND (LOWER({0}) LIKE '{2}{1}%') ", ptaColonne, StringSQL.AddSlash(ChampRecherche.Replace(" ", "% ")), symb);
                }

                // The user filter is computed once from the pass-0 query and reused for pass 1.
                if (i == 0)
                {
                    ImpFilter.FilterQuery(BuildingQuery.ToString());
                    sqlFilter = ImpFilter.SQLFilter;
                }

                if (sqlFilter != "")
                {
                    BuildingQuery.AppendFormat(" AND {0}", sqlFilter);
                }
                if (i == 0)
                {
                    // Opens a parenthesis closed after the second pass, so ORDER BY and LIMIT
                    // apply to the union.
                    Result.AppendFormat("({0}", BuildingQuery.ToString());
                }
                else
                {
                    Result.AppendFormat(" UNION {0})", BuildingQuery.ToString());
                }
            }

            // Ordering by compter first puts pass-0 matches before pass-1 matches.
            Result.Append(" ORDER BY compter, ");
            int h = 0;
            foreach (string col in Colonnes)
            {
                Result.AppendFormat("compter{0}", h);
                h++;
                if (h != Colonnes.Length)
                {
                    Result.Append(", ");
                }
            }
            Result.Append(" LIMIT 50");
            return Result.ToString();
        }
    }
}
