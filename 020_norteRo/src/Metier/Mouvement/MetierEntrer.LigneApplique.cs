using RepGestionBase;
using RepMetier;
using System;
using System.Linq;
using TemplateObjet;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
	/// <summary>
	/// Métier de mouvement d'entrée.
	/// </summary>
	public partial class MetierEntrer : CMetier, IOptionOArondi
	{
		private class CMagasin
		{
			/// <summary>
			/// Store number, flag for sale prices excluding tax, and country of the store.
			/// </summary>
			public long no_magasin;
			public bool enpvht;
			public long no_pays;
		}

		#region Classe : Ligne
		/// <summary>
		/// Représente une ligne du mouvement.
		/// </summary>
		/// <remarks>Un ligne représente une collection de critère de modèle par client(magasin).</remarks>
		public partial class Ligne : MetierData
		{
			/// <summary>
			/// Permet d'appliquer les quantité de la ligne actuelle sur toutes les autres lignes.
			/// </summary>
			public void AppliqueLigneQteAllMagCrit(ContexteMetier ContexteMetier)
			{
				foreach (Ligne ligAll in _MetierEntrer.GetLignes())
				{
					if(!ligAll.Equals(this))
					{
						// Target quantities are cleared first, so sizes absent from this line end
						// at 0 instead of keeping their old value.
						ligAll.ResetQtes();
						//on applique les quantités des tailles
						foreach (Detail refDetail in GetDetails())
						{
							ligAll.AddDetail(ContexteMetier, null, refDetail.No_LibTaille).Qte = refDetail.Qte;
						}
					}
				}
			}

			/// <summary>
			/// Permet d'appliquer les quantité sur tout les lignes pour un même modèle vide.
			/// </summary>
			public void AppliqueLigneQteAllVide(ContexteMetier ContexteMetier)
			{
				foreach (Ligne ligAll in _MetierEntrer.GetLignes())
				{
					if (!ligAll.Equals(this))
					{
						//on applique les quantités des tailles
						foreach (Detail refDetail in GetDetails())
						{
							Detail currDetail = ligAll.AddDetail(ContexteMetier, null, refDetail.No_LibTaille);
							// Only details still at 0 are filled; existing quantities on other
							// lines are kept.
							if(currDetail.Qte == 0)
								currDetail.Qte = refDetail.Qte;
						}
					}
				}
			}

			/// <summary>
			/// Permet d'appliquer les quantité en stock sur la ligne.
			/// </summary>
			public void AppliqueLigneQteStock()
			{
				// Clearing first is redundant for existing details but keeps the rule that every
				// quantity comes from stock.
				ResetQtes();
				foreach (Detail currDetail in GetDetails())
				{
					// Negative stock is clamped to 0 so a line never receives a negative quantity.
					currDetail.Qte = Math.Max(currDetail.AStock, 0);
				}
			}

			/// <summary>
			/// Permet d'appliquer les prix de la ligne actuelle aux lignes sans prix de même type.
			/// </summary>
			public void AppliqueLignePrixVide(ContexteMetier ContexteMetier)
			{
				foreach (Ligne LigneSuiv in this.MetierEntrer.GetLignes())
				{
					//Si la ligne pointée est différente de celle d'origine et que les critmod ont le même niveau (articles)
					if (!LigneSuiv.Equals(this) && LigneSuiv.CritMod.Pm == CritMod.Pm)
					{
						foreach (Detail DetailRef in this.GetDetails())
						{
							//on applique les prix des tailles
							Detail DetailSuiv = LigneSuiv.AddDetail(ContexteMetier, null, DetailRef.No_LibTaille);
							// A detail is treated as having no price when either PA or PV is 0, so
							// a detail with only one of them set is fully overwritten.
							if (DetailSuiv.PA == 0 || DetailSuiv.PV == 0)
							{
								DetailSuiv.AppliquePrix(DetailRef);
							}
						}
					}
				}
			}

			/// <summary>
			/// Permet d'appliquer les prix sur toutes les lignes de même type que la ligne actuelle.
			/// </summary>
			public void AppliqueLignePrixAllCritMag(ContexteMetier ContexteMetier, Detail Detail_Ref, bool QtePrixDiff)
			{
				//on parcours les lignes
				foreach (Ligne LigneSuiv in MetierEntrer.GetLignes())
				{
					//Si la ligne actuelle a le même type que la ligne parcourue
					if (LigneSuiv.CritMod.Pm == CritMod.Pm)
					{
						//Si le critmod est une pointure
						if (CritMod.Pm)
						{
							//On l'applique uniqueu si la référence pointe vers un modèle
							if (Detail_Ref == null)
								return;
							//on parcours les détails pour connaître les tailles modifiées en fonction des QtePrix différent
							foreach (Detail DetailSuiv in LigneSuiv.GetDetails())
							{
								//ON APPLIQUE JUSQU'A L'ACTUELLE
								if (QtePrixDiff)
								{
									//si la taille actuelle est <= à la taille parcourue
									if (Detail_Ref.GetTaille().OrdreTaille <= DetailSuiv.GetTaille().OrdreTaille)
										DetailSuiv.AppliquePrix(Detail_Ref);
								}
								//ON APPLIQUE UNIQUEMENT L'ACTUELLE
								else
								{
									// Stops at the first matching size, so only one detail per
									// target line receives the price.
									if (Detail_Ref.GetTaille().No_LibTaille == DetailSuiv.GetTaille().No_LibTaille)
									{
										DetailSuiv.AppliquePrix(Detail_Ref);
										break;
									}
								}
							}
						}
						//Sinon dans les autres niveaux de critmod, on applique les prix sur l'ensemble
						else
						{
							foreach (Detail Ref_Detail in GetDetails())
							{
								foreach (Detail Curr_Detail in LigneSuiv.GetDetails())
								{
									Curr_Detail.AppliquePrix(Ref_Detail);
								}
								// Only the first detail of this line is used as the price source
								// for every detail of the target line; an empty line applies
								// nothing.
								break;
							}
						}
					}
				}
			}

			/// <summary>
			/// Permet d'appliquer les prix sur toutes les lignes du même critère de modèle.
			/// </summary>
			public void AppliqueLignePrixAllMag(ContexteMetier ContexteMetier, Detail Detail_Ref, bool QtePrixDiff)
			{
				//on parcours les lignes
				foreach (Ligne LigneSuiv in MetierEntrer.GetLignes())
				{
					//Si la ligne actuelle a le même critmod que la ligne parcourue
					if (LigneSuiv.CritMod.MagicCritMod.Equals(CritMod.MagicCritMod))
					{
						//Si le critmod est une pointure
						if (CritMod.Pm)
						{
							//On l'applique uniqueu si la référence pointe vers un modèle
							if (Detail_Ref == null)
								return;
							//on parcours les détails pour connaître les tailles modifiées en fonction des QtePrix différent
							foreach (Detail DetailSuiv in LigneSuiv.GetDetails())
							{
								//ON APPLIQUE JUSQU'A L'ACTUELLE
								if (QtePrixDiff)
								{
									//si la taille actuelle est <= à la taille parcourue
									if (Detail_Ref.GetTaille().OrdreTaille <= DetailSuiv.GetTaille().OrdreTaille)
										DetailSuiv.AppliquePrix(Detail_Ref);
								}
								//ON APPLIQUE UNIQUEMENT L'ACTUELLE
								else
								{
									if (Detail_Ref.GetTaille().No_LibTaille == DetailSuiv.GetTaille().No_LibTaille)
									{
										DetailSuiv.AppliquePrix(Detail_Ref);
										break;
									}
								}
							}
						}
						//Sinon dans les autres niveaux de critmod, on applique les prix sur l'ensemble
						else
						{
							foreach (Detail Ref_Detail in GetDetails())
							{
								foreach (Detail Curr_Detail in LigneSuiv.GetDetails())
								{
									Curr_Detail.AppliquePrix(Ref_Detail);
								}
								break;
							}
						}
					}
				}
			}

			/// <summary>
			/// Permet d'appliquer les prix sur toutes les lignes du même magasin et de même type que la ligne actuelle.
			/// </summary>
			public void AppliqueLignePrixAllCrit(ContexteMetier ContexteMetier, Detail Detail_Ref, bool QtePrixDiff)
			{
				//on parcours les lignes
				foreach (Ligne LigneSuiv in MetierEntrer.GetLignes())
				{
					//Si la ligne actuelle a le même magasin et le même type que la ligne parcourue
					if (LigneSuiv.No_Magasin == No_Magasin && LigneSuiv.CritMod.Pm == CritMod.Pm)
					{
						//Si le critmod est une pointure
						if (CritMod.Pm)
						{
							//On l'applique uniqueu si la référence pointe vers un modèle
							if (Detail_Ref == null)
								return;
							//on parcours les détails pour connaître les tailles modifiées en fonction des QtePrix différent
							foreach (Detail DetailSuiv in LigneSuiv.GetDetails())
							{
								//ON APPLIQUE JUSQU'A L'ACTUELLE
								if (QtePrixDiff)
								{
									//si la taille actuelle est <= à la taille parcourue
									if (Detail_Ref.GetTaille().OrdreTaille <= DetailSuiv.GetTaille().OrdreTaille)
										DetailSuiv.AppliquePrix(Detail_Ref);
								}
								//ON APPLIQUE UNIQUEMENT L'ACTUELLE
								else
								{
									if (Detail_Ref.GetTaille().No_LibTaille == DetailSuiv.GetTaille().No_LibTaille)
									{
										DetailSuiv.AppliquePrix(Detail_Ref);
										break;
									}
								}
							}
						}
						//Sinon dans les autres niveaux de critmod, on applique les prix sur l'ensemble
						else
						{
							foreach (Detail Ref_Detail in GetDetails())
							{
								foreach (Detail Curr_Detail in LigneSuiv.GetDetails())
								{
									Curr_Detail.AppliquePrix(Ref_Detail);
								}
								break;
							}
						}
					}
				}
			}

			/// <summary>
			/// Retourne le métier sur la disponibilité.
			/// </summary>
			public MetierDisponibilite MetierDisponibilite
			{
				get
				{
					if (No_CritMod == null)
						return null;
					// Lines whose criterion has no availability entry return null, as do lines
					// without a criterion.
					if (_MetierEntrer._DicDispo.ContainsKey((long)No_CritMod))
						return _MetierEntrer._DicDispo[(long)No_CritMod];
					return null;
				}
			}

			/// <summary>
			/// Retourne la moyenne du PCF des lignes.
			/// </summary>
			public decimal GetAveragePCF(int Type = 1)
			{
				// Zero prices count as unset and are excluded, so the average only covers priced
				// sizes; for example PCF 10, 0 and 20 give 15, not 10. Type 1 reads PCF, any other
				// value reads PCF2. With no priced size the result is 0.
				int NbPcf = 0;
				decimal AveragePCF = 0;
				foreach (Detail currDetail in GetDetails())
				{
					if (Type == 1)
					{
						if (currDetail.PCF != 0)
						{
							AveragePCF += currDetail.PCF;
							NbPcf++;
						}
					}
					else
					{
						if (currDetail.PCF2 != 0)
						{
							AveragePCF += currDetail.PCF2;
							NbPcf++;
						}
					}
				}

				if(NbPcf > 0)
					return AveragePCF / NbPcf;
				return 0;
			}

			/// <summary>
			/// Retourne la moyenne du PV des lignes.
			/// </summary>
			public decimal GetAveragePV(int Type = 1)
			{
				// Same rule as the PCF average: zero PV values are skipped, Type other than 1
				// reads PV2, and 0 is returned when nothing is priced.
				int NbPv = 0;
				decimal AveragePV = 0;
				foreach (Detail currDetail in GetDetails())
				{
					if (Type == 1)
					{
						if (currDetail.PV != 0)
						{
							AveragePV += currDetail.PV;
							NbPv++;
						}
					}
					else
					{
						if (currDetail.PV2 != 0)
						{
							AveragePV += currDetail.PV2;
							NbPv++;
						}
					}
				}

				if (NbPv > 0)
					return AveragePV / NbPv;
				return 0;
			}

			/// <summary>
			/// Retourne la moyenne du PA des lignes.
			/// </summary>
			public decimal GetAveragePA(int Type = 1)
			{
				// Same rule for PA and PA2; an all-zero line returns 0 rather than dividing by
				// zero.
				int NbPa = 0;
				decimal AveragePa = 0;
				foreach (Detail currDetail in GetDetails())
				{
					if (Type == 1)
					{
						if (currDetail.PA != 0)
						{
							AveragePa += currDetail.PA;
							NbPa++;
						}
					}
					else
					{
						if (currDetail.PA2 != 0)
						{
							AveragePa += currDetail.PA2;
							NbPa++;
						}
					}
				}

				if (NbPa > 0)
					return AveragePa / NbPa;
				return 0;
			}

			/// <summary>
			/// Retoure la moyenne du PV des lignes apparent.
			/// </summary>
			public decimal GetAverageAPV()
			{
				int NbApv = 0;
				decimal AveragePV = 0;
				foreach (Detail currDetail in GetDetails())
				{
					// Both null and zero apparent prices are skipped, so a size without a
					// displayed price does not pull the average down.
					if (currDetail.APvTTC != null && currDetail.APvTTC != 0)
					{
						AveragePV += (decimal)currDetail.APvTTC;
						NbApv++;
					}
				}

				if (NbApv > 0)
					return AveragePV / NbApv;
				return 0;
			}

			/// <summary>
			/// Clears quantities only; prices and free quantities are left untouched.
			/// </summary>
			private void ResetQtes()
			{
				foreach (Detail currDetail in GetDetails())
				{
					currDetail.Qte = 0;
				}
			}

			/// <summary>
			/// Retourne la quantité gratuite pour la taille donnée
			/// </summary>
			public int ReturnQteGratuite(MetierModele.Taille Taille)
			{
				if (CritMod.Pm)
				{
					// Value throws if the size has no No_LibTaille; in size mode a missing detail
					// yields 0 rather than a sum.
					Detail currDetail = GetDetail(Taille.No_LibTaille.Value);
					if (currDetail != null)
						return currDetail.QteGratuite;
				}
				else
				{
					// Outside size mode the free quantity is the total over all details, since
					// only one detail is expected to hold it.
					int QteGratuite = 0;
					foreach (Detail currDetail in GetDetails())
					{
						QteGratuite += currDetail.QteGratuite;
					}

					return QteGratuite;
				}
				return 0;
			}

			/// <summary>
			/// Records a free quantity and recomputes PA and PA2 from PCF and PCF2 using the
			/// overall purchase coefficient times the free-quantity coefficient.
			/// </summary>
			public void SaisieQteGratuite(MetierModele.Taille Taille, int Qte, bool ChecKGratuit)
			{
				if (CritMod.Pm)
				{
					Detail currDetail = GetDetail(Taille.No_LibTaille.Value);
					if (currDetail != null)
					{
						// The coefficient is taken before QteGratuite is overwritten, so it
						// reflects the previous free quantity on this detail, not Qte.
						decimal firstQtePa = MetierEntrer.GetAllCoefPa() * MetierEntrer.CalculCoefQteGratuite(ChecKGratuit, currDetail);
						currDetail.QteGratuite = Qte;
						currDetail.PA = currDetail.PCF * firstQtePa;
						currDetail.PA2 = currDetail.PCF2 * firstQtePa;
					}
				}
				else
				{
					// Outside size mode only the first detail with a non-zero quantity carries the
					// free quantity; every other detail is cleared to 0. If no detail has a
					// quantity, the free quantity is lost.
					bool isnew = true;
					foreach (Detail currDetail in GetDetails())
					{
						currDetail.QteGratuite = 0;
						if (isnew && currDetail.Qte != 0)
						{
							currDetail.QteGratuite = Qte;
							isnew = false;
						}
					}

					//Applique partout
					foreach (Ligne currLigne in this.MetierEntrer.GetLignes())
					{
						decimal firstQtePa = 0;
						isnew = true;
						foreach (Detail currDetail in currLigne.GetDetails())
						{
							if (isnew)
							{
								// One coefficient per line, taken from its first detail before any
								// update, then applied to every detail of that line, so all sizes
								// of a line share the same purchase-price ratio.
								firstQtePa = MetierEntrer.GetAllCoefPa() * MetierEntrer.CalculCoefQteGratuite(ChecKGratuit, currDetail);
								isnew = false;
							}
							currDetail.PA = currDetail.PCF * firstQtePa;
							currDetail.PA2 = currDetail.PCF2 * firstQtePa;
						}
					}
				}
			}
		}
		#endregion
	}
}
