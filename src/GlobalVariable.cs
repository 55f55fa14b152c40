/*
 * Holds process-wide settings as static members: program constants, the logged-in user and role
 * flags, the ini and DLL log paths, four identifier strings, a date and a shared list of integers.
 * Each property is a plain get/set over a private static field. Any form or class can therefore
 * read or overwrite the values without an instance, and they last until the process ends.
 * Ini_IniVairable resets only the date, and Exit_System ends the process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Match
{
    class GlobalVariable
    {
        public const string ProgramVersion = "V1.14";
        public const string ProgramName = "Pulsar Mouse pair soft ";
        public const string m_strIniFileName = @"C:\Pulsar";

        /// <summary>
        /// Ini文件中，最小一个double值
        /// </summary>
        public const double IniDouble = -999999.9999;
        /// <summary>
        /// Ini文件中，最小一个int值
        /// </summary>
        public const int IniInt = -999999;



        /// <summary>
        /// 当前登录工号
        /// </summary>
        private static string _LoginUser;
        /// <summary>
        /// 是否WEE用户
        /// </summary>
        private static bool _IsWEEUser;
        /// <summary>
        /// 是否Admin用户
        /// </summary>
        private static bool _IsADMIN;

        /// <summary>
        /// ini文件的全路径
        /// </summary>
        private static string _IniFilePath;

        /// <summary>
        /// This field and the three below start as null and stay null until some caller assigns
        /// them, so readers must handle null.
        /// </summary>
        private static string _m_strPid;

        private static string _m_strVid;

        private static string _m_strGonglePid;

        private static string _m_strGongleVid;

        /// <summary>
        /// Dll的Log存放路径
        /// </summary>
        private static string _constDllLogFilePath;

        /// <summary>
        /// LoginUser is null until a login assigns it, and it is not cleared by Ini_IniVairable.
        /// </summary>
        public static string LoginUser
        {
            get
            {
                return _LoginUser;

            }

            set
            {
                _LoginUser = value;
            }
        }

        /// <summary>
        /// IsWEEUser and IsADMIN default to false, so any check on them is negative until something
        /// sets them.
        /// </summary>
        public static bool IsWEEUser
        {
            get { return _IsWEEUser; }
            set { _IsWEEUser = value; }
        }
        public static bool IsADMIN
        {
            get { return _IsADMIN; }
            set { _IsADMIN = value; }
        }

        public static string IniFilePath
        {
            get { return _IniFilePath; }
            set { _IniFilePath = value; }
        }


        public static string m_strPid
        {
            get
            {
                return _m_strPid;

            }

            set
            {
                _m_strPid = value;
            }
        }

        public static string m_strVid
        {
            get
            {
                return _m_strVid;

            }

            set
            {
                _m_strVid = value;
            }
        }

        public static string m_strGonglePid
        {
            get
            {
                return _m_strGonglePid;

            }

            set
            {
                _m_strGonglePid = value;
            }
        }

        public static string m_strGongleVid
        {
            get
            {
                return _m_strGongleVid;

            }

            set
            {
                _m_strGongleVid = value;
            }
        }

        public static string constDllLogFilePath
        {
            get
            {
                return _constDllLogFilePath;

            }

            set
            {
                _constDllLogFilePath = value;
            }
        }


        /// <summary>
        /// 时间只备份一次
        /// </summary>
        private static DateTime _IniDate = new DateTime();

        /// <summary>
        /// IniDate starts as the default DateTime value, which equals DateTime.MinValue.
        /// Ini_IniVairable puts it back there, so a caller can compare against that default.
        /// </summary>
        public static DateTime IniDate
        {
            get { return _IniDate; }
            set { _IniDate = value; }
        }



        /// <summary>
        /// A single list instance is created when the type initializes and is shared by every
        /// caller. Ini_IniVairable does not clear it.
        /// </summary>
        public static List<int> SnList = new List<int>() ;



        /// <summary>
        /// 初始变量值
        /// </summary>
        public static void Ini_IniVairable()
        {
            // Only IniDate is reset here. The user, flags, paths, identifiers and SnList keep
            // their current values.
            _IniDate = new DateTime();
        }
        /// <summary>
        /// 关闭程序
        /// </summary>
        public static void Exit_System()
        {
            // Environment.Exit ends the process at once with exit code 0, from whatever thread
            // calls it, and does not return to Application.Run.
            System.Environment.Exit(0);
        }
    }
}
