using System.Collections.Generic;
using TemplateObjet;
using mellaNia.Common;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Recherche d'un article par son modèle (option RechercheModele) : code modèle, niveaux, taille et marque de la
    /// ligne en cours de l'importateur, en condition SQL sur article a, critmod cm, modele m, libtaille lt et niveau1-4 n1-n4.
    /// </summary>
    public class RModele
    {
        readonly Utilitaire.Extracteur _Extracteur;
        readonly string _No_Marque;

        public RModele(Utilitaire.Extracteur Extracteur, string No_Marque)
        {
            _Extracteur = Extracteur;
            _No_Marque = No_Marque ?? "";
        }

        static string Texte(string Valeur) { return "'" + Valeur.Trim().ToLower().Replace("'", "''") + "'"; }

        /// <summary>
        /// Condition de la ligne ; Gencod reçoit sa clé "modèle-niveau1-niveau2-niveau3-niveau4-taille". SansTaille : au
        /// niveau du critère seulement.
        /// </summary>
        public string RetourWhere(ProgressTraitment Source, int Cpt, string Ligne, ref string Gencod, bool SansTaille)
        {
            InfoImportation Info = _Extracteur.InfoImportation;
            List<string> Conditions = new List<string> { "a.quarantaine = 0", "cm.quarantaine = 0", "m.code_modele = " + Texte(Info[ChampDImportation.Code_modele].Champ) };
            List<string> Cle = new List<string> { Info[ChampDImportation.Code_modele].Champ.Trim() };
            ChampDImportation[] Niveaux = { ChampDImportation.Niveau1, ChampDImportation.Niveau2, ChampDImportation.Niveau3, ChampDImportation.Niveau4 };
            for (int i = 0; i < Niveaux.Length; i++)
            {
                InfoChamp Niveau = Info[Niveaux[i]];
                Cle.Add(Niveau.Champ.Trim());
                if (Niveau.Actif)
                    Conditions.Add(string.Format("lower(n{0}.libelle) = {1}", i + 1, Texte(Niveau.Champ)));
            }
            InfoChamp Taille = Info[ChampDImportation.Taille];
            Cle.Add(Taille.Champ.Trim());
            if (Taille.Actif && !SansTaille)
                Conditions.Add("lower(lt.libelle) = " + Texte(Taille.Champ));
            if (_No_Marque != "")
                Conditions.Add("m.no_marque = " + System.Convert.ToInt64(_No_Marque));
            Gencod = string.Join("-", Cle);
            return string.Join(" AND ", Conditions);
        }
    }
}
