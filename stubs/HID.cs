// Stand-in for the USB HID driver and the devices plugged in (a wireless mouse and its receiver).
// No driver or device exists on these machines: each device is kept in memory and answers the
// report frames that UsbTool sends. The attached devices come from the environment variable
// HID_DEVICES, read at each open and list: entries "PID:VID,version,battery" split by ';', e.g.
// HID_DEVICES="5402:3710,V1.02,85;1002:484D,V2.01,100". Each report written and each reply read
// is logged to standard error as one line of hex.
using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// HID驱动及所连设备的替身
    /// </summary>
    static class HID
    {
        /// <summary>
        /// 一个设备的状态，进程内一直保留
        /// </summary>
        class Device
        {
            public string strName;
            public string strVersion;
            public byte byteBattery;
            public byte[] bytePairId = new byte[12];
            public byte[] byteLed = new byte[3];
            /// <summary>
            /// 等待读取的回复，没有时为null
            /// </summary>
            public byte[] byteReply;
        }

        static Dictionary<string, Device> devices = new Dictionary<string, Device>();
        static Dictionary<IntPtr, Device> handles = new Dictionary<IntPtr, Device>();
        static int intLastHandle = 0;

        /// <summary>
        /// 读取HID_DEVICES，按其顺序返回所连设备
        /// </summary>
        static List<Device> GetAttached()
        {
            List<Device> attached = new List<Device>();
            string strDevices = Environment.GetEnvironmentVariable("HID_DEVICES") ?? string.Empty;
            foreach (string strEntry in strDevices.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] strFields = strEntry.Split(',');
                string[] strIds = strFields[0].Split(':');
                ushort pid = Convert.ToUInt16(strIds[0].Trim(), 16);
                ushort vid = Convert.ToUInt16(strIds[1].Trim(), 16);
                string strName = GetName(pid, vid);
                Device device;
                if (devices.TryGetValue(strName, out device) == false)
                {
                    // 配对ID初始由PID和VID组成，每个设备各不相同
                    device = new Device();
                    device.strName = strName;
                    byte[] byteIds = { (byte)(pid >> 8), (byte)pid, (byte)(vid >> 8), (byte)vid };
                    for (int i = 0; i < device.bytePairId.Length; i++)
                    {
                        device.bytePairId[i] = byteIds[i % 4];
                    }
                    devices[strName] = device;
                }
                device.strVersion = strFields[1].Trim();
                device.byteBattery = Convert.ToByte(strFields[2].Trim());
                attached.Add(device);
            }
            return attached;
        }

        static string GetName(ushort pid, ushort vid)
        {
            return pid.ToString("X4") + ":" + vid.ToString("X4");
        }

        static Device FindAttached(ushort pid, ushort vid, out string strAlarm)
        {
            string strName = GetName(pid, vid);
            Device device = GetAttached().Find(d => d.strName == strName);
            strAlarm = device == null ? "USB device PID:VID " + strName + " is not attached" : string.Empty;
            return device;
        }

        static bool GetOpenDevice(IntPtr ptrUsb, out Device device, out string strAlarm)
        {
            strAlarm = string.Empty;
            if (handles.TryGetValue(ptrUsb, out device) == false)
            {
                strAlarm = "USB handle " + ptrUsb + " is not open";
                return false;
            }
            return true;
        }

        static void Log(Device device, string strWhat, byte[] byteReport)
        {
            Console.Error.WriteLine("HID " + device.strName + " " + strWhat + " " + BitConverter.ToString(byteReport));
        }

        public static bool OpenDevice(ushort vid, ushort pid, out IntPtr ptrUsb, out string strAlarm)
        {
            ptrUsb = IntPtr.Zero;
            Device device = FindAttached(pid, vid, out strAlarm);
            if (device == null)
            {
                return false;
            }
            ptrUsb = new IntPtr(++intLastHandle);
            handles[ptrUsb] = device;
            return true;
        }

        public static bool OpenDeviceAnsy(ushort vid, ushort pid, out IntPtr ptrUsb, out string strAlarm)
        {
            return OpenDevice(vid, pid, out ptrUsb, out strAlarm);
        }

        public static void CloseDevice(IntPtr ptrUsb)
        {
            handles.Remove(ptrUsb);
        }

        /// <summary>
        /// 设备接收一帧报告：48 4D 52 44 FC 开头，命令在[6]
        /// </summary>
        public static bool WriteFile(IntPtr ptrUsb, byte[] byteReport, out string strAlarm)
        {
            Device device;
            if (GetOpenDevice(ptrUsb, out device, out strAlarm) == false)
            {
                return false;
            }
            Log(device, "write", byteReport);
            if (byteReport.Length < 19 || byteReport[1] != 0x48 || byteReport[2] != 0x4D || byteReport[3] != 0x52
                || byteReport[4] != 0x44 || byteReport[5] != 0xFC)
            {
                return true;
            }

            byte[] byteReply = new byte[65];
            Array.Copy(byteReport, byteReply, 7);
            switch (byteReport[6])
            {
                case 0x05:
                    Array.Copy(device.bytePairId, 0, byteReply, 7, device.bytePairId.Length);
                    break;
                case 0x10:
                    byteReply[7] = device.byteBattery;
                    break;
                case 0x24:
                    // 对频：有另一个设备可配时取其配对ID，回复0x03，否则回复0x04
                    Device other = GetAttached().Find(d => d != device);
                    byteReply[7] = (byte)(other == null ? 0x04 : 0x03);
                    if (other != null)
                    {
                        Array.Copy(other.bytePairId, device.bytePairId, device.bytePairId.Length);
                    }
                    break;
                case 0x04:
                    Array.Copy(byteReport, 7, device.bytePairId, 0, device.bytePairId.Length);
                    byteReply = null;
                    break;
                case 0x11:
                    Array.Copy(byteReport, 7, device.byteLed, 0, device.byteLed.Length);
                    byteReply = null;
                    break;
                case 0x02:
                    Array.Clear(device.byteLed, 0, device.byteLed.Length);
                    byteReply = null;
                    break;
                default:
                    byteReply = null;
                    break;
            }
            device.byteReply = byteReply;
            return true;
        }

        public static bool ReadFile(IntPtr ptrUsb, byte[] byteBuffer, out string strAlarm)
        {
            Device device;
            if (GetOpenDevice(ptrUsb, out device, out strAlarm) == false)
            {
                return false;
            }
            if (device.byteReply == null)
            {
                strAlarm = "USB device " + device.strName + " has no reply to read";
                return false;
            }
            Log(device, "read", device.byteReply);
            Array.Copy(device.byteReply, byteBuffer, Math.Min(byteBuffer.Length, device.byteReply.Length));
            device.byteReply = null;
            return true;
        }

        public static bool WriteFileAnsy(IntPtr ptrUsb, byte[] byteReport, out string strAlarm)
        {
            return WriteFile(ptrUsb, byteReport, out strAlarm);
        }

        public static bool ReadFileAnsy(IntPtr ptrUsb, byte[] byteBuffer, out string strAlarm)
        {
            return ReadFile(ptrUsb, byteBuffer, out strAlarm);
        }

        public static bool SetFeature(IntPtr ptrUsb, byte[] byteReport, out string strAlarm)
        {
            return WriteFile(ptrUsb, byteReport, out strAlarm);
        }

        public static bool GetFeature(IntPtr ptrUsb, byte[] byteBuffer, out string strAlarm)
        {
            return ReadFile(ptrUsb, byteBuffer, out strAlarm);
        }

        public static bool SendOutReport(byte[] byteReport, IntPtr ptrUsb)
        {
            return WriteFile(ptrUsb, byteReport, out _);
        }

        public static bool GetInputReport(byte[] byteBuffer, IntPtr ptrUsb)
        {
            return ReadFile(ptrUsb, byteBuffer, out _);
        }

        public static bool GetUsbVersion(string strPid, string strVid, out string strVersion, out string strAlarm)
        {
            strVersion = string.Empty;
            Device device = FindAttached(Convert.ToUInt16(strPid, 16), Convert.ToUInt16(strVid, 16), out strAlarm);
            if (device == null)
            {
                return false;
            }
            strVersion = device.strVersion;
            return true;
        }

        public static bool GetHidDeviceList(ref List<string> usbList, out string strAlarm)
        {
            strAlarm = string.Empty;
            foreach (Device device in GetAttached())
            {
                usbList.Add(device.strName);
            }
            return true;
        }
    }
}
