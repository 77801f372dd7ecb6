/*
 * Writes an exception to the log4net logger named Search as two error entries: class, method and
 * message first, then the stack trace. Until log4net settings are loaded, for example by
 * ConfigureLogFile, the entries are not written anywhere.
 */
#region

using System;
using log4net;
using log4net.Config;

#endregion

namespace PrinoVex
{
    internal static class ExceptionLogger
    {
        private static ILog m_objLogFile = LogManager.GetLogger("Search");

        public static void ConfigureLogFile()
        {
            XmlConfigurator.Configure();
        }

        public static void LogError(string p_className, string p_methodName, Exception p_ex)
        {
            m_objLogFile.Error(p_className + " class " + p_methodName + "() : " + p_ex.Message);
            m_objLogFile.Error("Stack Strace ::" + p_ex.StackTrace);
        }
    }
}
