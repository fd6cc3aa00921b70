/*
 * Brings local resource packages up to the server's version. LoadResConfig downloads the server's
 * version description and lets the shared VersionManager compare it with the local one. It then
 * downloads each new and each changed package into the persistent data folder, records every
 * package that succeeded, and finally saves the server's resource id locally. All downloads go
 * through one blocking helper that returns null on any failure.
 */
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;
using MyVersionManager;

namespace GameResource
{
    /// <summary>
    /// 资源更新：下载新的资源版本信息，与本地比较，下载新增和改动的资源包并记下新版本
    /// </summary>
    public class Launcher : AppUtility.Singleton<Launcher>
    {
        /// <summary>
        /// One client is shared by all downloads. A request that takes more than ten seconds fails.
        /// </summary>
        private static readonly HttpClient m_http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// 按资源版本信息文件（path）更新资源
        /// </summary>
        public void LoadResConfig(string path)
        {
            byte[] text = Download(path);
            if (text == null)
            {
                return;
            }
            VersionAssets newAssets = VersionTools.StringToVersionAssets(System.Text.Encoding.UTF8.GetString(text));
            VersionManager versionMgr = VerManager.GetInstance().Manager;
            versionMgr.VersionCheck(newAssets);

            // Package paths are relative to the folder of the description file. For
            // "res/v3/ver.txt" the root is "res/v3", so a package path "/ui/main.pack" becomes
            // "res/v3/ui/main.pack". A path with no slash makes LastIndexOf return -1, and
            // Substring then throws.
            string root = path.Substring(0, path.LastIndexOf('/'));
            foreach (VersionAsset asset in versionMgr.VersionNewAdd())
            {
                if (DownloadAsset(root, asset))
                {
                    // Only packages that were written to disk are recorded: 0 marks a new package
                    // and 1 a changed one.
                    versionMgr.UpdateAssestsData(asset, 0);
                }
            }
            foreach (VersionAsset asset in versionMgr.VersionUpdate())
            {
                if (DownloadAsset(root, asset))
                {
                    versionMgr.UpdateAssestsData(asset, 1);
                }
            }

            // The resource id is saved after both loops have finished.
            VersionID versionID = VerManager.GetInstance().g_MyVersionId;
            versionID.ResId = newAssets.ResId;
            VerManager.GetInstance().WriteVersionId(versionID);
            Debug.Log("resource update to " + newAssets.ResId);
        }

        /// <summary>
        /// 下载一个资源包到本地资源目录
        /// </summary>
        bool DownloadAsset(string root, VersionAsset asset)
        {
            byte[] bytes = Download(root + asset.path);
            if (bytes == null)
            {
                return false;
            }
            // asset.path is appended directly, so it must begin with a separator to land inside
            // the data folder.
            string localPath = Application.persistentDataPath + asset.path;
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            File.WriteAllBytes(localPath, bytes);
            return true;
        }

        static byte[] Download(string url)
        {
            try
            {
                HttpResponseMessage response = m_http.GetAsync(url).Result;
                if (!response.IsSuccessStatusCode)
                {
                    Debug.LogError("download " + url + " failed: " + (int)response.StatusCode);
                    return null;
                }
                return response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception e)
            {
                // .Result wraps failures in AggregateException, so the inner exception's message
                // is logged when there is one.
                Debug.LogError("download " + url + " failed: " + (e.InnerException ?? e).Message);
                return null;
            }
        }
    }
}
