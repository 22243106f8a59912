/*
 * Base for checks run on a field set: New builds a subclass from its type name and passes it the
 * Fields, and subclasses implement Verifie, reading values through RetourneValeur, which turns a
 * null field into "%nil%".
 */
using System;


using RepGestionBase.Replication;
using RepGestionBase.Metier;

using RepGestionBase.Utilitaire;

namespace RepGestionBase.ControlCle
{
    public abstract class ControleurCle
    {
        private Fields _Fields;

        public ControleurCle(Fields Fields)
        {
            _Fields = Fields;
        }

        public abstract bool Verifie();

        protected string RetourneValeur(string NomChamp)
        {
            string Val = _Fields.ValeurChampNull(NomChamp);

            if (Val == null)
            {
                Val = "%nil%";
            }

            return Val;
        }

        public static ControleurCle New(string Contrainte, Fields Fields)
        {
            // Type.GetType needs a name it can resolve; an unknown one yields null, and
            // Activator.CreateInstance then throws.
            return Activator.CreateInstance(Type.GetType(Contrainte), Fields) as ControleurCle;
        }
    }
}
