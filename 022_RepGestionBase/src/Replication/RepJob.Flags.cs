using RepCommon;

namespace RepGestionBase.Replication
{
    public partial class RepJob
    {
        /// <summary>Drapeaux d'un travail qui décident de son traitement.</summary>
        public static class FlagTypes
        {
            /// <summary>Travail à enregistrer pour plus tard (différé) au lieu d'être exécuté.</summary>
            public const OperationFlag StoreForLater = OperationFlag.Differee;
        }
    }
}
