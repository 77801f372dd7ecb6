namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// One PST and its mailbox, handed to an import thread.
    /// </summary>
    internal class ThreadData
    {
        internal string strPstPath;
        internal string strMailboxName;
        internal int ThreadIndex;

        internal ThreadData(string strPstPath, string strMailboxName)
        {
            this.strPstPath = strPstPath;
            this.strMailboxName = strMailboxName;
        }
    }
}
