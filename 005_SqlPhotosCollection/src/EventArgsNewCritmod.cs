/*
 * Event argument carrying one string value, left empty when built with the parameterless
 * constructor.
 */
using System;


namespace SqlPhotosCollection
{
    public class EventArgsNewCritmod : EventArgs
    {
        public String No_Critmod = "";

        public EventArgsNewCritmod() : base() {}
        public EventArgsNewCritmod(String No_Critmod) : base(){
            this.No_Critmod = No_Critmod;
        }
    }
}
