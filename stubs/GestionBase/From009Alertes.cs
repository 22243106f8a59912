// Additions for 009 to the replacement of the product's GestionBase library: the instructions that write a stock alert (table alerte).
using System;
using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>Instructions de création d'une ligne.</summary>
    public static partial class Add
    {
        public static Instruction Alerte(string Libelle, DateTime Date, string Filtre, int Nb_Jours, int Type_Alerte, string Valeur)
        {
            return new InstructionInsert("alerte", Update._Alerte(Libelle, Date, Filtre, Nb_Jours, Type_Alerte, Valeur));
        }
    }

    /// <summary>Instructions de mise à jour d'une ligne.</summary>
    public static partial class Update
    {
        public static Instruction Alerte(string Libelle, DateTime Date, string Filtre, int Nb_Jours, int Type_Alerte, string Valeur, string Reference)
        {
            return new InstructionUpdate("alerte", _Alerte(Libelle, Date, Filtre, Nb_Jours, Type_Alerte, Valeur), Reference);
        }

        internal static Field[] _Alerte(string Libelle, DateTime Date, string Filtre, int Nb_Jours, int Type_Alerte, string Valeur)
        {
            return new[] { new Field("libelle", Libelle), new Field("date", Date.Date), new Field("filtre", Filtre), new Field("nb_jours", Nb_Jours), new Field("type_alerte", Type_Alerte), new Field("valeur", Valeur) };
        }
    }

    /// <summary>Instructions de suppression d'une ligne : Quarantaine "1" la met en quarantaine, sinon elle est effacée.</summary>
    public static partial class Delete
    {
        public static Instruction Alerte(string Reference, string Quarantaine)
        {
            if (Quarantaine == "1") return new InstructionQuarantaine("alerte", Reference, RepCommon.TypeQuarantaine.Quarantaine);
            return new InstructionDelete("alerte", Reference);
        }
    }
}
