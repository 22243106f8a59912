using System.Collections.Generic;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Numéro de facture : suivant du plus grand numéro de la table pour la même référence (magasin).
    /// </summary>
    public class AutoNumFacture : AutoCalCul
    {
        protected string _No_Ref = "";

        [XmlAttribute("Ref")]
        public string No_Ref
        {
            get { return _No_Ref; }
            set { _No_Ref = value; }
        }

        public AutoNumFacture() : base(true) { }

        public AutoNumFacture(string ChampAutoCalcul, string No_Ref) : this()
        {
            _ChampAutoCalcul = ChampAutoCalcul;
            _No_Ref = No_Ref;
        }

        protected internal override void CalCul(InstructionInsert InstructionInsert, NoReturns NoReturns, Dictionary<uint, NoReturns.IDRetour> DicMagic)
        {
            SetSQLAutoCalcul(string.Format("SELECT COALESCE(max({0}), 0) + 1 FROM {1} WHERE {2} = '{{0}}'", _ChampAutoCalcul, InstructionInsert.Table, _No_Ref), InstructionInsert.Table);
            _SQLReference = new string[] { _No_Ref };
            base.CalCul(InstructionInsert, NoReturns, DicMagic);
        }
    }
}
