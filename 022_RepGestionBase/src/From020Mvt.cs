namespace RepGestionBase
{
    public abstract partial class ContexteMetier
    {
        /// <summary>Licence sous laquelle le contexte travaille (ses options).</summary>
        public global::IOLicence.IOLicence IOLicence { get { return Licence; } }
    }
}
