// Additions for TemplateRecord (RecordTClassWrite) to the replacement of the product's GestionBase library: a record that builds the instructions writing it.
using RepGestionBase.Replication;

namespace GestionBase
{
    public partial class ClassWrite
    {
        /// <summary>Enregistrement qui écrit ses valeurs : création (Reference null) ou mise à jour de la ligne Reference.</summary>
        public abstract partial class TClassWrite : ITClassWrite
        {
            public abstract Instructions GetInstructions(string Reference);
        }
    }
}
