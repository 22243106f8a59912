// Replaces the product's RepClient library (not in this repository): the client side of the replication service (link, messages, HTTP API access).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace RepClient
{
    /// <summary>Lien d'un client avec le service de réplication (VNW).</summary>
    public partial class RepStream
    {
        public readonly NetworkLayer.Comm.VNWClient Client;

        public RepStream(NetworkLayer.Comm.VNWClient Client) { this.Client = Client; }

        /// <summary>Envoie une requête au service et rend sa réponse.</summary>
        public RepMessage Send(TemplateObjet.ProgressTraitment Traitment, NetworkLayer.Comm.VNWPacket Query)
        {
            NetworkLayer.Comm.VNWPacket R = Client.Query(Traitment, Query);
            return new RepMessage { AnswerCode = R.iResponse, StrErr = R.Data ?? "" };
        }

        /// <summary>Lignes d'une requête lue par le service ("sql") ; ses valeurs vont en paramètres @p0, @p1...</summary>
        public DataTable Select(TemplateObjet.ProgressTraitment Traitment, string Sql, params object[] Valeurs)
        {
            RepMessaging.RepSqlQuery Q = new RepMessaging.RepSqlQuery { Sql = Sql };
            for (int i = 0; i < Valeurs.Length; i++) Q.Add("p" + i, Valeurs[i]);
            return Select(Traitment, Q);
        }

        /// <summary>Lignes de la requête (texte et paramètres nommés) ; ExtendedProperties["RecordsAffected"] : lignes modifiées.</summary>
        public DataTable Select(TemplateObjet.ProgressTraitment Traitment, RepMessaging.RepSqlQuery Query)
        {
            DataTable t = new DataTable();
            t.ReadXml(new StringReader(this.Query(Traitment, "sql", Query.ToData())));
            return RepMessaging.TableauxSql.DepuisTexte(t);
        }
    }

    /// <summary>Réponse du service : code de réponse et texte (données, ou erreur sérialisée RepError).</summary>
    public partial class RepMessage
    {
        public int AnswerCode;
        public string StrErr = "";
    }

    /// <summary>Code de la réponse d'une requête acceptée par le service.</summary>
    public static partial class stdAnswerCode
    {
        /// <summary>Réponse d'un envoi d'instructions exécuté (les appelants la comparent à 250).</summary>
        public const int OK = 250;
    }

    /// <summary>Accès à l'API HTTP (023) d'un service.</summary>
    public partial class WebAPI
    {
        public readonly string Host;
        public readonly int Port;
        public readonly ICredentials Credentials;

        public WebAPI(string Host, int Port, ICredentials Credentials)
        {
            this.Host = Host;
            this.Port = Port;
            this.Credentials = Credentials;
        }
    }
}

namespace RepClient.RepMessaging
{
    /// <summary>Erreur renvoyée par le service : erreur de base (SQL) ou erreur du traitement.</summary>
    public partial class RepError
    {
        public bool BaseError;
        public RepCommon.StringSQL.SqlCommonError BaseTypeError = RepCommon.StringSQL.SqlCommonError.No;
        public string BaseStringError = "";
        public string BaseStringRawError = "";

        /// <summary>Texte de l'erreur, chaque ligne précédée de StartOfEachLine.</summary>
        public string GetFormated(string StartOfEachLine)
        {
            StringBuilder B = new StringBuilder();
            foreach (string L in ((BaseError ? BaseStringError + "\n" : "") + BaseStringRawError).Split('\n'))
                B.Append(StartOfEachLine).Append(L).Append('\n');
            return B.ToString();
        }
    }
}

namespace RepClient.RepMessaging
{
    /// <summary>Requête de la commande "sql" : son texte et les valeurs de ses paramètres, passées à côté du texte (XML).</summary>
    public partial class RepSqlQuery
    {
        public string Sql = "";
        public List<RepSqlValue> Valeurs = new List<RepSqlValue>();

        /// <summary>Ajoute la valeur du paramètre Nom (@Nom dans le texte) ; une énumération passe par son nombre.</summary>
        public void Add(string Nom, object Valeur)
        {
            if (Valeur is DBNull) Valeur = null;
            else if (Valeur is Enum) Valeur = Convert.ChangeType(Valeur, Enum.GetUnderlyingType(Valeur.GetType()));
            Valeurs.Add(new RepSqlValue { Nom = Nom.TrimStart('@', ':'), Valeur = Valeur });
        }

        private static readonly XmlSerializer _Xml = new XmlSerializer(typeof(RepSqlQuery));

        public string ToData()
        {
            StringWriter W = new StringWriter();
            _Xml.Serialize(W, this);
            return W.ToString();
        }

        /// <summary>Requête reçue : le XML de ToData, ou un texte SQL seul (sans paramètre).</summary>
        public static RepSqlQuery FromData(string Data)
        {
            Data = Data ?? "";
            if (!Data.StartsWith("<?xml") && !Data.StartsWith("<RepSqlQuery")) return new RepSqlQuery { Sql = Data };
            return (RepSqlQuery)_Xml.Deserialize(new StringReader(Data));
        }
    }

    /// <summary>Valeur d'un paramètre (son type est gardé par le XML).</summary>
    public partial class RepSqlValue
    {
        [XmlAttribute] public string Nom = "";
        [XmlElement(IsNullable = true)] public object Valeur;
    }
}

namespace RepClient.Constantes
{
    /// <summary>Parties d'une sauvegarde de la base.</summary>
    [Flags]
    public enum SauvegardeConfig { Schema = 1, Donnees = 2, All = Schema | Donnees }
}
