// Stand-in for Ionic.Utils.Zip.ZipFile (the zip library UpdateWizard unpacks a downloaded update
// with): reads a zip archive through System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Ionic.Utils.Zip
{
    public class ZipFile : IDisposable
    {
        private ZipArchive m_archive;

        public ZipFile(string strFileName)
        {
            m_archive = System.IO.Compression.ZipFile.OpenRead(strFileName);
        }

        /// <summary>
        /// The names of the entries as stored in the archive (folders end with '/').
        /// </summary>
        public IEnumerable<string> EntryFilenames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (ZipArchiveEntry entry in m_archive.Entries)
                    names.Add(entry.FullName);
                return names;
            }
        }

        /// <summary>
        /// Writes every entry below strPath, creating the folders; an existing file is replaced
        /// only when bOverwrite is true, otherwise an IOException stops the extraction.
        /// </summary>
        public void ExtractAll(string strPath, bool bOverwrite)
        {
            foreach (ZipArchiveEntry entry in m_archive.Entries)
            {
                string strTarget = Path.Combine(strPath, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                if (entry.FullName.EndsWith("/"))
                {
                    Directory.CreateDirectory(strTarget);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                entry.ExtractToFile(strTarget, bOverwrite);
            }
        }

        public void Dispose()
        {
            m_archive.Dispose();
        }
    }
}
