// Replaces the product's RepClient library (not in this repository): the client side of the replication service (link, messages, HTTP API access).
using System;
using System.Net;
using System.Text;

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
        public const int OK = GlobalEnum.Answer.Ok;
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

namespace RepClient.Constantes
{
    /// <summary>Parties d'une sauvegarde de la base.</summary>
    [Flags]
    public enum SauvegardeConfig { Schema = 1, Donnees = 2, All = Schema | Donnees }
}
