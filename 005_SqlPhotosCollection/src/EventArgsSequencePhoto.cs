/*
 * Event argument carrying two string values, both empty rather than null by default. The two- and
 * three-argument constructors fill them from their first two arguments, in the same order as the
 * fields.
 */
using System;


namespace SqlPhotosCollection
{
    public class EventArgsSequencePhoto : EventArgs
    {
        public String No_SequencePhoto = "";
        public String No_Reference = "";

        public EventArgsSequencePhoto() : base() { }
        public EventArgsSequencePhoto(String No_SequencePhoto, String No_Reference)
            : base()
        {
            this.No_SequencePhoto = No_SequencePhoto;
            this.No_Reference = No_Reference;
        }

        public EventArgsSequencePhoto(String No_SequencePhoto, String No_Reference, Boolean MultiPhoto)
            : base()
        {
            this.No_SequencePhoto = No_SequencePhoto;
            this.No_Reference = No_Reference;
        }
    }
}
