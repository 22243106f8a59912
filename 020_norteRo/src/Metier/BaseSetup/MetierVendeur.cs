using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using RepGestionSQL;
using LoadResources;
using logger;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>Metier de la class Vendeur</summary>
    public class MetierVendeur : CMetier
    {
        /// <summary>
        /// The salesperson row, built in NewClass as the Vendeur subclass so that its writes can
        /// add a replication instruction.
        /// </summary>
        private TClassTable _Vendeur;

        /// <summary>Le métier "Vendeur"</summary>
        public MetierVendeur(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.RepWallpaper;
        }

        ///<summary>Retourne le numero pays du Vendeur</summary>
        public long GetVendeurNoPays()
        {
            // A null country reads as 0, which ListCheckData reports as code 1 instead of throwing
            // on the cast.
            object o = _Vendeur["no_pays"];
            return o == null ? 0 : (long)o;
        }

        ///<summary>Retourne le numero magasin du Vendeur</summary>
        public object GetVendeurNoMagasin() => _Vendeur["no_magasin"];

        ///<summary>Retourne le code vendeur du Vendeur</summary>
        public int GetVendeurCodeVendeur()
        {
            // A null code reads as 0, which ListCheckData reports as code 3.
            object o = _Vendeur["code_vendeur"];
            return o == null ? 0 : (int)o;
        }

        ///<summary>Retourne le nom du Vendeur</summary>
        public string GetVendeurNom()
        {
            // A null name reads as "". Together with the empty read defaults in Ref_Vendeur, this
            // means the name is never returned as null.
            object o = _Vendeur["nom"];
            return o == null ? "" : (string)o;
        }

        ///<summary>Retourne le prénom du Vendeur</summary>
        public string GetVendeurPrenom()
        {
            object o = _Vendeur["prenom"];
            return o == null ? "" : (string)o;
        }

        ///<summary>Retourne l'adresse 1 du Vendeur</summary>
        public string GetVendeurAdresse1() => (string)_Vendeur["adresse1"];

        ///<summary>Retourne l'adresse 2 du Vendeur</summary>
        public string GetVendeurAdresse2() => (string)_Vendeur["adresse2"];

        ///<summary>Retourne l'adresse 3 du Vendeur</summary>
        public string GetVendeurAdresse3() => (string)_Vendeur["adresse3"];

        ///<summary>Retourne le code Postal du Vendeur</summary>
        public string GetVendeurCodePostal() => (string)_Vendeur["code_postal"];

        ///<summary>Retourne la ville du Vendeur</summary>
        public string GetVendeurVille() => (string)_Vendeur["ville"];

        ///<summary>Retourne les infos du Vendeur</summary>
        public string GetVendeurInfo() => (string)_Vendeur["info"];

        ///<summary>Retourne le telephone 1 du Vendeur</summary>
        public string GetVendeurTel1() => (string)_Vendeur["tel1"];

        ///<summary>Retourne le telephone 2 du Vendeur</summary>
        public string GetVendeurTel2() => (string)_Vendeur["tel2"];

        ///<summary>Retourne mail 1 du Vendeur</summary>
        public string GetVendeurMail1() => (string)_Vendeur["mail1"];

        ///<summary>Retourne le numero code du Vendeur</summary>
        public object GetVendeurNoCode() => _Vendeur["no_code"];

        ///<summary>Redéfinit le numero pays du Vendeur</summary>
        public void SetVendeurNoPays(long No_Pays = 1949696) => _Vendeur["no_pays"] = No_Pays;

        ///<summary>Redéfinit le numero magasin du Vendeur</summary>
        public void SetVendeurNoMagasin(object No_Magasin)

        {
            // Only a long or null is accepted. Null leaves the salesperson without a store.
            if (No_Magasin == null || No_Magasin is long)
                _Vendeur["no_magasin"] = No_Magasin;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de no_magasin ne peut être qu'un long ou null"));
        }

        ///<summary>Redéfinit le code vendeur du Vendeur</summary>
        public void SetVendeurCodeVendeur(int Code_Vendeur) => _Vendeur["code_vendeur"] = Code_Vendeur;

        ///<summary>Redéfinit le nom du Vendeur</summary>
        public void SetVendeurNom(string Nom) => _Vendeur["nom"] = Nom.Trim().ToLower();

        ///<summary>Redéfinit le prénom du Vendeur</summary>
        public void SetVendeurPrenom(string Prenom) => _Vendeur["prenom"] = Prenom.Trim().ToLower();

        ///<summary>Redéfinit l'adresse 1 du Vendeur</summary>
        public void SetVendeurAdresse1(string Adresse1) => _Vendeur["adresse1"] = Adresse1.Trim();

        ///<summary>Redéfinit l'adresse 2 du Vendeur</summary>
        public void SetVendeurAdresse2(string Adresse2) => _Vendeur["adresse2"] = Adresse2.Trim();

        ///<summary>Redéfinit l'adresse 3 du Vendeur</summary>
        public void SetVendeurAdresse3(string Adresse3) => _Vendeur["adresse3"] = Adresse3.Trim();

        ///<summary>Redéfinit le code Postal du Vendeur</summary>
        public void SetVendeurCodePostal(string CodePostal) => _Vendeur["code_postal"] = CodePostal.Trim().ToLower();

        ///<summary>Redéfinit la ville du Vendeur</summary>
        public void SetVendeurVille(string Ville) => _Vendeur["ville"] = Ville.Trim().ToLower();

        ///<summary>Redéfinit les infos du Vendeur</summary>
        public void SetVendeurInfo(string Info) => _Vendeur["info"] = Info;

        ///<summary>Redéfinit le telephone 1 du Vendeur</summary>
        public void SetVendeurTel1(string Tel1) => _Vendeur["tel1"] = StringSQL.PhoneNumberToSQL(Tel1.Trim());

        ///<summary>Redéfinit le telephone 2 du Vendeur</summary>
        public void SetVendeurTel2(string Tel2) => _Vendeur["tel2"] = StringSQL.PhoneNumberToSQL(Tel2.Trim());

        ///<summary>Redéfinit mail 1 du Vendeur</summary>
        public void SetVendeurMail1(string Mail1) => _Vendeur["mail1"] = Mail1.Trim().ToLower();

        ///<summary>Redéfinit le numero code du Vendeur</summary>
        public void SetVendeurNoCode(object No_Code)
        {
            // Only a long or null is accepted. Null leaves no_code unset, which matches the read
            // default in Ref_Vendeur.
            if(No_Code == null || No_Code is long)
                _Vendeur["no_code"] = No_Code;
            else throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de no_code ne peut être qu'un long ou null"));
        }

        ///<summary>Définit le code vendeur au maximum existant plus un</summary>
        public void CalculMaxCodeVendeur(ContexteMetier ContexteMetier)
        {
            // COALESCE turns the MAX of an empty table into 0, so the first code is 1. For
            // example, if the highest code is 41, the next one is 42. Two salespeople computed
            // before either is saved get the same value.
            SQLDirectReader sqlreader = new SQLDirectReader(ContexteMetier.Pool, "SELECT COALESCE(MAX(code_vendeur),0) FROM vendeur");
            sqlreader.DatasTraitment += (Reader, SqlDataResult) =>
            {
                // The else branch is reached only if the query returns no row. In that case the
                // code falls back to 1, matching the empty-table result.
                if (SqlDataResult.DataReader.Read())
                    SetVendeurCodeVendeur(SqlDataResult.DataReader.GetInt32(0) + 1);
                else SetVendeurCodeVendeur(1);
            };
            // The new code is set inside the callback, so it is available only after Execute has
            // run the reader.
            sqlreader.Execute(ContexteMetier.ProgressTraitment);
        }

        ///<summary>Charge les informations de vendeur</summary>
        ///<param name="Contexte">Contexte du métier</param>
        ///<param name="No_Vendeur">Le numero du vendeur pour le select</param>
        public static MetierVendeur LoadFromVendeur(ContexteMetier Contexte, string No_Vendeur, List<PluginMetier> PluginMetiers)
        {
            MetierVendeur o = new MetierVendeur(PluginMetiers);
            // Single quotes in the id are doubled so the value stays inside the quoted literal. A
            // null id gives ''.
            o.Load(Contexte, new ChampWhere("vendeur", "vendeur.no_vendeur = '" + No_Vendeur?.Replace("'", "''") + "'"));

            return o;
        }

        ///<summary>Test les données du métier</summary>
        ///<returns>Retourne la liste des erreurs</returns>
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> miseEnErreur = new List<int>();

            if (GetVendeurNoPays() == 0) miseEnErreur.Add(1);
            // The name and first name may each be empty, but not both. The getters map null to "",
            // so this check usually fails only when both are blank.
            if ((GetVendeurNom() == "" && GetVendeurPrenom() == "") || (GetVendeurNom() == null || GetVendeurPrenom() == null)) miseEnErreur.Add(2);
            // Zero or negative codes are rejected. The getter returns 0 for an unset code, so
            // CalculMaxCodeVendeur or an explicit set must run first.
            if (GetVendeurCodeVendeur() <= 0) miseEnErreur.Add(3);

            return miseEnErreur;
        }

        /// <summary>Represente la ref_table Vendeur</summary>
        private class Ref_Vendeur : TRefTable
        {
            public Ref_Vendeur() : base("vendeur")
            {
                EvConstruction += (sender, e) =>
                {
                    // This is forced on each construction of the salesperson table.
                    e.Parent.Comportement.Force(TypeRW.PremierCree, "quarantaine");
                    
                    // These read values are set when the table is built, so nom, prenom and info
                    // start as empty strings, and no_magasin and no_code start as null.
                    e.Parent.SetLecture("nom", "");
                    e.Parent.SetLecture("prenom", "");
                    e.Parent.SetLecture("info", "");
                    e.Parent.SetLecture("no_magasin", null);
                    e.Parent.SetLecture("no_code", null);
                };
            }
        }

        /// <summary>Represente la class table Vendeur</summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Vendeur = new Vendeur(Parent, ContexteCMetier);
            return new TClassTable[] { _Vendeur };
        }

        private class Vendeur : TClassTable
        {
            public Vendeur(TClassTable Parent, ContexteCMetier ContexteCMetier) : base(Parent, new Ref_Vendeur(), ContexteCMetier) { }

            /// <summary>
            /// The base write instructions come first, and the replication instruction is appended
            /// after them in the same list. Pos is passed by ref so the base call can advance it.
            /// </summary>
            protected override List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
            {
                List<Instruction> Instructions = new List<Instruction>();
                Instructions.AddRange(base.ConstructionWrite(Fields, ref Pos));

                // Replication of the salesperson is queued only when the code, name or first name
                // changed. Edits to addresses, phones or mail alone add nothing.
                if (GetIsModifDonnee("code_vendeur", "nom", "prenom"))
                    Instructions.Add(new InsRevUser(Fields.ReturnObject("no_vendeur")));

                return Instructions;
            }
        }
    }
}
