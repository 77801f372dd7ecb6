/*
 * Checks LDAP credentials, a domain and a mail store name, and reports the outcome as a status
 * string such as NO_ERROR, LOG_ON_FAILURE or MAILSTORE_NAME_NOT_FOUND instead of throwing.
 * connectToExchange and executeOnDomainQuery both build a DC= path from a dotted domain name
 * through createDCString. They then look for the first mail-enabled user whose homeMDB begins with
 * CN= plus the store name. That first match fills the three public path fields, which callers read
 * after a NO_ERROR result; any other result leaves whatever an earlier call stored there.
 * executeOnDomainQuery falls back to executeOnServerQuery when its container lookup throws.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using System.Text;
using log4net;
using System.Runtime.CompilerServices;

namespace PrinoVex.ExportImportMigration
{
	class CheckExchangeValidation
	{
		/// <summary>
		/// These three fields are written together, and only when a user matches the mail store, so
		/// a failed check keeps the values from any earlier successful one.
		/// </summary>
		public string m_strHomeMDBPath;
		public string m_strHomeMTAPath;
		public string m_strExchHomeServerName;
		/// <summary>
		/// Shared by all instances; each failure path below logs here before returning its status
		/// code.
		/// </summary>
		public static ILog m_objLogFile = LogManager.GetLogger("CheckExchangeValidation class");

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public CheckExchangeValidation()
		{
			
			// Loads the log4net settings from the application configuration each time an instance
			// is built, so the logger is configured before any check runs.
			log4net.Config.XmlConfigurator.Configure();
			m_objLogFile.Debug("--------------------------- CheckExchangeValidation Class -----------------------------");
		}

		/// <summary>
		/// Runs three checks in order and stops at the first failure. First, a secure search of all
		/// person users on the server (SERVER_NAME_NOT_FOUND, LOG_ON_FAILURE or UNABLE_TO_CONNECT).
		/// Second, a bind to the user container in the domain (DOMAIN_NAME_INVALID). Third, a scan
		/// of the first step's results for the mail store (MAILSTORE_NAME_NOT_FOUND or NO_ERROR).
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public string connectToExchange(string p_strServerName,string p_strDomainName,string p_strMailStoreName,
			string p_strUsrName,string p_strPwd,string p_strUserFolderName)
		{
			string strchkResult = null;
			bool isMatchFound =false;
			SearchResultCollection objResColl;
			string strLocalDomainName = null;
			string strDCString = null;
	
			// Only the exact value Users is rewritten to its RDN form; any other folder must
			// already be an RDN such as OU=Staff, because it is pasted into the path unchanged.
			if(p_strUserFolderName == "Users")
			{
				p_strUserFolderName = "CN=Users";
			}
			// For domain ab.cd this yields DC=ab,DC=cd for the container path built below.
			createDCString(p_strDomainName,out strDCString,out strLocalDomainName);
			try
			{
				DirectoryEntry objDirectoryEntry = new DirectoryEntry("LDAP://"+p_strServerName,
					p_strUsrName,p_strPwd, AuthenticationTypes.Secure);

				DirectorySearcher objDirectorySrch = new DirectorySearcher(objDirectoryEntry);
				objDirectorySrch.Filter = "(&(objectClass=user)(objectcategory=person))";

				objResColl = objDirectorySrch.FindAll();
			}
			catch(Exception ex)
            {
                // Errors are told apart by substrings of the exception message, so the status code
                // depends on the wording of the reported error.
                if (ex.Message.Contains("The server is not operational."))
                {
                    strchkResult = "SERVER_NAME_NOT_FOUND";
                }
                else if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
                {
                    strchkResult = "LOG_ON_FAILURE";
                   
                }
                else
                {
                    strchkResult = "UNABLE_TO_CONNECT";
                   
                }
                m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Server Name]: " + ex.Message +
                    " Stack Strace : " + ex.StackTrace );
                return strchkResult;
            }
				
			try
			{
				DirectoryEntry objEntry = new DirectoryEntry("LDAP://"+p_strDomainName+"/"+p_strUserFolderName+","+strDCString,
					p_strUsrName,p_strPwd);

				// DirectoryEntry binds lazily, so reading Name is what forces the connection and
				// makes a bad domain or container throw here.
				string strDomainName = objEntry.Name;
			}
			catch(Exception ex) 
			{
                strchkResult = "DOMAIN_NAME_INVALID";
				m_objLogFile.Error("CheckExchangeValidation class connectToExchange() [Check Domain Name]: "+ ex.Message);
				m_objLogFile.Error("Stack Strace : " + ex.StackTrace);
				
				return strchkResult;
			}

			try
			{
				
			// A user lacking mail or homeMDB is skipped, but a missing cn, mailNickname, homeMTA
			// or msExchHomeServerName throws, and the catch below then ends the whole scan.
			foreach(SearchResult objSearchResult in objResColl)
			{
                //From the search result get the directory entry
                DirectoryEntry objResult = objSearchResult.GetDirectoryEntry();

                //For only mails enabled accounts 
                if (objResult.Properties["mail"].Value != null && objResult.Properties["homeMDB"].Value != null)
                {
                    string strHomeMDB = null;
                    string cnEntry = objResult.Properties["cn"].Value.ToString();
                    string strAlias = objResult.Properties["mailNickname"].Value.ToString();

                    strHomeMDB = objResult.Properties["homeMDB"].Value.ToString();

                    // Only the first comma-separated part of homeMDB is compared, ignoring case:
                    // for homeMDB CN=Store1,CN=Group and store name store1, CN=Store1 equals
                    // CN=store1, so it matches.
                    if (strHomeMDB.Split(',')[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!isMatchFound)
                        {
                            isMatchFound = true;

                            m_strHomeMDBPath = strHomeMDB;
                            m_strHomeMTAPath = objResult.Properties["homeMTA"].Value.ToString();
                            m_strExchHomeServerName = objResult.Properties["msExchHomeServerName"].Value.ToString();
                        }
                    }

                }

				
				if(isMatchFound)
				{
					break;
                    
				}

			}//End foreach

			if(!isMatchFound)
			{
				strchkResult = "MAILSTORE_NAME_NOT_FOUND";
				return strchkResult;

			}
			strchkResult = "NO_ERROR";
			return strchkResult;
				
			}
			catch(Exception ex) 
			{
				// At this stage the server and domain checks have already passed, so a
				// server-not-operational error is reported as RESULT_COLL_FAILURE instead of
				// SERVER_NAME_NOT_FOUND.
				if(ex.Message.Contains("The server is not operational."))
				{
					strchkResult = "RESULT_COLL_FAILURE";
				}
				else
				{
					strchkResult = "UNABLE_TO_CONNECT";
				}
				m_objLogFile.Error("CheckExchangeValidation class connectToExchange()[Check MailStore Name]: "+ ex.Message +
					" Stack Strace : " + ex.StackTrace );
				return strchkResult;
					
			}
			finally
			{
				// Runs after either return and after the catch path, releasing the search results.
				objResColl.Dispose();
			}

		}

		/// <summary>
		/// Reads only the direct children of the given container instead of searching the whole
		/// server. A failure on one child is logged and skipped rather than ending the scan. Any
		/// error outside the loop, such as a failed bind, leads to executeOnServerQuery, and
		/// whatever that returns becomes this method's result.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public string executeOnDomainQuery(string p_strServerName,string p_strDomainName,string p_strMailStoreName,
			string p_strUsrName,string p_strPwd,string p_strSysMailboxPath)
		{
			string strchkResult= null;
			bool isMatchFound = false;
			try
			{
                string strLocalDomainName = null;
                string strDCString = null;
                if(p_strSysMailboxPath == "Users")
                {
                    p_strSysMailboxPath = "CN=Users";
                }
			    createDCString(p_strDomainName,out strDCString,out strLocalDomainName);
				DirectoryEntry objDirectoryEntry = new DirectoryEntry("LDAP://"+p_strDomainName+"/"+p_strSysMailboxPath+","+strDCString,
					p_strUsrName,p_strPwd, AuthenticationTypes.Secure);


                m_objLogFile.Debug(" ------- Get the User List Entry from the domain  ------");
                m_objLogFile.Debug(" strDomainName : " + p_strDomainName);

				// Enumerating Children is the first directory access, so bind and logon errors
				// surface here and reach the outer catch.
				foreach(DirectoryEntry objResult in objDirectoryEntry.Children)
				{
                    try
                    {
                    //For only mails enabled accounts 
                        if (objResult.Properties["mail"].Value != null)
                        {
                            string strHomeMDB = null;
                            string cnEntry = objResult.Properties["cn"].Value.ToString();
                            string strAlias = objResult.Properties["mailNickname"].Value.ToString();

                            strHomeMDB = objResult.Properties["homeMDB"].Value.ToString();

                            string[] strArr = strHomeMDB.Split(',');
                            if (strArr[0].Equals("CN=" + p_strMailStoreName, StringComparison.OrdinalIgnoreCase))
                            {

                                if (!isMatchFound)
                                {
                                    isMatchFound = true;
                                    m_strHomeMDBPath = strHomeMDB;
                                    m_strHomeMTAPath = objResult.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = objResult.Properties["msExchHomeServerName"].Value.ToString();
                                }

                            }

                        }
                        if (isMatchFound)
                        {
                            break;
                        }
                    }
                    catch(Exception ex)
                    {
                        // Reading Name can itself fail, so it is guarded separately to keep the
                        // loop going.
                        try
                        {
                            m_objLogFile.Error("executeOnDominoQuery()[User Name]::" + objResult.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + ex.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnDominoQuery()(Inner Forloop): " + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);

                    }
				}//End foreach


				if(!isMatchFound)
				{
					strchkResult = "MAILSTORE_NAME_NOT_FOUND";
					return strchkResult;

				}
				strchkResult = "NO_ERROR";
				return strchkResult;
			}//End try.
			catch(Exception ex)
			{
                
				m_objLogFile.Error("CheckExchangeValidation class executeOnDomainQuery() : "+ ex.Message);
				m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
				if(ex.Message.Contains("Logon failure: unknown user name or bad password."))
				{
					strchkResult = "LOG_ON_FAILURE";
				}
				else if(ex.Message.Contains("The server is not operational."))
				{
					strchkResult = "RESULT_COLL_FAILURE";
					//Try from the Server for find the Path.
				}
				else
				{
					strchkResult = "UNABLE_TO_CONNECT";
				}
                // Searches the whole server with the same arguments.
                strchkResult = executeOnServerQuery(p_strServerName, p_strDomainName, p_strMailStoreName, p_strUsrName, p_strPwd, p_strSysMailboxPath);
				return strchkResult;
			}
		}

		/// <summary>
		/// Performs the same person-user search as the first step of connectToExchange, but logs
		/// and skips errors on single users instead of ending the scan.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private string executeOnServerQuery(string p_strServerName, string p_strDomainName, string p_strMailStoreName,
			string p_strUsrName, string p_strPwd, string p_strSysMailboxPath)
		{
			string strchkResult = null;
			bool isMatchFound = false;
			try
			{
				DirectoryEntry objEntry = new DirectoryEntry("LDAP://" + p_strServerName,
					p_strUsrName, p_strPwd, AuthenticationTypes.Secure);

				DirectorySearcher objDirectorySrch = new DirectorySearcher(objEntry);
				objDirectorySrch.Filter = "(&(objectClass=user)(objectcategory=person))";

				SearchResultCollection objResColl = objDirectorySrch.FindAll();

				foreach (SearchResult objSearchResult in objResColl)
				{
                    //From the search result get the directory entry
                    DirectoryEntry objResult = objSearchResult.GetDirectoryEntry();
                    try
                    {
                    //For only mails enabled accounts 
                        if (objResult.Properties["mail"].Value != null)
                        {
                            string strHomeMDB = null;
                            string cnEntry = objResult.Properties["cn"].Value.ToString();
                            string strAlias = objResult.Properties["mailNickname"].Value.ToString();
                            strHomeMDB = objResult.Properties["homeMDB"].Value.ToString();
                            string[] strArr = strHomeMDB.Split(',');
                            if (strArr[0].Equals("CN=" + p_strMailStoreName,StringComparison.OrdinalIgnoreCase))
                            {
                                if (!isMatchFound)
                                {
                                    isMatchFound = true;
                                    m_strHomeMDBPath = strHomeMDB;
                                    m_strHomeMTAPath = objResult.Properties["homeMTA"].Value.ToString();
                                    m_strExchHomeServerName = objResult.Properties["msExchHomeServerName"].Value.ToString();
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        try
                        {
                            m_objLogFile.Error("executeOnServerQuery()[User Name]::" + objResult.Name);
                        }
                        catch
                        {
                            m_objLogFile.Error("Error while accessing User mail property :: " + ex.StackTrace);
                        }
                        m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery()(Inner Forloop): " + ex.Message);
                        m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
                    }
					if (isMatchFound)
					{
						break;

					}

				}//End foreach
				objResColl.Dispose();

				if (!isMatchFound)
				{
					strchkResult = "MAILSTORE_NAME_NOT_FOUND";
					return strchkResult;

				}
				strchkResult = "NO_ERROR";
				return strchkResult;
			}//End try.
			catch (Exception ex)
			{
                
				m_objLogFile.Error("CheckExchangeValidation class executeOnServerQuery() : " + ex.Message);
				m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
				// Maps the message the same way as executeOnDomainQuery but returns directly, with
				// no further fallback.
				if (ex.Message.Contains("Logon failure: unknown user name or bad password."))
				{
					strchkResult = "LOG_ON_FAILURE";
				}
				else if (ex.Message.Contains("The server is not operational."))
				{
					strchkResult = "RESULT_COLL_FAILURE";
					
				}
				else
				{
					strchkResult = "UNABLE_TO_CONNECT";
				}
				return strchkResult;
			}

		}
		/// <summary>
		/// Splits a dotted domain name into a DC= path and the name without its last label. For
		/// ab.cd.ef the parts are ab, cd and ef, giving DC=ab,DC=cd,DC=ef and ab.cd. A single-label
		/// name ab gives DC=ab and ab unchanged.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void createDCString(string FullDomainName , out string p_strDCString , out string p_strDomainDN)
		{
			p_strDCString = null;
			p_strDomainDN = null;
			StringBuilder strDomainString = new StringBuilder();
			try
			{
				string[] strArr = FullDomainName.Split('.');
				// Replace removes every occurrence of a dot plus the last label, not only the
				// trailing one.
				p_strDomainDN = FullDomainName.Replace("." + strArr[strArr.Length - 1].ToString(), "");
				

				foreach(string strToken in strArr)
				{
					strDomainString.Append("DC=" + strToken +",");
				}

				p_strDCString = strDomainString.ToString();
				// Drops the comma left after the last DC= part.
				p_strDCString = p_strDCString.TrimEnd(',');

			}
			catch(Exception e)
			{
				// On failure, such as a null name, both outputs stay null, and callers
				// concatenating them get an empty DC part in their path.
				m_objLogFile.Error("CheckExchangeValidation class createDCString() : " +e.Message);
				m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
				m_objLogFile.Debug("p_strDCString : " + p_strDCString);
			}
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void checkServerName(string p_strServerName)
		{
			try
			{
				DirectoryEntry objEntry = new DirectoryEntry("LDAP://" + p_strServerName);
			}
			catch(Exception e)
			{
				m_objLogFile.Error("CheckExchangeValidation class checkServerName() : " +e.Message);
				m_objLogFile.Error("Stack Strace ::" + e.StackTrace);
			}
		}

		/// <summary>
		/// Collects the name values of each object of category Domain visible from the server; on
		/// failure it returns whatever was added so far, possibly an empty list.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
        private System.Collections.ArrayList GetDomainList(string p_strServerName)
        {
            System.Collections.ArrayList arrDomainList = new System.Collections.ArrayList();
            try
            {
                // No user or password is given, so the bind uses the credentials of the running
                // process.
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + p_strServerName);
                DirectorySearcher mySearcher = new DirectorySearcher(entry);
                mySearcher.Filter = "objectCategory=Domain";

                SearchResultCollection resultCol = mySearcher.FindAll();
                foreach (SearchResult sr in resultCol)
                {
                    ResultPropertyCollection sPropertyCollection = sr.Properties;
                    foreach (object value in sPropertyCollection["name"])
                    {
                        arrDomainList.Add(value.ToString() );
                    }
                }
                resultCol.Dispose();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("CheckExchangeValidation class GetDomainList() : " + ex.Message);
                m_objLogFile.Error("Stack Strace ::" + ex.StackTrace);
            }
            return arrDomainList;
        }

	}
}
