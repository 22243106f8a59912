// Plain stand-in for the bank deposit slip of the product's EditionsSpec report library (not in this repository): the slip's lines are read from the
// database and totalled; drawing them is not done here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RepGestionSQL;

namespace EditionsSpec.RemisesBanque
{
    /// <summary>Une ligne d'un bordereau de remise : le chèque ou la carte, sa banque, son tireur, son montant.</summary>
    public partial class LigneRemise
    {
        public string No_EntRemiseBanque = "", Code_Remise = "", Libelle = "", Banque = "", Nom = "", Prenom = "";
        public DateTime Date;
        public decimal Montant;
    }

    /// <summary>Bordereau des remises en banque No_Remises (entremisebanque).</summary>
    public partial class RemiseEnBanque : VReport.VReport
    {
        public readonly RepGestionBase.ContexteMetier Contexte;
        public readonly string Titre;
        public readonly string[] No_Remises;

        /// <summary>Lignes lues par Build, par remise puis par date.</summary>
        public List<LigneRemise> Lignes { get; private set; } = new List<LigneRemise>();
        /// <summary>Total de chaque remise.</summary>
        public Dictionary<string, decimal> Totaux { get; private set; } = new Dictionary<string, decimal>();

        public RemiseEnBanque(RepGestionBase.ContexteMetier Contexte, string Titre, string[] No_Remises)
        {
            this.Contexte = Contexte;
            this.Titre = Titre ?? "";
            this.No_Remises = No_Remises ?? new string[0];
        }

        public override object Build(object Pool, object Traitment, CultureInfo Culture)
        {
            List<LigneRemise> l = new List<LigneRemise>();
            if (No_Remises.Length > 0)
                new SQLDirectReader((TemplateObjet.ISqlConnectionsPoolPrimaire)Pool, TypeQuery.Reader, "SELECT e.no_entremisebanque::varchar, e.code_remise, e.libelle, rb.date_vte, rb.banque, rb.nom, rb.prenom, rb.montant"
                    + " FROM remisebanque AS rb JOIN entremisebanque AS e ON (e.no_entremisebanque = rb.no_entremisebanque)"
                    + " WHERE rb.quarantaine = 0 AND e.no_entremisebanque IN (" + string.Join(", ", No_Remises.Select((V, i) => "@p" + i)) + ") ORDER BY e.no_entremisebanque, rb.date_vte", No_Remises.Cast<object>().ToArray()).OnData((R, D) =>
                {
                    while (D.DataReader.Read())
                        l.Add(new LigneRemise
                        {
                            No_EntRemiseBanque = D.DataReader.GetString(0), Code_Remise = D.DataReader.GetString(1) ?? "", Libelle = D.DataReader.GetString(2) ?? "",
                            Date = D.DataReader.IsDBNull(3) ? DateTime.MinValue : D.DataReader.GetDateTime(3), Banque = D.DataReader.GetString(4) ?? "",
                            Nom = D.DataReader.GetString(5) ?? "", Prenom = D.DataReader.GetString(6) ?? "", Montant = D.DataReader.GetDecimal(7),
                        });
                }).Execute(Traitment as TemplateObjet.ProgressTraitment);
            Lignes = l;
            Totaux = l.GroupBy(x => x.No_EntRemiseBanque).ToDictionary(g => g.Key, g => g.Sum(x => x.Montant));
            return base.Build(Pool, Traitment, Culture);
        }
    }
}
