/*
 * Event arguments that carry one QueVeuxTu.RetourRecherche value, set by the constructor, to
 * handlers.
 */
using System;

namespace norteRo
{
    public class EventArgsSelect : EventArgs
	{	
		public QueVeuxTu.RetourRecherche Parametre;

		public EventArgsSelect(QueVeuxTu.RetourRecherche Parametre)
		{
			this.Parametre = Parametre;
		}
	}
}
