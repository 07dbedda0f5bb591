// The client's own Windows library, written for this project: message boxes.
using System.Windows.Forms;

namespace IxleVan.Common.EnterpriseLibrary.Windows
{
    /// <summary>
    /// 消息框
    /// </summary>
    public static class MessageProcess
    {
        /// <summary>
        /// 错误消息框
        /// </summary>
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 警告消息框
        /// </summary>
        public static void ShowWarning(string message)
        {
            MessageBox.Show(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
