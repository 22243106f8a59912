/*
 * Keeps a progress task listed in the request session's "threads" dictionary while this object
 * lives: the constructor adds it, keyed by its ToString() text, and Dispose removes that key.
 * Without a session nothing is registered, _Threads stays null and Dispose does nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EmbeddedHttpServer;
using EmbeddedHttpServer.Core;
using EmbeddedHttpServer.Exceptions;
using TemplateObjet;
using EmbeddedHttpServer.Sessions;

namespace WebServiceCore
{
    public class OwnedTraitment : ProgressTraitment, IDisposable
    {
        private ConcurrentDictionary<string, ProgressTraitment> _Threads;
        private string _Key;
        public OwnedTraitment(HttpRequest request, ProgressTraitment traitmentTOOwn = null)
            : base(request.Logs)
        {
            if (request.Session != null)
            {
                // The as cast yields null when nothing is stored or the slot holds another type,
                // and a new dictionary is then stored under the same key.
                _Threads = request.Session.GetData("threads") as ConcurrentDictionary<string, ProgressTraitment>;
                if (_Threads == null)
                {
                    _Threads = new ConcurrentDictionary<string, ProgressTraitment>();
                    request.Session.SetData("threads", _Threads);
                }
                if (traitmentTOOwn == null)
                    traitmentTOOwn = this;
                _Key = traitmentTOOwn.ToString();
                _Threads.TryAdd(_Key, traitmentTOOwn);
            }
        }

        public void Dispose()
        {
            if (_Threads != null)
            {
                ProgressTraitment t;
                // Removes by the key the owned task was registered under.
                _Threads.TryRemove(_Key, out t);
            }
        }
    }
}
