/*
 * Stores IVNWQuery objects keyed by their query command, trimmed and lower-cased, so lookups
 * ignore case and surrounding spaces. Every member locks the dictionary itself, and the batch Add
 * calls Clear and Add while already holding that lock.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NetworkLayer.Comm
{
    /// <summary>
    /// Collection de requêtes de communication réseaux
    /// </summary>
    public class IVNWQueryCollection
    {
        #region Déclaration des attributs de la classe
        /// <summary>
        /// Keys are always the normalized command text, and this dictionary is also the lock object
        /// for every member.
        /// </summary>
        private readonly Dictionary<string, IVNWQuery> _IQueries = new Dictionary<string, IVNWQuery>();
        #endregion

        #region Déclaration des propriétés

        public Int32 Count
        {
            // Nombre de requêtes de la collection
            get
            {
                lock (_IQueries)
                {
                    return _IQueries.Count;
                }
            }
        }

        public IVNWQuery this[String KeyQuery]
        {
            // Retourne la requête correspondant à la clé (null si absente)
            get
            {
                lock (_IQueries)
                {
                    // Normalizes the key the same way Add does, so " PING " finds a query whose
                    // command is "Ping".
                    String sKey = KeyQuery.Trim().ToLower();
                    if (_IQueries.ContainsKey(sKey))
                    {
                        return _IQueries[sKey];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
        #endregion

        #region Déclaration des méthodes
        public override string ToString()
        {
            // Liste des clés des requêtes (méthode destinée au débuggage)
            StringBuilder sTmp = new StringBuilder();

            lock (_IQueries)
            {
                foreach (KeyValuePair<string, IVNWQuery> p in _IQueries)
                {
                    // Each key is upper-cased and followed by a comma, including the last one:
                    // e.g. "PING,STATUS,".
                    sTmp.Append(p.Key.ToString().ToUpper());
                    sTmp.Append(",");
                }
            }

            return sTmp.ToString();
        }

        public void Clear()
        {
            lock (_IQueries)
            {
                _IQueries.Clear();
            }
        }

        /// <summary>
        /// Rajoute une requete à la requete global
        /// </summary>
        /// <param name="Query">Requete physique à ajouter</param>
        public void Add(IVNWQuery Query)
        {
            lock (_IQueries)
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so two queries whose
                // commands differ only by case or spacing cannot both be stored.
                _IQueries.Add(Query.GetQueryCmd().Trim().ToLower(), Query);
            }
        }

        public void Add(IVNWQuery[] Queries, Boolean bClearBefore)
        {
            // Protections
            if (Queries == null)
                throw new System.ArgumentException();

            // The C# lock is reentrant for the same thread, so the nested locks in Clear and Add
            // don't deadlock. If an Add throws partway through, the items added before it stay in
            // the collection.
            lock (_IQueries)
            {
                // Nettoyage état originel
                if (bClearBefore)
                    Clear();

                foreach (IVNWQuery Item in Queries)
                {
                    Add(Item);
                }
            }
        }
        #endregion
    }
}
