/*
 * Two plain holders: a host name with an ArrayList, created empty, for that host's files, and a
 * single file's name, path and size. Filesize is an int, so it holds at most 2,147,483,647.
 */
#region

using System.Collections;

#endregion

namespace PrinoVex
{
    internal class HostSearchResult
    {
        public string Hostname;
        public ArrayList fileList;

        public HostSearchResult(string p_hostname)
        {
            Hostname = p_hostname;
            fileList = new ArrayList();
        }
    }

    internal class FileDetails
    {
        public string Filename;
        public string FilePath;
        public int Filesize;

        public FileDetails(string p_filename, string p_filepath, int p_filesize)
        {
            Filename = p_filename;
            FilePath = p_filepath;
            Filesize = p_filesize;
        }
    }
}
