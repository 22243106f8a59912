using System.Collections.Generic;
using System.IO;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Cette classe permet de conserver les informations obligatoires à la reprise la plus tardive possible
    /// lors d'un transfert de fichiers interrompu
    /// </summary>
    public class ResumeTransfertCapability
    {
        
        /// <summary>
        /// One job maps to a single temporary file. Its current length is the resume offset.
        /// </summary>
        public class TransfertJob
        {
            public readonly string JobName = "";
            public readonly string FileName = "";
            internal List<long> _FilesSizes = null;  

            internal TransfertJob(string JobName, string FileName)
            {
                this.JobName = JobName;
                this.FileName = FileName;              
            }

            /// <summary>
            /// Retourne la liste des morceaux de fichiers utilisés pour cette opération
            /// </summary>
            public string[] GetFilesPath()
            {
                return new string[] { FileName };
            }
            /// <summary>
            /// Dernier morceau utilisé pour cette opération
            /// </summary>
            public string GetLastFile()
            {
                if (File.Exists(FileName)) return FileName;
                return "";
            }
            /// <summary>
            /// Position a laquelle doit etre restaurée l'opération
            /// </summary>
            public long GetLastPosition()
            {
                long res=0;
                if (File.Exists(FileName))
                {
                    // Opens the file read/write with the default sharing, so this fails if another
                    // handle still holds the file for writing.
                    using (FileStream f = File.Open(FileName, FileMode.Open))
                    {
                        res += f.Length;
                    }
                }
                return res;
            }            

        }

        //Liste des objets enregistrés non résolus
        Dictionary<string, TransfertJob> _ResumeList = new Dictionary<string, TransfertJob>();

        /// <summary>
        /// Enregistre une nouvelle opération
        /// </summary>
        /// <param name="JobName">Nom de l'opération</param>
        /// <param name="Filename">Fichier temporaire de l'opération</param>
        public void RegisterJob(string JobName, string Filename)
        {
            // Registering an existing name deletes the previous job's files before replacing it.
            lock (_ResumeList)
            {
                if (_ResumeList.ContainsKey(JobName))
                {
                    _CleanOldJob(JobName);
                    _ResumeList[JobName] = new TransfertJob(JobName, Filename); // reecrit une demande en cours (puis ecrase les fichiers temporaires)
                }
                else
                {
                    _ResumeList.Add(JobName, new TransfertJob(JobName, Filename));
                }
            }
        }

        /// <summary>
        /// Deletion errors are ignored so that re-registering always succeeds. The caller holds the
        /// lock.
        /// </summary>
        private void _CleanOldJob(string JobName)
        {
            try
            {
                foreach (string file in _ResumeList[JobName].GetFilesPath())
                    if (File.Exists(file)) File.Delete(file);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Récupére le fichier temporaire de la dernière opération
        /// </summary>
        /// <param name="JobName">Nom de l'opération</param>
        public string GetCurrentJob(string JobName)
        {
            // Returns an empty string both for an unknown job and for a job whose file does not
            // exist yet.
            lock (_ResumeList)
            {
                if (_ResumeList.ContainsKey(JobName))
                    return _ResumeList[JobName].GetLastFile();
                else
                    return "";
            }
        }
        /// <summary>
        /// Récupére l'opération enregistrée
        /// </summary>
        /// <param name="JobName">Nom de l'opération</param>
        public TransfertJob GetCurrentJobObj(string JobName)
        {
            lock (_ResumeList)
            {
                if (_ResumeList.ContainsKey(JobName))
                    return _ResumeList[JobName];
                else
                    return null;
            }
        }

        /// <summary>
        /// Supprime l'enregistrement de l'opération
        /// </summary>
        /// <param name="JobName">Nom de l'opération</param>
        public void UnregisterJob(string JobName)
        {
            lock (_ResumeList)
            {
                if (_ResumeList.ContainsKey(JobName))
                {
                    try
                    {
                        foreach (string file in _ResumeList[JobName].GetFilesPath())
                            if (File.Exists(file)) File.Delete(file);
                    }
                    catch
                    {
                    }
                    _ResumeList.Remove(JobName);
                }
            }
        }

        /// <summary>
        /// Supprime les fichiers de l'ensemble des opérations enregistrées
        /// </summary>
        public void Clean()
        {
            // Deletes the files but keeps the entries registered.
            lock (_ResumeList)
            {
                foreach (KeyValuePair<string,TransfertJob> pair in _ResumeList)
                {
                    try
                    {
                        foreach (string file in pair.Value.GetFilesPath())
                            if (File.Exists(file)) File.Delete(file);
                    }
                    catch
                    {
                    }
                }
                return;
            }
        }

        /// <summary>
        /// The finalizer deletes any temporary files that remain when the object is collected.
        /// </summary>
        ~ResumeTransfertCapability()
        {
            this.Clean();
        }
    }
}
