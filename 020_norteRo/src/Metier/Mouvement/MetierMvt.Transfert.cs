using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TemplateObjet.API;
using LienSGBDM;

namespace norteRo.Metier.Mouvement
{
	public partial class MetierMvt : CMetier, IOptionOArondi
	{
		/// <summary>
		/// List of transfer rows filtered by a display-type mask fixed at construction; Add hides
		/// List.Add, so the filter applies only when called through this type, not through a
		/// List&lt;MvtTransfert&gt; reference.
		/// </summary>
		private class ListMvtTransfert : List<MvtTransfert>
		{
			private readonly MvtTransfert.TypeLigneAffiche _TypeLigne;
			public ListMvtTransfert(MvtTransfert.TypeLigneAffiche TypeLigne)
			{
				_TypeLigne = TypeLigne;
			}
			/// <summary>
			/// affiche toutes les lignes d'un type de mvt <br /><br />
			/// si l'objet contient le flag passé en paramètre
			/// </summary>
			/// <param name="MvtTransfert">objet à tester</param>
			new public void Add(MvtTransfert MvtTransfert)
			{
				// A row is kept only when every flag of its TypeDeLigne is set in the mask; a row
				// with TypeDeLigne 0 always passes.
				if ((_TypeLigne & MvtTransfert.TypeDeLigne) == MvtTransfert.TypeDeLigne)
					base.Add(MvtTransfert);
			}
		}
		/// <summary>
		/// Tri des magasins par leur nom, numérique si possible
		/// </summary>
		private class _SortSaisie : IComparer<long>
		{
			private MetierMvt _MetierMvt;
			public _SortSaisie(MetierMvt MetierMvt)
			{
				_MetierMvt = MetierMvt;
			}
			/// <summary>
			/// Compares shop numbers by their display names; when the first value of both names is
			/// numeric, they are compared as integers so that 9 sorts before 10.
			/// </summary>
			public int Compare(long x, long y)
			{
				// Both formatted names are computed up front because they are the fallback when
				// either name is not numeric or the integer conversion throws; a shop number
				// missing from _DicNomMagasins throws KeyNotFoundException here.
				string NomX = ProcedureFormatage.PMagasin(_MetierMvt._ParamsValues, (IDonneeTransform)null, _MetierMvt._DicNomMagasins[x].Nom);
				string NomY = ProcedureFormatage.PMagasin(_MetierMvt._ParamsValues, (IDonneeTransform)null, _MetierMvt._DicNomMagasins[y].Nom);
				object[] ValeursX = _MetierMvt._DicNomMagasins[x].Nom;
				if (FormatString.IsNumeric(ValeursX[0].ToString()))
				{
					object[] ValeursY = _MetierMvt._DicNomMagasins[y].Nom;
					if (FormatString.IsNumeric(ValeursY[0].ToString()))
					{
						// IsNumeric may accept values that Convert.ToInt32 rejects, such as
						// decimals or numbers beyond int range; the exception is swallowed and the
						// ordinal string comparison below is used instead.
						try
						{
							int Resultat = Convert.ToInt32(ValeursX[0]);
							return Resultat.CompareTo(Convert.ToInt32(ValeursY[0]));
						}
						catch
						{
						}
					}
				}
				return NomX.CompareTo(NomY);
			}
		}
		/// <summary>
		/// Saisie des magasins pour les transferts
		/// </summary>
		public partial class MvtTransfert : IMetierData
		{
			/// <summary>
			/// Flags enum: each member is a distinct bit, so several line types can be combined
			/// into one display mask.
			/// </summary>
			[Flags]
			public enum TypeLigneAffiche
			{
				Cde = 0x00001,
				QciM = 2,
				Liv = 4,
				Vte = 8,
				/// <summary>
				/// Movements that by default applied on stocks
				/// </summary>
				Stock = 16,
				Demande = 32,
				StockFin = 64,
				QteStockFinAttente = 0x0080,
				QteReste = 0x0100,
				QtCde = 0x0200,
				QtMvt = 0x0400,
				QtA = 0x0800,
				QtMvtCde = 0x1000,
				QtTotalCdeTra = 0X2000,
				QtTotalCdeTraRes = 0x4000,
				QtCdeTra = 0X8000,
				QtCdeTraRes = 0x10000,
				/// <summary>
				/// Demande pour le meme magasin en commande et détail, uniquement
				/// </summary>
				DemandeMagUnique = 0x20000,
				PerfVte = 0x40000
			}
			/// <summary>
			/// Modifie la quantité
			/// </summary>
			/// <param name="ContexteMetier">Contexte de l'opération</param>
			/// <param name="Ordre">Taille</param>
			/// <param name="Qte">la quantité à modifier</param>
			/// <param name="ForceQte">True force la valeur si possible, sinon false</param>
			/// <param name="MagicDetailEmis">Retour du Magic de la ligne emise</param>
			/// <param name="MagicDetailRecep">Retour du Magic de la ligne recu</param>
			/// <returns>la quantité rEelle posée en stock</returns>
			public int SetQuantite(ContexteMetier ContexteMetier, int Ordre, int Qte, bool ForceQte, out MagicNumber MagicDetailEmis, out MagicNumber MagicDetailRecep)
			{
				// Sizes are numbered from 1 to NombreMaxTaille; any other Ordre changes nothing
				// and reports 0 placed.
				if (Ordre < 1 || Ordre > _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille)
				{
					MagicDetailEmis = null;
					MagicDetailRecep = null;
					return 0;
				}
				lock (_MetierMvt.MutexRead)
				{
					MagicDetailEmis = null;
					MagicDetailRecep = null;
					if (Modifiable == true)
					{
						// The cap applies only when negative stock is not allowed and the caller
						// did not force the value. The sender can give back what it holds plus
						// what this row already moves, e.g. stock end 3 and row 2 give a maximum
						// of 5; a negative maximum becomes 0.
						if (_StockFinEmetteur != null && _MetierMvt._Negatif == false && !ForceQte)
						{
							if (_No_MagasinLien != null || _StockFinEmetteur._Sens < 0)
							{
								int MaxQte = _StockFinEmetteur.GetQuantite(Ordre) + this.GetQuantite(Ordre);
								if (Qte > MaxQte)
									Qte = MaxQte < 0 ? 0 : MaxQte;
							}
						}
						// Only wholesale sales keep a negative quantity; every other movement type
						// floors it at 0.
						if (Metier.GetMvtEntSousTypeConfiguration() != TypeUniversalMvt.VteEnGros && Qte < 0)
							Qte = 0;
						if (_No_MagasinLien != null)
						{
							// transfert
							MagicNumber MagicMagasin;
							MagicNumber MagicMagasinLie;
							// A transfer needs one header per shop; the linked (receiving) side is
							// written before the sending side, and a failed detail write returns 0
							// with the out values left as set so far.
							_MetierMvt.AddEnteteTransfert((long)_No_MagasinLien, this._No_Magasin, out MagicMagasin, out MagicMagasinLie);
							if (MagicMagasinLie != null)
							{
								TClassTable DetailLie = _MetierMvt.AddDetailClassTable(ContexteMetier, MagicMagasinLie, _CritMod.MagicNumber, Ordre, Qte, Tarification, SaisiePrix);
								if (DetailLie == null)
									return 0;
								MagicDetailRecep = DetailLie.MagicNumber;
							}
							TClassTable Detail = _MetierMvt.AddDetailClassTable(ContexteMetier, MagicMagasin, _CritMod.MagicNumber, Ordre, Qte, Tarification, SaisiePrix);
							if (Detail == null)
								return 0;
							MagicDetailEmis = Detail.MagicNumber;
						}
						else
						{
							// entête du magasin
							MagicNumber Magic = _MetierMvt.AddMagasin(this._No_Magasin, Metier.GetMvtEntSousTypeConfiguration());
							// quantité du modele dans la taille
							TClassTable Detail = _MetierMvt.AddDetailClassTable(ContexteMetier, Magic, _CritMod.MagicNumber, Ordre, Qte, Tarification, SaisiePrix);
							if (Detail == null)
								return 0;
							MagicDetailEmis = Detail.MagicNumber;
						}
						_MetierMvt._IsSaisie = true;
					}
					// Returns the quantity after capping and flooring, which can differ from the
					// requested value; when the row is not modifiable the request is returned
					// unchanged.
					return Qte;
				}
			}
			/// <summary>
			/// Modifie la quantité
			/// </summary>
			public object[] SetQuantite(ContexteMetier ContexteMetier, int Ordre, object[] Qte)
			{
				// Replaces the first element in place and returns the same array, so the caller
				// sees the quantity actually placed.
				Qte[0] = SetQuantite(ContexteMetier, Ordre, Convert.ToInt32(Qte[0]));
				return Qte;
			}
			/// <summary>
			/// insert une ligne de magasin avec entete
			/// </summary>
			/// <param name="MagasinEmetteur">Entete du magasin emetteur</param>
			/// <param name="MagasinRecepteur">Entete du magasin recepteur</param>
			void _Ligne(MagicNumber MagasinEmetteur, MagicNumber MagasinRecepteur = null)
			{
				// Lines are created only when no receiving line exists yet; with a receiving
				// header both lines are created together, otherwise only the receiving line is
				// created.
				if (_MagicLigRecep == null)
				{
					if (MagasinRecepteur != null)
						_MetierMvt.AddLigneTransFert(MagasinEmetteur, MagasinRecepteur, _CritMod.MagicNumber, out _MagicLigEmis, out _MagicLigRecep);
					else
						_MagicLigRecep = _MetierMvt.AddLigne(MagasinEmetteur, _CritMod.MagicNumber);
				}
			}
			/// <summary>
			/// Remet le reste du stock dans le magasin
			/// </summary>
			public void SetStockRestant(ContexteMetier ContexteMetier)
			{
				if (Modifiable == false)
					return;
				// Requesting stock end plus current row asks for everything the sender has per
				// size; SetQuantite caps it again. _StockFinEmetteur must not be null here.
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
					SetQuantite(ContexteMetier, i, _StockFinEmetteur.GetQuantite(i) + this.GetQuantite(i));
			}
			/// <summary>
			///  Créé une commande en réapprovisionnant le stock
			/// </summary>
			public void SetResteEnCde(ContexteMetier ContexteMetier)
			{
				if (Modifiable == false)
					return;
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
				{
					bool ADispo = false;
					// Per size, moves the remaining internal order quantity on top of what the row
					// already holds.
					SetQuantite(ContexteMetier, i, GetQuantite(i, TypeLigneAffiche.QtCdeTraRes, ref ADispo) + GetQuantite(i));
				}
			}
			/// <summary>
			/// Supression des tailles saisies par le magasin
			/// /// </summary>
			public void SetSuppression(ContexteMetier ContexteMetier)
			{
				if (Modifiable == false)
					return;
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
				{
					// Only sizes with a positive quantity are reset; negative entries, possible
					// for wholesale, stay as they are.
					if (GetQuantite(i) > 0)
						SetQuantite(ContexteMetier, i, 0);
				}
			}
			/// <summary>
			/// Supression des tailles saisies par le magasin
			/// /// </summary>
			public void SetSupresssionAll()
			{
				Metier.SupresssionAll();
			}
			/// <summary>
			/// Remplit les tailles avec une liste
			/// </summary>
			public void SetQuantites(ContexteMetier ContexteMetier, List<int> Liste)
			{
				if (Modifiable == false || Liste == null)
					return;
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
				{
					// Extra list entries beyond NombreMaxTaille are ignored; a shorter list leaves
					// later sizes untouched. Entry 0 is size 1.
					if (i > Liste.Count)
						break;
					SetQuantite(ContexteMetier, i, Liste[i - 1]);
				}
			}
			/// <summary>
			/// Working data for spreading a total over sizes: Post is the size order, QteReel the
			/// integer share, RestQteRef the fractional part used to hand out leftover units.
			/// </summary>
			class QteReparti
			{
				public int Post;
				public int QteEmetteur;
				public int QteEmetteurRestant;
				public int QteReel;
				public decimal QteRef;
				public decimal RestQteRef;
			}
			/// <summary>
			/// repartit le stock en pourcentage
			/// </summary>
			public void SetStockPourcentage(ContexteMetier ContexteMetier, decimal p100)
			{
				if (Modifiable == false)
					return;
				int QteEmetteur = 0;
				List<QteReparti> List = new List<QteReparti>();
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
				{
					// 1. recupère les quantités
					int QteEmetteurStock = _StockDebutEmetteur.GetQuantite(i);
					QteEmetteur += QteEmetteurStock;
					// Sizes with no starting stock take no part in the spread but are still reset
					// to 0 by SetStock.
					if (QteEmetteurStock == 0)
						continue;
					QteReparti Qte = new QteReparti();
					Qte.QteEmetteur = QteEmetteurStock;
					Qte.Post = i;
					List.Add(Qte);
				}
				if (QteEmetteur == 0)
					return;
				//quantité total du stock fin disponible en stock pour le magasin
				int QteInitStockDispoEmetteur = (int)(((decimal)QteEmetteur * p100));
				SetStock(ContexteMetier, List, QteInitStockDispoEmetteur, p100);
			}
			/// <summary>
			/// repartit une quantité totale du stock
			/// </summary>
			public void SetStockQuantite(ContexteMetier ContexteMetier, int QteTotal)
			{
				if (Modifiable == false)
					return;
				int QteEmetteur = 0;
				List<QteReparti> List = new List<QteReparti>();
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
				{
					// 1. recupère les quantités
					int QteEmetteurStock = _StockDebutEmetteur.GetQuantite(i);
					bool ADispo = false;
					// Stock end per size plus the current row is the upper bound for each extra
					// leftover unit in SetStock.
					int StockRestant = _StockDebutEmetteur.GetQuantite(i, TypeLigneAffiche.StockFin, ref ADispo);
					QteEmetteur += QteEmetteurStock;
					if (QteEmetteurStock == 0)
						continue;
					QteReparti Qte = new QteReparti();
					Qte.QteEmetteur = QteEmetteurStock;
					Qte.QteEmetteurRestant = StockRestant + GetQuantite(i);
					Qte.Post = i;
					List.Add(Qte);
				}
				if (QteEmetteur == 0)
					return;
				//quantité total du stock fin disponible en stock pour le magasin
				decimal p100 = (decimal)QteTotal / (decimal)QteEmetteur;
				SetStock(ContexteMetier, List, QteTotal, p100);
			}
			/// <summary>
			/// Repartition du stock a saisir
			/// </summary>
			private void SetStock(ContexteMetier ContexteMetier, List<QteReparti> list, int QteTotal, decimal P100)
			{
				int QteRepartie = 0;
				foreach (QteReparti Qte in list)
				{
					//quantité réelle de la taille dans le magasin
					Qte.QteRef = (decimal)Qte.QteEmetteur * P100;
					//valeur entière des quantitées
					Qte.QteReel = (int)Math.Truncate(Qte.QteRef);
					//Reste des quantités non entières
					Qte.RestQteRef = Qte.QteRef - Qte.QteReel;
					QteRepartie += Qte.QteReel;
				}
				// In SetStockPourcentage, QteEmetteurRestant is never set and stays 0, so the
				// leftover units are never added and the truncated sum is kept.
				if (QteRepartie < QteTotal)
				{
					// Largest fractional remainder first; on ties the size with the most stock
					// left comes first.
					list.Sort(new Comparison<QteReparti>(
						delegate (QteReparti x, QteReparti y)
						{
							int Resultat = -x.RestQteRef.CompareTo(y.RestQteRef);
							if (Resultat == 0)
								Resultat = -x.QteEmetteurRestant.CompareTo(y.QteEmetteurRestant);
							return Resultat;
						}
						));
					foreach (QteReparti Qte in list)
					{
						// A size gets at most one extra unit, and only while its remaining stock
						// is above its share, so the total can stay below the target.
						if (Qte.QteEmetteurRestant > Qte.QteReel)
						{
							Qte.QteReel++;
							QteRepartie++;
						}
						if (QteRepartie >= QteTotal)
							break;
					}
				}
				// All sizes are cleared first so sizes outside the list end at 0; each call goes
				// through SetQuantite and can be capped again.
				for (int i = 1; i <= _MetierMvt._ParamsValues.LocalComportement.NombreMaxTaille; i++)
					SetQuantite(ContexteMetier, i, 0);
				foreach (QteReparti Qte in list)
					SetQuantite(ContexteMetier, Qte.Post, Qte.QteReel);
			}
			/// <summary>
			/// Constructeur
			/// </summary>
			internal MvtTransfert(MetierMvt MetierMvt, TypeLigneAffiche Type, long No_Magasin, TClassTable CritMod, int Sens = 0, object No_MagasinLien = null, bool Modifiable = false, MvtTransfert StockDebutEmetteur = null, MvtTransfert StockFinEmetteur = null)
			{
				_MetierMvt = MetierMvt;
				_Type = Type;
				_No_Magasin = No_Magasin;
				_No_MagasinLien = No_MagasinLien;
				_CritMod = CritMod;
				// Rows default to read only; every Set method returns early unless Modifiable is
				// true.
				this.Modifiable = Modifiable;
				_Sens = Sens;
				_StockFinEmetteur = StockFinEmetteur;
				_StockDebutEmetteur = StockDebutEmetteur;
			}
		}
		/// <summary>
		/// Enuméré des types de saisie au niveau du stock
		/// </summary>
		public enum PolitiqueDeSaisie
		{
			/// <summary>
			/// Erreur lors de la configuration
			/// </summary>
			Aucune = 0,
			/// <summary>
			/// Transfert directement le stock du magasin émetteur au magasin récepteur, le magasin récepteur valide la reception
			/// </summary>
			[Description("Transfert direct")]
			TransfertDirect = 0x103,
			/// <summary>
			/// Transfert directement le stock du magasin émetteur au magasin récepteur mais avant on contrôle la reception par le magasin reécpteur
			/// </summary>
			[Description("Transfert direct sur le magasin émetteur, avec un contrôle sur le magasin récepteur")]
			TransfertDirectEmetteurControleRecepteur = 0x101
		}
		/// <summary>
		/// Enuméré des types de transfert
		/// </summary>
		public enum PolitiqueDeTransfert
		{
			/// <summary>
			/// Transfert directement le stock du magasin émetteur au magasin récepteur, le magasin récepteur valide la reception
			/// </summary>
			[Description("Transfert direct")]
			TransfertDirect = 0x103,
			/// <summary>
			/// Transfert directement le stock du magasin émetteur au magasin récepteur mais avant on contrôle la reception par le magasin reécpteur
			/// </summary>
			[Description("Transfert direct sur le magasin émetteur, avec un contrôle sur le magasin récepteur")]
			TransfertDirectEmetteurControleRecepteur = 0x101
		}
	}
}
