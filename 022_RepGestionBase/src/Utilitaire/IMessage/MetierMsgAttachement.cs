using System;

using LoadResources;

using logger;

namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    /// An attachment held as a stream, a file, a database reference or raw bytes. Finished must be
    /// called to close the stream and delete any temporary files.
    /// </summary>
    public class MetierMsgAttachement
    {
        public const int ImgRecommendedSize = 1024;

        /// <summary>
        /// In megabytes. Example: 16 * 1024 * 1024 = 16,777,216 bytes, the limit used by
        /// CreateFromImage.
        /// </summary>
        public const int MaxPJsSize = 16;

        /// <summary>
        ///     Taille maxi d'un attachement est de 200Ko pour les images (réduction est 16Mo)
        /// </summary>
        public const int MaxImageSize = 200 * 1024;


        public System.IO.Stream AttachmentDataSource;

        /// <summary>
        /// When true, Finished deletes AttachmentDataSourceFilename.
        /// </summary>
        private bool DeleteAfterSend;

        public int Size;

        /// <summary>
        ///     Cette propriété est obligatoire en C/S
        /// </summary>
        public string Name
        {
            get => _Name;
            set => _Name = TemplateObjet.API.FormatString.Replace(value, System.IO.Path.GetInvalidFileNameChars(), '_');
        }

        /// <summary>
        ///     Cette propriété fonctionne uniquement en C/S
        /// </summary>
        public string NoAttachment = "";

        private string _Name = "";

        public string AttachmentDataSourceFilename = "";

        public string AttachmentDataTmpFilename = "";

        /// <summary>
        /// Private, so instances are made only through the CreateFrom... methods.
        /// </summary>
        private MetierMsgAttachement()
        {
        }

        /// <summary>
        /// The finalizer calls Finished as a fallback. Finished can run more than once, because
        /// each step checks its state first.
        /// </summary>
        ~MetierMsgAttachement()
        {
            try
            {
                Finished();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Appelle toujours cette méthode une fois que tu as fini avec la pièce jointe.
        /// </summary>
        public void Finished()
        {
            if (AttachmentDataSource != null)
            {
                try
                {
                    try
                    {
                        AttachmentDataSource.Close();
                    }
                    finally
                    {
                        if (DeleteAfterSend && System.IO.File.Exists(AttachmentDataSourceFilename))
                        {
                            System.IO.File.Delete(AttachmentDataSourceFilename);
                        }
                    }
                }
                finally
                {
                    AttachmentDataSource = null;
                }
            }

            // Deletes the source file even when no stream was ever opened, as in the
            // CreateFromFile paths.
            if (AttachmentDataSourceFilename != null && AttachmentDataSourceFilename != "" && DeleteAfterSend
                && System.IO.File.Exists(AttachmentDataSourceFilename))
            {
                System.IO.File.Delete(AttachmentDataSourceFilename);
            }


            // The temporary file is deleted whatever DeleteAfterSend says.
            if (AttachmentDataTmpFilename != "" && System.IO.File.Exists(AttachmentDataTmpFilename))
            {
                System.IO.File.Delete(AttachmentDataTmpFilename);
            }
        }

        /// <summary>
        ///     Depuis un fichier
        /// </summary>
        /// <param name="Filename"></param>
        /// <param name="AttachmentName"></param>
        /// <param name="Delete"> Indique si je dois supprimer le fichier sur le disque une fois que les données ont été envoyées</param>
        /// <returns></returns>
        public static MetierMsgAttachement CreateFromFile(string Filename, string AttachmentName, bool Delete)
        {
            var newAttachment = new MetierMsgAttachement
            {
                AttachmentDataSourceFilename = Filename,
                DeleteAfterSend = Delete
            };

            // The file is opened only to measure it. Its content is read later, when the
            // attachment is sent.
            var stream = System.IO.File.OpenRead(Filename);
            newAttachment.Size = (int)stream.Length;
            stream.Close();

            newAttachment.Name = AttachmentName;
            return newAttachment;
        }

        public static MetierMsgAttachement CreateFromFile(string Path)
        {
            var newAttachment = new MetierMsgAttachement
            {
                AttachmentDataSourceFilename = Path
            };

            var stream = System.IO.File.OpenRead(Path);
            newAttachment.Size = (int)stream.Length;
            stream.Close();

            newAttachment.DeleteAfterSend = false;
            // Set through _Name, so the setter's character replacement is skipped. The extension
            // is dropped.
            newAttachment._Name = System.IO.Path.GetFileNameWithoutExtension(Path);

            return newAttachment;
        }

        public static MetierMsgAttachement CreateFromBytes(byte[] Bytes, string AttachmentName)
        {
            return CreateFromStream(new System.IO.MemoryStream(Bytes), AttachmentName);
        }

        /// <summary>
        /// Keeps the stream itself. Size is read from Stream.Length, so the stream must support
        /// seeking.
        /// </summary>
        public static MetierMsgAttachement CreateFromStream(System.IO.Stream Stream, string AttachmentName)
        {
            return new MetierMsgAttachement
            {
                AttachmentDataSource = Stream,
                Size = (int)Stream.Length,
                Name = AttachmentName
            };
        }

        /// <summary>
        /// Holds only a database reference. No data stream or file is attached.
        /// </summary>
        public static MetierMsgAttachement CreateFromDatabase(string No_Attachment, string Name, int Size)
        {
            return new MetierMsgAttachement
            {
                NoAttachment = No_Attachment,
                Name = Name,
                Size = Size
            };
        }


        /// <summary>
        ///     Crée un attachement depuis un fichier image.
        ///     Si le fichier n'est pas un fichier image ou que cette image n'est pas valide, alors CreateFromFile est automatiquement
        ///     appelé
        /// </summary>
        /// <param name="Filename">le nom du fichier image</param>
        /// <param name="AttachmentName"></param>
        /// <param name="Delete">détruire le fichier une fois lue ?</param>
        /// <param name="Resized"></param>
        /// <returns></returns>
        public static MetierMsgAttachement CreateFromImage(
            string Filename,
            string AttachmentName,
            bool Delete,
            out bool Resized
        )
        {
            // Resized is set before any other step, so it is always assigned.
            Resized = false;

            System.Drawing.Image i = null;

            // Any failure to load the image is swallowed. The file is then attached as is through
            // CreateFromFile.
            try
            {
                i = System.Drawing.Image.FromFile(Filename);
            }
            catch (Exception)
            {
            }

            if (i != null)
            {
                System.Drawing.Image ni = null;
                // BMP files are always re-encoded, even when small, as are images larger than 1024
                // px on either side.
                if (i.Size.Width > ImgRecommendedSize || i.Size.Height > ImgRecommendedSize
                    || System.IO.Path.GetExtension(Filename).ToLower() == ".bmp")
                {
                    Resized = true;

                    ni = i.RetailImg(ImgRecommendedSize);
                }
                else
                {
                    ni = i;
                }

                var mem = new System.IO.MemoryStream();
                ni.HiResSaveImg(mem);
                // The stream is rewound so that sending reads it from the start.
                mem.Seek(0, System.IO.SeekOrigin.Begin);

                // Au delà de 16Mo ce n'est pas compressé et ce n'est plus possible d'envoyer par e-mail !

                if (mem.Length > MaxPJsSize * 1024 * 1024)
                {
                    // The check runs after re-encoding, on the bytes that would actually be sent.
                    throw new UEG_Exception(HErreurGET.ImageChoisieTropGrosse, MaxPJsSize);
                }

                var attach = new MetierMsgAttachement();
                attach.DeleteAfterSend = Delete;
                attach.AttachmentDataSource = mem;
                attach.Name = AttachmentName;
                attach.Size = (int)mem.Length;

                // Only the source image is disposed here. The resized copy ni is not.
                i.Dispose();

                return attach;
            }

            // Reached only when the file could not be loaded as an image.
            return CreateFromFile(Filename, AttachmentName, Delete);
        }
    }
}
