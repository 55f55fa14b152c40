/*
 * End-to-end tests of the Pulsar2 window. Each button runs through UsbTool and ContorlUsbHander
 * down to the HID stub, and the attached devices are chosen through the HID_DEVICES environment
 * variable. Helpers find controls by name, click a button and return the lblResult text plus the
 * txtInfo text. ClickAndLog also captures the stub's hex report log from standard error. The stub
 * keeps each device's pair ID in static memory for the whole process, so a change made by one test
 * is still there in later tests. For this reason, ReadPairId reads IDs live rather than
 * hard-coding them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Match.Tests
{
    /// <summary>
    /// 主窗口各项功能的测试：经 UsbTool、ContorlUsbHander 到 HID 替身
    /// </summary>
    public class Pulsar2Tests
    {
        // strCodeArrage: 0 "5402:3710", 1 "5403:3710", 2 "5404:3710", 3 "1002:484D", 4 "3410:3710"
        const string MouseAndReceiver = "5402:3710,V1.02,85;1002:484D,V2.01,100";

        static Pulsar2 OpenWindow(string strDevices, int intMouse, int intReceiver)
        {
            // The stub reads this variable at every open and every device list, so a test can
            // change the attached devices while its window is open.
            Environment.SetEnvironmentVariable("HID_DEVICES", strDevices);
            Pulsar2 window = new Pulsar2();
            // PerformClick only clicks a button that is shown
            window.Show();
            // Setting these indexes runs the window's handlers, which write the chosen ids into
            // GlobalVariable; the const comment maps each index to its ids.
            Find<ComboBox>(window, "cmbMouse").SelectedIndex = intMouse;
            Find<ComboBox>(window, "cmbReceiver").SelectedIndex = intReceiver;
            return window;
        }

        static T Find<T>(Form window, string strName) where T : Control
        {
            // Searches nested controls too; [0] throws if no control has that name.
            return (T)window.Controls.Find(strName, true)[0];
        }

        /// <summary>
        /// 点击按钮，返回窗口显示的结果和信息
        /// </summary>
        static string Click(Form window, string strButton)
        {
            Find<Button>(window, strButton).PerformClick();
            // Gives, for example, "PASS 对频成功", so tests check the prefix with StartsWith.
            return Find<Label>(window, "lblResult").Text + " " + Find<TextBox>(window, "txtInfo").Text;
        }

        /// <summary>
        /// 点击按钮，返回设备收到的报告（替身写到标准错误的内容）
        /// </summary>
        static string ClickAndLog(Form window, string strButton, out string strShown)
        {
            TextWriter stdErr = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                strShown = Click(window, strButton);
            }
            finally
            {
                // Restored in finally so that a throwing click does not leave standard error
                // redirected for later tests.
                Console.SetError(stdErr);
            }
            return log.ToString();
        }

        static string ReadPairId(string strPid, string strVid)
        {
            byte[] byteId;
            string strAlarm;
            // strAlarm is passed as the assertion message, so a failed read reports the device's
            // alarm.
            Assert.True(new UsbTool().GetUsbPairInfo(strPid, strVid, out byteId, out strAlarm), strAlarm);
            return BitConverter.ToString(byteId);
        }

        [Fact]
        public void TitleIsProgramNameAndVersion()
        {
            // The title is set in the constructor, so the window does not need to be shown.
            using (Pulsar2 window = new Pulsar2())
            {
                Assert.Equal(GlobalVariable.ProgramName + GlobalVariable.ProgramVersion, window.Text);
            }
        }

        [Fact]
        public void ChoosingDevicesSetsTheirIds()
        {
            // Index 1 is "5403:3710" and index 3 is "1002:484D". Selecting only stores the ids and
            // opens no device, so 5403 need not be attached.
            using (OpenWindow(MouseAndReceiver, 1, 3))
            {
                Assert.Equal("5403", GlobalVariable.m_strPid);
                Assert.Equal("3710", GlobalVariable.m_strVid);
                Assert.Equal("1002", GlobalVariable.m_strGonglePid);
                Assert.Equal("484D", GlobalVariable.m_strGongleVid);
            }
        }

        [Fact]
        public void PairGivesTheReceiverTheMouseId()
        {
            // The stub builds each initial pair ID from the device's own PID and VID bytes, so
            // 5403 and 5404 start with different IDs. Pairing copies the other attached device's
            // ID into the receiver.
            using (Pulsar2 window = OpenWindow("5403:3710,V1.00,50;5404:3710,V1.00,100", 1, 2))
            {
                Assert.NotEqual(ReadPairId("5403", "3710"), ReadPairId("5404", "3710"));
                Assert.StartsWith("PASS", Click(window, "btnPair"));
                Assert.Equal(ReadPairId("5403", "3710"), ReadPairId("5404", "3710"));
            }
        }

        [Fact]
        public void PairFailsWithoutReceiverOrSecondDevice()
        {
            // Only the mouse is attached while the receiver 1002:484D is chosen, so opening the
            // receiver fails and the stub's alarm names its ids.
            using (Pulsar2 window = OpenWindow("5402:3710,V1.02,85", 0, 3))
            {
                string strShown = Click(window, "btnPair");
                Assert.StartsWith("FAIL", strShown);
                Assert.Contains("1002:484D", strShown);
                // 窗口仍可使用
                Assert.StartsWith("PASS", Click(window, "btnBoardTest"));

                // Now only the receiver is attached. It opens, but there is no second device to
                // pair with, so pairing still fails.
                Environment.SetEnvironmentVariable("HID_DEVICES", "1002:484D,V2.01,100");
                Assert.StartsWith("FAIL", Click(window, "btnPair"));
            }
        }

        [Fact]
        public void WritePairIdCopiesTheMouseIdIntoTheReceiver()
        {
            using (Pulsar2 window = OpenWindow(MouseAndReceiver, 0, 3))
            {
                string strShown = Click(window, "btnWritePairId");
                string strMouseId = ReadPairId("5402", "3710");
                Assert.StartsWith("PASS", strShown);
                Assert.Contains(strMouseId, strShown);
                // After the write, the receiver holds the mouse's ID and the window shows it.
                Assert.Equal(strMouseId, ReadPairId("1002", "484D"));
            }
        }

        [Fact]
        public void ReadShowsVersionsIdsAndBattery()
        {
            using (Pulsar2 window = OpenWindow(MouseAndReceiver, 0, 3))
            {
                string strShown = Click(window, "btnRead");
                Assert.StartsWith("PASS", strShown);
                Assert.Contains("V1.02", strShown);
                Assert.Contains("V2.01", strShown);
                // The receiver's ID is read live because earlier tests may have written into it;
                // the battery value 85 comes from the mouse entry in MouseAndReceiver.
                Assert.Contains(ReadPairId("1002", "484D"), strShown);
                Assert.Contains("鼠标电量: 85", strShown);
            }
        }

        [Fact]
        public void BoardTestSendsTheColourToTheMouse()
        {
            using (Pulsar2 window = OpenWindow(MouseAndReceiver, 0, 3))
            {
                Find<ComboBox>(window, "cmbBoardCmd").SelectedItem = "蓝色";
                string strShown;
                string strLog = ClickAndLog(window, "btnBoardTest", out strShown);
                Assert.StartsWith("PASS", strShown);
                // The expected log has the report header, then command byte 0x11 at index 6, then
                // the three bytes the stub stores as the mouse's LED value.
                Assert.Contains("5402:3710 write 00-48-4D-52-44-FC-11-00-00-FF", strLog);
            }
        }

        [Fact]
        public void RfTestSendsTheValueToTheMouse()
        {
            using (Pulsar2 window = OpenWindow(MouseAndReceiver, 0, 3))
            {
                Find<NumericUpDown>(window, "numRfValue").Value = 200;
                string strShown;
                string strLog = ClickAndLog(window, "btnRfTest", out strShown);
                Assert.StartsWith("PASS", strShown);
                // 200 appears as C8 right after command byte 06 in the report written to the
                // mouse.
                Assert.Contains("5402:3710 write 00-48-4D-52-44-FC-06-C8-08", strLog);
            }
        }

        [Fact]
        public void OpenRejectsIdsThatAreNotHex()
        {
            IntPtr ptrUsb;
            string strAlarm;
            // "54G2" is not hex; the open must report failure through its return value and alarm
            // rather than throw, and must leave the handle at zero.
            Assert.False(new ContorlUsbHander().OpenUsbComponnet("54G2", "3710", out ptrUsb, out strAlarm));
            Assert.Equal(IntPtr.Zero, ptrUsb);
            Assert.StartsWith("Open USB device failed", strAlarm);
        }
    }
}
