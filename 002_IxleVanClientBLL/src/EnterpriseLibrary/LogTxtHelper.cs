// The client's own text-log library, written for this project.
using System;
using System.IO;
using System.Text;

namespace IxleVan.Common.EnterpriseLibrary.Log
{
    /// <summary>
    /// 本地文本日志
    /// </summary>
    public class LogTxtHelper
    {
        private readonly string filePath;

        /// <summary>
        /// 日志文件路径
        /// </summary>
        public LogTxtHelper(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// 追加一行带时间的日志，文件不存在时创建；写不进时不抛出异常
        /// </summary>
        public void WriteTxtLog(string message)
        {
            try
            {
                File.AppendAllText(filePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine, Encoding.UTF8);
            }
            catch { }
        }
    }
}
