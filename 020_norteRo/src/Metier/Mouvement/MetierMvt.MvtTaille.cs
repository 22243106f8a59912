using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Linq;

namespace norteRo.Metier.Mouvement
{
	public partial class MetierMvt : CMetier, IOptionOArondi
	{
		/// <summary>
		/// Saisie de libtailles pour les mouvements
		/// </summary>
		public class MvtTaille : IMetierData
		{
			internal TClassTable _libtaille;
			internal TClassTable _DispoTaille;
			private readonly MetierMvt _MetierMvt;

			private readonly int _Ordre;
			internal bool _ADispo;
			/// <summary>
			/// le magic number des infos libtailles
			/// </summary>
			public MagicNumber MagicLibTaille
			{
				get
				{
					return _libtaille != null ? _libtaille.MagicNumber : null;
				}
			}
			/// <summary>
			/// Dispo
			/// </summary>
			public MetierDisponibilite.TypeDispo Dispo
			{
				get
				{
					// Combines both availabilities by taking the larger enum value, so any
					// ordering of TypeDispo decides which wins.
					return (MetierDisponibilite.TypeDispo)Math.Max((int)DispoVrac, (int)DispoPack);
				}
			}
			/// <summary>
			/// Dispo
			/// </summary>
			public bool VracTaille
			{
				get
				{
					// A missing row or value counts as bulk allowed.
					if (_DispoTaille == null || _DispoTaille["vractaille"] == null)
						return true;
					return (bool)_DispoTaille["vractaille"];
				}
			}
			/// <summary>
			/// Retourne la date dispo si présent
			/// </summary>
			public DateTime? DateDispoVrac
			{
				get
				{
					if (_DispoTaille == null)
						return null;
					// Throws InvalidCastException if the column holds something other than a
					// DateTime or null.
					return (DateTime?)_DispoTaille["date_dispo"];
				}
			}
			/// <summary>
			/// Retourne la date dispo si présent
			/// </summary>
			public DateTime? DateDispoPack
			{
				get
				{
					if (_DispoTaille == null)
						return null;
					return (DateTime?)_DispoTaille["date_dispopack"];
				}
			}
			/// <summary>
			/// Retourne la date dispo si présent
			/// </summary>
			public DateTime? DateMEP
			{
				get
				{
					if (_DispoTaille == null)
						return null;
					return (DateTime?)_DispoTaille["date_mep"];
				}
			}
			public MetierDisponibilite.TypeDispo DispoVrac
			{
				get
				{
					if (_DispoTaille == null || _DispoTaille["dispo"] == null)
						return MetierDisponibilite.TypeDispo.Jamais;
					return (MetierDisponibilite.TypeDispo)_DispoTaille["dispo"];
				}
			}
			public MetierDisponibilite.TypeDispo DispoPack
			{
				get
				{
					if (_DispoTaille == null || _DispoTaille["dispopack"] == null)
						return MetierDisponibilite.TypeDispo.Jamais;
					return (MetierDisponibilite.TypeDispo)_DispoTaille["dispopack"];
				}
			}
			/// <summary>
			/// La taille est DISPO pour la commande
			/// </summary>
			public bool ADispo
			{
				get
				{
					// True only when the shop setting and this size's own flag are both on.
					return _MetierMvt._ParamsValues.LocalComportement.ADispo && _ADispo;
				}
			}
			/// <summary>
			/// nom de la taille
			/// </summary>
			public string libTaille
			{
				get
				{
					return _libtaille != null ? (string)_libtaille["libelle"] : "";
				}
			}
			/// <summary>
			/// numero de la taille
			/// </summary>
			public long NolibTaille
			{
				get
				{
					return _libtaille != null ? (long)_libtaille["no_libtaille"] : 0;
				}
			}
			/// <summary>
			/// Ordre de la taille
			/// </summary>
			public int Ordre
			{
				get
				{
					return _Ordre;
				}
			}
			/// <summary>
			/// Numéro de la grille de tailles
			/// </summary>
			public long No_GrilleTaille
			{
				get
				{
					return _libtaille != null ? (long)_libtaille["no_grille_taille"] : 0;
				}
			}
			/// <summary>
			/// Constructeur
			/// </summary>
			internal MvtTaille(MetierMvt MetierMvt, int Ordre, bool ADispo)
			{
				_MetierMvt = MetierMvt;
				this._Ordre = Ordre;
				this._ADispo = ADispo;
			}
		}
	}
}
