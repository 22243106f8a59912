using System;
using System.Data;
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

        /// <summary>Suivant du plus grand numéro de la référence, table verrouillée (la valeur de la référence en paramètre).</summary>
        protected override string CalculChampAuto(InstructionInsert InstructionInsert)
        {
            IDbConnection Connexion = InstructionInsert._Operation._SqlConnection;
            Instruction._Command(Connexion, string.Format("LOCK TABLE {0} IN EXCLUSIVE MODE", InstructionInsert.Table)).ExecuteNonQuery();
            return Convert.ToString(Instruction._Command(Connexion, string.Format("SELECT COALESCE(max({0}), 0) + 1 FROM {1} WHERE {2} = @p0", _ChampAutoCalcul, InstructionInsert.Table, _No_Ref),
                InstructionInsert.Fields.ReturnObject(_No_Ref).Value).ExecuteScalar());
        }
    }
}
