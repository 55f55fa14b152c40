/*
 * Sends commands to a USB HID device through one ContorlUsbHander helper and reads its replies.
 * Every command is a 65-byte buffer with index 0 left at zero, and each reply is read into a
 * 65-byte buffer. Commands come in two families. One starts with 0xFA at index 1. The other starts
 * with a fixed four-byte prefix at indices 1 to 4, then 0xFC at index 5 and a sub-command at index
 * 6. Methods that take PID and VID strings open the device, run their exchange and close it again,
 * and they also close it on failure. Methods that take an IntPtr work on a handle the caller
 * opened with OpenUsbKeyBoard or OpenSyncUsbPort, and the caller must later close it with
 * CloseHidPort or CloseSyncUsbPort. Between a write and the following read the code sleeps
 * briefly, and results are taken from fixed reply offsets, mostly index 7.
 */
using System;
using System.Windows.Forms;

namespace Match
{
    /// <summary>
    /// Holds no device handle of its own, so the handle returned by an open call is the only thing
    /// that links one call to the next.
    /// </summary>
    class UsbTool
    {
        /// <summary>
        /// The single helper used for every open, write, read and close in this class. Handle-based
        /// methods therefore depend on the caller passing a handle that this same helper can use.
        /// </summary>
        ContorlUsbHander contorlUseHander = new ContorlUsbHander();
        public UsbTool()
        { }

        /// <summary>
        /// Opens the device and runs eight write/read exchanges, pausing 20 ms before each step.
        /// Only the fifth reply, the one after the 0xFA, 0x20, 0x02 command, is returned in
        /// byteReadArrage. The other replies are read into readbyte and dropped. On any failure the
        /// handle is closed and strAalrm keeps the message of the step that failed.
        /// </summary>
        public bool GetBlueBoardMatchNo(string strPid, string strVid, out  byte [] byteReadArrage, out string strAalrm)
        {
            // All out parameters are assigned first, so every early return leaves them set. If a
            // failure comes before the fifth read, byteReadArrage stays 65 zero bytes.
            strAalrm = string.Empty;
            byte[] writeByte = new byte[65];
            byte[] readbyte = new byte[65];
            byteReadArrage = new byte[65];
            
            // Index 0 stays zero. The command bytes start at index 1.
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            writeByte[3] = 0x02;


            IntPtr ptrUsb = IntPtr.Zero;
            // If the open fails, nothing has been opened, so there is nothing to close and the
            // method returns at once.
            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAalrm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(20);
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                // The close result is discarded with out _ so that strAalrm still describes the
                // failed write, not the close.
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            // The shared reply buffer is zeroed before each read so that every read starts from
            // zeros.
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            // The buffer must be cleared before the next command is built. Without the clear,
            // index 2 would keep 0x20 from the first command, and 0xFA, 0x00, 0xD6, 0xA5 would go
            // out as 0xFA, 0x20, 0xD6, 0xA5.
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[3] = 0xd6;
            writeByte[4] = 0xa5;
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            writeByte[5] = 0x01;

           
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }


            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            writeByte[3] = 0x01;
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte,out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }
            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            // These bytes match the very first command of the sequence. The reply to this second
            // send is the one handed back to the caller.
            writeByte[3] = 0x02;
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            // The reply goes straight into the out array, which was freshly allocated at the top,
            // so no clear is needed here.
            if (contorlUseHander.HidReadFile(ptrUsb, byteReadArrage, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            // The remaining three exchanges run after the result has been captured. A failure in
            // any of them still returns false, even though byteReadArrage already holds the reply.
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            writeByte[3] = 0x04;
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(writeByte, 0, writeByte.Length);
            writeByte[1] = 0xfa;
            writeByte[2] = 0x20;
            writeByte[4] = 0x05;

           
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }
            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte,out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(writeByte, 0, writeByte.Length);
            // Only index 1 is set, so this command is 0xFA followed by zeros.
            writeByte[1] = 0xfa;
            
            if (contorlUseHander.HidWriteFile(ptrUsb, writeByte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            Array.Clear(readbyte, 0, readbyte.Length);
            if (contorlUseHander.HidReadFile(ptrUsb, readbyte, out strAalrm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            System.Threading.Thread.Sleep(20);
            // On success the final return depends on the close. strAalrm then carries the close's
            // message.
            if (contorlUseHander.CloseHidPort(ptrUsb, out strAalrm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(10);
            return true;
        }


        /// <summary>
        /// Opens the device and hands the handle to the caller. Handle-based methods such as
        /// WriteStateCode, SendFaTestModelCmd or GetStateCode can then use it, and the caller must
        /// pass it to CloseHidPort when finished.
        /// </summary>
        public bool OpenUsbKeyBoard(string strPid,string strVid,out IntPtr intPtrUsb,out string strAalrm)
        {
            intPtrUsb = IntPtr.Zero;
            strAalrm = string.Empty;
            
            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out intPtrUsb, out strAalrm) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the call straight to the helper's close, which lets callers release handles they
        /// got from OpenUsbKeyBoard.
        /// </summary>
        public bool CloseHidPort(IntPtr hidIntPtr, out string strAalrm)
        {
           if(contorlUseHander.CloseHidPort(hidIntPtr,out strAalrm) == false)
           {
               return false;
           }

           return true;
        }


        /// <summary>
        /// Works from PID and VID alone, with no handle. The version string and the alarm come
        /// straight from the helper.
        /// </summary>
        public bool GetUsbVersion(string strPid, string strVid,out string strVersion, out string strAalrm)
        {
            strAalrm = string.Empty;
            strVersion = string.Empty;
            if(contorlUseHander.HidGetUsbVersion(strPid, strVid, out strVersion, out strAalrm) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same open, read and close pattern as GetUsbPairInfo, using GetPairId. On a read failure
        /// the port is closed and strAlarm keeps the read's message.
        /// </summary>
        public bool CheckUsbPairInfo(string strPid, string strVid, out byte[] resultByteArrafe, out string strAlarm)
        {
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;
            // Stays null only when the open fails. Once GetPairId has run, it holds a 12-byte
            // array, even if the read inside it failed.
            resultByteArrafe = null;

            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }

            if (GetPairId(ptrUsb, out resultByteArrafe, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            // On success the close message replaces whatever GetPairId left in strAlarm.
            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the prefix-family sub-command 0x11 with the red, green and blue values at indices
        /// 7, 8 and 9. It only writes and reads no reply, so success means only that the write went
        /// through.
        /// </summary>
        private bool TestKeyAlloyCoreBoardColor(IntPtr intPtrUsb, byte byteRed, byte byteGreen, byte byteBlue, out string strAlarm)
        {
            byte[] byteSend = new byte[65];

            Array.Clear(byteSend, 0, byteSend.Length);
            // These are the four fixed prefix bytes. Every prefix-family command in this class
            // sets them at indices 1 to 4.
            byteSend[1] = 0x48;
            byteSend[2] = 0x4d;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;

            byteSend[5] = 0xfc;
            byteSend[6] = 0x11;
            byteSend[7] = byteRed;
            byteSend[8] = byteGreen;
            byteSend[9] = byteBlue;

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置国别码
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="byteCode"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool WriteStateCode(IntPtr intPtrUsb,byte byteCode,out string strAlarm)
        {
            // The 100 ms waits come before and after the exchange in SendStateCode. On failure the
            // caller's handle is closed here, so after a false result it must not be used again or
            // closed a second time. On success the handle stays open.
            strAlarm = string.Empty;
            System.Threading.Thread.Sleep(100);
            if (SendStateCode(intPtrUsb, byteCode, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(intPtrUsb, out _);
                return false;
            }
            System.Threading.Thread.Sleep(100);
            
            return true;
        }

        /// <summary>
        /// 发送FA 测试模式
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool SendFaTestModelCmd(IntPtr intPtrUsb,out string strAlarm )
        {
            // Writes 0xFA, 0x00, 0xD3, 0xA5 and reads one reply into the same buffer. The reply's
            // content is not checked; only whether the write and the read succeed decides the
            // result.
            byte[] byteSend = new byte[65];

            Array.Clear(byteSend, 0, byteSend.Length);
            byteSend[1] = 0xfa;
            
            byteSend[3] = 0xd3;
            byteSend[4] = 0xa5;
            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(100);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 发测试大小写灯命令
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="bOnOff"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool SendTestFnLockLedCmd(IntPtr intPtrUsb, bool bOnOff, out string strAlarm)
        {
            // With bOnOff false, index 5 stays zero. With bOnOff true, it becomes 0x12. The reply
            // is read and discarded, just as in SendFaTestModelCmd.
            byte[] byteSend = new byte[65];

            Array.Clear(byteSend, 0, byteSend.Length);
            byteSend[1] = 0xfa;
            byteSend[2] = 0x01;
            if (bOnOff)
                byteSend[5] = 0x12;  

            System.Threading.Thread.Sleep(100);
            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }
            System.Threading.Thread.Sleep(100);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 设置国别码
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="byteCode">设置码</param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        private bool SendStateCode(IntPtr intPtrUsb, byte byteCode, out string strAlarm)
        {
            // Runs two exchanges on the same buffer. First it sends the set command with byteCode
            // at index 5 and reads the acknowledgement. Then it sends the query 0xFA, 0x07, 0x01
            // and compares reply byte 6 with byteCode.
            strAlarm = string.Empty;

            byte[] byteSend = new byte[65];

            Array.Clear(byteSend, 0, byteSend.Length);
            byteSend[1] = 0xfa;
            byteSend[2] = 0x07;
            byteSend[3] = 0x02;
            byteSend[5] = byteCode;

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(100);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }


            // The buffer still holds the acknowledgement reply, so it is cleared before the query
            // command is built.
            Array.Clear(byteSend, 0, byteSend.Length);
            byteSend[1] = 0xfa;
            byteSend[2] = 0x07;
            byteSend[3] = 0x01;

            System.Threading.Thread.Sleep(100);
            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }
            System.Threading.Thread.Sleep(100);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            // Example: with byteCode 3, a reply with 3 at index 6 returns true. A reply with 5
            // there returns false and sets the fixed alarm text.
            if (byteCode != byteSend[6])
            {
                strAlarm = "写入国别码错误.";
                return false;
            }

            return true;
        }
        /// <summary>
        /// 读取国别码
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="strCode"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool GetStateCode(IntPtr intPtrUsb,out string strCode, out string strAlarm)
        {
            // Sends 0x12, 0x12 and converts reply byte 7 to decimal text. For example, 0x1A
            // becomes "26". strAlarm is assigned only by the helper calls, so its value is
            // whatever HidWriteFile or HidReadFile set.
            strCode = string.Empty;
            byte[] byteSend = new byte[65];

            byteSend[1] = 0x12;
            byteSend[2] = 0x12;

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(100);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            strCode = byteSend[7].ToString();
            return true;
        }

        /// <summary>
        /// Sends prefix sub-command 0x05, waits 120 ms and copies 12 reply bytes into byteSn.
        /// byteSn is allocated before any I/O, so it is non-null even when the method returns
        /// false.
        /// </summary>
        private bool GetPairId(IntPtr intPtrUsb, out byte[] byteSn, out string strAlarm)
        {
            strAlarm = string.Empty;
            byteSn = new byte[12];
            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x05;
            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(120);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            // Copies reply indices 7 through 18, which is 12 bytes, to byteSn indices 0 through
            // 11.
            System.Array.Copy(byteSend, 7, byteSn, 0, byteSn.Length);

            return true;
        }

        /// <summary>
        /// Maps a command word to an action. "RESET" goes to ResetOffBoard. Every other value
        /// becomes an RGB colour for TestKeyAlloyCoreBoardColor. Matching is exact and
        /// case-sensitive.
        /// </summary>
        public bool SendTestBoardCmd(IntPtr inputPtr, string strCmd, out string strAlarm)
        {
            strAlarm = string.Empty;

            byte rByte = 0;
            byte gByte = 0;
            byte bByte = 0;
            if (strCmd == "RESET")
            {
                if (ResetOffBoard(inputPtr, out strAlarm) == false)
                {
                    return false;
                }
                return true;
            }
            else
            {
                // The Chinese colour words give pure red, green, blue or full white (255, 255,
                // 255). The Chinese off word gives 0, 0, 0. Any text that matches no branch also
                // keeps the initial 0, 0, 0, so it sends the same command as the off word.
                if (strCmd == "红色")
                {
                    rByte = 255;
                    gByte = 0;
                    bByte = 0;
                }
                else if (strCmd == "绿色")
                {
                    rByte = 0;
                    gByte = 255;
                    bByte = 0;
                }
                else if (strCmd == "蓝色")
                {

                    rByte = 0;
                    gByte = 0;
                    bByte = 255;
                }
                else if (strCmd == "白色")
                {
                    rByte = 255;
                    gByte = 255;
                    bByte = 255;
                }
                else if (strCmd == "关灯")
                {
                    rByte = 0;
                    gByte = 0;
                    bByte = 0;
                }
                else if (strCmd == "WHITE")
                {
                    //210,255,255
                    rByte = 210;
                    gByte = 255;
                    bByte = 255;
                }

                if (TestKeyAlloyCoreBoardColor(inputPtr, rByte, gByte, bByte, out strAlarm) == false)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 让板子处于复位状态
        /// </summary>
        /// <param name="input"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        private bool ResetOffBoard(IntPtr input, out string strAlarm)
        {
            // Sends prefix sub-command 0x02 as a write only. No reply is read.
            strAlarm = string.Empty;

            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x02;
            if (contorlUseHander.HidWriteFile(input, byteSend, out strAlarm) == false)
            {

            }
            return true;
        }

        /// <summary>
        /// Writes prefix sub-command 0x06 with byteCmd at index 7 and a fixed 0x08 at index 8.
        /// Nothing is read back.
        /// </summary>
        public bool SendRfTestCmd(IntPtr input, byte byteCmd, out string strAlarm)
        {
            strAlarm = string.Empty;

            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x06;
            byteSend[7] = byteCmd;
            byteSend[8] = 0x08;
            

            if (contorlUseHander.HidWriteFile(input, byteSend, out strAlarm) == false)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 读取锂电池信息
        /// </summary>
        /// <param name="input"></param>
        /// <param name="byteBattery"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool GetBatterLevel(IntPtr input, out byte byteBattery, out string strAlarm)
        {
            // Sends prefix sub-command 0x10, waits 120 ms and returns reply byte 7 unchanged.
            // byteBattery stays 0 on any failure, which is also a value a successful read could
            // return.
            strAlarm = string.Empty;
            byteBattery = 0;
            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x10;

            if (contorlUseHander.HidWriteFile(input, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(120);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(input, byteSend, out strAlarm) == false)
            {
                return false;
            }

            byteBattery = byteSend[7];
            return true;
        }
        /// <summary>
        /// 写入SN
        /// </summary>
        /// <param name="strPid"></param>
        /// <param name="strVid"></param>
        /// <param name="resultByteArrafe"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool WriteUsbPairInfo(string strPid, string strVid, byte[] resultByteArrafe, out string strAlarm)
        {
            // Opens the device by PID and VID, writes the 12 bytes with sub-command 0x04 and
            // closes it. It mirrors GetUsbPairInfo, which reads the bytes back.
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;

            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }

            if (WriteUsbPairInfoByPtr(ptrUsb, resultByteArrafe, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当想将数据强制写入接收器时调用
        /// </summary>
        /// <param name="intPtrUsb"></param>
        /// <param name="byteSn"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        private bool WriteUsbPairInfoByPtr(IntPtr intPtrUsb, byte[] byteSn, out string strAlarm)
        {
            // The bytes in byteSn are placed at index 7 onward. byteSn must be non-null and at
            // most 58 bytes long (65 minus 7), or Array.Copy throws. A 12-byte array from
            // GetUsbPairInfo fills indices 7 to 18.
            strAlarm = string.Empty;

            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x04;

            System.Array.Copy(byteSn, 0, byteSend, 7, byteSn.Length);

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 获取SN
        /// </summary>
        /// <param name="strPid"></param>
        /// <param name="strVid"></param>
        /// <param name="resultByteArrafe"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool GetUsbPairInfo(string strPid, string strVid, out byte[] resultByteArrafe, out string strAlarm)
        {
            // Opens the device, reads the 12 pairing bytes through GetUsbPairInfoByPtr and closes
            // it. On a read failure the port is closed, and strAlarm keeps the read's message.
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;
            resultByteArrafe = null;

            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }

            if (GetUsbPairInfoByPtr(ptrUsb, out resultByteArrafe, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the same 0xFC, 0x05 query as GetPairId and takes the same 12 reply bytes from
        /// index 7. The 120 ms wait before the read also matches.
        /// </summary>
        private bool GetUsbPairInfoByPtr(IntPtr intPtrUsb, out byte[] byteSn, out string strAlarm)
        {
            strAlarm = string.Empty;
            byteSn = new byte[12];
            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x05;
            System.Array.Copy(byteSn, 0, byteSend, 7, byteSn.Length);

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(120);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Array.Copy(byteSend, 7, byteSn, 0, byteSn.Length);

            return true;
        }
        /// <summary>
        /// 设置复位指令
        /// </summary>
        /// <param name="strPid"></param>
        /// <param name="strVid"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool SetRestCmd(string strPid, string strVid, out string strAlarm)
        {
            // Opens the device, sends the ResetOffBoard command and closes it. The close result
            // decides the final return.
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;

            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }

            if (ResetOffBoard(ptrUsb, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }

            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 让对频器进入对频模式
        /// </summary>
        /// <param name="strPid"></param>
        /// <param name="strVid"></param>
        /// <param name="byteResult"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool WriteDgGotoPairModelByPidVid(string strPid, string strVid,out byte byteResult, out string strAlarm)
        {
            // Opens the device, sends sub-command 0x24 and returns reply byte 7 in byteResult,
            // then closes it. byteResult is 0 when any step fails before the read completes.
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;
            byteResult = 0;
            if (contorlUseHander.OpenUsbComponnet(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            if (WriteDgGotoPairModelByPtr(ptrUsb, out byteResult, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }
            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Waits only 50 ms before reading, which is shorter than the 120 ms used by the other
        /// prefix-family queries.
        /// </summary>
        private bool WriteDgGotoPairModelByPtr(IntPtr intPtrUsb, out byte byteResult,out string strAlarm)
        {
            strAlarm = string.Empty;
            byteResult = 0;
            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x24;

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            System.Threading.Thread.Sleep(50);
            Array.Clear(byteSend, 0, byteSend.Length);
            if (contorlUseHander.HidReadFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }
            byteResult = byteSend[7];
            return true;
        }

        /// <summary>
        /// Sends the same 0x24 command through HidWriteFileAnsy and reads nothing. The caller
        /// collects replies with GetPairByteArrage on a handle opened with OpenSyncUsbPort.
        /// </summary>
        public bool WriteSyncDgGotoPairModelByPtr(IntPtr intPtrUsb,  out string strAlarm)
        {
            strAlarm = string.Empty;
            byte[] byteSend = new byte[65];
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x24;

            if (contorlUseHander.HidWriteFileAnsy(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 获取对频结果信息
        /// </summary>
        /// <param name="strPid"></param>
        /// <param name="strVid"></param>
        /// <param name="strAlarm"></param>
        /// <returns></returns>
        public bool GetPairResuultInfoByPidVid(string strPid, string strVid,  out string strAlarm)
        {
            // Opens the device with OpenUsbComponnetAnsy instead of OpenUsbComponnet, then polls
            // for the pairing outcome for up to 30 seconds before closing. A false result can mean
            // the device reported failure, a timeout, or a failed write.
            strAlarm = string.Empty;
            IntPtr ptrUsb = IntPtr.Zero;
            if (contorlUseHander.OpenUsbComponnetAnsy(strPid, strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            if (GetPairResuultInfoByPtr(ptrUsb, out strAlarm) == false)
            {
                contorlUseHander.CloseHidPort(ptrUsb, out _);
                return false;
            }
            if (contorlUseHander.CloseHidPort(ptrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens with OpenUsbComponnetAnsy and returns the handle. That handle is the one expected
        /// by WriteSyncDgGotoPairModelByPtr and GetPairByteArrage, and it is released by
        /// CloseSyncUsbPort.
        /// </summary>
        public bool OpenSyncUsbPort(string strPid, string strVid, out IntPtr intPtrUsb, out string strAlarm)
        {
            strAlarm = string.Empty;
            intPtrUsb = IntPtr.Zero;
            if (contorlUseHander.OpenUsbComponnetAnsy(strPid, strVid, out intPtrUsb, out strAlarm) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes through the same helper call as CloseHidPort.
        /// </summary>
        public bool CloseSyncUsbPort(IntPtr intPtrUsb, out string strAlarm)
        {
            strAlarm = string.Empty;
            if (contorlUseHander.CloseHidPort(intPtrUsb, out strAlarm) == false)
            {
                return false;
            }
            intPtrUsb = IntPtr.Zero;
          return true;
        }
        /// <summary>
        /// Reads one report with HidReadFileAnsy into a new 65-byte array and leaves interpreting
        /// it to the caller.
        /// </summary>
        public bool GetPairByteArrage(IntPtr intPtrUsb, out byte[] byteArrage,out string strAlarm)
        {
            strAlarm = string.Empty;
            byteArrage = new byte[65];
            if (contorlUseHander.HidReadFileAnsy(intPtrUsb, byteArrage,out strAlarm) == false)
           {
           }
            return true;
        }
        
        /// <summary>
        /// Writes the 0x24 command, then keeps reading into the same buffer. Byte 7 equal to 0x03
        /// returns true, 0x04 returns false, and any other value waits 120 ms and reads again. When
        /// reads return at once, about 250 passes fit in the 30 seconds.
        /// </summary>
        private bool GetPairResuultInfoByPtr(IntPtr intPtrUsb, out string strAlarm)
        {
            strAlarm = string.Empty;
            byte[] byteSend = new byte[65];
            // The start time is taken before the write, so the write's own duration counts toward
            // the 30-second limit.
            DateTime dtNow = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(0, 0, 30);
            byteSend[1] = 0x48;
            byteSend[2] = 0x4D;
            byteSend[3] = 0x52;
            byteSend[4] = 0x44;
            byteSend[5] = 0xFC;
            byteSend[6] = 0x24;

          

            if (contorlUseHander.HidWriteFile(intPtrUsb, byteSend, out strAlarm) == false)
            {
                return false;
            }

            while (DateTime.Now - dtNow < timeSpan)
            {
                // The read's return value is not used, and each pass is decided by byte 7 alone.
                // On the first pass the buffer still holds the sent command, whose byte 7 is zero,
                // so it matches neither value.
                contorlUseHander.HidReadFileAnsy(intPtrUsb, byteSend, out strAlarm);
                if (byteSend[7] == 0x03)
                {
                    return true;
                }
                else if(byteSend[7] == 0x04)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(120);
            }
            // This is the timeout result. strAlarm then holds whatever the last read reported.
            return false;
        }
    }
}
