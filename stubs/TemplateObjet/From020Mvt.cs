// Additions for 020_norteRo's movements to the replacement of the product's TemplateObjet library (not in this repository): journal steps, deep copies.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace TemplateObjet
{
    public partial class ProgressTraitment
    {
        /// <summary>Etape ouverte dans le journal du traitement : Dispose la ferme.</summary>
        public partial class LogSwitch : IDisposable
        {
            private readonly IDisposable _Etape;
            public LogSwitch(IDisposable Etape) { _Etape = Etape; }
            public void Dispose() { if (_Etape != null) _Etape.Dispose(); }
        }
    }

    public static partial class AutoObject
    {
        /// <summary>Copie profonde d'un objet : ses champs, ses listes et dictionnaires, ses objets liés (une seule copie de chacun).</summary>
        public static object StaticClone(object Objet) { return _Copie(Objet, new Dictionary<object, object>(new _ParReference())); }

        private static object _Copie(object O, Dictionary<object, object> Faites)
        {
            if (O == null) return null;
            Type T = O.GetType();
            if (T.IsPrimitive || T.IsEnum || O is string || O is decimal || O is DateTime || O is Type || O is Delegate) return O;
            if (!T.IsValueType && Faites.ContainsKey(O)) return Faites[O];
            if (T.IsArray)
            {
                Array A = (Array)((Array)O).Clone();
                Faites[O] = A;
                if (!T.GetElementType().IsPrimitive)
                    for (int i = 0; i < A.Length; i++) A.SetValue(_Copie(A.GetValue(i), Faites), i);
                return A;
            }
            object C = T.IsValueType ? O : FormatterServices.GetUninitializedObject(T);
            if (!T.IsValueType) Faites[O] = C;
            for (Type B = T; B != null; B = B.BaseType)
                foreach (FieldInfo F in B.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    F.SetValue(C, _Copie(F.GetValue(O), Faites));
            return C;
        }

        private sealed class _ParReference : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object A, object B) { return ReferenceEquals(A, B); }
            int IEqualityComparer<object>.GetHashCode(object O) { return RuntimeHelpers.GetHashCode(O); }
        }
    }
}
