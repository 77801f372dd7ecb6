/*
 * Two small data holders. ThreadDataForLogon bundles a server name, a user name and a legacyExc
 * value into one object. Serialization is a serializable record of server, user and domain names,
 * with a store name that is kept out of the serialized form.
 */
#region

using System;

#endregion

namespace PrinoVex.ExportImportMigration
{
    internal class ThreadDataForLogon
    {
        internal string servName;
        internal string userName;
        internal string legacyExc;

        /// <summary>
        /// The parameter order is server, legacyExc, user, which differs from the field order, so
        /// callers must pass the user name last.
        /// </summary>
        internal ThreadDataForLogon(string servName, string legacyExc, string userName)
        {
            this.servName = servName;
            this.legacyExc = legacyExc;
            this.userName = userName;
        }
    }

    [Serializable]
    public class Serialization
    {
        private string m_strSrzServerName;
        private string m_strSrzUserName;
        private string m_strSrzDomainName;

        /// <summary>
        /// Marked NonSerialized, so it is not written out, and a deserialized object does not get
        /// it back from the stream.
        /// </summary>
        [NonSerialized] private string storeName;

        public string StrSrzServerName
        {
            get { return m_strSrzServerName; }
            set { m_strSrzServerName = value; }
        }

        public string StrSrzUserName
        {
            get { return m_strSrzUserName; }
            set { m_strSrzUserName = value; }
        }

        public string StrSrzDomainName
        {
            get { return m_strSrzDomainName; }
            set { m_strSrzDomainName = value; }
        }

        public Serialization()
        {
            storeName = "Local Store";
            StrSrzUserName = null;
            StrSrzDomainName = null;
        }
    }
}
