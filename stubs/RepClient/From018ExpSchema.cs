// Additions for 018 to the replacement of the product's RepClient library (not in this repository): the replication schema exported to a file and imported by the service (importschrep).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IOLicence;
using TemplateObjet;

namespace RepClient.Utilitaires
{
    /// <summary>Schéma de la réplication : services, magasins, profils, paramètres, sociétés, monnaies.</summary>
    public static partial class ExpSchema
    {
        [Serializable]
        public partial class ExportSchema : SerializableXml<ExportSchema>
        {
            public ExpSchemaRep[] Services = new ExpSchemaRep[0];
            public ExpSchemaMagasin[] Magasins = new ExpSchemaMagasin[0];
            public ExpSchemaParamBase[] ParamsBase = new ExpSchemaParamBase[0];
            public ExpSchemaParamMagasin[] ParamsMagasin = new ExpSchemaParamMagasin[0];
            public ExpSchemaParamMagasinProfil[] ParamsMagasinProfil = new ExpSchemaParamMagasinProfil[0];
            public ExpSchemaParamProfil[] ParamsProfil = new ExpSchemaParamProfil[0];
            public ExpSchemaProfil[] Profils = new ExpSchemaProfil[0];
            public ExpSchemaGroupeProfils[] GroupeProfil = new ExpSchemaGroupeProfils[0];
            public ExpSchemaGroupeProfilsComposition[] GroupeProfilsCompositions = new ExpSchemaGroupeProfilsComposition[0];
            public ExpSchemaSociete[] Societes = new ExpSchemaSociete[0];
            public ExpSchemaSequencePhoto[] SequencesPhoto = new ExpSchemaSequencePhoto[0];
            public ExpSchemaMonnaie[] Monnaies = new ExpSchemaMonnaie[0];
            public ExpSchemaGroupeMagasins[] GroupesMagasins = new ExpSchemaGroupeMagasins[0];
            /// <summary>Choix de l'importation : parties traitées, profils et services absents du fichier supprimés.</summary>
            public bool traiterMagasins, traiterProfils, traiterServices, DelProfils, DelServices;

            /// <summary>Schéma lu dans le fichier, null s'il n'en est pas un.</summary>
            public static ExportSchema LoadFromXmlFile(string Path)
            {
                try { return LoadFromXmlFileWithError(Path); }
                catch { return null; }
            }
        }

        /// <summary>Un service de réplication, ses tâches planifiées et ses jetons par sorte.</summary>
        [Serializable]
        public partial class ExpSchemaRep
        {
            public string No_Rep_Replicateur, No_Magasin, No_Replicateur_Maitre, URL, CompleteName, PEMCertificate, RepConf, ExtraConf, ParentServiceURL, No_Groupe_Magasins;
            public int Port, CodeMagasin, ParentServicePort, Action;
            public List<ExpSchemaCronTab> ListesCronTab = new List<ExpSchemaCronTab>();
            [XmlIgnore]
            public Dictionary<TokenKind, int> NbJetons = new Dictionary<TokenKind, int>();

            /// <summary>NbJetons tel que le fichier le garde.</summary>
            public ExpSchemaJetons[] Jetons
            {
                get { List<ExpSchemaJetons> L = new List<ExpSchemaJetons>(); foreach (var J in NbJetons) L.Add(new ExpSchemaJetons { Kind = J.Key, Nb = J.Value }); return L.ToArray(); }
                set { NbJetons.Clear(); foreach (ExpSchemaJetons J in value ?? new ExpSchemaJetons[0]) NbJetons[J.Kind] = J.Nb; }
            }
        }

        [Serializable]
        public partial class ExpSchemaJetons { public TokenKind Kind; public int Nb; }

        [Serializable]
        public partial class ExpSchemaCronTab
        {
            public string Libelle, User, Minutes, Heures, Jom, Mois, Annee, Jos, Operation, Args, Options;
            public DateTime Lastexecution, Nextexecution;
        }

        [Serializable]
        public partial class ExpSchemaSociete
        {
            public string No_societe, No_pays, No_sequencephoto, Nom, Adresse1, Adresse2, Adresse3, Code_postal, Ville, Tel, Fax, Siret, Ordrecheque, Mail, Web;
            public DateTime Date_exercice;
        }

        [Serializable]
        public partial class ExpSchemaGroupeMagasins
        {
            public string No_Groupe_Magasins, Libelle;
            /// <summary>Codes des magasins du groupe.</summary>
            public List<int> Magasins = new List<int>();
        }

        [Serializable]
        public partial class ExpSchemaMagasin
        {
            public string No_magasin, Code_Magasin, No_societe, No_pays, No_monnaies, No_double_monnaie, Nom, Adresse1, Adresse2, Adresse3, Code_postal, Ville, Tel1, Tel2, Tel3, Fax, Mail, Web, Code_depot, JourOuverture;
            public int Flag;
        }

        [Serializable]
        public partial class ExpSchemaProfil
        {
            public string No_profil, No_sequencephoto, No_magasin, Utilisateur, Password, Type_prog, Sqlpoint, Rights, Startprog, Icon, Datafilters, Tel, Poste, Mail, Workstrdays, Workstrmonths;
            public int Flag, Work, Outsideallowed;
            public DateTime Workhourstart, Workhourend;
        }

        [Serializable]
        public partial class ExpSchemaGroupeProfils { public string no_groupe_profils, groupname, rights; }

        [Serializable]
        public partial class ExpSchemaGroupeProfilsComposition { public string groupname, profils; public bool actif; }

        [Serializable]
        public partial class ExpSchemaParamBase { public string No_ParamsBase, Params_key, Params_value; public int Flag; }

        [Serializable]
        public partial class ExpSchemaParamMagasin { public string No_params_magasin, No_magasin, Params_key, Params_value; public int Flag; }

        [Serializable]
        public partial class ExpSchemaParamMagasinProfil { public string No_params_magasin_profil, No_magasin, No_profil, Params_key, Params_value; public int Flag; }

        [Serializable]
        public partial class ExpSchemaParamProfil { public string No_params_profil, No_profil, Params_key, Params_value; public int Flag; }

        [Serializable]
        public partial class ExpSchemaMonnaie { public string no_monnaie, nom, symbole, code_int, flag; }

        /// <summary>Séquence de photos (l'export n'en lit aucune).</summary>
        [Serializable]
        public partial class ExpSchemaSequencePhoto { }
    }
}
