/*
 * Carries four strings of an import's Exchange settings in private fields, which the Serializable
 * attribute lets a formatter save: mail store name, system mailbox folder path, user OU path and
 * Exchange server name. The public properties read and write those fields with no checks, so null
 * or empty values are kept as given.
 */
using System;

namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Exchange details of the last import, kept for the next one.
    /// </summary>
    [Serializable]
    public class SerializationImport : Serialization
    {
        private string m_strSrzMailStorename;
        private string m_strSrzSystmMailbxFldrPath;
        private string m_strSrzUserOUPath;
        private string m_strSrzExchServerName;

        public string StrSrzMailStorename
        {
            get { return m_strSrzMailStorename; }
            set { m_strSrzMailStorename = value; }
        }

        public string StrSrzSystmMailbxFldrPath
        {
            get { return m_strSrzSystmMailbxFldrPath; }
            set { m_strSrzSystmMailbxFldrPath = value; }
        }

        public string StrSrzUserOUPath
        {
            get { return m_strSrzUserOUPath; }
            set { m_strSrzUserOUPath = value; }
        }

        public string StrSrzExchServerName
        {
            get { return m_strSrzExchServerName; }
            set { m_strSrzExchServerName = value; }
        }
    }
}
