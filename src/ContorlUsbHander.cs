/*
 * Wraps HID device operations so each reports its outcome as a bool plus a message in strAlarm
 * instead of throwing. These operations are opening a device, feature, file and report transfers,
 * version and device-list queries, and closing. Each method sets its out values to empty defaults
 * first, delegates to a matching HID call, and turns any caught exception into alarm text with the
 * exception details appended. Callers open a device to get usbPtr, pass that handle to the
 * transfer methods, and finally hand it to CloseHidPort. The class keeps no state of its own, so
 * the handle belongs entirely to the caller.
 */
using System;
using System.Collections.Generic;

namespace Match
{
    class ContorlUsbHander
    {
        public bool OpenUsbComponnet(string strPid, string strVide, out IntPtr usbPtr, out string strAlarm)
        {
            // Out values are set before the try so a caller still gets a zero handle and empty
            // text when hex parsing throws, for example on "G1" (FormatException) or "1FFFF"
            // (OverflowException).
            usbPtr = IntPtr.Zero;
            strAlarm = string.Empty;
            try
            {
                // The ids are parsed as base-16 text, so "0A1B" becomes 2587. The parameter order
                // is pid then vid, but HID.OpenDevice receives vid first.
                ushort pid = Convert.ToUInt16(strPid, 16);
                ushort vid = Convert.ToUInt16(strVide, 16);
                // On failure strAlarm holds whatever message HID.OpenDevice set.
                if (!HID.OpenDevice(vid, pid, out usbPtr, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Open USB device failed" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same parsing and error handling as OpenUsbComponnet, but the open goes through
        /// HID.OpenDeviceAnsy.
        /// </summary>
        public bool OpenUsbComponnetAnsy(string strPid, string strVide, out IntPtr usbPtr, out string strAlarm)
        {
            usbPtr = IntPtr.Zero;
            strAlarm = string.Empty;
            try
            {
                ushort pid = Convert.ToUInt16(strPid, 16);
                ushort vid = Convert.ToUInt16(strVide, 16);
                if (!HID.OpenDeviceAnsy(vid, pid, out usbPtr, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Open USB device failed。" + ex.ToString();
                return false;
            }
        }


        /// <summary>
        /// The caller supplies the handle from an earlier open along with the byte buffer, and both
        /// pass through unchanged.
        /// </summary>
        public bool HidSetFeature(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.SetFeature(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Send data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// The buffer is handed to HID.GetFeature as is, so its size and contents are the caller's
        /// responsibility.
        /// </summary>
        public bool HidGetFeature(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.GetFeature(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        public bool CloseHidPort(IntPtr usbPtr, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                // Success is reported whenever this call completes without throwing. Nothing it
                // might return is examined.
                HID.CloseDevice(usbPtr);
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Close usb port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Unlike the open methods, the pid and vid strings are forwarded unparsed, so any format
        /// rules are left to HID.GetUsbVersion.
        /// </summary>
        public bool HidGetUsbVersion(string strPid,string strVid, out string strVer, out string strAlarm)
        {
            strAlarm = string.Empty;
            strVer = string.Empty;
            try
            {
                if (!HID.GetUsbVersion(strPid, strVid,out strVer,out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get usb version failed!" + ex.ToString();
                return false;
            }
        }

        public bool HidGetUsbList(out List<string> usbList,out string strAlarm)
        {
            strAlarm = string.Empty;
            // The list is created before the try, so callers always get a non-null list, even
            // after an exception. It goes by ref, so HID.GetHidDeviceList may fill or replace it.
            usbList = new List<string>();
            try
            {
                if (!HID.GetHidDeviceList(ref usbList, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// This is a plain pass-through to HID.WriteFile. The message on failure comes from that
        /// call unless an exception occurs.
        /// </summary>
        public bool HidWriteFile(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.WriteFile(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Send data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// This mirrors HidWriteFile for reading into the caller's buffer through HID.ReadFile.
        /// </summary>
        public bool HidReadFile(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.ReadFile(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get data by USB port failed!" + ex.ToString();
                return false;
            }
        }


        /// <summary>
        /// Same shape as HidWriteFile, routed to HID.WriteFileAnsy. Only the returned bool tells
        /// the caller the outcome.
        /// </summary>
        public bool HidWriteFileAnsy(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.WriteFileAnsy(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Send data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same shape as HidReadFile, routed to HID.ReadFileAnsy.
        /// </summary>
        public bool HidReadFileAnsy(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                if (!HID.ReadFileAnsy(usbPtr, byteSendArrange, out strAlarm))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 通过USB/HID口发送指令
        /// </summary>
        /// <param name="byteSendArrange">待发送指令</param>
        public bool SendOutReport(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                // HID.SendOutReport takes the buffer before the handle and returns no message, so
                // the wrapper supplies its own alarm text on a false result.
                if (!HID.SendOutReport(byteSendArrange, usbPtr))
                {
                    strAlarm = "Send data by USB port failed!";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Send data by USB port failed!" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 通过USB/HID口获取该指令
        /// </summary>
        /// <param name="byteSendArrange">返回指令</param>
        public bool GetInputReport(IntPtr usbPtr, byte[] byteSendArrange, out string strAlarm)
        {
            strAlarm = string.Empty;
            try
            {
                // As in SendOutReport, the buffer comes first and the fixed alarm text is set
                // here, because this HID call provides no message.
                if (!HID.GetInputReport(byteSendArrange, usbPtr))
                {
                    strAlarm = "Get data by USB port failed!";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                strAlarm = "Get data by USB port failed!" + ex.ToString();
                return false;
            }
        }
    }
}
