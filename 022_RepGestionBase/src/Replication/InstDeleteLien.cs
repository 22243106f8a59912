/*
 * Delete instruction for a link row that identifies the row by a linking column, stored lowercase,
 * in place of the internal number column.
 */
using System;
using System.Data.Common;
using System.Xml.Serialization;
using logger;
using RepCommon;


namespace RepGestionBase.Replication
{
	public class InstDeleteLien : InstructionDelete
	{
		protected string _ChampLieur = "";

		#region Propriétés
		[System.Xml.Serialization.XmlAttribute("ChLieur")]
		public string ChampLieur
		{
			get { return _ChampLieur; }
			set { _ChampLieur = value.ToLower(); }
		}
		#endregion

		#region Constructeurs
		public InstDeleteLien()
		{
		}

		public InstDeleteLien(String table, String Numero, String ChampLieur)
			: base(table, Numero)
		{
			_ChampLieur = ChampLieur.ToLower();
		}

		#endregion

		#region Méthodes
		protected override void _InitEnvironement(Operation Operation)
		{
			base._InitEnvironement(Operation);

			// Assigned after the base initialisation so this column is the one in effect for the
			// delete.
			_ChampInterne = _ChampLieur;
		}

		#endregion

	}
}
