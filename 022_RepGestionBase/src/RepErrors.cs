/*
 * Error codes in two enumerations: the engine codes run consecutively from 0x1000100 to 0x1000105
 * and the instruction codes from 0x1000110 to 0x1000112, so the two ranges never share a value.
 */
namespace RepGestionBase
{
    /// <summary>Codes d'erreur du moteur de réplication.</summary>
    public enum eRepGestionBase
    {
        MagicNumeroIntNotFound = 0x1000100,
        InsertCodeMagasinInterdit = 0x1000101,
        LicenceNombreValueSupDepasse = 0x1000102,
        InsertLienSansRelation = 0x1000103,
        IU_UpdateTupleTrouvePasV = 0x1000104,
        IU_UpdateTupleTrouvePasV1 = 0x1000105,
    }

    /// <summary>Codes d'erreur des instructions de réplication.</summary>
    public enum TRepGestionBase
    {
        ReplicationCléNonTrouvée = 0x1000110,
        ReplicationErreurAutoCalcul = 0x1000111,
        ReplicationCalculCodeBarreMasqueIncorrectAprèsModif = 0x1000112,
    }
}
