using System;
using System.Web;
using System.Web.Security;
using System.Reflection;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Web.SessionState;

namespace Common
{
    /// <summary>
    /// Static helpers that store the custom identity in an encrypted cookie and read its values
    /// back from the current thread principal.
    /// </summary>
    public class Secure
    {
        #region Cookies
        /// <summary>
        /// Writes the encrypted identity into the authentication cookie
        /// </summary>
        /// <param name="oIdentity">The identity item with ticket information</param>
        public static void SetCookie(CustomIdentity oIdentity)
        {
            string sCookieName = Common.AppSetting.CookieName;
            string sExpiration = Common.AppSetting.Expiration;


            // We are using a local instance of the response
            // as we do not know what might be happening in
            // a multithreaded server environment
            HttpResponse oResp = System.Web.HttpContext.Current.Response;

            // We will put the identity properties
            // into a string here that will then
            // be encrypted and stored in a cookie.
            string vCookie = Encrypt(oIdentity);
            
            // The name is upper-cased here, but ResetExpiration writes under the name it is given
            // unchanged, so callers must pass this upper-cased form for the renewal to replace
            // this cookie rather than add a second one.
            HttpCookie oCookie = new HttpCookie(sCookieName.ToUpper(), vCookie);
            // With no Expiration setting the cookie gets no Expires value and lasts only for the
            // browser session; a non-numeric setting makes Int32.Parse throw FormatException.
            if (sExpiration != null && sExpiration.Trim() != String.Empty)
            {
                // A setting of "30" makes the cookie expire 30 minutes after this request, in
                // server local time.
                oCookie.Expires = DateTime.Now.AddMinutes(Int32.Parse(sExpiration));
            }

            oResp.Cookies.Add(oCookie);
        }

        /// <summary>
        /// Renews the authentication cookie and moves its expiration forward
        /// </summary>
        /// <param name="oIdentity">The identity item with ticket information</param>
        /// <param name="cookieName">The name of the cookie to write</param>
        /// <param name="sUrl">The requested url</param>
        public static void ResetExpiration(CustomIdentity oIdentity, string cookieName, string sUrl)
        {

            // Compare the current time to the issue date
            DateTime timeNow = System.DateTime.Now;
            DateTime issueDate = oIdentity.IssueDate;
            DateTime expireDate = oIdentity.Expiration;
            // Requests for this page always renew; every other page renews only under the
            // half-interval rule below.
            string resetPage = "ResetExpiration.aspx";

            // Outside the reset page, only reset once the first
            // half of the interval has passed
            if (!(sUrl.EndsWith(resetPage)))
            {
                // Sliding renewal: with issue 10:00 and expiry 10:30, at 10:10 elapsed is 10
                // minutes and 20 remain, so nothing happens; at 10:16 elapsed is 16 and only 14
                // remain, so the cookie is renewed.
                TimeSpan timeElapsed = timeNow - issueDate;
                if ((expireDate - timeNow) > timeElapsed)
                {
                    return;
                }
            }
            
            // Clear out the existing cookie
            HttpResponse res = System.Web.HttpContext.Current.Response;
            // This clears every cookie already queued on this response, not only the
            // authentication cookie, so anything added earlier in the request is dropped.
            res.Cookies.Clear();

            // Reset the expiration to keep the session going by setting
            // the issue date to now and moving the expiration date the same
            // number of minutes into the future that it has been set to survive

            // current time + (current expire - old issue date)
            oIdentity.Expiration = (timeNow) + (expireDate - issueDate);
            // issue date is now
            oIdentity.IssueDate = timeNow;
            // Both dates must be updated before this call, because Encrypt reads every property
            // value at this moment.
            string vCookie = Encrypt(oIdentity);

            // Add it back to the browser
            HttpCookie oCookie = new HttpCookie(cookieName, vCookie);
            // The browser cookie and the identity inside it share one expiry time.
            oCookie.Expires = oIdentity.Expiration;
            res.Cookies.Add(oCookie);

        }

        #endregion

        #region Encryption

        /// <summary>
        /// Joins the property values of the identity into a delimited string
        /// and returns it encrypted
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        public static string Encrypt(CustomIdentity identity) 
        {
            // Each property value is followed by "|$|". With two properties "7" and "abc" the text
            // is "7|$|abc|$|". A null value appends nothing, and a value containing "|$|" would
            // split into extra fields.
            System.Text.StringBuilder buf = new System.Text.StringBuilder();

            // Decrypt reads the fields back by position over the same property list, so the order
            // here is the cookie layout.
            PropertyInfo[] p = identity.GetType().GetProperties();
            
            // Iterate through the collection
            for (int i = 0; i < p.Length; i++)
            {
                buf.Append(p[i].GetValue(identity, null));
                buf.Append("|$|");
                
            }
            // Decrypt must build Saltcryption from the same key phrase, or existing cookies cannot
            // be read.
            Saltcryption salt = new Saltcryption(Common.AppSetting.KeyPhrase);
            
            // Return the encrypted delimited string
            return salt.Encrypt(buf.ToString());
        }

        /// <summary>
        /// Calculates a hash for the given string
        /// </summary>
        /// <param name="cleanString">The cleartext input to convert to a hash</param>
        /// <returns>An MD5 hash string</returns>
        public static string Encrypt(string cleanString) 
        {
            // The text is hashed as UTF-16 bytes, so the result differs from a hash of the same
            // text in ASCII or UTF-8.
            Byte[] clearBytes = new UnicodeEncoding().GetBytes(cleanString);
            Byte[] hashedBytes = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(clearBytes);
            // The 16 hash bytes become upper-case hex pairs joined by hyphens, 47 characters in
            // all.
            return BitConverter.ToString(hashedBytes);
        }

        /// <summary>
        /// De-Crypts the input string
        /// </summary>
        /// <param name="encryptedInput">input string</param>
        /// <returns>Identity object</returns>
        public static CustomIdentity Decrypt(String encryptedInput)
        {
            // The decrypted item that we will return
            CustomIdentity oIdentity = null;

            // Decrypt the string
            Saltcryption salt = new Saltcryption(Common.AppSetting.KeyPhrase);
            
            string cleanText = salt.Decrypt(encryptedInput);

            ArrayList obj = new ArrayList();
            // Split up the decrypted string
            Common.Helper.SplitList("|$|", cleanText, obj);

            // Null is returned when the decrypted text yields no fields.
            if (obj != null && obj.Count >0)
            {
                oIdentity = new CustomIdentity();

                PropertyInfo[] p = oIdentity.GetType().GetProperties();

                // Store the values and set the Type
                for (int i = 0; i < p.Length;i++ )
                {
                    PropertyInfo oProperty = p[i];
                    // Read-only properties are skipped but still use up their slot.
                    if (oProperty.CanWrite)
                    {
                        object value = Convert.ChangeType(obj[i], oProperty.PropertyType);
                        oProperty.SetValue(oIdentity, value, null);
                    }
                }
                
            }

            return oIdentity;
        }

        #endregion

        #region Access in Code behind
        /// <summary>
        /// These accessors return false, empty or 0 when the thread principal is not a
        /// CustomPrincipal. The cast throws InvalidCastException if its Identity is not a
        /// CustomIdentity.
        /// </summary>
        public static bool IsAuthenticated() 
        {
              if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
              {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).IsAuthenticated;
              }
              return false;
        }
        public static bool IsLoggedIn()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).IsLoggedIn;
            }
            return false;
        }
        public static bool IsInRole(string sRoleName) 
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).IsInRole(sRoleName);
            }
            return false;
        }

        public static string LoginName()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).LoginName;
            }
            return string.Empty;
        }

        public static string GetDesig()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).Designation;
            }
            return string.Empty;
        }

        public static string GetAreaRange()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).AreaRange;
            }
            return string.Empty;
        }

        public string GetAreaRange1()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).AreaRange;
            }
            return string.Empty;
        }

        /// <summary>
        /// 0 is also the value returned when there is no custom principal, so callers cannot tell
        /// it from a stored 0.
        /// </summary>
        public static int UserID()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).UserID;
            }
            return 0;
        }

        public int UserID1()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).UserID;
            }
            return 0;
        }


        public static int ReportingTo()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).UserReportingToId;
            }
            return 0;
        }

        public static string UserName()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).UserFullName;
            }
            return string.Empty;
        }

        public static string EmpCode()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).UserEmpCode;
            }
            return string.Empty;
        }

        public static int CompanyID()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).CompanyID;
            }
            return 0;
        }

        public int CompanyID1()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).CompanyID;
            }
            return 0;
        }

        public static string CompanyName()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).CompanyName;
            }
            return string.Empty;
        }
        public string CompanyName1()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).CompanyName;
            }
            return string.Empty;
        }


        public static string companyContactPerson()
        {
            if (System.Threading.Thread.CurrentPrincipal is CustomPrincipal)
            {
                return ((CustomIdentity)((CustomPrincipal)System.Threading.Thread.CurrentPrincipal).Identity).CompanyContactPerson;
            }
            return string.Empty;
        }

        public static string PasswordEncrypt(string plainText)
        {
         string  MD5_KEY = Common.AppSetting.KeyPhrase;
         byte[] myEncryptionKey;
         // Characters outside ASCII become '?' here, so only ASCII text round-trips through
         // PasswordDecrypt.
         byte[] mybytes = System.Text.Encoding.ASCII.GetBytes(plainText); // convert the string to bytes
            
        // use .net encryption namespace to encrypt the data.
        TripleDESCryptoServiceProvider tdesProvider =
                                new TripleDESCryptoServiceProvider();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // The MD5 of the key phrase gives a 16-byte key, which TripleDES takes as its two-key
        // form.
        myEncryptionKey = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(MD5_KEY));
        tdesProvider.Key = myEncryptionKey;
        // ECB uses no IV, so the same text and key phrase always give the same output. With the
        // default padding, 5 characters become 8 bytes and 12 Base64 characters.
        tdesProvider.Mode = CipherMode.ECB;
        return System.Convert.ToBase64String
             (tdesProvider.CreateEncryptor().TransformFinalBlock(mybytes, 0, mybytes.Length));
        // return base64 encode the encrypted result to store
        }

        /// <summary>
        /// This must mirror PasswordEncrypt: same key phrase, key derivation and mode. Changing the
        /// key phrase leaves stored values unreadable, and input that is not Base64 throws
        /// FormatException.
        /// </summary>
        public static string PasswordDecrypt(string encryptedString)
        {
            byte[] mybytes = Convert.FromBase64String(encryptedString);

            byte[] myDecryptionKey;
            string MD5_KEY = Common.AppSetting.KeyPhrase;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            myDecryptionKey = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(MD5_KEY));
            TripleDESCryptoServiceProvider tdesProvider = new TripleDESCryptoServiceProvider();

            tdesProvider.Key   = myDecryptionKey;
            tdesProvider.Mode  = CipherMode.ECB;
            return System.Text.Encoding.ASCII.GetString
                       (tdesProvider.CreateDecryptor().TransformFinalBlock(mybytes, 0, mybytes.Length));
        }
      
        #endregion

        #region SignOut
        public static void SignOut()
        {
            // This is an internal operation of the
            // FormsAuthentication class to clear
            // the cookie and remove it from the 
            // collection, so won't be needing to
            // write it out manually.
            FormsAuthentication.SignOut();
        }
        #endregion
    }
}
