/*
 * Reads the selected row's T from the data slot at index Columns.Count, taken at construction.
 */
using Listes;
using RepMetier;

namespace TelleLio.Lieur
{
	public abstract class MetierDatarFiche<T> : LieurFiche where T : MetierData
	{
		int _Index;
		public MetierDatarFiche(ListeAvecBouton Liste)
			: base(Liste)
		{
			_Index = Liste.Columns.Count;
		}

		protected T _Retour()
		{
			T Donnee = (T)_Liste.Items[_Liste.Selected].data[_Index].donnee;
			return Donnee;
		}

		protected string _Control(string Donnee)
		{
			// Null and the "%nil%" marker both become an empty string.
			if (Donnee == null || Donnee == "%nil%")
				return "";
			else
				return Donnee;
		}
	}
}
