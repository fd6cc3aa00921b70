/*
 * Static helpers for resource versioning. They convert version JSON to and from VersionAssets and
 * VersionID, look up a package in a local list by packageName, and hash a file with MD5.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using JsonApp;

namespace MyVersionManager
{
    /// <summary>
    /// 版本工具：文件哈希、版本信息与 JSON 互转、资源比较
    /// </summary>
    public class VersionTools
    {
        /// <summary>
        /// 文件内容的 MD5（小写十六进制）
        /// </summary>
        public static string GetMD5Hash(string filePath)
        {
            using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (MD5 md5 = MD5.Create())
            {
                // The whole stream is hashed. Each of the 16 hash bytes becomes two lowercase hex
                // digits below, giving a 32-character string.
                byte[] hash = md5.ComputeHash(file);
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    builder.Append(hash[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// JSON 文本转成资源版本信息
        /// </summary>
        public static VersionAssets StringToVersionAssets(string data)
        {
            // If the JSON is not an object, the as cast yields null and the constructor receives
            // null.
            return new VersionAssets(JsonEx.Deserialize(data) as Dictionary<string, object>);
        }

        /// <summary>
        /// JSON 文本转成版本号
        /// </summary>
        public static VersionID StringToVersionID(string data)
        {
            return new VersionID(JsonEx.Deserialize(data) as Dictionary<string, object>);
        }

        /// <summary>
        /// 版本号转成 JSON 文本
        /// </summary>
        public static string VersionIDToString(VersionID versionID)
        {
            return JsonEx.Serialize(versionID.structToDic());
        }

        /// <summary>
        /// 本地资源中是否有这个资源包
        /// </summary>
        public static bool IsExit(VersionAsset asset, VersionAssets assets)
        {
            // Checks presence only; the hash is not compared.
            return Find(asset, assets) != null;
        }

        /// <summary>
        /// 本地的这个资源包是否与新的相同（哈希一致，不用更新）
        /// </summary>
        public static bool IsChange(VersionAsset asset, VersionAssets assets)
        {
            VersionAsset local = Find(asset, assets);
            // Returns true when a local copy exists with the same Hash. A missing package or a
            // different hash both give false.
            return local != null && local.Hash == asset.Hash;
        }

        static VersionAsset Find(VersionAsset asset, VersionAssets assets)
        {
            // Linear scan. If several entries share a packageName, the first one wins.
            for (int i = 0; i < assets.versionAssetList.Count; i++)
            {
                if (assets.versionAssetList[i].packageName == asset.packageName)
                {
                    return assets.versionAssetList[i];
                }
            }
            return null;
        }
    }
}
