/*
 * Same pattern for BrowseClassWrites lists: the selected row's data slot at index Columns.Count,
 * fixed at construction, holds an object that _Retour casts to T.
 */
using System;
using AvForm;
using Browse;
using GestionBase;
using Listeur;
using RepCommon;
using Listes;

namespace TelleLio.Lieur
{
	[Obsolete]
	public abstract class TWriteClassLieurFiche<T>: LieurFiche
		where T: ClassWrite.ITClassWrite
	{
		int _Index;
		public TWriteClassLieurFiche(BrowseClassWrites Liste)
			: base(Liste)
		{
			_Index = Liste.Columns.Count;
		}

		protected T _Retour()
		{
			// Selected is the row index into Items, and the cast throws if the slot holds another
			// type.
			T Donnee = (T)_Liste.Items[_Liste.Selected].data[_Index].donnee;
			return Donnee;
		}

		protected string _Control(string Donnee)
		{
			if (Donnee == null || Donnee == "%nil%")
				return "";
			else
				return Donnee;
		}
	}
}
