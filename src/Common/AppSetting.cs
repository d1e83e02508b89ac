/*
 * Exposes five application settings as static read-only properties, each read from the
 * configuration file on first use and cached in a static field. A cached value that is null, empty
 * or only whitespace counts as unread, so the lookup runs again on each access until it yields
 * text. The connection string comes from the connection-strings section and the others come from
 * appSettings.
 */
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Configuration;

namespace Common
{
    public class AppSetting
    {
        private static string m_sConnectionString;
        public static string ConnectionString
        {
            get
            {
                // Whitespace-only text is treated like null, so a blank DBCon1 entry is read again
                // on every access instead of being cached.
                if (m_sConnectionString == null || m_sConnectionString.Trim() == string.Empty)
                {
                    // The indexer returns null for a missing DBCon1 entry, so ToString then throws
                    // instead of returning an empty value.
                    m_sConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["DBCon1"].ToString();
                }
                return m_sConnectionString;
            }
        }

        private static string m_sLoginURL;
        public static string LoginURL
        {
            get
            {
                if (m_sLoginURL == null || m_sLoginURL.Trim() == string.Empty)
                {
                    m_sLoginURL = System.Configuration.ConfigurationManager.AppSettings["LoginURL"];
                }
                return m_sLoginURL;
            }
        }
        private static string m_sCookieName;
        public static string CookieName
        {
            get
            {
                if (m_sCookieName == null || m_sCookieName.Trim() == string.Empty)
                {
                    m_sCookieName = System.Configuration.ConfigurationManager.AppSettings["CookieName"];
                }
                return m_sCookieName;
            }
        }

        private static string m_sKeyPhrase;
        public static string KeyPhrase
        {
            get
            {
                if (m_sKeyPhrase == null || m_sKeyPhrase.Trim() == string.Empty)
                {
                    m_sKeyPhrase = System.Configuration.ConfigurationManager.AppSettings["KeyPhrase"];
                }
                return m_sKeyPhrase;
            }
        }

        private static string m_sExpiration;
        public static string Expiration
        {
            get
            {
                if (m_sExpiration == null || m_sExpiration.Trim() == string.Empty)
                {
                    m_sExpiration = System.Configuration.ConfigurationManager.AppSettings["Expiration"];
                }
                return m_sExpiration;
            }
        }
    }
}
