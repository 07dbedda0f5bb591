using System;
using System.Data;
using System.Linq;
using IxleVan.Client.BLL;
using Xunit;

namespace Tests.ClientBLL
{
    /// <summary>
    /// What the host program puts in the "system" cache before the data-service jobs run.
    /// </summary>
    public static class DataServiceSession
    {
        /// <summary>Sets the mode: "1" reads the session from the offline store, "0" from the cache.</summary>
        public static void Mode(string isInvokeOtherDll)
        {
            GetSysCacheItem.SetCacheData("var.IxleVan.AppConfig.IsInvokeOtherDll", isInvokeOtherDll);
            GetSysCacheItem.SetCacheData("var.IxleVan.Offline", false);
        }

        /// <summary>Cache mode with the given operator as the logged-in user.</summary>
        public static void User(string rybm, string jgbm)
        {
            Mode("0");
            DataSet user = new DataSet();
            DataTable table = user.Tables.Add();
            table.Columns.Add("RYBM");
            table.Columns.Add("JGBM");
            table.Rows.Add(rybm, jgbm);
            GetSysCacheItem.SetCacheData(GetSysCacheItem.DN_CALRORA_SYS_CZRY, user);
        }

        /// <summary>Runs the job on the UI thread, closing message boxes; none may appear.</summary>
        public static T Quiet<T>(Func<T> job)
        {
            T result = default(T);
            Assert.Empty(MessageBoxes.Closing(() => result = job()));
            return result;
        }

        /// <summary>The values of one column, in row order.</summary>
        public static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }
    }
}
