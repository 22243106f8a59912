using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using System;
using IOLicence;
using VReport;
using logger;
using System.Security.Cryptography;


// Annoter ce fichier pour avoir la description dans le document vue d'ensemble
/// <summary>
/// Implémentation de l'API (Application Programmer's Interface) de repgest.
/// La création de cette classe est encore en cours et ne contient que très peu de fonctions.
/// </summary>

namespace RepGestionBase
{
    /// <summary>
    /// Entry point of the repgest API.
    /// </summary>
    public class BaseApi
    {

        /// <summary>
        /// Ajout du 12/11/2017 : Version de l'API
        /// </summary>
        /// <returns>Version de l'API</returns>
        public static double Version()
        {
            // Fixed API version; callers compare against this value.
            return 1.0;
        }
    }
}
