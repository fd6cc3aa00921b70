/*
 * Holds the client's settings read from a name=value text file: ReadText turns the text into a
 * dictionary and the constructor hands it to BassStruct.parseData to fill the fields. A null
 * dictionary leaves every field at its default.
 */
using AppUtility;
using System.Collections.Generic;

namespace common
{
    /// <summary>
    /// 游戏配置：服务器地址、版本号、数据来源（Resources/Config/GameConfig.txt，每行 名字=值）
    /// </summary>
    public class ConfigData : BassStruct
    {
        public string version = string.Empty;       // 客户端版本号，登录时带给登录服务器
        public string CodeId;                       // 代码版本
        public string resourceVersion;              // 资源版本
        public string userServerIP;                 // 登录(账号)服务器
        public int userServerPort;
        public string LoginIP;                      // SDK 登录验证服务器 host:port
        public string gameServerIP;                 // 默认游戏服务器
        public int gameServerPort;
        public string chatServerIP;                 // 默认聊天服务器
        public int chatServerPort;
        public int isLocalData;                     // 1: 怪物表用场景里 common 上的数据  0: 用 monsterCsv 路径加载
        public string monsterCsv;                   // 怪物表路径

        public ConfigData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }

        /// <summary>
        /// 读 名字=值 格式的文本，空行和 # 开头的行不算
        /// </summary>
        public static Dictionary<string, object> ReadText(string text)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // Splitting on '\n' and trimming each line also strips the '\r' of CRLF files; only
            // the first '=' splits, so "a=b=c" gives name a and value "b=c", and a repeated name
            // keeps its last value. Values stay strings.
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                int index = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || index < 0)
                {
                    continue;
                }
                dic[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
            return dic;
        }
    }
}
