// The client's own offline-store library, written for this project: the user's isolated storage
// ("独立存储区") of this assembly, one file per name, shared by every process of the same user.
using System.Data;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;

namespace IxleVan.Common.EnterpriseLibrary.Offline
{
    /// <summary>
    /// 离线数据：文本与XML(带架构)保存在用户的独立存储区
    /// </summary>
    public static class OfflineHelper
    {
        #region 文本
        /// <summary>
        /// 读取名为name的文本，没有时返回""
        /// </summary>
        public static string ReadDataFromTxt(string name)
        {
            // Each call opens and disposes the store for this user and assembly. The name gets
            // .txt appended, so callers pass names without an extension.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (!store.FileExists(name + ".txt"))
                {
                    // A missing file gives "" rather than null, so callers can't tell it apart
                    // from an empty file.
                    return "";
                }
                using (StreamReader reader = new StreamReader(store.OpenFile(name + ".txt", FileMode.Open, FileAccess.Read), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// 以name保存文本value(覆盖)
        /// </summary>
        public static void WriteDataToTxt(string value, string name)
        {
            // FileMode.Create truncates an existing file, and new UTF8Encoding(false) writes no
            // byte-order mark.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (StreamWriter writer = new StreamWriter(store.OpenFile(name + ".txt", FileMode.Create, FileAccess.Write), new UTF8Encoding(false)))
            {
                writer.Write(value);
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// 读取名为name的数据集，没有时返回null
        /// </summary>
        public static DataSet ReadDataFromXML(string name)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (!store.FileExists(name + ".xml"))
                {
                    // The existence check and the read use separate store handles. A missing file
                    // gives null, and an existing one gives a new DataSet filled by the overload
                    // below.
                    return null;
                }
            }
            DataSet ds = new DataSet();
            ReadDataFromXML(ds, name);
            return ds;
        }

        /// <summary>
        /// 把名为name的数据读入ds，没有时ds不变
        /// </summary>
        public static void ReadDataFromXML(DataSet ds, string name)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (store.FileExists(name + ".xml"))
                {
                    using (Stream stream = store.OpenFile(name + ".xml", FileMode.Open, FileAccess.Read))
                    {
                        // ReadSchema uses the inline schema that WriteDataToXML writes, so column
                        // types come back as saved instead of as inferred strings.
                        ds.ReadXml(stream, XmlReadMode.ReadSchema);
                    }
                }
            }
        }

        /// <summary>
        /// 以name保存数据集(带架构，覆盖)
        /// </summary>
        public static void WriteDataToXML(DataSet ds, string name)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (Stream stream = store.OpenFile(name + ".xml", FileMode.Create, FileAccess.Write))
            {
                // WriteSchema stores the schema inline, which the ReadSchema read above needs to
                // rebuild the tables with their types.
                ds.WriteXml(stream, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// 以name保存数据表(放进一个数据集保存，无表名的表也可以)
        /// </summary>
        public static void WriteDataToXML(DataTable dt, string name)
        {
            DataSet ds = new DataSet();
            // A copy is added because a DataTable can belong to only one DataSet, and adding dt
            // itself fails when it already belongs to another. A copy with an empty TableName gets
            // a default name when it is added.
            ds.Tables.Add(dt.Copy());
            WriteDataToXML(ds, name);
        }
        #endregion
    }
}
