/*
 * Windows Forms window where an operator picks a mouse and a receiver by their "PID:VID" pair and
 * runs device actions on them through one shared UsbTool, showing PASS or FAIL and details. The
 * two combo box handlers copy the chosen ids into GlobalVariable static fields. Every button
 * handler reads those fields rather than the combo boxes, so the fields must be filled before the
 * first click. Handlers chain UsbTool calls with short-circuit ||, so the first failing call stops
 * the chain and its strAlarm is what gets shown. Actions that need only an open mouse handle go
 * through RunOnMouse, which opens the mouse, runs a delegate on the handle and closes it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Match
{
    /// <summary>
    /// 主窗口：选择鼠标和接收器，对频、写入配对ID、读取信息、板测和RF测试
    /// </summary>
    public partial class Pulsar2 : Form
    {
        /// <summary>
        /// One instance serves every handler, so all button actions go through the same UsbTool
        /// object.
        /// </summary>
        UsbTool usbTool = new UsbTool();

        /// <summary>
        /// 在已打开的USB句柄上执行的动作
        /// </summary>
        delegate bool UsbAction(IntPtr ptrUsb, out string strAlarm);

        public Pulsar2()
        {
            InitializeComponent();
            this.Text = GlobalVariable.ProgramName + GlobalVariable.ProgramVersion;

            // If strCodeArrage is empty, setting SelectedIndex to 0 below throws
            // ArgumentOutOfRangeException.
            PidInfoList pidInfoList = new PidInfoList();
            cmbMouse.Items.AddRange(pidInfoList.strCodeArrage);
            cmbReceiver.Items.AddRange(pidInfoList.strCodeArrage);
            // Moving from no selection (-1) to 0 raises SelectedIndexChanged, which fills the
            // GlobalVariable ids before any button can be clicked.
            cmbMouse.SelectedIndex = 0;
            cmbReceiver.SelectedIndex = 0;
            // Selecting an item here keeps SelectedItem non-null when btnBoardTest_Click reads it.
            cmbBoardCmd.SelectedIndex = 0;
        }

        /// <summary>
        /// 把"PID:VID"拆成PidVidInfo
        /// </summary>
        private PidVidInfo GetPidVidInfo(ComboBox cmbPidVid)
        {
            // "5402:3710" gives Pid "5402" and Vid "3710". Text after a second colon is ignored,
            // and an item with no colon throws IndexOutOfRangeException at strIds[1].
            string[] strIds = cmbPidVid.SelectedItem.ToString().Split(':');
            PidVidInfo pidVidInfo = new PidVidInfo();
            pidVidInfo.strPid = strIds[0];
            pidVidInfo.strVid = strIds[1];
            return pidVidInfo;
        }

        private void cmbMouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            PidVidInfo pidVidInfo = GetPidVidInfo(cmbMouse);
            // The mouse ids go to m_strPid/m_strVid, and the receiver ids go to the m_strGongle
            // fields; all handlers read the ids from there.
            GlobalVariable.m_strPid = pidVidInfo.strPid;
            GlobalVariable.m_strVid = pidVidInfo.strVid;
        }

        private void cmbReceiver_SelectedIndexChanged(object sender, EventArgs e)
        {
            PidVidInfo pidVidInfo = GetPidVidInfo(cmbReceiver);
            GlobalVariable.m_strGonglePid = pidVidInfo.strPid;
            GlobalVariable.m_strGongleVid = pidVidInfo.strVid;
        }

        /// <summary>
        /// 显示结果：PASS或FAIL，及返回的信息
        /// </summary>
        private void ShowResult(bool bPass, string strInfo)
        {
            lblResult.Text = bPass ? "PASS" : "FAIL";
            lblResult.BackColor = bPass ? Color.Lime : Color.Red;
            txtInfo.Text = strInfo;
        }

        /// <summary>
        /// 打开鼠标，执行动作后关闭
        /// </summary>
        private bool RunOnMouse(UsbAction usbAction, out string strAlarm)
        {
            IntPtr ptrUsb;
            if (usbTool.OpenUsbKeyBoard(GlobalVariable.m_strPid, GlobalVariable.m_strVid, out ptrUsb, out strAlarm) == false)
            {
                return false;
            }

            // If the action fails, the handle is still closed, but the close alarm is discarded so
            // that strAlarm keeps the action's own message.
            if (usbAction(ptrUsb, out strAlarm) == false)
            {
                usbTool.CloseHidPort(ptrUsb, out _);
                return false;
            }

            // On success the result and strAlarm come from closing the handle, so a failed close
            // turns a successful action into a failure.
            return usbTool.CloseHidPort(ptrUsb, out strAlarm);
        }

        /// <summary>
        /// 对频：接收器进入对频模式并等待结果
        /// </summary>
        private void btnPair_Click(object sender, EventArgs e)
        {
            string strAlarm;
            // Pairing uses only the receiver ids; the mouse selection plays no part.
            if (usbTool.GetPairResuultInfoByPidVid(GlobalVariable.m_strGonglePid, GlobalVariable.m_strGongleVid, out strAlarm) == false)
            {
                ShowResult(false, "对频失败 " + strAlarm);
                return;
            }
            ShowResult(true, "对频成功");
        }

        /// <summary>
        /// 把鼠标的配对ID强制写入接收器，再读回比对
        /// </summary>
        private void btnWritePairId_Click(object sender, EventArgs e)
        {
            string strAlarm;
            byte[] byteMouseId;
            byte[] byteReceiverId;
            // The order is: read the mouse ID, write it into the receiver, then read the receiver
            // back. Short-circuit || stops at the first failing call, and that call's strAlarm is
            // shown.
            if (usbTool.GetUsbPairInfo(GlobalVariable.m_strPid, GlobalVariable.m_strVid, out byteMouseId, out strAlarm) == false
                || usbTool.WriteUsbPairInfo(GlobalVariable.m_strGonglePid, GlobalVariable.m_strGongleVid, byteMouseId, out strAlarm) == false
                || usbTool.CheckUsbPairInfo(GlobalVariable.m_strGonglePid, GlobalVariable.m_strGongleVid, out byteReceiverId, out strAlarm) == false)
            {
                ShowResult(false, strAlarm);
                return;
            }

            // Both IDs are compared as hyphenated hex text, so they are equal only when they have
            // the same length and the same bytes. When they differ, FAIL is shown with both IDs.
            string strMouseId = BitConverter.ToString(byteMouseId);
            string strReceiverId = BitConverter.ToString(byteReceiverId);
            ShowResult(strMouseId == strReceiverId, "鼠标ID: " + strMouseId + "\r\n接收器ID: " + strReceiverId);
        }

        /// <summary>
        /// 读取鼠标和接收器的版本、配对ID，及鼠标电量
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            string strAlarm;
            string strMouseVersion;
            string strReceiverVersion;
            byte[] byteMouseId;
            byte[] byteReceiverId;
            byte byteBattery = 0;
            if (usbTool.GetUsbVersion(GlobalVariable.m_strPid, GlobalVariable.m_strVid, out strMouseVersion, out strAlarm) == false
                || usbTool.GetUsbVersion(GlobalVariable.m_strGonglePid, GlobalVariable.m_strGongleVid, out strReceiverVersion, out strAlarm) == false
                || usbTool.GetUsbPairInfo(GlobalVariable.m_strPid, GlobalVariable.m_strVid, out byteMouseId, out strAlarm) == false
                || usbTool.GetUsbPairInfo(GlobalVariable.m_strGonglePid, GlobalVariable.m_strGongleVid, out byteReceiverId, out strAlarm) == false
                || RunOnMouse((IntPtr ptrUsb, out string strError) => usbTool.GetBatterLevel(ptrUsb, out byteBattery, out strError), out strAlarm) == false)
            {
                ShowResult(false, strAlarm);
                return;
            }

            ShowResult(true, "鼠标版本: " + strMouseVersion + "\r\n接收器版本: " + strReceiverVersion
                + "\r\n鼠标ID: " + BitConverter.ToString(byteMouseId) + "\r\n接收器ID: " + BitConverter.ToString(byteReceiverId)
                + "\r\n鼠标电量: " + byteBattery);
        }

        /// <summary>
        /// 板测：向鼠标发送所选命令
        /// </summary>
        private void btnBoardTest_Click(object sender, EventArgs e)
        {
            // The item's display text, such as "红色" or "RESET", is passed to SendTestBoardCmd as
            // it is.
            string strCmd = cmbBoardCmd.SelectedItem.ToString();
            string strAlarm;
            if (RunOnMouse((IntPtr ptrUsb, out string strError) => usbTool.SendTestBoardCmd(ptrUsb, strCmd, out strError), out strAlarm) == false)
            {
                ShowResult(false, strAlarm);
                return;
            }
            ShowResult(true, "板测命令已发送: " + strCmd);
        }

        /// <summary>
        /// RF测试：向鼠标发送所选的值
        /// </summary>
        private void btnRfTest_Click(object sender, EventArgs e)
        {
            // numRfValue allows 0 to 255 with no decimal places, so the cast always fits in a
            // byte; for example, 200 gives 0xC8.
            byte byteValue = (byte)numRfValue.Value;
            string strAlarm;
            if (RunOnMouse((IntPtr ptrUsb, out string strError) => usbTool.SendRfTestCmd(ptrUsb, byteValue, out strError), out strAlarm) == false)
            {
                ShowResult(false, strAlarm);
                return;
            }
            ShowResult(true, "RF测试已发送: " + byteValue);
        }
    }
}
