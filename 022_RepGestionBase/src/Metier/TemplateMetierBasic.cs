/*
 * Collects items for a business object, with a two-phase pending mode guarded by a lock on the
 * instance. Before Logout, Add and AddRange go straight into the normal list. After Logout they
 * are held apart until Commit appends them to the normal list or RollBack discards them, and
 * either call ends the pending phase.
 */
using System;
using System.Collections.Generic;


using RepGestionBase.Replication;

using RepGestionBase.Utilitaire;

namespace RepGestionBase.Metier
{
    public abstract class TemplateMetierBasic<TClass>: IMetier
        where TClass : class
    {
        private List<TClass> _ListNormal = new List<TClass>();
        private List<TClass> _ListLogout = new List<TClass>();
        
        protected List<TClass> ListNormal => _ListNormal;

        private bool _Logout;

        #region Metier Membres

        public abstract Instructions InstructionWrite();

        public abstract void Load(params object[] Param);


        public void Logout()
        {
            lock (this)
            {
                if (_Logout)
                {
                    // A second Logout without a Commit or RollBack in between throws, so pending
                    // phases cannot nest.
                    throw new Exception("0x100008D");
                }

                _Logout = true;
            }
        }
        #endregion

        #region IMetierTransaction Membres


        public void Add(TClass Class)
        {
            lock (this)
            {
                if (_Logout)
                {
                    _ListLogout.Add(Class);
                }
                else
                {
                    _ListNormal.Add(Class);
                }
            }
        }

        public void AddRange(List<TClass> LClass)
        {
            lock (this)
            {
                if (_Logout)
                {
                    _ListLogout.AddRange(LClass);
                }
                else
                {
                    _ListNormal.AddRange(LClass);
                }
            }
        }

        public void Commit()
        {
            lock (this)
            {
                // Commit with no pending phase does no harm: it appends an empty list and leaves
                // the flag false.
                _ListNormal.AddRange(_ListLogout);
                _ListLogout.Clear();
                _Logout = false;
            }
        }

        public void RollBack()
        {
            lock (this)
            {
                _ListLogout.Clear();
                _Logout = false;
            }
        }

        #endregion

    }
}
