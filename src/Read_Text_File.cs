/*
 * Wraps file and folder operations for text data, with most methods catching exceptions
 * themselves. They report success as a bool and put the error text in an out string; ReadToArray
 * puts it in the returned list instead. Reading yields trimmed lines. The WriteToText overloads
 * either write lines as given or turn each string array into one comma-terminated line, and they
 * either overwrite or append. JudgeTxtFormat checks a comma-separated header against an expected
 * one and maps field names to column indexes. The class keeps no state, so its methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Match
{
    /// <summary>
    /// 读取文本文件
    /// </summary>
    class Read_Text_File
    {
        /// <summary>
        /// 读取Text文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ReadToArray(string fileName, out List<string> textArray)
        {
            StreamReader re;
            FileStream fs = null;
            List<string> ResultValueArray = new List<string>();
            string ResultValue = string.Empty;
            // A missing file is not an error. The method returns true with textArray null, which
            // is the same result as an empty file.
            if (File.Exists(fileName))
            {
                try
                {
                    // FileShare.ReadWrite lets the file be opened even while another process holds
                    // it open for writing.
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    re = new StreamReader(fs);
                    if (re != null)//如果串流不为空
                    {
                        do
                        {
                            // ReadLine returns null only at end of stream. Each line is trimmed,
                            // so edge spaces and tabs are lost, while blank lines stay as empty
                            // strings.
                            ResultValue = re.ReadLine();
                            if (ResultValue != null)
                            {
                                ResultValueArray.Add(ResultValue.Trim());
                            }
                        } while (ResultValue != null);
                    }
                    fs.Close();
                    // An existing but empty file yields null rather than an empty list, still with
                    // a return of true.
                    if (ResultValueArray.Count > 0)
                    {
                        textArray = ResultValueArray;
                    }
                    else
                    {
                        textArray = null;
                    }
                    return true;
                }
                catch (Exception ee)
                {
                    // On failure the file is closed and the error message is returned as the list's
                    // content. Callers must check the return value before treating entries as data.
                    if (fs != null)
                    {
                        fs.Close();
                    }
                    ResultValueArray.Add("Read Text File Error!!\n 读取文本文件出错!" + ee.Message);
                    textArray = ResultValueArray;
                    return false;
                }
            }
            else
            {
                textArray = null;
                return true;
            }
        }

        /// <summary>
        /// 把数据写到文本里面去
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="textArray"></param>
        /// <returns></returns>
        public bool WriteToText(string fileName, List<string[]> textArray, out string alarmInfo)
        {
            alarmInfo = string.Empty;
            try
            {
                // Passing false overwrites any existing file. The using block flushes and closes
                // the writer even if an exception is thrown mid-write.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    string writeStr;
                    foreach (string[] strArr in textArray)
                    {
                        writeStr = string.Empty;
                        foreach (string str in strArr)
                        {
                            // Every field, the last one included, is followed by a comma. For
                            // example, {"a","b"} is written as "a,b," and an empty array as an
                            // empty line.
                            writeStr += str + ",";
                        }
                        sw.WriteLine(writeStr);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Write Text File Error!!\n 写入文本文件出错!" + e.Message;
                return false;
            }

        }
        /// <summary>
        /// Works like the overload above except for IsAppend. True adds lines to the end of an
        /// existing file and creates the file if it is absent; false overwrites.
        /// </summary>
        public bool WriteToText(string fileName, List<string[]> textArray, bool IsAppend, out string alarmInfo)
        {
            alarmInfo = string.Empty;
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, IsAppend))
                {
                    string writeStr;
                    foreach (string[] strArr in textArray)
                    {
                        writeStr = string.Empty;
                        foreach (string str in strArr)
                        {
                            writeStr += str + ",";
                        }
                        sw.WriteLine(writeStr);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Write Text File Error!!\n 写入文本文件出错!" + e.Message;
                return false;
            }

        }

        /// <summary>
        /// Writes each string as its own line with no separators added. An empty list leaves an
        /// empty file.
        /// </summary>
        public bool WriteToText(string fileName, List<string> textArray, out string alarmInfo)
        {
            alarmInfo = string.Empty;
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    foreach (string str in textArray)
                    {
                        sw.WriteLine(str);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Write Text File Error!!\n 写入文本文件出错!" + e.Message;
                return false;
            }

        }
        /// <summary>
        /// IsAppend chooses between appending and overwriting, as in the array overload.
        /// </summary>
        public bool WriteToText(string fileName, List<string> textArray, bool IsAppend, out string alarmInfo)
        {
            alarmInfo = string.Empty;
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName, IsAppend))
                {
                    foreach (string str in textArray)
                    {
                        sw.WriteLine(str);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Write Text File Error!!\n 写入文本文件出错!" + e.Message;
                return false;
            }

        }

        /// <summary>
        ///  创建新文件夹. 路径： strPath
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public bool CreateFolder(string strPath, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {

                // Determine whether the directory exists.
                if (Directory.Exists(strPath))
                {
                    // An existing folder counts as failure: false comes back with this message. A
                    // caller that only needs the folder to exist must look at alarmInfo or call
                    // IsExistFolder first.
                    alarmInfo = "That path exists already.\n 此目录已经存在!";
                    return false;
                }
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(strPath);

                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Create Folder failed(创建目录失败):" + e.ToString();
                return false;
            }

        }

        /// <summary>
        /// 删除目录，并且包括目录本身的删除!
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public bool DelFolder(string strPath, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {

                // Determine whether the directory exists.
                if (!Directory.Exists(strPath))
                {
                    alarmInfo = "That path not exists.\n 此目录不存在!";
                    return false;
                }
                // Without the recursive flag, Directory.Delete removes only an empty folder. A
                // folder that still holds files or subfolders throws an IOException, which the
                // catch turns into false. EmptyFolder can clear the folder first.
                Directory.Delete(strPath);


                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Delete Folder failed(删除目录失败):" + e.ToString();
                return false;
            }

        }
        public bool DelFile(string strFileName, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {

                // Determine whether the file exists.
                if (!File.Exists(strFileName))
                {
                    alarmInfo = "That File not exists.\n 此文件不存在!";
                    return false;
                }
                // Deleting a read-only or locked file throws, which ends in the catch with false.
                File.Delete(strFileName);


                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Delete File failed(删除文件失败):" + e.ToString();
                return false;
            }

        }

        /// <summary>
        /// 清空文件夹
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="AlarmInfo"></param>
        /// <returns></returns>
        public bool EmptyFolder(string srcPath, out string AlarmInfo)
        {
            AlarmInfo = "";
            try
            {
                // Only the contents are removed and srcPath itself stays. A missing srcPath makes
                // GetFileSystemInfos throw, giving false.
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)            //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        // Delete(true) removes the subfolder together with everything beneath it.
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        // The first entry that fails to delete stops the loop. Entries after it
                        // remain, and the ones before it are already gone.
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                AlarmInfo = "Empty the folder failed(删除文件失败):" + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// 检查是否存在文件夹
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="alarmInfo"></param>
        /// <returns></returns>
        public bool IsExistFolder(string strPath, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {
                // A return of false covers both an absent folder and a check that threw. Only a
                // thrown exception fills alarmInfo.
                bool blIsExists = Directory.Exists(strPath);
                return blIsExists;
            }
            catch (Exception e)
            {
                alarmInfo = "Check Folder Isexist failed(检查文件夹是否存在失败):" + e.ToString();
                return false;
            }

        }
        /// <summary>
        /// 检查是否存在文件
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="alarmInfo"></param>
        /// <returns></returns>
        public bool IsExistFile(string strFileName, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {
                // As with IsExistFolder, false means absent or failed, and alarmInfo is set only
                // when an exception was thrown.
                bool blIsExists = File.Exists(strFileName);
                return blIsExists;
            }
            catch (Exception e)
            {
                alarmInfo = "Check File Isexist failed(检查文件是否存在失败):" + e.ToString();
                return false;
            }

        }

        /// <summary>
        /// 文件复制. 
        /// </summary>
        /// <param name="strSourceName"> 源文件名 </param>
        /// <param name="strTargetName"> 目的文件名 </param>
        /// <returns></returns>
        public bool FileCopy(string strSourceName, string strTargetName, out string alarmInfo)
        {
            alarmInfo = "";
            try
            {
                // The true argument overwrites an existing target file. The target's folder must
                // already exist, or Copy throws and the method returns false.
                File.Copy(strSourceName, strTargetName, true);
                return true;
            }
            catch (Exception e)
            {
                alarmInfo = "Copy File failed(文件复制失败):" + e.ToString();
                return false;
            }

        }

        /// <summary>
        /// 判断标题字段是否与文本标题一致或包含于文本标题中
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="textTitle"></param>
        /// <param name="JudgeFlag"></param>
        /// <param name="TitleColNo"></param>
        /// <returns></returns>
        public bool JudgeTxtFormat(string strTitle, string textTitle, string JudgeFlag, out Dictionary<string, int> TitleColNo)
        {
            // Both headers are split at every comma with no quoting, so a field name that contains
            // a comma can never match.
            string[] src = strTitle.Split(',');

            string[] tmp = textTitle.Split(',');

            TitleColNo = new Dictionary<string, int>();

            //字段完全一致
            if (JudgeFlag == "SAME")
            {
                // SAME requires equal field counts and equal names at each position, compared
                // after trimming and upper-casing, and TitleColNo stays empty. For example, " id
                // ,Value" matches "ID,VALUE".
                if (src.Length != tmp.Length)
                    return false;

                for (int i = 0; i < src.Length; i++)
                {
                    if (src[i].Trim().ToUpper() != tmp[i].Trim().ToUpper())
                        return false;
                }
            }
            else if (JudgeFlag == "INCLUDE")//包涵
            {
                // INCLUDE requires each expected field to appear somewhere in the text header, in
                // any order, and records the index of its first match. For example, expected
                // "ID,Value" against "Time,value,id" gives {ID:2, VALUE:1}.
                foreach (string txtSrc in src)
                {
                    int iIndex = -1;

                    for (int k = 0; k < tmp.Length; ++k)
                    {
                        if (txtSrc.Trim().ToUpper() == tmp[k].Trim().ToUpper())
                        {
                            iIndex = k;
                            break;
                        }
                    }
                    // One missing field returns false at once, leaving TitleColNo holding only the
                    // fields found before it.
                    if (iIndex < 0)
                        return false;

                    // Keys are trimmed, upper-case names. An expected header that lists the same
                    // name twice makes Add throw ArgumentException, which is not caught here.
                    TitleColNo.Add(txtSrc.Trim().ToUpper(), iIndex);
                }
            }

            // Any JudgeFlag other than SAME or INCLUDE skips every check and returns true with an
            // empty map.
            return true;
        }


        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="fileInfos"></param>
        /// <param name="AlarmInfo"></param>
        /// <returns></returns>
        public bool GetFilesList(string strPath, out List<FileInfo> fileInfos, out string AlarmInfo)
        {
            // fileInfos is created before the try, so on failure the caller still gets an empty
            // list rather than null.
            fileInfos = new List<FileInfo>();
            AlarmInfo = "";
            try
            {
                // A missing or unreadable folder returns false with the error in AlarmInfo.
                string[] files = Directory.GetFiles(strPath);
                // Directory.GetFiles lists only files directly inside strPath, not those in
                // subfolders.
                foreach (string file in files)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    fileInfos.Add(fileInfo);
                }
                return true;
            }
            catch (Exception ex)
            {
                AlarmInfo = "Get_FileList Failed from " + strPath + " \n" + ex.Message;
                return false;
            }
        }
        public bool GetFilesList(string strPath, out List<string> fileNames, out string AlarmInfo)
        {
            AlarmInfo = "";
            // This overload has no try block. A missing or unreadable folder throws to the caller
            // instead of returning false, so whenever it returns, the result is true.
            fileNames = Directory.GetFiles(strPath).ToList();
            return true;
        }
        /// <summary>
        /// 获取文件的短名
        /// </summary>
        /// <param name="strfileFullName"></param>
        /// <param name="strfileName"></param>
        /// <param name="AlarmInfo"></param>
        /// <returns></returns>
        public bool GetFileName(string strfileFullName, out string strfileName, out string AlarmInfo)
        {
            strfileName = "";
            AlarmInfo = "";
            // IsExistFile supplies both the existence check and AlarmInfo. A missing file returns
            // false with AlarmInfo empty unless the check threw.
            if (!IsExistFile(strfileFullName, out AlarmInfo))
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(strfileFullName);
            // Name is the last path component including its extension, so a full path ending in
            // data.txt gives data.txt.
            strfileName = fileInfo.Name;
            return true;
        }
    }
}
