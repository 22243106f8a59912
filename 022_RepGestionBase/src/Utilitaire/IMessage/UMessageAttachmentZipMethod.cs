namespace RepGestionBase.Utilitaire.IMessage
{
	/// <summary>Method used to compress attachments.</summary>
	public enum UMessageAttachmentZipMethod
	{
        /// <summary>Automatic choice.</summary>
		Auto				= 0,
        /// <summary>Attachments will be left uncompressed.</summary>
		NoCompression		= 1,
        /// <summary>Attachments will be bundled in a ZIP archive.</summary>
		Zip					= 2
	}
}
