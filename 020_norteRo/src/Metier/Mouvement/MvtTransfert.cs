/*
 * Holds a transfer line for one store and model criterion, whose TypeLigneAffiche decides which
 * quantity it shows; the same object can also be asked for other kinds. GetLibelle maps each kind
 * to a translated caption, and some captions change with the reception-by-transfer checks on the
 * owning MetierMvt. GetQuantites and GetQuantite read the line's own kind for size orders 1 to
 * NombreMaxTaille. GetInfos adds a sales performance ratio built on those quantity reads.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using RepClient;
using RepGestionSQL;
using TemplateObjet;
using static norteRo.Metier.Mouvement.MetierMvt;
using LoadResources;
using norteRo;
using norteRo.Metier.Mouvement;
using logger;
using LienSGBDM;
using static norteRo.Metier.BaseSetup.MetierMagasin;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        //Si réception cde parmis magasin cde (assemblage) c'est au lire des magasins que l'on assemble les différents magasins 
        public partial class MvtTransfert :  IMetierData
        {
            //Chaque ligne (stock/demande) contient l'ensemble du transfert d'un produit 
            public object Tag;
            TypeLigneAffiche _Type;
            public MetierMvt Metier { get => _MetierMvt; }
            MetierMvt _MetierMvt;
            public readonly long _No_Magasin;
            /// <summary>
            /// The name is looked up in the owning MetierMvt's _DicNomMagasins by _No_Magasin on
            /// each read.
            /// </summary>
            public object[] NomMagasin { get { return _MetierMvt._DicNomMagasins[_No_Magasin].Nom; } }
            object _No_MagasinLien;
            MagicNumber _MagicLigEmis;
            MagicNumber _MagicLigRecep;
            TClassTable _CritMod;

            /// <summary>
            /// The Demande caption becomes the entry prompt only when this is true.
            /// </summary>
            public readonly bool Modifiable = false;
            int _Sens;
            //uniquement si demande
            MvtTransfert _StockFinEmetteur;
            MvtTransfert _StockDebutEmetteur;

            public string Libelle
            {
                get { return GetLibelle(_Type); }
            }
            /// <summary>
            /// On a read-only line, the Demande caption says transferred rather than requested when
            /// IsRecCdeParTra holds and IsRecCdeParTraLaVraix does not. A kind not listed gets an
            /// empty string.
            /// </summary>
            public string GetLibelle(TypeLigneAffiche type)
            {
                switch (type)
                {
                    case TypeLigneAffiche.Stock:
                        return LoadPack.Translate("Stocks en cours");
                    case TypeLigneAffiche.Demande:
                        if (Modifiable == false)
                        {
                            if (Metier.IsRecCdeParTra(null) && Metier.IsRecCdeParTraLaVraix(null) == false)
                            {
                                return LoadPack.Translate("Totales transférées =>");
                            }
                            return LoadPack.Translate("Totales demandées =>");
                        }
                        return LoadPack.Translate("Saisissez ici  =>");
                    case TypeLigneAffiche.StockFin:
                        return LoadPack.Translate("Stocks après modification");
                    case TypeLigneAffiche.QteStockFinAttente:
                        return LoadPack.Translate("Stock tous mouvements");
                    case TypeLigneAffiche.QteReste:
                        return LoadPack.Translate("Reliquats");
                    case TypeLigneAffiche.Cde:
                        return LoadPack.Translate("Commandes fournisseur, commande interne + et transit +");
                    case TypeLigneAffiche.QciM:
                        return LoadPack.Translate("Commandes internes -");
                    case TypeLigneAffiche.Liv:
                        return LoadPack.Translate("Réceptions");
                    case TypeLigneAffiche.PerfVte:
                        return LoadPack.Translate("Performance de ventes");
                    case TypeLigneAffiche.Vte:
                        return LoadPack.Translate("Ventes");
                    case TypeLigneAffiche.QtTotalCdeTra:
                        if (Metier.IsRecCdeParTraLaVraix(null))
                        {
                            return LoadPack.Translate("Quantité totale en réception sur commande");
                        }
                        return LoadPack.Translate("Quantité totale en commande");
                    case TypeLigneAffiche.QtTotalCdeTraRes:
                        if (Metier.IsRecCdeParTraLaVraix(null))
                        {
                            return LoadPack.Translate("Quantité totale restante sur la réception sur commande");
                        }
                        return LoadPack.Translate("Quantité totale restante sur commande");
                    case TypeLigneAffiche.QtCdeTra:
                        if (Metier.IsRecCdeParTraLaVraix(null))
                        {
                            return LoadPack.Translate("Quantité en réception sur commande");
                        }
                        return LoadPack.Translate("Quantité en commande");
                    case TypeLigneAffiche.QtCdeTraRes:
                        if (Metier.IsRecCdeParTraLaVraix(null))
                        {
                            return LoadPack.Translate("Quantité restante sur la réception sur commande");
                        }
                        return LoadPack.Translate("Quantité restante en commande");
                }
                return "";
            }
            public TypeLigneAffiche TypeDeLigne { get => _Type; }

            public List<int> GetQuantites()
            {
                List<int> list = new List<int>();
                // One entry per size order, from 1 to NombreMaxTaille.
                for (int j = 0; j < _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; j++)
                {
                    list.Add(GetQuantite(j + 1));
                }
                return list;
            }
            /// <summary>
            /// Reads this line's own kind and drops the existence flag.
            /// </summary>
            public int GetQuantite(int Ordre)
            {
                bool Exitste = true;
                return GetQuantite(Ordre, _Type, ref Exitste);
            }
            /// <summary>
            /// PerfVte is sales divided by sales plus current stock; any other kind passes straight
            /// through as a quantity. Example: sales 3 and stock 9 give 0.25.
            /// </summary>
            public decimal GetInfos(int Ordre, TypeLigneAffiche TypeLigneAffiche, ref bool RefExiste)
            {
                RefExiste = true;
                if (TypeLigneAffiche == TypeLigneAffiche.PerfVte)
                {
                    bool RefExiste2 = true;
                    bool RefExiste3 = true;
                    int Qte = GetQuantite(Ordre, TypeLigneAffiche.Vte, ref RefExiste2);
                    // Both reads report into the same RefExiste2 flag.
                    int StockFin = GetQuantite(Ordre, TypeLigneAffiche.Stock, ref RefExiste2);

                    // A zero denominator returns 0 instead of dividing, and only in that case is
                    // RefExiste set from the lookup flags.
                    if (Qte + StockFin != 0)
                    {
                        return Convert.ToDecimal(Qte) / Convert.ToDecimal(Qte + StockFin);
                    }
                    else
                    {
                        RefExiste = RefExiste3 & RefExiste2;
                        return 0;
                    }
                }
                return GetQuantite(Ordre, TypeLigneAffiche, ref RefExiste);
            }
        }
    }
}
