namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// What one export thread needs to export one mailbox.
    /// </summary>
    class ExportToPstThreadData
    {
        public string legacyExchangeDN;
        public string strMailboxName;
        public string strPathToSave;
        public string strServerName;
        public bool bAllowDumpsterItems;
        public int ThreadIndex;
    }
}
