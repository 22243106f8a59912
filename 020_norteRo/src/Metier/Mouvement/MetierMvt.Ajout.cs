/*
 * Builds the in-memory tree of a stock movement: store headers (mvtmagasin) under _MvtEnt, lines
 * (mvtlig) per model variant, and details (mvtdet) per size order. Rows are keyed in dictionaries,
 * so adding one that already exists restores it instead of creating a duplicate.
 * AddEnteteTransfert picks one or two headers from _SousType, AddLigne and AddLigneTransFert add
 * lines to them, and AddDetail adds details, first creating the store articles and their prices
 * when they are missing. A header's purchase-price coefficient is recomputed each time it is added
 * or restored. Static helpers delete a whole movement inside a transaction and list the
 * descriptions of subtypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using RepCommon;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using logger;
using LoadResources;
using TypeParametre = TemplateObjet.ParamsControl.TypeParametre;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier,IOptionOArondi
    {
        #region COEF PA

        /// <summary>
        /// Sets the configured entity type, then resets the entry policy and the shop price policy
        /// to their defaults, so changing the configuration always discards any earlier policy
        /// choice.
        /// </summary>
        public void SetMvtEntTypeEntConfiguration(TypeRealMvt TypeRealMvt)
        {
            // Stored before the default getters below are called, so the configuration is already
            // in place when the defaults are applied.
            _TypeRealMvtConfiguration = TypeRealMvt;
            SetMvtEntPolitiqueDeSaisie(GetPolitiqueDeSaisieDefaut());
            SetMvtEntPolitiquePrixBoutique(GetPolitiquePrixBoutiqueDefaut());
        }

        /// <summary>
        /// Recomputes and stores coef_pa on every store header of the current entity.
        /// </summary>
        void SetCoefMvtMagasin()
        {
            foreach (TClassTable mvtmagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
            {
                GetCoefPAAuto(mvtmagasin);
            }
        }

        /// <summary>
        /// Chooses which pair of stores drives the coefficient, writes the result into coef_pa and
        /// returns it. Only EmissionStock, CommandeInterne and ReceptionStock headers whose subtype
        /// bits 8 to 15 match one of the three tested masks use store options. All other headers
        /// copy the entity coefficient from GetMvtEntCoefPa.
        /// </summary>
        decimal GetCoefPAAuto(TClassTable mvtmagasin)
        {
            TypeUniversalMvt soustype = (TypeUniversalMvt)mvtmagasin["soustype"];
            switch (GetMvtMagasinsTypeEnt(mvtmagasin.MagicNumber))
            {
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.CommandeInterne:
                   // Only bits 8 to 15 of the subtype are compared; the high 16 bits hold the
                   // entity type and are cleared by the mask.
                   if ((soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0x1000 ||
                        (soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0x1100 ||
                        (soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0xFF00)
                    { 
                        long nomage = (long)mvtmagasin["no_magasin"];
                        long nomagr = (long)mvtmagasin["no_magasinlien"];
                        // For an emitting header, its own store is the emitter and the linked
                        // store is the receiver.
                        mvtmagasin["coef_pa"] = this.GetCoefPAAuto(nomage,nomagr);
                        break;
                    }
                   mvtmagasin["coef_pa"] = this.GetMvtEntCoefPa();
                   break;
                case TypeRealMvt.ReceptionStock:
                    if ((soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0x1000 ||
                        (soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0x1100 ||
                        (soustype & (TypeUniversalMvt)0xFF00) == (TypeUniversalMvt)0xFF00)
                   {
                        long nomage = (long)mvtmagasin["no_magasin"];
                        long nomagr = (long)mvtmagasin["no_magasinlien"];
                        // Arguments are swapped on the receiving side: the linked store is passed
                        // as the emitter and this header's own store as the receiver. This keeps
                        // both headers of one transfer on the same emitter and receiver pair.
                        mvtmagasin["coef_pa"] = this.GetCoefPAAuto(nomagr, nomage);
                        break;
                   }
                   mvtmagasin["coef_pa"] = this.GetMvtEntCoefPa();
                   break;
                default:
                    mvtmagasin["coef_pa"] = this.GetMvtEntCoefPa();
                    break;
            }
            // Returns the value just written, so the field and the return value always agree.
            return (decimal)mvtmagasin["coef_pa"];
        }

        /// <summary>
        /// With automatic coefficients off, the entity coefficient is returned. With them on, the
        /// receiving store's own settings win when OptionsCoefLocal is set; otherwise the general
        /// settings apply when OptionsCoefAll is set; otherwise the result is 1. In both configured
        /// cases the depot coefficient is chosen when the emitter is the receiver's depot. Example:
        /// receiver 5 has depot 2 and local options, so emitter 2 gives OptionsCoefDepot and
        /// emitter 3 gives OptionsCoefMagasin.
        /// </summary>
        decimal GetCoefPAAuto(long NoMagE, long NoMagR)
        {
            if (GetAutoCoefficient())
            {
                if (_DicNomMagasins[NoMagR].OptionsCoefLocal)
                {
                    if(_DicNomMagasins[NoMagR].No_MagasinDepot==NoMagE)
                        return _DicNomMagasins[NoMagR].OptionsCoefDepot;
                    else return _DicNomMagasins[NoMagR].OptionsCoefMagasin;
                }
                else if (_ParamsValues.LocalComportement.OptionsCoefAll)
                {
                    if(_DicNomMagasins[NoMagR].No_MagasinDepot==NoMagE)
                        return _ParamsValues.LocalComportement.OptionsCoefDepotGeneral;
                    else return _ParamsValues.LocalComportement.OptionsCoefMagasinGeneral;
                }
                else return decimal.One;
            }
            else return GetMvtEntCoefPa();
        }

        #endregion

        #region RetourMetier

        /// <summary>
        /// Derives the direction of a header from its universal subtype. Sales are debit except
        /// RetrocessionAvoir, which is credit. Stock emission is debit and stock reception is
        /// credit. Every other entity type, including CommandeInterne, gets Aucun.
        /// </summary>
        SensMvt _RetourSens(TypeUniversalMvt TypeUniversalMvt)
        {
            switch (_RetourTypeEnt(TypeUniversalMvt))
            {
                case TypeRealMvt.VenteClient:
                    if (TypeUniversalMvt == TypeUniversalMvt.RetrocessionAvoir) return SensMvt.Credit;
                    return SensMvt.Debit;
                case TypeRealMvt.EmissionStock:
                    return SensMvt.Debit;
                case TypeRealMvt.ReceptionStock:
                    return SensMvt.Credit;
                default:
                    return SensMvt.Aucun;
            }
        }

        /// <summary>
        /// The entity type sits in the bits above 16 of the universal subtype. Only the listed
        /// values are passed through; any other high part maps to Aucune.
        /// </summary>
        TypeRealMvt _RetourTypeEnt(TypeUniversalMvt TypeUniversalMvt)
        {
            switch ((TypeRealMvt)((int)TypeUniversalMvt >> 16))
            {
                case TypeRealMvt.EmissionStock:
                    return TypeRealMvt.EmissionStock;
                case TypeRealMvt.ReceptionStock:
                    return TypeRealMvt.ReceptionStock;
                case TypeRealMvt.CommandeInterne:
                    return TypeRealMvt.CommandeInterne;
                case TypeRealMvt.Devis:
                    return TypeRealMvt.Devis;
                case TypeRealMvt.CommmandeClient:
                    return TypeRealMvt.CommmandeClient;
                case TypeRealMvt.VenteClient:
                    return TypeRealMvt.VenteClient;
                case TypeRealMvt.TmpReception:
                    return TypeRealMvt.TmpReception;
                case TypeRealMvt.Virtuel:
                    return TypeRealMvt.Virtuel;
                default:
                    return TypeRealMvt.Aucune;
            }
        }

        #endregion

        #region Add

        /// <summary>
        /// Indexes a header under its own store and, when it has one, under its linked store, never
        /// adding the same header twice. SetMagasinCheck reads this index to decide whether a store
        /// can be unchecked.
        /// </summary>
        void _AddExist(TClassTable MvtMagasin)
        {
            long Magasin = (long)MvtMagasin["no_magasin"];
            if (!_DicMagasinExist.ContainsKey(Magasin))
			{ 
				_DicMagasinExist.Add(Magasin, new List<TClassTable>());
				_DicMagasinExist[Magasin].Add(MvtMagasin);
			}
			else if (!_DicMagasinExist[Magasin].Contains(MvtMagasin)) _DicMagasinExist[Magasin].Add(MvtMagasin);

            // A header with a link is listed under both stores, so a transfer header blocks
            // unchecking either one.
            if(MvtMagasin["no_magasinlien"]!=null)
            {
                Magasin = (long)MvtMagasin["no_magasinlien"];
                if (!_DicMagasinExist.ContainsKey(Magasin))
                {
                    _DicMagasinExist.Add(Magasin, new List<TClassTable>());
                    _DicMagasinExist[Magasin].Add(MvtMagasin);
                }
                else if (!_DicMagasinExist[Magasin].Contains(MvtMagasin)) _DicMagasinExist[Magasin].Add(MvtMagasin);   
            }
        }

        /// <summary>
        /// Reverses _AddExist on both the own store and the linked store; stores that are not
        /// indexed are ignored.
        /// </summary>
        void _RemouveExist(TClassTable MvtMagasin)
        {
            long Magasin = (long)MvtMagasin["no_magasin"];
            if (_DicMagasinExist.ContainsKey(Magasin) && _DicMagasinExist[Magasin].Contains(MvtMagasin)) _DicMagasinExist[Magasin].Remove(MvtMagasin);
            if (MvtMagasin["no_magasinlien"] != null)
            {
                Magasin = (long)MvtMagasin["no_magasinlien"];
                if (_DicMagasinExist.ContainsKey(Magasin) && _DicMagasinExist[Magasin].Contains(MvtMagasin)) _DicMagasinExist[Magasin].Remove(MvtMagasin);
            }
        }

        /// <summary>
        /// Returns the magic number of the header for this store, direction and link, creating it
        /// only when the key from _CleMag is new. An existing header is restored and its
        /// coefficient recomputed, but its soustype, typeent and datevaleur stay as first written.
        /// The link must be a boxed long or null; anything else throws before any change is made.
        /// </summary>
        public MagicNumber AddMagasin(long No_Magasin, TypeUniversalMvt TypeUniversalMvt, object No_MagasinLien = null)
        {
            if (No_MagasinLien != null && !(No_MagasinLien is long)) throw new UEG_Exception(16777378, new object[] { LoadPack.Translate("Le MagasinLien doit être un long ou null") });
            TClassTables mvtmagasin = (TClassTables)_MvtEnt.GetTables("mvtmagasin");
            TypeRealMvt TypeEnt = _RetourTypeEnt(TypeUniversalMvt);
            // The direction comes from the subtype, so two subtypes with the same direction, store
            // and link resolve to the same header.
            int Sens = (int)_RetourSens(TypeUniversalMvt);

            string LeCoder = _CleMag(No_Magasin, Sens, No_MagasinLien);

            if (_DicMvtMagasin.ContainsKey(LeCoder))
            {
                ((TClassTable)mvtmagasin)[_DicMvtMagasin[LeCoder]].Restore();
                GetCoefPAAuto(((TClassTable)mvtmagasin)[_DicMvtMagasin[LeCoder]]);
                return _DicMvtMagasin[LeCoder];
            }

            TClassTable LeMvtMagasin = mvtmagasin.AddNewClassTable();

            LeMvtMagasin["no_collection"] = _MvtEnt["no_collection"];
            LeMvtMagasin["no_magasin"] = No_Magasin;
            LeMvtMagasin["no_magasinlien"] = No_MagasinLien;
            LeMvtMagasin["sens"] = Sens;
            // Stores the resolved entity type in the high 16 bits and keeps the low 16 bits of the
            // given subtype. For example, an entity type of 2 with low bits 0x0105 gives 0x20105.
            LeMvtMagasin["soustype"] = ((int)TypeEnt << 16) + ((int)TypeUniversalMvt & 0xFFFF);
            LeMvtMagasin["typeent"] = (int)TypeEnt;
            LeMvtMagasin["datevaleur"] = _DateValeur;
            _DicMvtMagasin.Add(LeCoder, LeMvtMagasin.MagicNumber);

            // Indexing and the coefficient step run after the store and link fields are set,
            // because both read them.
            _AddExist(LeMvtMagasin);
            GetCoefPAAuto(LeMvtMagasin);

            return LeMvtMagasin.MagicNumber;
        }
        


        /// <summary>
        /// Either subtype of a transfer pair yields the same two headers: an emission header for
        /// the emitting store linked to the receiver, and a reception header for the receiving
        /// store linked to the emitter. Paired cases cast No_MagasinRecep to long, so they need a
        /// non-null receiving store.
        /// </summary>
        public void AddEnteteTransfert(long No_MagasinEmis, object No_MagasinRecep, out MagicNumber MagicMagasinEmis, out MagicNumber MagicMagasinRecep)
        {
            switch (_SousType)
            {
                case TypeUniversalMvt.EmissionRet:
                case TypeUniversalMvt.ReceptionRet:
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.EmissionRet, No_MagasinRecep);  //On crée les deux entetes
                    MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.ReceptionRet, No_MagasinEmis);  //différentes
                    break;
                case TypeUniversalMvt.EmissionTra:
                case TypeUniversalMvt.ReceptionTra:
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.EmissionTra, No_MagasinRecep);  //On crée les deux entetes
                    MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.ReceptionTra, No_MagasinEmis);  //différentes
                    break;
                case TypeUniversalMvt.AnnulationETra:
                case TypeUniversalMvt.AnnulationRTra:
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.AnnulationETra, No_MagasinRecep);  //On crée les deux entetes
                    MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.AnnulationRTra, No_MagasinEmis);  //différentes
                    break;
                case TypeUniversalMvt.EmissionVteTra:
                case TypeUniversalMvt.ReceptionAchTra:
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.EmissionVteTra, No_MagasinRecep);  //On crée les deux entetes
                    MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.ReceptionAchTra, No_MagasinEmis);  //différentes
                     break;
				case TypeUniversalMvt.EmissionVteCdeTra:
				case TypeUniversalMvt.ReceptionAchCdeTra:
					// When the emitting and receiving store are the same, a single TmpReception
					// header is created and no reception header is returned.
					if (No_MagasinEmis == (long)No_MagasinRecep)
					{
                        MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.TmpReception, No_MagasinRecep);  //On crée les deux entetes
						MagicMagasinRecep = null;
					}
					else
					{
                        MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.EmissionVteCdeTra, No_MagasinRecep);  //On crée les deux entetes
						MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.ReceptionAchCdeTra, No_MagasinEmis);  //différentes
					}
					break;
                case TypeUniversalMvt.EmissionCorrectionAutoTra:
                case TypeUniversalMvt.ReceptionCorrectionAutoTra:
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, TypeUniversalMvt.EmissionCorrectionAutoTra, No_MagasinRecep);  //On crée les deux entetes
                    MagicMagasinRecep = AddMagasin((long)No_MagasinRecep, TypeUniversalMvt.ReceptionCorrectionAutoTra, No_MagasinEmis);  //différentes
                    break;
                // Stock emission or reception subtypes that have no paired case above throw.
                // CommandeInterne keeps the receiving store as its link, and every other type
                // drops the link, so exactly one header is created with the current subtype.
                default:
                    switch ((TypeRealMvt)((int)_SousType >> 16))
                    {
                        case TypeRealMvt.EmissionStock:
                        case TypeRealMvt.ReceptionStock:
                            throw new Exception("Erreur dev sous-type non supporté");
                        case TypeRealMvt.CommandeInterne:
                            break;
                        default:
                            No_MagasinRecep = null;
                            break;
                    }
                    MagicMagasinEmis = AddMagasin(No_MagasinEmis, _SousType, No_MagasinRecep);  //Un seul selon l'entete
                    MagicMagasinRecep = null;
                    break;
            }
        }

        /// <summary>
        /// Line key built from the store, the link (0 when null), the variant magic and the
        /// direction. Example: store 12, no link, variant magic 7 and direction d give "12-0-7-d".
        /// </summary>
        string _CleLigne(TClassTable MvtMagasin, MagicNumber MagicCritMod)
        {
            return String.Format("{0}-{1}-{2}-{3}", (long)MvtMagasin["no_magasin"], MvtMagasin["no_magasinlien"] == null ? 0L : (long)MvtMagasin["no_magasinlien"], MagicCritMod.Magic, (int)MvtMagasin["sens"]);
        }

        /// <summary>
        /// Returns the line of the given header for one model variant. A known key restores the
        /// existing line instead of adding another. A new line takes its no_critmod from the
        /// current model's critmod row, so _ModeleEnCours must be loaded.
        /// </summary>
        public MagicNumber AddLigne(MagicNumber MagicMagasin, MagicNumber MagicCritMod)
        {
            TClassTable _MvtMag = ((TClassTable)_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin];
            string LeCoder = _CleLigne(_MvtMag, MagicCritMod);

            if (_DicMvtLig.ContainsKey(LeCoder))
            {
                _DicMvtLig[LeCoder].Restore();
                return _DicMvtLig[LeCoder].MagicNumber;
            }

            TClassTable _MvtLig = _MvtMag.GetTables("mvtlig").AddNewClassTable();

            _MvtLig["no_critmod"] = ((TClassTable)_ModeleEnCours.GetTables("critmod"))[MagicCritMod]["no_critmod"];
            _DicMvtLig.Add(LeCoder, _MvtLig);
            return _MvtLig.MagicNumber;
        }

        /// <summary>
        /// Creates or reuses the transfer headers for the two stores, then adds the matching lines
        /// to them.
        /// </summary>
        public void AddLigneTransFert(long No_MagasinEmis, long No_MagasinRecep, MagicNumber MagicCritMod, out MagicNumber MagicLigEmis, out MagicNumber MagicLigRecep)
        {
            MagicNumber MagicMagasinEmis, MagicMagasinRecep;
            AddEnteteTransfert(No_MagasinEmis, No_MagasinRecep, out MagicMagasinEmis, out MagicMagasinRecep);
            AddLigneTransFert(MagicMagasinEmis, MagicMagasinRecep, MagicCritMod, out MagicLigEmis, out MagicLigRecep);
        }

        /// <summary>
        /// The emitting line is always added. A receiving line is added only when the configured
        /// entity type is EmissionStock or ReceptionStock and a receiving header exists; otherwise
        /// MagicLigRecep is null.
        /// </summary>
        public void AddLigneTransFert(MagicNumber MagicMagasinEmis, MagicNumber MagicMagasinRecep,MagicNumber MagicCritMod, out MagicNumber MagicLigEmis, out MagicNumber MagicLigRecep)
        {
            MagicLigEmis = AddLigne(MagicMagasinEmis, MagicCritMod);

            switch (GetMvtEntTypeEntConfiguration())
            {
                case TypeRealMvt.EmissionStock:
                case TypeRealMvt.ReceptionStock:
                    if (MagicMagasinRecep != null)
                    {
                        MagicLigRecep = AddLigne(MagicMagasinRecep, MagicCritMod);
                    }
                    else
                    {
                        MagicLigRecep = null;
                    }
                    break;
                default:
                    MagicLigRecep = null;
                    break;
            }
        }

        /// <summary>
        /// Walks the detail index by variant magic, store, direction and then size order, creating
        /// each missing level on the way. Note that the nesting order differs from the parameter
        /// order. It returns the innermost dictionary, which is keyed by linked store, and gives
        /// that key through MagasinLien, with 0 when there is no link.
        /// </summary>
        Dictionary<long, TClassTable> _CleDetail(long No_Magasin, object No_MagasinLien,MagicNumber MagicCritmod, int Ordre,int Sens, out long MagasinLien)
        {
            if (!_DicMvtDet.ContainsKey(MagicCritmod.Magic)) _DicMvtDet.Add(MagicCritmod.Magic, new Dictionary<long, Dictionary<int, Dictionary<int, Dictionary<long, TClassTable>>>>());
            if (!_DicMvtDet[MagicCritmod.Magic].ContainsKey(No_Magasin)) _DicMvtDet[MagicCritmod.Magic].Add(No_Magasin, new Dictionary<int, Dictionary<int, Dictionary<long, TClassTable>>>());
            if (!_DicMvtDet[MagicCritmod.Magic][No_Magasin].ContainsKey(Sens)) _DicMvtDet[MagicCritmod.Magic][No_Magasin].Add(Sens, new Dictionary<int, Dictionary<long, TClassTable>>()); 
            if (!_DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens].ContainsKey(Ordre)) _DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens].Add(Ordre, new Dictionary<long, TClassTable>());
            MagasinLien = No_MagasinLien == null ? 0 : (long)No_MagasinLien;
            return _DicMvtDet[MagicCritmod.Magic][No_Magasin][Sens][Ordre];
        }

        /// <summary>
        /// Returns the detail for one header, variant and size order, or null. It first makes sure
        /// the line exists through AddLigne. An existing detail is restored and its tarification,
        /// prices and quantity are overwritten, even when Qte is 0, while manuel is left unchanged.
        /// A new detail is created only for a non-zero quantity, and only after an article exists
        /// for the store and for any linked store. The line added by AddLigne stays in place even
        /// when null is returned.
        /// </summary>
        TClassTable AddDetailClassTable(ContexteMetier ContexteMetier, MagicNumber MagicMagasin, MagicNumber MagicCritmod, int Ordre, int Qte, Tarification Tarification, SaisiePrix SaisiePrix)
        {
            TClassTable MvtMagasin = ((TClassTable)_MvtEnt.GetTables("mvtmagasin"))[MagicMagasin];

            int Sens = (int)MvtMagasin["sens"];

            MagicNumber MagicMvtLig = AddLigne(MagicMagasin, MagicCritmod);

            TClassTable MvtLigEmis = ((TClassTable)MvtMagasin.GetTables("mvtlig"))[MagicMvtLig];
            
            long NoMagasinEmis = (long)MvtMagasin["no_magasin"];

            long MagasinLien;
            Dictionary<long, TClassTable> _Leg = _CleDetail(NoMagasinEmis, MvtMagasin["no_magasinlien"], MagicCritmod, Ordre, Sens, out MagasinLien);

            // The last level of the detail index is keyed by the linked store, so headers that
            // differ only by link get separate details.
            if (_Leg.ContainsKey(MagasinLien))
            {
                _Leg[MagasinLien].Restore();
                _Leg[MagasinLien]["tarification"] = (int)Tarification;
                SetPrix(_Leg[MagasinLien],MagicCritmod);
                _Leg[MagasinLien]["qt_cde"] = Qte;
                return _Leg[MagasinLien];
            }
            else
            {
                if (Qte != 0)
                {
                    // Uses the existing article when there is one, otherwise creates it. If
                    // neither succeeds, null is returned before any detail row is added.
                    if (GetArticle(NoMagasinEmis, MagicCritmod, Ordre) == null && CreateArticle(ContexteMetier, MagicCritmod, NoMagasinEmis, Ordre) == null) return null;
                    
                    if (MvtMagasin["no_magasinlien"] != null)
                    {
                        long NoMagasinLien = (long)MvtMagasin["no_magasinlien"];
                        if (GetArticle(NoMagasinLien, MagicCritmod, Ordre) == null && CreateArticle(ContexteMetier, MagicCritmod, NoMagasinLien, Ordre) == null) return null;
                    }

                    TClassTable _Ligdet = MvtLigEmis.GetTables("mvtdet").AddNewClassTable();
                    _Ligdet["tarification"] = (int)Tarification;
                    _Ligdet["ordre"] = Ordre;
                    _Ligdet["no_libtaille"] = this.GetMvtTaille(Ordre).NolibTaille;
                    _Ligdet["manuel"] = (int)SaisiePrix;
                    SetPrix(_Ligdet, MagicCritmod);
                    // When the variant is not priced per size (pm false) and the line already
                    // holds another detail, the six price fields are copied from the first detail.
                    // This overrides what SetPrix just wrote, so all sizes of the line share one
                    // price.
                    if (!(bool)((TClassTable)_ModeleEnCours.GetTables("critmod"))[MagicCritmod]["pm"] && ((TClassTable)MvtLigEmis.GetTables("mvtdet")).Count > 1)
                    {
                        TClassTable _OrigineLigdet = ((TClassTable)MvtLigEmis.GetTables("mvtdet"))[0];
                        _Ligdet["paht"] = _OrigineLigdet["paht"];
                        _Ligdet["pvttc"] = _OrigineLigdet["pvttc"];
                        _Ligdet["pvht"] = _OrigineLigdet["pvht"];
                        _Ligdet["paht2"] = _OrigineLigdet["paht2"];
                        _Ligdet["pvttc2"] = _OrigineLigdet["pvttc2"];
                        _Ligdet["pvht2"] = _OrigineLigdet["pvht2"];
                    }
                    _Ligdet["qt_cde"] = Qte;
                    // Metric conversion factors from the current model are stored on each new
                    // detail.
                    _Ligdet["metriqueqte"] = FacteurQte();
                    _Ligdet["metriquepv"] = FacteurPv();
                    _Leg.Add(MagasinLien, _Ligdet);
                    
                    return _Ligdet;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 1 when no model is loaded; otherwise the quantity factor is computed from the
        /// model's unit system and its purchase and sale size settings.
        /// </summary>
        int FacteurQte()
        {
            if (_ModeleEnCours == null) return 1;
            TypeRealMvt TypeRealMvt = GetMvtEntTypeEntConfiguration();
            return ConvertionMetrique.FacteurQte((SystemeMetrique)_ModeleEnCours["unite"], (int)_ModeleEnCours["tailleenachat"], (int)_ModeleEnCours["tailleenvente"]);
        }

        /// <summary>
        /// Same inputs as FacteurQte, but gives the selling-price factor.
        /// </summary>
        int FacteurPv()
        {
            if (_ModeleEnCours == null) return 1;
            TypeRealMvt TypeRealMvt = GetMvtEntTypeEntConfiguration();
            return ConvertionMetrique.FacteurPv((SystemeMetrique)_ModeleEnCours["unite"], (int)_ModeleEnCours["tailleenachat"], (int)_ModeleEnCours["tailleenvente"]);
        }



        /// <summary>
        /// Creates the article for a store, variant and size order, or returns null when that order
        /// has no size label. For a variant not priced per size, prices are copied from any article
        /// of the same store and variant that already exists. Otherwise they are estimated with
        /// GuessPrice in the store's currency.
        /// </summary>
        TClassTable CreateArticle(ContexteMetier ContexteMetier, MagicNumber MagicCritmod, long No_Magasin, int Ordre)
        {
            MvtTaille MvtTaille = GetMvtTaille(Ordre);
            if (MvtTaille != null && MvtTaille._libtaille != null)
            {
                TClassTable _LeModeleModCritmod = ((TClassTable)_ModeleEnCours.GetTables("critmod"))[MagicCritmod];
                TClassTable NewArticle = _Articles.AddNewClassTable();
                long No_Critmod = (long)_LeModeleModCritmod["no_critmod"];
                NewArticle["no_critmod"] = No_Critmod;
                NewArticle["no_magasin"] = No_Magasin;
                NewArticle["no_libtaille"] = MvtTaille.NolibTaille;

                bool _PM = (bool)_LeModeleModCritmod["pm"];

                bool _AffectedPrice = false;
				if (!_PM && _DicMagasinPosTailleArticle.ContainsKey(No_Magasin) && _DicMagasinPosTailleArticle[No_Magasin].ContainsKey(MagicCritmod.Magic))
				{
					// Only the first article enumerated is used; the loop breaks right after
					// copying its prices.
					foreach (TClassTable _ArticleAutre in _DicMagasinPosTailleArticle[No_Magasin][MagicCritmod.Magic].Values)
					{
						AffectePrixArticle(NewArticle, _ArticleAutre);
						_AffectedPrice = true;
						break;
					}
				}
				
                // The new article is registered after the lookup above, so it can never serve as
                // its own price source.
                AddDicArticle(_DicMagasinPosTailleArticle, No_Magasin, MagicCritmod, Ordre, NewArticle);
                
                if (!_AffectedPrice)
                {
                    // Decimal precision comes from the local setting unless the model uses a
                    // metric unit, in which case 4 is used.
                    int DecimaleMax = _ParamsValues.LocalComportement.TailleDecimal;
                    if (GetModeleUnite() != SystemeMetrique.Aucun) DecimaleMax = 4; //En mode metrique, pas possibilité d'afficher en 3 decimales
					
                    InstArticle.GuessPrice _GuessPrice = new InstArticle.GuessPrice();
                    _GuessPrice.FindPrice(ContexteMetier, _PM, No_Critmod.ToString(), No_Magasin.ToString(), MvtTaille.NolibTaille.ToString(), _DicNomMagasins[No_Magasin].No_Monnaies.ToString(), ContexteMetier.UserParams.LocalComportement.MonnaieDefaut, DecimaleMax);
                    NewArticle["pa_hc"] = _GuessPrice.PCF;
                    NewArticle["pa"] = _GuessPrice.PA;
                    NewArticle["pva"] = _GuessPrice.PVA;
                    NewArticle["pvb"] = _GuessPrice.PVB;
                    NewArticle["pvc"] = _GuessPrice.PVC;
                    NewArticle["pvd"] = _GuessPrice.PVD;
                    NewArticle["pve"] = _GuessPrice.PVE;
                    NewArticle["pvf"] = _GuessPrice.PVF;
                    NewArticle["pamp"] = _GuessPrice.Pamp;
                }
                return NewArticle;
            }
            return null;
        }

        /// <summary>
        /// Copies all nine purchase and sale price fields from one article to another.
        /// </summary>
        void AffectePrixArticle(TClassTable Article, TClassTable ArticleAutre)
        {
            Article["pa_hc"] = ArticleAutre["pa_hc"];
            Article["pa"] = ArticleAutre["pa"];
            Article["pva"] = ArticleAutre["pva"];
            Article["pvb"] = ArticleAutre["pvb"];
            Article["pvc"] = ArticleAutre["pvc"];
            Article["pvd"] = ArticleAutre["pvd"];
            Article["pve"] = ArticleAutre["pve"];
            Article["pvf"] = ArticleAutre["pvf"];
            Article["pamp"] = ArticleAutre["pamp"];
        }

        /// <summary>
        /// Three-level lookup by store, variant magic and size order that returns null as soon as
        /// any level is missing.
        /// </summary>
        TClassTable GetArticle(long No_Magasin, MagicNumber MagicCritmod, int Ordre)
        {
            if (_DicMagasinPosTailleArticle.ContainsKey(No_Magasin) && _DicMagasinPosTailleArticle[No_Magasin].ContainsKey(MagicCritmod.Magic) && _DicMagasinPosTailleArticle[No_Magasin][MagicCritmod.Magic].ContainsKey(Ordre))
                return _DicMagasinPosTailleArticle[No_Magasin][MagicCritmod.Magic][Ordre];

            return null;
        }

        /// <summary>
        /// Public entry point that returns the magic number of the detail, or null when none was
        /// created or reused. When no tarification is given, -1 is stored in the detail's
        /// tarification field.
        /// </summary>
        public MagicNumber AddDetail(ContexteMetier ContexteMetier, MagicNumber MagicMagasin, MagicNumber MagicCritmod, int Ordre, int Qte, Tarification Tarification = (Tarification)(-1), SaisiePrix SaisiePrix = SaisiePrix.Auto)
        {
            TClassTable NewMvtDet = AddDetailClassTable(ContexteMetier, MagicMagasin, MagicCritmod, Ordre, Qte, Tarification, SaisiePrix);
            if (NewMvtDet != null) return NewMvtDet.MagicNumber;
            return null;
        }
		#endregion Add

        #region magasin

        /// <summary>
        /// Checks or unchecks a store and returns the state it ends up in, which is also written to
        /// ActifPlan. Unchecking a store that has headers succeeds only when all of them are still
        /// new (IsCreation). Their lines are removed, the headers are deleted and false is
        /// returned. If any header is already persisted, the store stays checked and true is
        /// returned.
        /// </summary>
        bool SetMagasinCheck(InfoMagasin infoMagasin, bool value)
		{
			if (_HashMagasin.Contains(infoMagasin.No_Magasin))
			{
				if(!value)
				{
					if(_DicMagasinExist.ContainsKey(infoMagasin.No_Magasin))
					{
						bool _Exist = false;
						foreach(TClassTable _MvtMagasin in _DicMagasinExist[infoMagasin.No_Magasin])
						{
							if(!_MvtMagasin.IsCreation)
							{
								_Exist=true;
								break;
							}
						}
						if(!_Exist)
						{
							foreach(TClassTable _MvtMagasin in _DicMagasinExist[infoMagasin.No_Magasin])
							{
                                _MvtMagasin.GetTables("mvtlig").RemoveAll();
								_MvtMagasin.Delete();
							}
							_HashMagasin.Remove(infoMagasin.No_Magasin);
							infoMagasin.ActifPlan = false;
							return false;
						}
						infoMagasin.ActifPlan = true;
						return true;
					}
					// A checked store with no indexed header is simply removed, then falls through
					// to set ActifPlan to false.
					_HashMagasin.Remove(infoMagasin.No_Magasin);
				}
			}
			else if (value)
				_HashMagasin.Add(infoMagasin.No_Magasin);
            infoMagasin.ActifPlan = value;
            // Currencies are reloaded only when the store ends up checked.
            if (value) ReloadMonnaies();
            return value;
		}

        #endregion magasin

        #region Properties


        public TypeParametre.Arrondi GetArrondi()
        {
            return _Arrondi;
        }
        
        #endregion

        #region FORM

        /// <summary>
        /// Gives the number of the first header whose entity type matches the configured type. The
        /// result is an empty string when there is no entity, no matching header, or the number is
        /// still null.
        /// </summary>
        public override string RetourRef()
        {
            if (_MvtEnt != null) 
                foreach (TClassTable _MvtMagasin in (TClassTable)_MvtEnt.GetTables("mvtmagasin"))
                   if(GetMvtMagasinsTypeEnt(_MvtMagasin.MagicNumber)==GetMvtEntTypeEntConfiguration())
                    {
                        object value = _MvtMagasin["no_mvtmagasin"];
                        if (value == null) return "";
                        return value.ToString();
                    }
            return "";
        }

        public bool IsSaisie
        {
            get
            {
                return _IsSaisie;
            }
        }

        /// <summary>
        /// Raises EvReLoad only when it has subscribers.
        /// </summary>
        public void OnEvReLoad()
        {
            if (EvReLoad != null) EvReLoad(this, EventArgs.Empty);
        }

        #endregion FORM

        #region STATIC_CTRL
        /// <summary>
        /// Deletes a movement and all its rows in bulk when IsDeleteMasseSQL allows it; otherwise
        /// it returns without doing anything. Children are deleted before parents: details, then
        /// lines, then headers, then the entity. Any failure rolls back the whole transaction and
        /// the exception is thrown again.
        /// </summary>
        public static void MasseDelete(ContexteMetier ContexteMetier,long no)
        {
			if(!IsDeleteMasseSQL(ContexteMetier,"mvtent",no))return;
			ContexteMetier.Transaction(true, false);
            try
            {
				DeleteMasseSQL(ContexteMetier, String.Format("SELECT no_mvtdet FROM mvtdet LEFT JOIN mvtlig using (no_mvtlig) LEFT JOIN mvtmagasin USING(no_mvtmagasin) WHERE no_mvtent = {0}", no), "mvtdet");
				DeleteMasseSQL(ContexteMetier,String.Format("SELECT no_mvtlig FROM mvtlig  LEFT JOIN mvtmagasin USING(no_mvtmagasin) WHERE no_mvtent = {0}",no) , "mvtlig");
				DeleteMasseSQL(ContexteMetier, String.Format("SELECT no_mvtmagasin FROM mvtmagasin WHERE no_mvtent = {0}", no), "mvtmagasin");
				DeleteMasseSQL(ContexteMetier,"mvtent", no);
                ContexteMetier.Commit();
            }
            catch (Exception e)
            {
                ContexteMetier.RollBack();
                throw e;
            }
        }


		/// <summary>
		/// Returns one description per line for every universal subtype whose high 16 bits equal
		/// the given entity type. For EmissionStock, subtypes whose high part is 0xF1 are also
		/// included. A zero entity type gives an empty string.
		/// </summary>
		static public string GetDescriptions(TypeRealMvt TypeRealMvt)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TypeUniversalMvt type in Enum.GetValues(typeof(TypeUniversalMvt)))
                if ((int)TypeRealMvt != 0)
                    if ((int)type >> 16 == (int)TypeRealMvt || (((int)type >> 16) == 0xF1 && TypeRealMvt == TypeRealMvt.EmissionStock))
					{
						sb.Append(TemplateObjet.EnumDescription.ReturnDescription(type)+"\n");
					}
			return sb.ToString();
        }   
        #endregion 
    }
}
