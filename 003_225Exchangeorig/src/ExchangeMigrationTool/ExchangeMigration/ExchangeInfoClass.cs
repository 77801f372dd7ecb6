namespace PrinoVex.ExportImportMigration
{
    /// <summary>
    /// Exchange details taken from ExchangeDtlsForm for the import.
    /// </summary>
    class ExchangeInfoClass
    {
        public string m_strServerName;
        public string m_strDomainName;
        public string m_strMailStoreName;
        public string m_strUserName;
        public string m_strPassword;
        public string m_strUserOUPath;
        public string m_strHomeMDBPath;
        public string m_strHomeMTAPath;
        public string m_strExchHomeServerName;
    }
}
