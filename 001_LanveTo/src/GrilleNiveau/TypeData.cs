/*
 * Small data types for the level grid: the recent-label list serialized to XML in user parameters,
 * the popup's selection event arguments, and one level entry of a loaded grid.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;

namespace LanveTo.GrilleNiveau
{
	public class ListRecante : SerializableXml<ListRecante>
	{
		public List<string> Liste = new List<string>();
	}

	public class EventArgsGrilleNiveau : EventArgs
	{
		public GrilleNiveau GrilleNiveau;

		public EventArgsGrilleNiveau()
		{
		}

		public EventArgsGrilleNiveau(GrilleNiveau GrilleNiveau)
		{
			this.GrilleNiveau = GrilleNiveau;
		}
	}

	public class GNiveau
	{
		public string No_Niveau = "";
		public string Libelle = "";
	}
}
