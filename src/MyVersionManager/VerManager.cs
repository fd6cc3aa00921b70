/*
 * Owns the local version state kept under the persistent data folder: the version id in
 * version.txt, and a VersionManager holding the local resource version data. Without version.txt,
 * the ids come from the game config, with "0" used for a missing value. Launcher reads Manager for
 * the comparison and calls WriteVersionId once an update finishes. From then on, version.txt takes
 * precedence over the config.
 */
using System.IO;
using UnityEngine;
using common;

namespace MyVersionManager
{
    /// <summary>
    /// 本机版本管理：本地版本号、本地资源版本信息
    /// </summary>
    public class VerManager : AppUtility.Singleton<VerManager>
    {
        private VersionManager m_versionMgr;

        public VerManager()
        {
            // The config folder is created up front, so later writes to version.txt have a
            // directory to go into.
            Directory.CreateDirectory(ConfigPath);
            m_versionMgr = new VersionManager();
        }

        /// <summary>
        /// 版本文件存放目录
        /// </summary>
        public static string ConfigPath
        {
            get { return Application.persistentDataPath + "/ResourceConfig"; }
        }

        /// <summary>
        /// 本机的版本号：有本地版本文件时读它，否则用游戏配置里的版本
        /// </summary>
        public VersionID g_MyVersionId
        {
            get
            {
                // The file is read on every access. Once version.txt exists, the config values are
                // no longer consulted.
                if (File.Exists(ConfigPath + "/version.txt"))
                {
                    return VersionTools.StringToVersionID(File.ReadAllText(ConfigPath + "/version.txt", System.Text.Encoding.UTF8));
                }
                VersionID versionID = new VersionID(null);
                // A missing config value becomes "0", and so does a missing resourceVersion below.
                versionID.CodeId = fileMgr.GetInstance().config.CodeId != null ? fileMgr.GetInstance().config.CodeId : "0";
                versionID.ResId = fileMgr.GetInstance().config.resourceVersion != null ? fileMgr.GetInstance().config.resourceVersion : "0";
                return versionID;
            }
        }

        /// <summary>
        /// 本机的资源版本号
        /// </summary>
        public string GetLocalResId()
        {
            // When version.txt is present, the id comes from VersionManager rather than from the
            // contents of version.txt.
            if (File.Exists(ConfigPath + "/version.txt"))
            {
                return m_versionMgr.GetLocalId();
            }
            return g_MyVersionId.ResId;
        }

        /// <summary>
        /// 读本地资源版本信息（还没有下载过资源时为空）
        /// </summary>
        public void ReadConfigFile()
        {
            if (File.Exists(ConfigPath + "/ResVersion.txt"))
            {
                m_versionMgr.ReadConfigFile();
            }
            else
            {
                // When there is no ResVersion.txt yet, an empty VersionAssets is loaded, so the
                // manager still has local data to compare against.
                m_versionMgr.ReadConfigFile(new VersionAssets(null));
            }
        }

        /// <summary>
        /// 保存本机的版本号
        /// </summary>
        public void WriteVersionId(VersionID versionID)
        {
            // Overwrites the whole file with the JSON form of the id.
            File.WriteAllText(ConfigPath + "/version.txt", VersionTools.VersionIDToString(versionID));
        }

        /// <summary>
        /// 资源版本管理
        /// </summary>
        internal VersionManager Manager
        {
            get { return m_versionMgr; }
        }
    }
}
