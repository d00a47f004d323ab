/*
 * Fetches update details from the URL in the versionApiUrl setting and keeps the latest version,
 * release notes and download link in static fields. Refresh downloads the response, parses it with
 * the small flat parser and copies three keys. Network errors and missing keys are shown on the
 * status strip instead of being thrown, so any field not yet assigned keeps its old value.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using TypePal.Services.View;

namespace TypePal.Services.API
{
    internal class Version
    {
        // 版本信息变量
        public static string LastVersion = "";
        public static string Content = "";
        public static string DownloadUrl = "";

        /// <summary>
        /// After a WebException this yields an empty string. Parsed, that gives an empty
        /// dictionary, so Refresh's first key lookup fails and its catch reports it.
        /// </summary>
        internal static string FetchJsonFromUrl(string url)
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    // 设置编码（如果需要）
                    webClient.Encoding = System.Text.Encoding.UTF8;

                    // 直接下载并返回字符串内容
                    return webClient.DownloadString(url);
                }
            }
            catch (WebException e)
            {
                // 处理可能的异常，如网络错误
                StatusStrip.Show("失败：" + e.Message);
            }

            return string.Empty;
        }
        /// <summary>
        /// Handles only a flat object of string values. The text is cut at every comma, then each
        /// piece at its first colon, so {"a":"1","b":"x:y"} gives a=1 and b=x:y. A later duplicate
        /// key wins, and a piece without a colon is dropped.
        /// </summary>
        internal static Dictionary<string, string> ParseJson(string json)
        {
            var result = new Dictionary<string, string>();

            // 预处理JSON字符串，去除外层的{}以及进行URL解码等
            json = json.Trim().Trim('{', '}');
            json = json.Replace("\\/", "/"); // 解码斜杠

            // 分割键值对
            var pairs = json.Split(new[] { ',' });
            foreach (var pair in pairs)
            {
                var keyValue = pair.Split(new[] { ':' }, 2); // 最多分割成2部分，因为值中可能包含冒号
                if (keyValue.Length == 2)
                {
                    var key = keyValue[0].Trim().Trim('"');
                    var value = keyValue[1].Trim().Trim('"');

                    result[key] = value;
                }
            }

            return result;
        }

        public static void Refresh()
        {
            string url = Config.Get("versionApiUrl"); // 面板版本检测接口，见 Config

            try
            {
                string json = FetchJsonFromUrl(url);
                var data = Version.ParseJson(json);
                // 如果还要解码Content字段
                Version.LastVersion = data["last_version"];
                Version.Content = System.Text.RegularExpressions.Regex.Unescape(data["content"]);
                Version.DownloadUrl = data["download_url"];
            }
            catch (System.Exception)
            {
                StatusStrip.Show("失败：数据结构不完整");
            }
        }
    }
}
