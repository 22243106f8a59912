// Additions for 012 to the replacement of the product's TemplateRecord library (not in this repository): a record window's validated flag under the
// name 012's lot window uses, and the table its fields are bound to.
namespace TemplateRecord
{
    public partial class BrowseForm
    {
        /// <summary>L'enregistrement est écrit (la liste se relira à la fermeture de la fenêtre).</summary>
        protected bool _EngOk { get { return _Validated; } set { _Validated = value; } }
    }

    public partial class RecordObjectControl
    {
        private LienSGBDM.UIs.FileSchema _TableSchema;

        /// <summary>La table de l'enregistrement (GetSQLTableName), à laquelle ses champs sont liés.</summary>
        public LienSGBDM.UIs.FileSchema TableSchema
        {
            get { return _TableSchema ?? (_TableSchema = new LienSGBDM.UIs.FileSchema { Table = GetSQLTableName() }); }
        }
    }
}
