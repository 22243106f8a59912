/*
 * Works out and stores the entry-policy, transfer-price-policy and shop-price-policy choices of a
 * stock movement header, the default sub-type settings and the manual-price and tarification state
 * of its detail rows. Each getter picks its case from the header's configured real type or its
 * universal sub-type, whose bits above 16 hold that real type. On creation, if a header field is
 * still null, the default getters read the local behaviour parameters; otherwise they return the
 * stored header value. SetMvtEntSousType ties these together by feeding each default back through
 * its validating setter. The price-changing setters walk store rows, then lines, then detail rows
 * under MutexRead and re-price each detail through SetPrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using Npgsql;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using logger;
using LoadResources;
using IOLicence;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt:CMetier, IOptionOArondi
    {
        /// <summary>
        /// Bit mask tested against the header's transfer-price policy in GetSaisiePrixEnCours and
        /// in the re-pricing setters; a policy counts as "tarified" only when this bit is set.
        /// </summary>
        private const PolitiquePrixCession FlagPrixCessionTarification = (PolitiquePrixCession)256;
        /// <summary>
        /// Error code carried by the UEG_Exception raised when SetMvtEntTarificationEnCours rejects
        /// a tarification value for the current sub-type.
        /// </summary>
        private const int CodeErreurMiseAKo = 16777378;

        /// <summary>
        /// Lists the entry policies offered for the header's configured real type: two transfer
        /// modes for internal-order, emission and reception movements, and an empty list for
        /// quotes, client orders, client sales and any other type.
        /// </summary>
        public List<PolitiqueDeSaisie> GetPolitiqueDeSaisie()
        {
            List<PolitiqueDeSaisie> lResult = new List<PolitiqueDeSaisie>();
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                    lResult.Add(PolitiqueDeSaisie.TransfertDirect);
                    lResult.Add(PolitiqueDeSaisie.TransfertDirectEmetteurControleRecepteur);
                    break;
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                case TypeRealMvt.VenteClient:
                    break;
            }
            return lResult;
        }

        /// <summary>
        /// Returns the entry policy to use. A computed default is given only while the movement is
        /// being created and the header field is still null; in every other case the stored header
        /// value is returned.
        /// </summary>
        public PolitiqueDeSaisie GetPolitiqueDeSaisieDefaut()
        {
            if (IsCreation() && _MvtEnt["politiquedesaisie"] == null)
            {
                switch (GetMvtEntTypeEntConfiguration())
                {
                    case TypeRealMvt.CommandeInterne:
                    case TypeRealMvt.EmissionStock:
                    case TypeRealMvt.ReceptionStock:

                        try
                        {
                            // Stock movements take the locally configured entry policy; if reading
                            // it throws, the code falls back to direct transfer.
                            return (PolitiqueDeSaisie)_ParamsValues.LocalComportement.PolitiqueDeSaisie;
                        }
                        catch
                        {
                            return PolitiqueDeSaisie.TransfertDirect;
                        }
                    default :
                        return PolitiqueDeSaisie.Aucune;
                }
            }
            return GetMvtEntPolitiqueDeSaisie();
        }


        /// <summary>
        /// Builds the transfer-price policies allowed for the current movement. The real type is
        /// taken from the sub-type's bits above 16 rather than from the configured real type, so
        /// the two can differ.
        /// </summary>
        public List<PolitiquePrixCession> GetPolitiquePrixCession(ContexteMetier ContexteMetier)
        {
            List<PolitiquePrixCession> lResult = new List<PolitiquePrixCession>();
            switch ((TypeRealMvt)((int)GetMvtEntSousTypeConfiguration() >> 16))
            {
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                case TypeRealMvt.Virtuel:
                case TypeRealMvt.TmpReception:
                    lResult.Add(PolitiquePrixCession.ManuelPa);
                    lResult.Add(PolitiquePrixCession.ManuelPamp);
                    lResult.Add(PolitiquePrixCession.ManuelPcf);
                    lResult.Add(PolitiquePrixCession.Pa);
                    lResult.Add(PolitiquePrixCession.Pamp);
                    lResult.Add(PolitiquePrixCession.Pcf);
                    // Tarification is offered only when the licence in the given context holds the
                    // sale-tariff option.
                    if (ContexteMetier.IOLicence.ContainsAll(IOLicenceOptions.TarifVente))
                    {
                        lResult.Add(PolitiquePrixCession.Tarification);
                    }
                    break;
                case TypeRealMvt.VenteClient:


                    // Client sales are split again on the full sub-type. Quotes, client orders and
                    // wholesale sales may only use tarification, and only with the licence.
                    // Retrocessions get the manual and automatic price sources, sale price
                    // included. Any other client-sale sub-type gets an empty list.
                    switch (GetMvtEntSousTypeConfiguration())
                    {
                        case TypeUniversalMvt.Devis:
                        case TypeUniversalMvt.CdeClient:
                        case TypeUniversalMvt.VteEnGros:
                            if (ContexteMetier.IOLicence.ContainsAll(IOLicenceOptions.TarifVente))
                            {
                                lResult.Add(PolitiquePrixCession.Tarification);
                            }
                            break;
                        case TypeUniversalMvt.Retrocession:
                        case TypeUniversalMvt.RetrocessionAvoir:
                            lResult.Add(PolitiquePrixCession.ManuelPa);
                            lResult.Add(PolitiquePrixCession.ManuelPamp);
                            lResult.Add(PolitiquePrixCession.ManuelPcf);
                            lResult.Add(PolitiquePrixCession.ManuelPva);
                            lResult.Add(PolitiquePrixCession.Pa);
                            lResult.Add(PolitiquePrixCession.Pamp);
                            lResult.Add(PolitiquePrixCession.Pcf);
                            lResult.Add(PolitiquePrixCession.Pva);
                            break;
                    }
                    break;
                // Every real type not named above offers only the weighted-average-cost policy.
                default:
                    lResult.Add(PolitiquePrixCession.Pamp);
                    break;
            }
            return lResult;
        }

        /// <summary>
        /// Default transfer-price policy, computed only on creation while the header field is null;
        /// otherwise the stored value is returned.
        /// </summary>
        public PolitiquePrixCession GetPolitiquePrixCessionDefaut()
        {
            if (IsCreation() && _MvtEnt["politiqueprixcession"] == null)
            {
                switch (GetMvtEntSousTypeConfiguration())
                {
                    case TypeUniversalMvt.CommandInterneVte:
                    case TypeUniversalMvt.PrepaTraVte:
                    case TypeUniversalMvt.PrepaVteCdeTra:
                    case TypeUniversalMvt.EmissionTra:
                    case TypeUniversalMvt.EmissionVteTra:
                    case TypeUniversalMvt.EmissionVteCdeTra:
                    case TypeUniversalMvt.EmissionRet:
                    case TypeUniversalMvt.ReceptionTra:
                    case TypeUniversalMvt.ReceptionAchTra:
                    case TypeUniversalMvt.ReceptionAchCdeTra:
                    case TypeUniversalMvt.ReceptionRet:
                        // For transfer sub-types, a zero local setting, or any exception while
                        // reading it, yields Pamp; any other value is cast straight to the policy.
                        try
                        {
                            if (_ParamsValues.LocalComportement.PolitiquePrixCession == 0)
                            {
                                return PolitiquePrixCession.Pamp;
                            }
                            return (PolitiquePrixCession)_ParamsValues.LocalComportement.PolitiquePrixCession;
                        }
                        catch
                        {
                            return PolitiquePrixCession.Pamp;
                        }
                    // Quote, client order and wholesale sale always default to tarification,
                    // whatever the licence or local settings say.
                    case TypeUniversalMvt.Devis:
                    case TypeUniversalMvt.CdeClient:
                    case TypeUniversalMvt.VteEnGros:
                        return PolitiquePrixCession.Tarification;
                    case TypeUniversalMvt.Retrocession:
                    case TypeUniversalMvt.RetrocessionAvoir:
                        // Retrocessions read a separate sale-side local setting, again mapping
                        // zero to Pamp, and they run outside the try block, so a failure here
                        // propagates.
                        if (_ParamsValues.LocalComportement.PolitiquePrixCessionVte == 0)
                        {
                            return PolitiquePrixCession.Pamp;
                        }
                        return (PolitiquePrixCession)_ParamsValues.LocalComportement.PolitiquePrixCessionVte;
                    default:
                        // Other sub-types cast the local setting as-is, so a zero setting gives a
                        // zero policy, which SetMvtEntPolitiquePrixCession then turns into Pamp.
                        return (PolitiquePrixCession)_ParamsValues.LocalComportement.PolitiquePrixCession;
                }
            }
            return GetMvtEntPolitiquePrixCession();
        }

        /// <summary>
        /// Lists the shop-price policies for the configured real type: none or depot sale price for
        /// stock movements, and an empty list for client movements and others.
        /// </summary>
        public List<PolitiquePrixBoutique> GetPolitiquePrixBoutique()
        {
            List<PolitiquePrixBoutique> lResult = new List<PolitiquePrixBoutique>();
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                    lResult.Add(PolitiquePrixBoutique.Aucune);
                    lResult.Add(PolitiquePrixBoutique.PvDepot);
                    break;
                case TypeRealMvt.Devis:
                case TypeRealMvt.CommmandeClient:
                case TypeRealMvt.VenteClient:
                    break;
            }
            return lResult;
        }

        /// <summary>
        /// Default shop-price policy, following the same creation-and-null rule as the other
        /// default getters; stock movements fall back to the depot sale price if reading the local
        /// setting throws.
        /// </summary>
        public PolitiquePrixBoutique GetPolitiquePrixBoutiqueDefaut()
        {
            if (IsCreation() && _MvtEnt["politiqueprixboutique"] == null)
            {
                switch (GetMvtEntTypeEntConfiguration())
                {
                    case TypeRealMvt.CommandeInterne:
                    case TypeRealMvt.EmissionStock:
                    case TypeRealMvt.ReceptionStock:

                        try
                        {
                            return (PolitiquePrixBoutique)_ParamsValues.LocalComportement.PolitiquePrixBoutique;
                        }
                        catch
                        {
                            return PolitiquePrixBoutique.PvDepot;
                        }
                    default:
                        return PolitiquePrixBoutique.Aucune;
                }
            }
            return GetMvtEntPolitiquePrixBoutique();
        }

        /// <summary>
        /// Reads the flag that says whether a default sub-type is enabled for this real type.
        /// Emission and reception share the same key suffix, so toggling it for one toggles it for
        /// both.
        /// </summary>
        public bool IsTypeDefaut()
        {
            TypeRealMvt TMvtEnt = GetMvtEntTypeEntConfiguration();
            if (TMvtEnt == TypeRealMvt.EmissionStock || TMvtEnt == TypeRealMvt.ReceptionStock)
            {
                return _ParamsValues.GetBool(String.Format("istypedefaut{0}", 64));
            }
            return _ParamsValues.GetBool(String.Format("istypedefaut{0}", (int)TMvtEnt));
        }

        /// <summary>
        /// Writes the same flag under the same key rule as IsTypeDefaut, so the two stay paired.
        /// </summary>
        public void SetTypeDefaut(bool Type)
        {
            TypeRealMvt TMvtEnt = GetMvtEntTypeEntConfiguration();
            if (TMvtEnt == TypeRealMvt.EmissionStock || TMvtEnt == TypeRealMvt.ReceptionStock)
            {
                _ParamsValues.SetValue(String.Format("istypedefaut{0}", 64), Type);
            }
            else
            {
                _ParamsValues.SetValue(String.Format("istypedefaut{0}", (int)TMvtEnt), Type);
            }
        }

        /// <summary>
        /// Lists every universal sub-type belonging to the given real type whose bit 8 is clear;
        /// reception is mapped to emission first, so both share one list. Example: a sub-type value
        /// of 0x21234 gives 0x21234 &gt;&gt; 16 = 2 and (0x21234 &gt;&gt; 8) &amp; 1 = 0, so it is
        /// kept when the real type is 2.
        /// </summary>
        public static List<TypeUniversalMvt> GetTypeDefaut(TypeRealMvt TypeRealMvt)
        {
            List<TypeUniversalMvt> lResult = new List<TypeUniversalMvt>();
            if (TypeRealMvt == TypeRealMvt.ReceptionStock)
            {
                TypeRealMvt = TypeRealMvt.EmissionStock;
            }
            // The enumeration runs over every declared sub-type value each call, so new enum
            // members join the list automatically when they match the bit tests.
            foreach (TypeUniversalMvt i in Enum.GetValues(typeof(TypeUniversalMvt)))
            {
                if ((int)i >> 16 == (int)TypeRealMvt && (((int)i >> 8) & 1) != 1)
                {
                    lResult.Add(i);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Instance shortcut applying the static list to the header's configured real type.
        /// </summary>
        public List<TypeUniversalMvt> GetTypeDefaut()
        {
            return GetTypeDefaut(GetMvtEntTypeEntConfiguration());
        }

        /// <summary>
        /// Returns the stored default sub-type only when the flag from IsTypeDefaut is on;
        /// otherwise it returns Aucun. The key uses the same shared suffix for emission and
        /// reception.
        /// </summary>
        public TypeUniversalMvt GetTypeDefautDefaut()
        {
            if (IsTypeDefaut())
            {
                TypeRealMvt TypeRealMvt = GetMvtEntTypeEntConfiguration();
                TypeUniversalMvt lResult = TypeUniversalMvt.Aucun;
                if (TypeRealMvt == TypeRealMvt.EmissionStock || TypeRealMvt == TypeRealMvt.ReceptionStock)
                {
                    lResult = (TypeUniversalMvt)_ParamsValues.GetInt32(string.Format("gettypedefautdefaut{0}", 64));
                }
                else
                {
                    lResult = (TypeUniversalMvt)_ParamsValues.GetInt32(string.Format("gettypedefautdefaut{0}", (int)TypeRealMvt));
                }

                return lResult;
            }
            return TypeUniversalMvt.Aucun;
        }

        /// <summary>
        /// Stores a default sub-type only if it appears in GetTypeDefaut for the current real type;
        /// any other value is silently ignored, so the stored default always comes from that list.
        /// </summary>
        public void SetTypeDefautDefaut(TypeUniversalMvt TypeUniversalMvt)
        {
            if (GetTypeDefaut().Contains(TypeUniversalMvt))
            {
                TypeRealMvt TMvtEnt = GetMvtEntTypeEntConfiguration();
                if (TMvtEnt == TypeRealMvt.EmissionStock || TMvtEnt == TypeRealMvt.ReceptionStock)
                {
                    _ParamsValues.SetValue(string.Format("gettypedefautdefaut{0}", 64), (int)TypeUniversalMvt);
                }
                else
                {
                    _ParamsValues.SetValue(string.Format("gettypedefautdefaut{0}", (int)TMvtEnt), (int)TypeUniversalMvt);

                }
            }
        }

        /// <summary>
        /// Model values fall back when no model is loaded: unit becomes the zero enum value and
        /// sale and purchase sizes become 1.
        /// </summary>
        public SystemeMetrique GetModeleUnite()
        {
            if (_ModeleEnCours != null)
            {
                return (SystemeMetrique)_ModeleEnCours["unite"];
            }
            return 0;
        }

        public int GetModeleTailleEnVente()
        {
            if (_ModeleEnCours != null)
            {
                return ((int)_ModeleEnCours["tailleenvente"]);

            }
            return 1;
        }
        public int GetModeleTailleEnAchat()
        {
            if (_ModeleEnCours != null)
            {
                return ((int)_ModeleEnCours["tailleenachat"]);
            }
            return 1;
        }

        /// <summary>
        /// Returns true when at least one criteria row of the loaded model has pm set. The
        /// accumulator stays true only while every pm is false and is negated at the end; an empty
        /// criteria table, or no model at all, gives false.
        /// </summary>
        public bool GetCriterePM()
        {
            if (_ModeleEnCours != null)
            {
                bool lResult = true;
                foreach (TClassTable i in (TClassTable)_ModeleEnCours.GetTables("critmod"))
                {
                    lResult &= (bool)i["pm"] == false;
                }
                return lResult == false;
            }
            return false;
        }



        public bool GetAutoCoefficient()
        {
            return (bool)_MvtEnt["autocoef"];
        }


        /// <summary>
        /// Both tests read bits of the effective price-entry mode from GetSaisiePrixEnCours, so
        /// they reflect the derived default when no explicit mode has been set.
        /// </summary>
        public bool IsPcManuel()
        {
            return (GetSaisiePrixEnCours() & SaisiePrix.FixePc) == SaisiePrix.FixePc;
        }

        public bool IsPvManuel()
        {
            return (GetSaisiePrixEnCours() & SaisiePrix.FixePv) == SaisiePrix.FixePv;
        }

        /// <summary>
        /// True for the sub-types that receive an order through a transfer, including the
        /// preparation step. When a store row is given, that row's sub-type is tested instead of
        /// the header's.
        /// </summary>
        public bool IsRecCdeParTra(MagicNumber MagicMvtMagasin = null)
        {
            TypeUniversalMvt SousType = GetMvtEntSousTypeConfiguration();
            if (MagicMvtMagasin != null)
            {
                SousType = GetMvtMagasinsSousType(MagicMvtMagasin);
            }
            switch (SousType)
            {
                case TypeUniversalMvt.PrepaVteCdeTra:
                case TypeUniversalMvt.EmissionVteCdeTra:
                case TypeUniversalMvt.ReceptionAchCdeTra:
                case TypeUniversalMvt.TmpReception:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same test as IsRecCdeParTra, except that the preparation sub-type PrepaVteCdeTra is left
        /// out.
        /// </summary>
        public bool IsRecCdeParTraLaVraix(MagicNumber MagicMvtMagasin = null)
        {
            TypeUniversalMvt SousType = GetMvtEntSousTypeConfiguration();
            if (MagicMvtMagasin != null)
            {
                SousType = GetMvtMagasinsSousType(MagicMvtMagasin);
            }
            switch (SousType)
            {
                case TypeUniversalMvt.EmissionVteCdeTra:
                case TypeUniversalMvt.ReceptionAchCdeTra:
                case TypeUniversalMvt.TmpReception:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// An explicitly set in-progress tarification wins; until one is set, the header's stored
        /// tarification is returned.
        /// </summary>
        public Tarification GetMvtEntTarificationEnCours()
        {
            if(_TarifcationEncours== null)
            {
                return GetMvtEntTarification();
            }
            return (Tarification)_TarifcationEncours;
        }

        /// <summary>
        /// With no explicit mode, a policy carrying the tarification bit yields a fixed transfer
        /// price and any other policy yields automatic pricing.
        /// </summary>
        public SaisiePrix GetSaisiePrixEnCours()
        {
            if (_SaisiePrix == null)
            {
                if ((GetMvtEntPolitiquePrixCession() & FlagPrixCessionTarification) != FlagPrixCessionTarification)
                {
                    return SaisiePrix.Auto;
                }
                return SaisiePrix.FixePc;
            }
            return (SaisiePrix)_SaisiePrix;
        }

        /// <summary>
        /// Looks up the store row by its magic number and returns its tag; the row must exist in
        /// the header's store table.
        /// </summary>
        public string GetMvtMagasinsTag(MagicNumber MagicMagasin)
        {
            return (string)((TClassTable)_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["tag"];
        }

        public void SetNegatif(bool Negatif)
        {
            _Negatif = Negatif;
        }

        /// <summary>
        /// Changes the tarification in force and re-prices every detail row. Nothing happens unless
        /// the policy is exactly Tarification and the value really changes.
        /// </summary>
        public void SetMvtEntTarificationEnCours(Tarification Tarification)
        {
            if (GetMvtEntPolitiquePrixCession() != PolitiquePrixCession.Tarification 
                || GetMvtEntTarificationEnCours()==Tarification 
                )

                 
            {
                return;
            }

            // The allowed values depend on the sub-type. Client orders reject -1. Internal and
            // transfer sale sub-types reject both -1 and TarifA. Every other sub-type has its
            // value forced to -1, which is what then gets stored and written to the rows.
            switch (GetMvtEntSousTypeConfiguration())
            {
                //cdes clientes
                case TypeUniversalMvt.Devis:
                case TypeUniversalMvt.CdeClient:
                case TypeUniversalMvt.VteEnGros:
                    if ((int)Tarification == -1)
                    {
                        throw new UEG_Exception(CodeErreurMiseAKo, LoadPack.Translate("La tarification ne peut être de type A ou aucune"));
                    }
                    break;
                case TypeUniversalMvt.CommandInterneVte:
                case TypeUniversalMvt.PrepaTraVte:
                case TypeUniversalMvt.PrepaVteCdeTra:
                case TypeUniversalMvt.EmissionVteTra:
                case TypeUniversalMvt.EmissionVteCdeTra:
                case TypeUniversalMvt.ReceptionAchTra:
                case TypeUniversalMvt.ReceptionAchCdeTra:
                    {
                        if ((int)Tarification == -1 || Tarification == Tarification.TarifA)
                        {
                            throw new UEG_Exception(CodeErreurMiseAKo, LoadPack.Translate("La tarification ne peut être de type A ou aucune"));
                        }
                    }
                    break;
                default:
                    Tarification = (Tarification)(-1);
                    break;
            }
            // The new value is recorded before the lock, so GetMvtEntTarificationEnCours reports
            // it even when the re-pricing below is skipped.
            _TarifcationEncours = Tarification;

            lock (MutexRead)
            {
                // When the policy carries the tarification bit and a model is loaded, the rows are
                // left as they are. Without a model there is no criteria table, so the loop below
                // does not run either.
                if ((GetMvtEntPolitiquePrixCession() & FlagPrixCessionTarification) == FlagPrixCessionTarification)
                {
                    if (_ModeleEnCours != null)
                    {
                        return;
                    }
                }
                TClassTables Tables = (TClassTables)_ModeleEnCours?.GetTables("critmod");


                if (Tables != null)
                foreach (TClassTable i in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
                {
                    foreach (TClassTable j in (TClassTables)i.GetTables("mvtlig"))
                    {
                        // Each line's criteria row is found by its no_critmod number in the
                        // model's criteria table, and its magic number is passed to SetPrix for
                        // every detail of that line.
                        MagicNumber LeMagic = ((TClassTable)Tables).GetNo((long)j["no_critmod"]).MagicNumber;
                        foreach (TClassTable k in (TClassTables)j.GetTables("mvtdet"))
                        {
                            // The tarification is written on the detail before SetPrix so that the
                            // new price is computed from it.
                            k["tarification"] = (int)Tarification;
                            SetPrix(k, LeMagic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches manual transfer-price entry, held in bit value 1 of each detail's manuel field
        /// and of _SaisiePrix. Example: manuel = 3 with Manuel false gives (3 &amp; ~1) + 0 = 2,
        /// which keeps the other bit. Details are re-priced only when switching to manual.
        /// </summary>
        public void SetPcManuel(bool Manuel)
        {
            if (IsPcManuel() == Manuel)
            {
                return;
            }

            lock (MutexRead)
            {

                // The same guard as in SetMvtEntTarificationEnCours: a tarified policy with a
                // loaded model returns before _SaisiePrix is touched, so the effective mode stays
                // unchanged.
                if ((GetMvtEntPolitiquePrixCession() & FlagPrixCessionTarification) == FlagPrixCessionTarification)
                {
                    if (_ModeleEnCours != null)
                    {
                        return;
                    }
                }
                TClassTables Tables = (TClassTables)_ModeleEnCours?.GetTables("critmod");
                if (Tables != null)
                foreach (TClassTable i in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
                {
                    foreach (TClassTable j in (TClassTables)i.GetTables("mvtlig"))
                    {
                        MagicNumber LeMagic = ((TClassTable)Tables).GetNo((long)j["no_critmod"]).MagicNumber;
                        foreach (TClassTable k in (TClassTables)j.GetTables("mvtdet"))
                        {
                            k["manuel"] = ((int)k["manuel"] & ~1) + (Manuel ? 1 : 0);
                            if (Manuel)
                            {
                                SetPrix(k, LeMagic);
                            }
                        }
                    }
                }
                // The first explicit set replaces the derived mode with just this bit, so any
                // FixePc that GetSaisiePrixEnCours had derived from the policy is not carried
                // over.
                if (_SaisiePrix == null)
                {
                    _SaisiePrix = (Manuel ? 1 : 0);
                }
                else
                {
                    _SaisiePrix = ((int)_SaisiePrix & ~1) + (Manuel ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// Mirror of SetPcManuel for the sale price, using bit value 2 of manuel and _SaisiePrix,
        /// without the tarified-policy guard. Example: manuel = 1 with Manuel true gives (1 &amp;
        /// ~2) + 2 = 3.
        /// </summary>
        public void SetPvManuel(bool Manuel)
        {
            if (IsPvManuel() == Manuel)
            {
                return;
            }
            lock (MutexRead)
            {
                TClassTables Tables = (TClassTables)_ModeleEnCours?.GetTables("critmod");
                if (Tables != null)
                foreach (TClassTable i in (TClassTables)_MvtEnt.GetTables("mvtmagasin"))
                {
                    foreach (TClassTable j in (TClassTables)i.GetTables("mvtlig"))
                    {
                        MagicNumber LeMagic = ((TClassTable)Tables).GetNo((long)j["no_critmod"]).MagicNumber;
                        foreach (TClassTable k in (TClassTables)j.GetTables("mvtdet"))
                        {
                            k["manuel"] = ((int)k["manuel"] & ~2) + (Manuel ? 2 : 0);
                            if (Manuel)
                            {
                                SetPrix(k, LeMagic);
                            }
                        }
                    }
                }
                if (_SaisiePrix == null)
                {
                    _SaisiePrix = (Manuel ? 2 : 0);
                }
                else
                {
                    _SaisiePrix = ((int)_SaisiePrix & ~2) + (Manuel ? 2 : 0);
                }
            }
        }

        /// <summary>
        /// Forwards a typed value to EvChangedParametre subscribers; with no subscribers the call
        /// does nothing.
        /// </summary>
        public void SetData(int Type, object Data)
        {
            EvChangedParametre?.Invoke(this, new EventArgData(Type, Data));
        }

        /// <summary>
        /// Stores the entry policy only for stock movements; every other real type gets 0 whatever
        /// value is passed.
        /// </summary>
        public void SetMvtEntPolitiqueDeSaisie(PolitiqueDeSaisie Politiquedesaisie)
        {
            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.CommandeInterne:
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:

                    _MvtEnt["politiquedesaisie"] = (int)Politiquedesaisie;
                    break;
                default:
                    _MvtEnt["politiquedesaisie"] = 0;
                    break;
            }
        }

        /// <summary>
        /// Validates and stores the transfer-price policy. A zero value is first turned into Pamp.
        /// Validation means the value must appear in GetPolitiquePrixCession for the same context,
        /// otherwise 0 is stored.
        /// </summary>
        public void SetMvtEntPolitiquePrixCession(PolitiquePrixCession PolitiquePrixCession, ContexteMetier ContexteMetier)
        {
            if ((int)PolitiquePrixCession == 0)
            {
                PolitiquePrixCession = PolitiquePrixCession.Pamp;
            }
            switch (GetMvtEntSousTypeConfiguration())
            {
                case TypeUniversalMvt.CommandInterneVte:
                case TypeUniversalMvt.PrepaTraVte:
                case TypeUniversalMvt.PrepaVteCdeTra:
                case TypeUniversalMvt.EmissionVteTra:
                case TypeUniversalMvt.EmissionVteCdeTra:
                case TypeUniversalMvt.ReceptionAchTra:
                case TypeUniversalMvt.ReceptionAchCdeTra:

                    if (GetPolitiquePrixCession(ContexteMetier).Contains(PolitiquePrixCession))
                    {
                        _MvtEnt["politiqueprixcession"] = (int)PolitiquePrixCession;
                    }
                    else
                    {
                        _MvtEnt["politiqueprixcession"] = 0;
                    }
                    break;

                // Return sub-types bypass validation and always store 1.
                case TypeUniversalMvt.EmissionRet:
                case TypeUniversalMvt.ReceptionRet:
                    _MvtEnt["politiqueprixcession"] = 1;
                    break;
                default:
                    // Sub-types not listed fall back to a switch on the configured real type.
                    // Stock movements are validated and also have their purchase coefficient reset
                    // to 1, which is pushed to the store rows. Client movements are validated
                    // only. Stock adjustment stores 1, and any other type stores 2.
                    switch (GetMvtEntTypeEntConfiguration())
                    {
                        case TypeRealMvt.CommandeInterne:
                        case TypeRealMvt.EmissionStock:
                        case TypeRealMvt.ReceptionStock:
                            if (GetPolitiquePrixCession(ContexteMetier).Contains(PolitiquePrixCession))
                                _MvtEnt["politiqueprixcession"] = (int)PolitiquePrixCession;
                            else
                                _MvtEnt["politiqueprixcession"] = 0;
                            SetMvtEntCoefPa(1);
                            break;
                        case TypeRealMvt.Devis:
                        case TypeRealMvt.CommmandeClient:
                        case TypeRealMvt.VenteClient:
                            if (GetPolitiquePrixCession(ContexteMetier).Contains(PolitiquePrixCession))
                                _MvtEnt["politiqueprixcession"] = (int)PolitiquePrixCession;
                            else
                                _MvtEnt["politiqueprixcession"] = 0;
                            break;
                        case TypeRealMvt.AjustementStock:
                            _MvtEnt["politiqueprixcession"] = 1;
                            break;
                        default:
                            _MvtEnt["politiqueprixcession"] = 2;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// These header setters store the value without any check.
        /// </summary>
        public void SetMvtEntPolitiquePrixBoutique(PolitiquePrixBoutique PolitiquePrixBoutique)
        {
            _MvtEnt["politiqueprixboutique"] = (int)PolitiquePrixBoutique;
        }

        public void SetMvtEntLibelle(string Libelle)
        {
            _MvtEnt["libelle"] = Libelle;
        }

        /// <summary>
        /// Only while the header is being created, the collection number is written on the header
        /// and on every row enumerated from it; 0 clears them all to null.
        /// </summary>
        public void SetMvtEntNoCollection(long No_Collection)
        {
            if (IsCreationMvtEnt())
            {
                if(No_Collection==0)
                { 
                    _MvtEnt["no_collection"] = null;
                    foreach (TClassTable i in _MvtEnt)
                    {
                        i["no_collection"] = null;
                    }
                }
                else
                {
                    _MvtEnt["no_collection"] = No_Collection;
                    foreach (TClassTable i in _MvtEnt)
                    {
                        i["no_collection"] = No_Collection;
                    }
                }
            }
        }

        /// <summary>
        /// Supplier and member are mutually exclusive. Setting a supplier clears the member and
        /// every store row's linked store; a null supplier clears only the supplier. Nothing
        /// changes outside creation.
        /// </summary>
        public void SetMvtEntNoFournisseur(long? No_Fournisseur)
        {
            if (IsCreationMvtEnt())
            {
                _MvtEnt["no_fournisseur"] = No_Fournisseur;
                if (No_Fournisseur.HasValue)
                {
                    _MvtEnt["no_membre"] = null;
                    foreach (TClassTable i in _MvtEnt.GetTables("mvtmagasin"))
                    {
                        i["no_magasinlien"] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Outside creation, a member can only be replaced: the new value must be non-null, one
        /// must already be stored, and the header must not be in update mode. A zero member is
        /// turned into null only in the creation branch.
        /// </summary>
        public void SetMvtEntNoMembre(long? No_Membre)
        {
            if (IsCreationMvtEnt())
            {
                if (No_Membre == 0)
                {
                    No_Membre = null;
                }
                _MvtEnt["no_membre"] = No_Membre;
                if (No_Membre.HasValue)
                {
                    _MvtEnt["no_fournisseur"] = null;
                    foreach (TClassTable i in _MvtEnt.GetTables("mvtmagasin"))
                    {
                        i["no_magasinlien"] = null;
                    }
                }
            }
            else if (No_Membre.HasValue && _MvtEnt["no_membre"] != null && !IsMaj())
            {
                _MvtEnt["no_membre"] = No_Membre;
            }
        }

        /// <summary>
        /// Unchecks every store, then checks the one whose number is found in _DicNomMagasins. A
        /// zero, null or unknown number leaves no store checked.
        /// </summary>
        public void SetMvtEntNoMagasin(long? No_Magasin)
        {
            if (IsCreationMvtEnt())
            {
                if (No_Magasin == 0)
                {
                    No_Magasin = null;
                }
                SetAllMagasins(false);
                if (No_Magasin.HasValue && _DicNomMagasins.ContainsKey(No_Magasin.Value))
                {
                    SetMagasinCheck(_DicNomMagasins[No_Magasin.Value], true);
                }
            }
        }

        /// <summary>
        /// The time part is dropped and the date copied to each store row before ReloadMonnaies
        /// runs, so the reload sees the new date.
        /// </summary>
        public void SetMvtEntDateValeur(DateTime DateValeur)
        {
            _DateValeur = DateValeur.Date;
            foreach (TClassTable i in _MvtEnt.GetTables("mvtmagasin"))
            {
                i["datevaleur"] = _DateValeur;
            }
            ReloadMonnaies();

        }

        /// <summary>
        /// Every coefficient change is followed by SetCoefMvtMagasin so that the store rows follow
        /// the header.
        /// </summary>
        public void SetMvtEntCoefPa(decimal CoefPa)
        {
            _MvtEnt["coef_pa"] = CoefPa;
            SetCoefMvtMagasin();
        }

        public void SetMvtEntFrais(decimal Frais)
        {
            _MvtEnt["frais"] = Frais;
        }

        public void SetMvtEntTextInfo(String TextInfo)
        {
            _MvtEnt["textinfo"] = TextInfo;
        }

        public void SetMvtEntTarification(Tarification Tarification)
        {
            _MvtEnt["tarification"] = (int)Tarification;
        }

        /// <summary>
        /// Despite its name, this overload writes the real type into the given store row's typeent
        /// field.
        /// </summary>
        public void SetMvtEntTarification(MagicNumber MagicMagasin, TypeRealMvt TypeRealMvt)
        {
            ((TClassTable)_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["typeent"] = (int)TypeRealMvt;
        }


        public void SetAutoCoefficient(bool AutoCoefficient)
        {
            _MvtEnt["autocoef"] = AutoCoefficient;
            SetCoefMvtMagasin();
        }

        /// <summary>
        /// Rebuilds the sub-type from its low 16 bits plus the store row's own typeent shifted into
        /// bits 16 and up. Example: 0x31010 on a row with typeent 2 becomes 0x21010.
        /// </summary>
        public void SetMvtMagasinsSousType(MagicNumber MagicMagasin, TypeUniversalMvt TypeUniversalMvt)
        {
            TClassTables Tables = (TClassTables)_MvtEnt.GetTables("mvtmagasin");

            TypeUniversalMvt = (TypeUniversalMvt)(((int)TypeUniversalMvt & 0xFFFF) + ((int)((TClassTable)Tables)[MagicMagasin]["typeent"] << 16));
            // Only when the byte at bits 8 to 15 is not 0x10, 0x20 or 0xFF is the purchase
            // coefficient reset to 1; 0x21010 masks to 0x1000 and keeps its coefficient.
            if (((int)TypeUniversalMvt & 0xFF00) != 0x1000
                && ((int)TypeUniversalMvt & 0xFF00) != 0x2000
                && ((int)TypeUniversalMvt & 0xFF00) != 0xFF00)

            {
                SetMvtEntCoefPa(1);
            }
            ((TClassTable)Tables)[MagicMagasin]["soustype"] = (int)TypeUniversalMvt;
            // The rebuilt sub-type is also kept as the current sub-type, so the last store row set
            // decides the value held in _SousType.
            _SousType = TypeUniversalMvt;
        }

        public void SetMvtMagasinsTag(MagicNumber MagicMagasin, string Tag)
        {
            ((TClassTable)_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin]["tag"] = Tag;
        }

        /// <summary>
        /// Switches the header's sub-type and real type first, then routes each policy default
        /// through its setter. In creation with null fields, fresh defaults are computed. Otherwise
        /// the stored policies are re-set, so the transfer-price policy is checked again against
        /// the new type and licence.
        /// </summary>
        public void SetMvtEntSousType(TypeUniversalMvt TypeUniversalMvt,ContexteMetier ContexteMetier)
        {
            _SousType = TypeUniversalMvt;
            _TypeRealMvtConfiguration = _RetourTypeEnt(TypeUniversalMvt);
            SetMvtEntPolitiqueDeSaisie(GetPolitiqueDeSaisieDefaut());
            SetMvtEntPolitiquePrixCession(GetPolitiquePrixCessionDefaut(), ContexteMetier);
            SetMvtEntPolitiquePrixBoutique(GetPolitiquePrixBoutiqueDefaut());
        }
    }
}
