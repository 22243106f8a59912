/*
 * Abstract contract for a delivery scheme. ID keys the handler registry, Match tests an address,
 * and Supporting is a Flags combination, such as SmallBody|SmallAttachment = 5.
 */
using System;

namespace RepGestionBase.Utilitaire.IMessage
{
    public abstract class UMessageHandler
    {
        [Flags]
        public enum Supports
        {
            None = 0,
            SmallAttachment = 1,
            BigAttachment = 2,
            SmallBody = 4,
            BigBody = 8
        }


        public abstract string ID { get; }

        public abstract string SchemeName { get; }

        public abstract Supports Supporting { get; }

        public abstract bool Match(string recipient);
    }
}
