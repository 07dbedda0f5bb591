// The client's own network library, written for this project.
using System.Net;
using System.Net.Sockets;

namespace IxleVan.Common.EnterpriseLibrary.Net
{
    /// <summary>
    /// 网络信息与WebService连通检查
    /// </summary>
    public static class NetHelper
    {
        /// <summary>
        /// 本机的IPv4地址
        /// </summary>
        public static string IPAddress()
        {
            // Returns the first IPv4 address in the order DNS gives for the host name.
            foreach (System.Net.IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address.ToString();
                }
            }
            // No IPv4 address, e.g. on an IPv6-only host, gives "".
            return "";
        }

        /// <summary>
        /// 本机名
        /// </summary>
        public static string HostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// URL能否通过HTTP访问(user不为空时带上用户名和密码)；URL为空或访问失败时返回false
        /// </summary>
        public static bool CheckReplicationUrl(string url, string user, string password)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // Timeout is in milliseconds, so the request gets 10 seconds.
                request.Timeout = 10000;
                if (!string.IsNullOrEmpty(user))
                {
                    request.Credentials = new NetworkCredential(user, password);
                }
                // Any response counts as reachable. HttpWebRequest throws WebException for error
                // status codes such as 404, so those end in the catch.
                using (WebResponse response = request.GetResponse())
                {
                    return true;
                }
            }
            catch
            {
                // Null or malformed URLs, timeouts and network errors all return false.
                return false;
            }
        }
    }
}
