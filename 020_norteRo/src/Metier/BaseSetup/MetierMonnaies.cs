/*
 * Wraps one row of the monnaies table: name, symbol, numeric and alphanumeric codes, and a flag
 * whose bit 0 marks multi-parity. Before commit, when IsPrimaryKey holds and the name has changed,
 * it reads every reglement number that references this currency and sends one InsRevReglement
 * instruction per reglement to the replicator. After the save, it writes an audit entry with the
 * old and new values of nom, symbole, code_int and flag as tab-separated text. For a row where
 * IsPrimaryKey is false, the old text stays empty. LoadFromMonnaies loads a row by number, and
 * ListCheckData checks the name, the symbol and the numeric code.
 */
using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Text;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierMonnaies : CMetier
    {
        #region Var internes

        /// <summary>
        /// The single currency row. It is assigned by NewClass and read by every accessor and by
        /// both save handlers.
        /// </summary>
        private TClassTable _Monnaies;

        #endregion

        public MetierMonnaies()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.TempsRéponseRapide;
            EvApresSauvegardeAvantCommit += (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e) =>
            {
                // Both conditions must hold. A change to any column other than nom does not
                // trigger the reglement re-send.
                if ((_Monnaies.IsPrimaryKey) && (_Monnaies.GetIsModifDonnee("nom")))
                {
                    var reglements = new List<long>();

                    // The query runs through the context's SQL reader during the transaction, and
                    // the first column of each row is read as Int64.
                    e.ContexteMetier.SQLReader(String.Format("SELECT no_reglement FROM reglement WHERE no_monnaies = {0}", _Monnaies["no_monnaies"]), (RepGestionSQL.SQLReaderResult data) =>
                    {
                        reglements.Add(data.DataReader.GetInt64(0));
                    });

                    // No instruction batch is sent when no reglement references the currency.
                    if (reglements.Count > 0)
                    {
                        var Instructions = new Instructions();
                        foreach (var reg in reglements)
                        {
                            Instructions.Add(new InsRevReglement(new Field("no_reglement", reg)));
                        }
                        // All instructions go out in a single call, with fast-response priority
                        // and the Direct job type.
                        e.ContexteMetier.SendToReplicateur(Instructions, Constantes.RepPriorities.TempsRéponseRapide, Constantes.JobTypes.Direct);
                    }
                }
            };

            EvApresSauvegarde += (object sender, ContexteMetierNoReturnsEventArgs e) => 
            {
                StringBuilder donnee_old = new StringBuilder();
                StringBuilder donnee_new = new StringBuilder();

                // Old values are collected only when IsPrimaryKey holds. New values are always
                // collected. Each field is followed by a tab; for example, nom "euro", symbole
                // "e", code_int "978" and flag 1 give "euro\te\t978\t1\t".
                if (_Monnaies.IsPrimaryKey)
                {
                    donnee_old.Append(_Monnaies.GetOldValue("nom"));
                    donnee_old.Append("\t");

                    donnee_old.Append(_Monnaies.GetOldValue("symbole"));
                    donnee_old.Append("\t");

                    donnee_old.Append(_Monnaies.GetOldValue("code_int"));
                    donnee_old.Append("\t");

                    donnee_old.Append(_Monnaies.GetOldValue("flag"));
                    donnee_old.Append("\t");
                }


                donnee_new.Append(_Monnaies.GetValue("nom"));
                donnee_new.Append("\t");

                donnee_new.Append(_Monnaies.GetValue("symbole"));
                donnee_new.Append("\t");

                donnee_new.Append(_Monnaies.GetValue("code_int"));
                donnee_new.Append("\t");

                donnee_new.Append(_Monnaies.GetValue("flag"));
                donnee_new.Append("\t");


                e.ContexteMetier.Logs.NF525.Audit270_ModificationParametre("Monnaies",
                                                                           donnee_old.ToString(),
                                                                           donnee_new.ToString(),
                                                                           null);
            };
        }

        #region Traitement du fichier source Client

        /// <summary>
        /// Creates the currency row on Ref_Monnaies and returns it as the only top-level table.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Monnaies = new TClassTable(Parent, new Ref_Monnaies(), ContexteCMetier);
            return new TClassTable[] {_Monnaies};
        }

        /// <summary>
        /// Renvoi le nom de la monnaie
        /// </summary>
        /// <returns>Nom de la monnaie</returns>
        public string GetMonnaiesNom()
        {
            return (string) _Monnaies["nom"];
        }

        /// <summary>
        /// Renvoi le symbole de la monnaie
        /// </summary>
        /// <returns>Symbole de la monnaie</returns>
        public string GetMonnaiesSymbole()
        {
            return (string) _Monnaies["symbole"];
        }

        /// <summary>
        /// Renvoi le code ISO numérique de la monnaie
        /// </summary>
        /// <returns>Code ISO numérique de la monnaie</returns>
        public string GetMonnaiesCodeInt()
        {
            return (string) _Monnaies["code_int"];
        }

        /// <summary>
        /// Renvoi le code ISO alphanumérique de la monnaie
        /// </summary>
        /// <returns>Code ISO alphanumérique de la monnaie</returns>
        public string GetMonnaiesCodeIntA()
        {
            return (string)_Monnaies["code_int_a"];
        }

        /// <summary>
        /// Renvoi si la monnaie est multi-parité
        /// </summary>
        /// <returns>Vrai si la monnaie est multi-parité</returns>
        public bool GetMonnaiesMultiParite()
        {
            // Tests bit 0 of flag. For example, flag 5 (binary 101) gives true and flag 4 gives
            // false. The cast requires the stored value to be an int.
            return (((int) _Monnaies["flag"] & 1) == 1 ? true : false);
        }


        /// <summary>
        /// Défini le nom de la monnaie
        /// </summary>
        /// <param name="Nom">Nom de la monnaie</param>
        public void SetMonnaiesNom(string Nom)
        {
            // Stored trimmed and lower-cased, like the other string setters in this class. A null
            // argument throws NullReferenceException.
            _Monnaies["nom"] = Nom.Trim().ToLower();
        }

        /// <summary>
        /// Défini le symbole de la monnaie
        /// </summary>
        /// <param name="Symbole">Symbole de la monnaie</param>
        public void SetMonnaiesSymbole(string Symbole)
        {
            _Monnaies["symbole"] = Symbole.Trim().ToLower();
        }

        /// <summary>
        /// Défini le code ISO numérique de la monnaie
        /// </summary>
        /// <param name="Code_Int">Code ISO numérique de la monnaie</param>
        public void SetMonnaiesCodeInt(string Code_Int)
        {
            // The code is stored as text. ListCheckData later requires it to convert to Int32.
            _Monnaies["code_int"] = Code_Int.Trim().ToLower();
        }

        /// <summary>
        /// Défini le code ISO alphanumérique de la monnaie
        /// </summary>
        /// <param name="Code_IntA">Code ISO alphanumérique de la monnaie</param>
        public void SetMonnaiesCodeIntA(string Code_IntA)
        {
            _Monnaies["code_int_a"] = Code_IntA.Trim().ToLower();
        }

        /// <summary>
        /// Défini si cette monnaie est multi-parité
        /// </summary>
        /// <param name="MultiParite">Vrai si la monnaie est multi-parité</param>
        public void SetMonnaiesMultiParite(bool MultiParite)
        {
            // Shifting right then left clears bit 0 while keeping every other bit, and 1 is added
            // back when MultiParite is true. For example, flag 6 (110) becomes 7 with true and
            // stays 6 with false; flag 7 becomes 6 with false.
            int tmp = (int)_Monnaies["flag"];

            if (MultiParite == true)
            {
                tmp = ((tmp >> 1) << 1) + 1;
            }
            else
            {
                tmp = (tmp >> 1) << 1;
            }
            _Monnaies["flag"] = tmp;
        }

        #endregion

        #region Read

        public static MetierMonnaies LoadFromMonnaies(ContexteMetier Contexte, String No_Monnaies)
        {
            MetierMonnaies c = new MetierMonnaies();
            long noMonnaies;
            // Non-numeric text becomes the literal NULL, so the filter matches no row.
            string valeur = long.TryParse(No_Monnaies, out noMonnaies) ? noMonnaies.ToString() : "NULL";
            c.Load(Contexte, new ChampWhere("monnaies", string.Format("monnaies.no_monnaies = {0}", valeur)));
            return c;
        }

        #endregion

        #region Gestion des erreurs

        /// <summary>
        /// Several codes can be returned together: 1 for a missing name, 3 for a missing symbol, 2
        /// for a code that is empty or not numeric.
        /// </summary>
        [ErreurAttribut("1 : Nom de monnaie non défini\r\n                         2 : le code monnaitaire n'est pas numérique\r\n                         3 : Le symbole est obligatoire")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreur = new List<int>();
            if ((GetMonnaiesNom() == "") || (GetMonnaiesNom() == null))
            {
                Erreur.Add(1);
            }
            if ((GetMonnaiesSymbole() == "") || (GetMonnaiesSymbole() == null))
            {
                Erreur.Add(3);
            }


            // An empty code gives error 2 directly. A non-empty code gives error 2 when
            // Convert.ToInt32 throws; for example, "97a" fails and "978" passes.
            if (GetMonnaiesCodeInt() != "")
            {
                try
                {
                    Convert.ToInt32(GetMonnaiesCodeInt());
                }
                catch
                {
                    Erreur.Add(2);
                }
            }
            else
            {
                Erreur.Add(2);
            }

            return Erreur;
        }

        #endregion


        #region Gestion Ref

        /// <summary>
        /// On construction, forces the quarantaine column to TypeRW.No and calls SetLecture on flag
        /// with the value 1.
        /// </summary>
        private class Ref_Monnaies : TRefTable
        {
            public Ref_Monnaies() : base("monnaies")
            {
                EvConstruction += (object sender, EventArgsConstruction e) =>
                                  {
                                  e.Parent.Comportement.Force(TypeRW.No, "quarantaine");
                                  
                                  e.Parent.SetLecture("flag", 1);
                                  };
            }
        }
        #endregion
    }
}
