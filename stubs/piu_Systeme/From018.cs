// Additions for 018 to the replacement of the product's piu_Systeme library (not in this repository): the settings of a shop and/or a profile read from and saved to params_<table>.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;

namespace piu_Systeme.Parametre
{
    public partial class MetierParametre : global::Parametre.ParamsUser
    {
        /// <summary>Change la valeur du paramètre.</summary>
        public new void SetValue(string Nom, object Valeur) { _Valeurs[Nom] = Valeur; Valeurs[Nom] = Valeur; }

        /// <summary>Table des lignes des paramètres : selon le magasin et le profil donnés (params_global sans l'un ni l'autre), avec leurs colonnes de numéro.</summary>
        private static KeyValuePair<string, Field[]> _Table(string No_Magasin, string No_Profil)
        {
            List<Field> Cles = new List<Field>();
            if (!string.IsNullOrEmpty(No_Magasin)) Cles.Add(new Field("no_magasin", Convert.ToInt64(No_Magasin)));
            if (!string.IsNullOrEmpty(No_Profil)) Cles.Add(new Field("no_profil", Convert.ToInt64(No_Profil)));
            string Table = Cles.Count == 2 ? "params_magasin_profil" : Cles.Count == 0 ? "params_global" : "params_" + Cles[0].Champ.Substring(3);
            return new KeyValuePair<string, Field[]>(Table, Cles.ToArray());
        }

        /// <summary>Paramètres du jeu Set : leurs valeurs par défaut, remplacées par les lignes du magasin et du profil donnés.</summary>
        public static MetierParametre LoadFromMagasinProfil(ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsSet Set, ParamLocationParam Locations, string No_Magasin, string No_Profil)
        {
            MetierParametre M = new MetierParametre(Licence, Set, Locations, No_Magasin, No_Profil, false);
            ((global::Parametre.ParamsUser)M).Licence = Licence;
            M._Lire(Contexte.Pool, No_Magasin, No_Profil);
            return M;
        }

        /// <summary>Remplace les valeurs par les lignes de params_&lt;table&gt; du magasin et du profil donnés (valeurs converties au type de leur défaut).</summary>
        private void _Lire(RepGestionSQL.ISqlConnectionsPool Pool, string No_Magasin, string No_Profil)
        {
            MetierParametre M = this;
            KeyValuePair<string, Field[]> T = _Table(No_Magasin, No_Profil);
            string Where = "quarantaine = 0";
            object[] Valeurs = new object[T.Value.Length];
            for (int i = 0; i < T.Value.Length; i++)
            {
                Where += " AND " + T.Value[i].Champ + " = @p" + i;
                Valeurs[i] = Convert.ToInt64(T.Value[i].Value);
            }
            Dictionary<string, string> Lignes = new Dictionary<string, string>();
            RepGestionSQL.SQLDirectReader R = new RepGestionSQL.SQLDirectReader(Pool, "", new RepGestionSQL.SQLQuery(0, RepGestionSQL.TypeQuery.Reader, "SELECT params_key, params_value FROM " + T.Key + " WHERE " + Where, Valeurs));
            R.DatasTraitment += (r, D) => { while (D.DataReader.Read()) Lignes[D.DataReader.GetString(0)] = D.DataReader.IsDBNull(1) ? null : D.DataReader.GetString(1); };
            R.Execute();
            foreach (KeyValuePair<string, string> L in Lignes)
            {
                Param P = Set.Params.Find(p => p.Name == L.Key);
                try { M._Valeurs[L.Key] = P == null || P.Defaut == null || P.Defaut is string ? L.Value : TypeDescriptor.GetConverter(P.Defaut.GetType()).ConvertFromInvariantString(L.Value); }
                catch (Exception) { M._Valeurs[L.Key] = L.Value; }
            }
            foreach (KeyValuePair<string, object> V in M._Valeurs) M.Valeurs[V.Key] = V.Value;
        }

        /// <summary>
        /// Paramètres du jeu Set pour un magasin et un profil : valeurs par défaut, puis les lignes de params_global, params_magasin,
        /// params_profil et params_magasin_profil, chacune remplaçant les précédentes (lues sur Pool).
        /// </summary>
        public static MetierParametre LoadFromAllMagasinProfil(RepGestionSQL.ISqlConnectionsPool Pool, IOLicence.IOLicence Licence, ParamsSet Set, string No_Magasin, string No_Profil)
        {
            MetierParametre M = new MetierParametre(Licence, Set, new ParamLocationParam((ParamLocation[])Enum.GetValues(typeof(ParamLocation))), No_Magasin, No_Profil, false);
            ((global::Parametre.ParamsUser)M).Licence = Licence;
            M._Lire(Pool, "", "");
            if (!string.IsNullOrEmpty(No_Magasin)) M._Lire(Pool, No_Magasin, "");
            if (!string.IsNullOrEmpty(No_Profil)) M._Lire(Pool, "", No_Profil);
            if (!string.IsNullOrEmpty(No_Magasin) && !string.IsNullOrEmpty(No_Profil)) M._Lire(Pool, No_Magasin, No_Profil);
            return M;
        }

        /// <summary>Enregistre les valeurs des paramètres du jeu : une ligne par valeur différente de la valeur par défaut (les anciennes lignes sont supprimées).</summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Complet)
        {
            KeyValuePair<string, Field[]> T = _Table(No_Magasin, No_Profil);
            string Condition = "params_key = '{0}'";
            for (int i = 0; i < T.Value.Length; i++) Condition += " AND " + T.Value[i].Champ + " = '{" + (i + 1) + "}'";
            Instructions L = new Instructions();
            foreach (Param P in Set.Params)
            {
                object V = GetValue(P.Name);
                TypeConverter C = V == null ? null : TypeDescriptor.GetConverter(V.GetType());
                if (C == null || !C.CanConvertTo(typeof(string))) continue;
                List<Field> Cles = new List<Field> { new Field("params_key", P.Name) };
                Cles.AddRange(T.Value);
                L.Add(new InstructionDeleteWithCondition(T.Key, Condition, Cles.ToArray()));
                if (Equals(V, P.Defaut)) continue;
                Cles.Add(new Field("params_value", C.ConvertToInvariantString(V)));
                L.Add(new InstructionInsert(T.Key, Cles.ToArray()));
            }
            if (L.Count > 0) Contexte.SendToReplicateur(L);
        }
    }
}


namespace piu_Systeme.Utilitaire
{
    public abstract partial class CronTache
    {
        /// <summary>
        /// Tâches planifiées créées avec un nouveau service de réplication (instructions jointes à sa création), null si
        /// aucune : les tâches des plug-ins de ce dépôt ne sont propres à aucun service (leurs lignes de crontab sont écrites
        /// à part), et la licence ne permet de créer aucun service.
        /// </summary>
        public static RepGestionBase.Replication.Instructions CreateCronTaskForNewRep(string No_Profil, string Utilisateur, bool Actives) { return null; }
    }
}
