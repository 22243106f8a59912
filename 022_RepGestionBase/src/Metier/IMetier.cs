namespace RepGestionBase.Metier
{
    /// <summary>
    /// Objet métier : écrit ses instructions ; Logout met de côté les ajouts jusqu'au Commit ou au RollBack.
    /// </summary>
    public interface IMetier
    {
        Replication.Instructions InstructionWrite();
        void Load(params object[] Param);
        void Logout();
        void Commit();
        void RollBack();
    }
}
