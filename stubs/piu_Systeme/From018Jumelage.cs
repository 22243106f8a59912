// Additions for 018 to the replacement of the product's piu_Systeme library (not in this repository): an external application (companion app) paired with a profile, a row of app_externe.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RepGestionBase;
using RepGestionBase.Replication;

namespace piu_Systeme.Core
{
    /// <summary>Application externe jumelée (ou en attente de jumelage) : nom, sorte, profil dont elle hérite les droits, état, code PIN, identifiant unique, options.</summary>
    public partial class MetierAppExterne
    {
        /// <summary>Etat du jumelage (colonne status ; 0 : révoqué, la liste ne le montre pas).</summary>
        public enum Status
        {
            [Description("Révoquée")] StatusRevoked = 0,
            [Description("En attente d'autorisation")] StatusPending = 1,
            [Description("Autorisée")] StatusAuthorized = 2,
        }

        /// <summary>Sorte d'application (colonne type_application).</summary>
        public enum TypeApplication
        {
            [Description("Compagnon")] Compagnon = 0,
        }

        private const string Colonnes = "no_app_externe, nom, type_application, no_profil, status, guid, code_pin, options";
        private string _No = "", _Nom = "", _NoProfil, _GUID = "", _Options;
        private TypeApplication _Type;
        private Status _Status;
        private int _CodePIN;

        /// <summary>Numéros des applications en attente de jumelage qui affichent ce code PIN.</summary>
        public static List<string> GetValidNoMetierAppExterneWithPINCode(ContexteMetier Contexte, int PinCode)
        {
            List<string> L = new List<string>();
            Contexte.SQLReaderParam("SELECT no_app_externe FROM app_externe WHERE quarantaine = 0 AND status = @p0 AND code_pin = @p1 ORDER BY no_app_externe",
                new object[] { (int)Status.StatusPending, PinCode }, R => L.Add(R.DataReader.GetString(0)));
            return L;
        }

        /// <summary>L'application de ce numéro, null s'il n'y en a pas.</summary>
        public static MetierAppExterne LoadFromNo(ContexteMetier Contexte, string No)
        {
            MetierAppExterne A = null;
            Contexte.SQLReaderParam("SELECT " + Colonnes + " FROM app_externe WHERE no_app_externe = @p0", new object[] { long.Parse(No) }, R =>
            {
                A = new MetierAppExterne
                {
                    _No = R.DataReader.GetString(0), _Nom = R.DataReader.GetString(1), _Type = (TypeApplication)R.DataReader.GetInt32(2),
                    _NoProfil = R.DataReader.IsDBNull(3) ? null : R.DataReader.GetString(3), _Status = (Status)R.DataReader.GetInt32(4),
                    _GUID = R.DataReader.GetString(5), _CodePIN = R.DataReader.GetInt32(6), _Options = R.DataReader.IsDBNull(7) ? null : R.DataReader.GetString(7)
                };
            });
            return A;
        }

        public string GetAppExterneNom() { return _Nom; }
        public Status GetAppExterneStatus() { return _Status; }
        public string GetAppExterneNoProfil() { return _NoProfil; }
        public TypeApplication GetAppExterneTypeApplication() { return _Type; }
        public string GetAppExterneOptions() { return _Options; }
        public string GetAppExterneGUID() { return _GUID; }
        public int GetAppExterneCodePIN() { return _CodePIN; }
        public void SetAppExterneNoProfil(string NoProfil) { _NoProfil = string.IsNullOrEmpty(NoProfil) ? null : NoProfil; }
        public void SetAppExterneNom(string Nom) { _Nom = Nom ?? ""; }
        public void SetAppExterneOptions(string Options) { _Options = Options; }

        /// <summary>Enregistre le nom, le profil et les options de l'application (l'état ne change que par la confirmation du service).</summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Complet)
        {
            Contexte.SendToReplicateur(new Instructions
            {
                new InstructionUpdate("app_externe", new Field[] { new Field("nom", _Nom), new Field("no_profil", _NoProfil == null ? (object)DBNull.Value : long.Parse(_NoProfil)), new Field("options", _Options ?? "") }, _No)
            });
        }
    }
}
