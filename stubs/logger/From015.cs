// Additions for 002 and 015 to the replacement of the product's logger library (not in this repository): a coded error with its arguments.
namespace logger
{
    /// <summary>Erreur codée et ses arguments (texte : le numéro en hexadécimal puis les arguments).</summary>
    public partial class UEG_Error
    {
        public readonly int Code;
        public readonly object[] Args;

        public UEG_Error(int Code, params object[] Args)
        {
            this.Code = Code;
            this.Args = Args ?? new object[0];
        }

        public override string ToString()
        {
            return string.Format("Erreur 0x{0:X}", Code) + (Args.Length > 0 ? " : " + string.Join(", ", Args) : "");
        }
    }
}
