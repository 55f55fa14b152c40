using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;
namespace Match
{
    class ComFunction
    {
        /// <summary>
        /// 检查是否是数字.真，假
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns></returns>
        public static bool IsNumber(string strNumber)
        {
            // Rejects any character other than digits, '.' and '-', any two dots, and any two
            // dashes. The remaining string must then match a signed integer or decimal form.
            // "-1.5" passes; "1.2.3", "1e5", "-" and "" fail.
            Regex rzNo = new Regex("[^0-9.-]");

            Regex r = new Regex(@"[0-9]*[.][0-9]*[.][0-9]*");
            Regex r1 = new Regex(@"[0-9]*[-][0-9]*[-][0-9]*");


            string pattern1 = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";//带小数点的
            string pattern2 = @"^[-]?[0-9]+$";//不带小数点的 //字符串只能有数字或小数点." 
            Regex rz = new Regex("(" + pattern1 + ")|(" + pattern2 + ")");
            return (!(rzNo.IsMatch(strNumber) || r.IsMatch(strNumber) || r1.IsMatch(strNumber))) && (rz.IsMatch(strNumber));
        }

        /// <summary>
        /// 返回是否在Spec之间，"OS","OC","IN"
        /// </summary>
        /// <returns></returns>
        public string Check_Spec(double dbValue, ComSpec tmpPara)
        {
            string CheckInfo = string.Empty;

            // Spec limits are checked before control limits, so a value beyond both is reported
            // "OS". Values equal to a limit count as inside.
            if (dbValue > tmpPara.USL || dbValue < tmpPara.LSL)
            {
                CheckInfo = "OS";
            }
            else if (dbValue > tmpPara.UCL || dbValue < tmpPara.LCL)
            {
                CheckInfo = "OC";
            }
            else
            {
                CheckInfo = "IN";
            }

            return CheckInfo;
        }


        /// <summary>
        /// 日期字符串换成日期类型
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="strFormat"></param>
        /// <returns></returns>
        public static DateTime String_ToDate(string strDate, string strFormat)
        {
            DateTime tmpDateTime = new DateTime();

            // Parsing uses the current culture, so month and day names in strFormat follow the
            // PC's regional settings. A mismatch throws FormatException.
            IFormatProvider osDateformat = CultureInfo.CurrentCulture;

            tmpDateTime = DateTime.ParseExact(strDate, strFormat, osDateformat);

            return tmpDateTime;
        }

        public static string List_To_string(List<string> sourceList, string strChar = ",")
        {
            string strResult = "";
            // For example, {"a","b"} gives "a,b". An empty list gives "".
            strResult = string.Join(strChar, sourceList.ToArray());
            return strResult;
        }

        /// <summary>
        /// 分离int变量，高低位数，低位在前。
        /// </summary>
        /// <param name="intValue"></param>
        /// <returns></returns>
        public static byte[] GetHigLowValueByte(int intValue)
        {

            // Splits a 16-bit value into little-endian bytes. 0x1234 becomes "1234", giving
            // [0]=0x34 and [1]=0x12.
            string hex = intValue.ToString("X4");
            string tmp = string.Empty;
            byte[] bytSetValue = new byte[2];

            tmp = string.Empty;
            tmp = hex.Substring(0, 2);

            int a1 = Convert.ToInt16(tmp, 16);

            bytSetValue[1] = (byte)a1;

            tmp = string.Empty;
            int a2 = 0;
            tmp = hex.Substring(2, 2);

            a2 = Convert.ToInt16(tmp, 16);
            bytSetValue[0] = (byte)a2;

            return bytSetValue;
        }


        public static string createRepeatString(string strChar, int intCount, string strconChar = ",")
        {
            string strResult = "";
            for (int i = 0; i < intCount; i++)
            {
                // For example ("A",3) builds "A,A,A," and then drops the last separator, giving
                // "A,A,A". A count of 0 gives "".
                strResult += strChar + strconChar;
            }
            if (strResult.EndsWith(strconChar))
                strResult = strResult.Substring(0, strResult.Length - strconChar.Length);
            return strResult;
        }

        public static string Get_PCName()
        {
            string strPCName = "";
            strPCName = System.Environment.MachineName;
            return strPCName;
        }
    }
}
