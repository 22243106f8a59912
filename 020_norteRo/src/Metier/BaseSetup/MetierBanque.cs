using System.Collections.Generic;
using LoadResources;
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>Metier de la classe "Banque"</summary>
    public class MetierBanque : CMetier
    {
        /// <summary>
        /// The bank row, assigned in NewClass. The accessors depend on it.
        /// </summary>
        private TClassTable _Banque;

        /// <summary>Le métier "Banque"</summary>
        public MetierBanque()
        {
            // This uses the same settings as the other setup objects: no client transaction, and
            // the RepWallpaper replication priority.
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.RepWallpaper;
        }

        /// <summary>Retourne le nom de la banque</summary>
        public string GetBanqueNom() => (string)this._Banque["nom"];

        /// <summary>Retourne l'adresse 1 de la banque</summary>
        public string GetBanqueAdresse1() => (string)this._Banque["adresse1"];

        /// <summary>Retourne l'adresse 2 de la banque</summary>
        public string GetBanqueAdresse2() => (string)this._Banque["adresse2"];

        /// <summary>Retourne l'adresse 3 de la banque</summary>
        public string GetBanqueAdresse3() => (string)this._Banque["adresse3"];

        /// <summary>Retourne le code postal de la banque</summary>
        public string GetBanqueCodePostal() => (string)this._Banque["code_postal"];

        /// <summary>Retourne la ville de la banque</summary>
        public string GetBanqueVille() => (string)this._Banque["ville"];

        /// <summary>Retourne le numero de code pays de la banque</summary>
        public long GetBanqueNoPays() => (long)this._Banque["no_pays"];

        /// <summary>Redéfinit le nom de la banque</summary>
        public void SetBanqueNom(string Nom) => this._Banque["nom"] = Nom.Trim().ToLower();

        /// <summary>Redéfinit l'adresse 1 de la banque</summary>
        public void SetBanqueAdresse1(string Adresse1) => this._Banque["adresse1"] = Adresse1.Trim();

        /// <summary>Redéfinit l'adresse 2 de la banque</summary>
        public void SetBanqueAdresse2(string Adresse2) => this._Banque["adresse2"] = Adresse2.Trim();

        /// <summary>Redéfinit l'adresse 3 de la banque</summary>
        public void SetBanqueAdresse3(string Adresse3) => this._Banque["adresse3"] = Adresse3.Trim();

        /// <summary>Redéfinit le code Postal de la banque</summary>
        public void SetBanqueCodePostal(string Code_Postal) => this._Banque["code_postal"] = Code_Postal.Trim().ToLower();

        /// <summary>Redéfinit la ville de la banque</summary>
        public void SetBanqueVille(string Ville) => this._Banque["ville"] = Ville.Trim().ToLower();

        /// <summary>Redéfinit le numero de code pays de la banque</summary>
        public void SetBanqueNoPays(long No_Pays = 1949696) => this._Banque["no_pays"] = No_Pays;

        ///<summary>Charge les informations de banque</summary>
        ///<param name="Contexte">Contexte du métier</param>
        ///<param name="No_Banque">Le numero de la banque pour le select</param>
        public static MetierBanque LoadFromBanque(ContexteMetier Contexte, string No_Banque)
        {
            MetierBanque o = new MetierBanque();
            // Single quotes in the id are doubled so the value stays inside the quoted literal.
            // For example, O'X becomes 'O''X'. A null id gives ''.
            o.Load(Contexte, new ChampWhere("banque", "banque.no_banque = '" + No_Banque?.Replace("'", "''") + "'"));

            return o;
        }

        ///<summary>Test les données du métier</summary>
        /// <returns>Retourne la liste des erreurs</returns>
        /// <ErreurCheckCode>
        /// 1 : Le nom de la banque n'est pas défini
        ///                          2 : Le pays de la banque n'est pas défini
        /// </ErreurCheckCode>
        [ErreurAttribut(@"1 : Le nom de la banque n'est pas défini
                          2 : Le pays de la banque n'est pas défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // All failing codes are collected, so several can be returned together.
            List<int> miseEnErreur = new List<int>();

            // A null and an empty name are both reported as code 1.
            if (GetBanqueNom() == "" || GetBanqueNom() == null) miseEnErreur.Add(1);
            // GetBanqueNoPays casts without a null fallback, so no_pays must hold a long when this
            // runs. Only the value 0 is reported.
            if (GetBanqueNoPays() == 0) miseEnErreur.Add(2);

            return miseEnErreur;
        }

        /// <summary>Represente la ref_table Banque</summary>
        private class Ref_Banque : TRefTable
        {
            public Ref_Banque() : base("banque")
            {
                EvConstruction += (sender, e) =>
                {
                    // This is forced each time the bank table is constructed.
                    e.Parent.Comportement.Force(TypeRW.PremierCree, "quarantaine");
                };
            }
        }

        /// <summary>Represente la class table Banque</summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // This assignment is what makes _Banque usable by the accessors.
            _Banque = new TClassTable(Parent, new Ref_Banque(), ContexteCMetier);
            return new TClassTable[] { _Banque };
        }
    }
}
