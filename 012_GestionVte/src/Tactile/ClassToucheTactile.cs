/*
 * Describes one on-screen touch key and a saveable list of keys, keeping font, colour and image as
 * strings so the whole list can be written to XML. The typed Font and Color properties convert to
 * and from those strings with the standard type converters under the invariant culture. The image
 * is stored as PNG Base64: call ImageToBase64 on each key before saving, and call
 * GetToucheTactiles after loading to rebuild the images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using TemplateObjet.API;

namespace GestionVte.Tactile
{
    public class ToucheTactile
    {
        /// <summary>
        /// Placeholder kept until the key is given a real name.
        /// </summary>
        public string Nom = "<défaut>";
        public string TextBouton = "<défaut>" ;
        public Alignement AlignementText = Alignement.MiddleCenter;
        public Alignement AlignementImage = Alignement.MiddleCenter;
        public TailleBouton Taille ;
        /// <summary>
        /// Holds either an integer packed ARGB value or colour text the converter can read.
        /// </summary>
        public string SColor = "";
        public string SFont = "";
        public string ImageBase64 = "";
        [NonSerialized]
        internal Image Image;
        
        /// <summary>
        /// Fonte du texte.
        /// </summary>
        [XmlIgnore]
        internal Font Font
        {
            // Parses SFont on every read, so each call builds a new Font; the invariant culture
            // keeps sizes such as 8.25 readable on any locale.
            get { return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(null , System.Globalization.CultureInfo.InvariantCulture, SFont);}
            set
            {
                TypeConverter Convertisseur = TypeDescriptor.GetConverter(typeof(Font));
                SFont = Convertisseur.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
            }
        }

        /// <summary>
        /// Couleur du texte.
        /// </summary>
        [XmlIgnore]
        internal Color Color
        {
            get {
                // An integer string is read as packed ARGB, e.g. "-16777216" is 0xFF000000, opaque
                // black.
                if (FormatString.IsInt64(SColor))
                {
                    return Color.FromArgb(Convert.ToInt32(SColor));
                }
                else
                {
                    return (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, SColor); }
                }
            set
            {
                TypeConverter Convertisseur = TypeDescriptor.GetConverter(typeof(Color));
                // The setter always writes the converter's text form, never the integer form.
                SColor = Convertisseur.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, value);
            }
        }
        private List<int> _SequenceTouchess = new List<int>();
        /// <summary>
        /// Get-only, so callers and XML loading fill this list in place rather than replacing it.
        /// </summary>
        public List<int> SequenceTouchess { get { return _SequenceTouchess; } }

        private string _CommandeKey = "";
        public string CommandeKey { get { return _CommandeKey;  } set { _CommandeKey = value; } }


        /// <summary>
        /// Re-encodes as PNG whatever the source format; a null image clears the string.
        /// </summary>
        public void ImageToBase64()
        {
            if (Image == null) { ImageBase64 = ""; return; }
            System.IO.MemoryStream Temp = new System.IO.MemoryStream();
			Image.Save(Temp, System.Drawing.Imaging.ImageFormat.Png);
			byte[] imageBytes = Temp.ToArray();
			ImageBase64 = Convert.ToBase64String(imageBytes);
        }
        
        public void Base64ToImage()
        {
			// An empty string clears the image instead of decoding.
			if (ImageBase64 == "") {Image = null ; return;}
			byte[] imageBytes = Convert.FromBase64String(ImageBase64);
			System.IO.MemoryStream temp = new System.IO.MemoryStream(imageBytes);            
            // The stream stays open because GDI+ needs it for as long as the image lives.
            Image = Image.FromStream(temp);
        }

    }


    public class ToucheTactiles : List<ToucheTactile>
    {}

    [XmlInclude(typeof(Bitmap))]
    public class ToucheTactilesXML : TemplateObjet.SerializableXml<ToucheTactilesXML>
    {
        public int Taille { get { return _Taille; } set { _Taille = value; } }
        private int _Taille = 4;
        private ToucheTactiles _ToucheTactiles = new ToucheTactiles();
        public ToucheTactiles ToucheTactiles { get { return _ToucheTactiles; } }
        public ToucheTactilesXML()
        { }

        /// <summary>
        /// Keeps the given list itself, not a copy.
        /// </summary>
        public ToucheTactilesXML(ToucheTactiles ToucheTactiles, int Taille )
        {
            _ToucheTactiles = ToucheTactiles;
            _Taille = Taille;
        }

        public ToucheTactiles GetToucheTactiles()
        {
            
            // Decodes again on every call, replacing any image already set on each key.
            foreach (ToucheTactile TT in _ToucheTactiles){TT.Base64ToImage();}
            return _ToucheTactiles;
        }
    }
}
