/*
 * Stores a label sort order as integers joined by '*', in a form that can be serialised to XML.
 * GetTri and SetTri convert between that string and an array of SortEtiquettesStock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;

namespace GestionVte.Solde
{
    public class ParamsEtiquettesSoldeEdit : SerializableXml<ParamsEtiquettesSoldeEdit>
    {
        /// <summary>
        /// The default parses to three sort keys, in the order 0, 4, 1.
        /// </summary>
        public string StringTri = "0*4*1";

        public EditionsSpec.Etiquettes.SortEtiquettesStock[] GetTri()
        {
            // Empty pieces are dropped, so an empty string gives an empty array; a piece that is
            // not a number makes int.Parse throw.
            string[] s = StringTri.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
            List<EditionsSpec.Etiquettes.SortEtiquettesStock> t = new List<EditionsSpec.Etiquettes.SortEtiquettesStock>();
            foreach (string item in s)
            {
                t.Add((EditionsSpec.Etiquettes.SortEtiquettesStock)int.Parse(item));
            }
            return t.ToArray();
        }
        public void SetTri(params EditionsSpec.Etiquettes.SortEtiquettesStock[] Args)
        {
            // Calling SetTri with values 2 and 5 stores "2*5"; calling it with no arguments stores
            // an empty string.
            StringBuilder r = new StringBuilder();
            foreach (EditionsSpec.Etiquettes.SortEtiquettesStock item in Args)
            {
                if (r.Length > 0)
                    r.Append("*");
                r.Append(((int)item).ToString());
            }
            this.StringTri = r.ToString();
        }
    }
}
