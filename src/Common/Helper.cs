/*
 * Static utilities that move values between ArrayLists, strings and DataTables: joining a list
 * with a separator, copying a table's first column into a list, and recursively splitting a string
 * into a list.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Net.Mail;


namespace Common
{
    public class Helper
    {

        static Object IsAlphaNumeric(Object sStringToCheck)
        {
            return true;
        }

        #region  Code Used To Return  String From ArrayList

        /// <summary>
        /// Joins the items in list order with the separator between them but not after the last.
        /// For ["a","b","c"] and ',' the result is "a,b,c", and an empty list gives an empty
        /// string.
        /// </summary>
        public static string GetStringFromArrayList(ArrayList alList, char vSeparator)
        {
            int i = 0;
            int iCount = alList.Count;            
            IEnumerator ienumList = alList.GetRange(0, iCount).GetEnumerator();
            StringBuilder sTempString= new StringBuilder();

            while (ienumList.MoveNext())
            {
                i++;
                sTempString.Append(ienumList.Current);
                if (i != iCount)
                    sTempString.Append(vSeparator);
            }
            return sTempString.ToString();             

        }

        /// <summary>
        /// Appends the first column of every row, as text, to the end of the given list. Existing
        /// items stay, and a table with no rows leaves the list unchanged.
        /// </summary>
        public static void AddDataToArrayList(ref ArrayList alList, DataTable dtData)
        {
            int i = 0;
            int iCount = dtData.Rows.Count;
            if (iCount >= 1)
            {
                for (i = 0; i <= iCount - 1; i++)
                {
                    DataRow drTemp = dtData.Rows[i];
                    alList.Add(drTemp[0].ToString());
                }

            }
        }

        #endregion

        #region  Function to Split Strings and save every each resultant value to ArrayList
        //I am using temp variables intentionally for better understanding of Code
        public static void SplitList(
            string seperator,
            string str,
            ArrayList strArray)
        {
            int nIndex = 0;
            int nLen = 0;

            nLen = str.IndexOf(seperator);

            if (nLen > -1)
            {
                // Each call adds the text before the first separator, then recurses on the rest.
                // For example, "a,,b," with "," yields "a", "", "b", "": one item per separator
                // plus one.
                strArray.Add(str.Substring(nIndex, nLen - nIndex));
                nIndex = nLen + seperator.Length;
                str = str.Substring(nIndex, str.Length - nIndex); //Retrieve Remaining Part of the Splitted Strings
                nIndex = 0;                
                SplitList(seperator, str, strArray);
            }
            else
            {
                nLen = str.Length;
                strArray.Add(str.Substring(nIndex, nLen - nIndex));
                return;
            }
        }

        #endregion

    }
}
