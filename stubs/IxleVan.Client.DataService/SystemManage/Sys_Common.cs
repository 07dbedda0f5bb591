// Replacement for the remote data service's server, in process: the common service Sys_Common
// (system parameters from SYS_CONFIG_GLOBAL; pinyin initials and Wubi codes from Debian's Rime
// dictionaries /usr/share/rime-data/pinyin_simp.dict.yaml and wubi86.dict.yaml).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace IxleVan.Client.DataService.SystemManage
{
    /// <summary>
    /// 公共数据服务
    /// </summary>
    public class Sys_Common
    {
        #region 系统参数

        /// <summary>
        /// 系统参数表 SYS_CONFIG_GLOBAL 的全部行（SSXT、CSMC、CSZ）。type "1"；参数对所有机构和人员相同
        /// </summary>
        public DataSet Sys_Common_GetGlobalConfigDataByXml(string xml, string type)
        {
            return DataServiceDb.Answer(delegate
            {
                DataServiceDb.Request(xml);
                if (type != "1")
                {
                    return null;
                }
                return DataServiceDb.Query("SELECT SSXT, CSMC, CSZ FROM SYS_CONFIG_GLOBAL ORDER BY SSXT, CSMC");
            });
        }

        #endregion

        #region 拼音码、五笔码

        /// <summary>
        /// 字 → 拼音（取权重最高的读音）
        /// </summary>
        private static readonly Lazy<Dictionary<char, string>> pinyin = new Lazy<Dictionary<char, string>>(() => Load("/usr/share/rime-data/pinyin_simp.dict.yaml"));

        /// <summary>
        /// 字 → 五笔86编码
        /// </summary>
        private static readonly Lazy<Dictionary<char, string>> wubi = new Lazy<Dictionary<char, string>>(() => Load("/usr/share/rime-data/wubi86.dict.yaml"));

        /// <summary>
        /// 读 Rime 词典（"..." 之后每行 "字&lt;TAB&gt;编码&lt;TAB&gt;权重"），只取单字
        /// </summary>
        private static Dictionary<char, string> Load(string file)
        {
            Dictionary<char, string> codes = new Dictionary<char, string>();
            Dictionary<char, long> weights = new Dictionary<char, long>();
            bool body = false;
            foreach (string line in File.ReadLines(file))
            {
                if (!body)
                {
                    body = line == "...";
                    continue;
                }
                string[] fields = line.Split('\t');
                long weight = 0;
                if (fields.Length < 2 || fields[0].Length != 1 || fields[1].Length == 0 || (fields.Length > 2 && !long.TryParse(fields[2], out weight)))
                {
                    continue;
                }
                char c = fields[0][0];
                if (!codes.ContainsKey(c) || weight > weights[c])
                {
                    codes[c] = fields[1];
                    weights[c] = weight;
                }
            }
            return codes;
        }

        /// <summary>
        /// 每个汉字取编码首字母（大写），其他字符照原样
        /// </summary>
        private static string Initials(Dictionary<char, string> codes, string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in text ?? "")
            {
                string code;
                result.Append(codes.TryGetValue(c, out code) ? code[0] : c);
            }
            return result.ToString().ToUpper();
        }

        /// <summary>
        /// 拼音码：每个汉字的拼音首字母
        /// </summary>
        public string Sys_Common_GetPYM(string chineseText)
        {
            return Initials(pinyin.Value, chineseText);
        }

        /// <summary>
        /// 五笔码：每个汉字的五笔首字母
        /// </summary>
        public string Sys_Common_GetWBM(string chineseText)
        {
            return Initials(wubi.Value, chineseText);
        }

        #endregion
    }
}
