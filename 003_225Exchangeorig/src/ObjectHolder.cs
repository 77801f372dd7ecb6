namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// State shared between the pages and their worker threads.
    /// </summary>
    static class ObjectHolder
    {
        public static volatile bool obj_isCopyDone;
        public static string obj_ProcessingTextMsg;
        public static string domainName;
        public static bool showAlertOnceOutlookNotConfigured;
    }
}
