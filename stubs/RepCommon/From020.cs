// Replaces part of the product's RepCommon library (not in this repository): members that 020_norteRo and its business objects use.
using System;

namespace RepCommon
{
    /// <summary>Lecture/écriture d'une table ou d'une colonne d'un métier (bits : lecture 1, écriture 2, écrite à la création 4).</summary>
    [Flags]
    public enum TypeRW
    {
        Aucun = 0, Off = Aucun,
        Read = 1, Lecture = Read, READ = Read, eLecture = Read, ReadOnly = Read, READONLY = Read, eLectureSeule = Read,
        Write = 2 | Read, RW = Write, ReadWrite = Write,
        PremierCree = 4 | Read,
    }
}
