/*
 * Builds, stores and compares a list of resource entries (package name, relative path, hash, size)
 * for a Unity app. CreateVersionFile walks an asset folder and the Raw/csv folder, turns .unity3d
 * and .csv files into VersionAsset entries, and writes them as JSON to ResVersion.txt.
 * ReadConfigFile loads such a list into the local state, preferring the persistent-data copy over
 * the one under Raw. VersionCheck takes a newer list and splits it into entries missing locally
 * and entries picked by VersionTools.IsChange, which callers then read through VersionNewAdd and
 * VersionUpdate. UpdateAssestsData edits the local list and rewrites the persistent
 * ResVersion.txt, and other methods read and write version.txt holding a ResId and a CodeId.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;
using JsonApp;
using common;
using AppUtility;

namespace MyVersionManager
{
    /// <summary>
    /// 版本ID
    /// </summary>
    public class VersionID : BassStruct
    {
        public string ResId;
        public string CodeId;

        /// <summary>
        /// With a null dictionary parseData is skipped, so ResId and CodeId stay null until the
        /// caller assigns them, as the write methods below do.
        /// </summary>
        public VersionID(Dictionary<string, object> dic)
        {
            if (null != dic)
            {
                parseData(dic);
            }
        }
    }
    /// <summary>
    /// 版本信息集合
    /// </summary>
    public class VersionAssets : BassStruct
    {
        public string ResId;
        public string CodeId;
        public List<VersionAsset> versionAssetList;

        public VersionAssets(Dictionary<string, object> dic)
        {
            // The list is created before the null check, so even new VersionAssets(null) has an
            // empty, usable list; the manager's fields rely on this.
            versionAssetList = new List<VersionAsset>();
            if (null != dic)
            {
                if (dic.ContainsKey("versionAssetList") && null != dic["versionAssetList"])
                {
                    // The "as" cast gives null when the value is not a List<object>, and the
                    // foreach would then throw; each element must likewise be a Dictionary<string,
                    // object> or the cast on the next lines throws.
                    List<object> packageList = dic["versionAssetList"] as List<object>;

                    foreach (object obj in packageList)
                    {
                        VersionAsset asset = new VersionAsset((Dictionary<string, object>)obj);
                        versionAssetList.Add(asset);
                    }
                }
                // The asset list is filled from the dictionary before parseData runs on the same
                // dictionary.
                parseData(dic);
            }
        }
        /// <summary>
        /// 结构体转换成字典数据。(写入本地log使用)
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, object> structToDic()
        {
            // Only ResId, stored under the key "versionId", and the asset list are written; CodeId
            // does not appear in the output.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("versionId", ResId);
            List<Dictionary<string, object>> packageDic = new List<Dictionary<string, object>>();
            for (int index = 0; index < versionAssetList.Count; index++)
            {
                packageDic.Add(versionAssetList[index].structToDic());
            }
            dic.Add("versionAssetList", packageDic);
            return dic;
        }
    }
    /// <summary>
    /// 单个资源信息
    /// </summary>
    public class VersionAsset : BassStruct
    {
        public string packageName;
        public string Hash;
        public string path;
        public int pathType;
        public int type;
        public long size;

        public VersionAsset(Dictionary<string, object> dic)
        {
            if (null != dic)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 资源版本管理类
    /// </summary>
    sealed class VersionManager
    {
        #region 数据
        /// <summary>
        /// 配置文件存放路径
        /// </summary>
        private string configPath;
        /// <summary>
        /// 初始配置文件存放路径
        /// </summary>
        private string memeryConfigPath;
        /// <summary>
        /// 资源根目录
        /// </summary>
        private string rootAssetPath;
        /// <summary>
        /// Size of the new list, taken in CompareVersionAssets before NewlyIncreased removes
        /// entries, so that loop starts from the original last index.
        /// </summary>
        private int m_newAssetCount;
        /// <summary>
        /// The local list that is scanned, read or updated; it starts empty and is replaced
        /// wholesale by ReadConfigFile.
        /// </summary>
        private VersionAssets assestsData = new VersionAssets(null);
        /// <summary>
        /// Holds the same object passed to VersionCheck, so removals made in NewlyIncreased change
        /// the caller's list too.
        /// </summary>
        private VersionAssets g_NewAssestsData = new VersionAssets(null);
        private List<VersionAsset> NewlyIncreasedData = new List<VersionAsset>();
        private List<VersionAsset> ChangedData = new List<VersionAsset>();
        /// <summary>
        /// 资源路径
        /// </summary>
        private string assestPath = string.Empty;
        #endregion

        #region 方法
        public VersionManager()
        {
            // configPath is the writable copy under persistentDataPath; memeryConfigPath is the
            // Raw folder under dataPath, used as the fallback source and as the base for csv
            // paths.
            configPath = Application.persistentDataPath + "/ResourceConfig";
            memeryConfigPath = Application.dataPath + "/Raw";

        }
        public void SetassestPath(string path)
        {
            assestPath = path;
        }
        /// <summary>
        /// 创建version文件
        /// </summary>
        public void CreateVersionFile(string path)
        {
            // Clearing first means each call rebuilds the list from disk instead of appending to
            // an earlier scan.
            assestsData.versionAssetList.Clear();
            //判断是否存在目录
            if (Directory.Exists(path))
            {
                // Stored before the scan because GetVersionAssetToFile strips this prefix from
                // each unity3d path.
                rootAssetPath = path;
                CheckDirectory(path);

                // The csv folder is scanned whatever path was given; if Raw/csv does not exist,
                // GetFiles throws DirectoryNotFoundException.
                CheckCsvFile();
                // The JSON goes into the scanned folder itself, not into configPath.
                WirteConfigFile(path);
            }
            else
            {
                Debug.Log("folder " + path + "is no exits!");
            }


        }

        /// <summary>
        /// Depth first: every subdirectory is handled before this directory's own files, so for
        /// root/a/x.unity3d and root/y.unity3d, x is added before y.
        /// </summary>
        private bool CheckDirectory(string path)
        {
            bool isLast = false;
            DirectoryInfo tempDir = new DirectoryInfo(path);
            DirectoryInfo[] dirArray = tempDir.GetDirectories();
            if (dirArray.Length > 0)
            {
                foreach (DirectoryInfo dir in dirArray)
                {
                    // The return value of the recursive call is not used; each level adds its own
                    // files to assestsData directly.
                    CheckDirectory(dir.FullName);
                }
            }
            else
            {
                //遍历到最后一层
                isLast = true;
            }


            //得到文件列表
            List<FileInfo> fileList = new List<FileInfo>();

            FileInfo[] fileArray = tempDir.GetFiles();
            foreach (FileInfo file in fileArray)
            {
                fileList.Add(file);
            }

            foreach (VersionAsset asset in GetVersionAssetToFile(fileList))
            {
                assestsData.versionAssetList.Add(asset);
            }

            return isLast;
        }
        private void CheckCsvFile()
        {
            List<FileInfo> fileList = new List<FileInfo>();
            DirectoryInfo tempDir = new DirectoryInfo(memeryConfigPath + "/csv");
            FileInfo[] fileArray = tempDir.GetFiles();
            foreach (FileInfo file in fileArray)
            {
                fileList.Add(file);
            }

            foreach (VersionAsset asset in GetVersionAssetToFile(fileList))
            {
                assestsData.versionAssetList.Add(asset);
            }
        }
        /// <summary>
        /// 从文件中获得前端资源信息
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        private List<VersionAsset> GetVersionAssetToFile(List<FileInfo> fileList)
        {
            List<VersionAsset> assetList = new List<VersionAsset>();//所有文件
            foreach (FileInfo file in fileList)
            {
                // Only names with exactly one dot qualify: "ui.unity3d" gives two parts, while
                // "ui.v2.unity3d" gives three and "readme" gives one, so both are skipped.
                string[] data = file.Name.Split('.');

                if (2 == data.Length)
                {
                    // The comparison is case-sensitive, so "ui.Unity3D" is skipped.
                    if (data[1].Equals("unity3d"))                       //unity资源数据
                    {
                        VersionAsset asset = new VersionAsset(null);
                        asset.packageName = data[0];
                        asset.path = file.DirectoryName.Replace("\\", "/");
                        // Forward slashes are applied first so the path can match rootAssetPath;
                        // for root "C:/game/assets" and a file in "C:/game/assets/ui", the stored
                        // path becomes "/ui/ui.unity3d".
                        asset.path = asset.path.Replace(rootAssetPath, string.Empty);
                        asset.path = asset.path + "/" + file.Name;
                        // The hash is taken from the full absolute path, not from the shortened
                        // one stored in path.
                        asset.Hash = VersionTools.GetMD5Hash(file.DirectoryName.Replace("\\", "/") + "/" + file.Name);
                        asset.type = 0;
                        // Integer division gives whole kilobytes rounded down: 1500 bytes become 1
                        // and files under 1024 bytes become 0.
                        asset.size = file.Length / 1024;
                        asset.pathType = 0;

                        assetList.Add(asset);
                    }
                    else if (data[1].Equals("csv"))
                    {
                        VersionAsset asset = new VersionAsset(null);
                        asset.packageName = data[0];
                        asset.path = file.DirectoryName.Replace("\\", "/");
                        asset.path = asset.path + "/" + file.Name;
                        // Hashing here must happen before the next line strips memeryConfigPath,
                        // since it needs the full path.
                        asset.Hash = VersionTools.GetMD5Hash(asset.path);
                        asset.path = asset.path.Replace(memeryConfigPath, string.Empty);
                        asset.size = file.Length / 1024;
                        // type marks the kind of file: 0 for unity3d bundles, 1 for csv tables.
                        asset.type = 1;
                        asset.pathType = 0;
                        assetList.Add(asset);
                    }

                }


            }
            return assetList;
        }
        /// <summary>
        ///  应用程序更新了王资源，或者是下载 资源完成。更新自己的资源版本号。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type">0表示添加 1表示修改</param>
        public void UpdateAssestsData(VersionAsset data, int type)
        {
            // Type 0 appends without checking for an existing entry with the same packageName, so
            // repeated calls can add duplicates.
            if (type == 0)
            {
                assestsData.versionAssetList.Add(data);
            }
            else if (type == 1)
            {
                for (int index = 0; index < assestsData.versionAssetList.Count; index++)
                {
                    // Type 1 replaces only the first entry whose packageName matches; if none
                    // matches the list is unchanged but the file is still rewritten, and a null
                    // packageName throws here.
                    if (data.packageName.Equals(assestsData.versionAssetList[index].packageName))
                    {
                        assestsData.versionAssetList[index] = data;
                        break;
                    }
                }
            }
            // Any type value, including ones other than 0 and 1, ends with the persistent
            // ResVersion.txt rewritten from the current list.
            WirteConfigFile();
        }
        /// <summary>
        /// 创建版本信息到路径文件中
        /// </summary>
        private void WirteConfigFile()
        {
            String strjson = JsonEx.Serialize(assestsData.structToDic());

            // FileMode.Create overwrites an existing file; if the ResourceConfig folder does not
            // exist the constructor throws DirectoryNotFoundException.
            FileStream fs = new FileStream(configPath + "/ResVersion.txt", FileMode.Create);
            // Encoding.ASCII replaces each non-ASCII character with '?', while the read methods
            // decode the file as UTF-8.
            Byte[] byteArray = Encoding.ASCII.GetBytes(strjson);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();
            // This check only confirms that the file exists after writing.
            if (File.Exists(configPath + "/ResVersion.txt"))
            {
                Debug.Log("the setting create sucess!");
            }
            else
            {
                Debug.LogError("the setting create sad!");
            }
        }
        /// <summary>
        /// Same as the parameterless overload, but writes ResVersion.txt into the given folder
        /// instead of configPath.
        /// </summary>
        private void WirteConfigFile(string path)
        {
            String strjson = JsonEx.Serialize(assestsData.structToDic());
            FileStream fs = new FileStream(path + "/ResVersion.txt", FileMode.Create);
            Byte[] byteArray = Encoding.ASCII.GetBytes(strjson);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();
            if (File.Exists(path + "/ResVersion.txt"))
            {
                Debug.Log("the setting create sucess!");
            }
            else
            {
                Debug.LogError("the setting create sad!");
            }
        }
        /// <summary>
        /// 读取本地配置文件
        /// </summary>
        public void ReadConfigFile()
        {
            string data;
            // The persistent copy wins once it exists; before that, the copy under Raw is read,
            // and if neither exists ReadAllText throws FileNotFoundException.
            if (!File.Exists(configPath + "/ResVersion.txt"))
            {
                data = File.ReadAllText(memeryConfigPath + "/ResVersion.txt", System.Text.Encoding.UTF8);
            }
            else
            {
                data = File.ReadAllText(configPath + "/ResVersion.txt", System.Text.Encoding.UTF8);
            }
            // The parsed result replaces the whole local list, discarding anything added since the
            // last read.
            assestsData = VersionTools.StringToVersionAssets(data);
        }
        public void ReadConfigFile(VersionAssets Data)
        {
            // Stores the caller's object by reference, so later UpdateAssestsData calls change it
            // in place.
            assestsData = Data;
        }

        private string ReadVersionId()
        {
            VersionID versionID = new VersionID(null);
            // Reads only the persistent version.txt, with no fallback; it throws if
            // WriteVersionCodeTXT or WriteVersionResTXT has not created it yet.
            string data = File.ReadAllText(configPath + "/version.txt", System.Text.Encoding.UTF8);
            return VersionTools.StringToVersionID(data).ResId;
        }

        /// <summary>
        /// 加载包内version.txt文件
        /// </summary>
        public IEnumerator ReadVersionCodeId()
        {
            VersionID versionID = new VersionID(null);
            WWW ww = new WWW("jar:file://" + Application.dataPath + "!/assets/version.txt");
            yield return ww;
        }

        public void WriteVersionCodeTXT()
        {
            VersionID versionID = new VersionID(null);
            // CodeId comes from fileMgr's config, with "0" when it is null, while ResId is taken
            // from VerManager.
            if (fileMgr.GetInstance().config.CodeId != null)
            {
                versionID.CodeId = fileMgr.GetInstance().config.CodeId;
            }
            else
            {
                versionID.CodeId = "0";
            }
            versionID.ResId = VerManager.GetInstance().GetLocalResId();
            string jsonData = VersionTools.VersionIDToString(versionID);

            FileStream fs = new FileStream(configPath + "/version.txt", FileMode.Create);
            Byte[] byteArray = Encoding.ASCII.GetBytes(jsonData);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();
            if (File.Exists(configPath + "/version.txt"))
            {
                Debug.Log("the version create sucess!");
            }
            else
            {
                Debug.LogError("the version create sad!");
            }
        }
        public void WriteVersionResTXT()
        {
            VersionID versionID = new VersionID(null);
            // The reverse of WriteVersionCodeTXT: CodeId comes from VerManager and ResId from the
            // config's resourceVersion, with "0" when it is null.
            versionID.CodeId = VerManager.GetInstance().g_MyVersionId.CodeId;
            if (fileMgr.GetInstance().config.resourceVersion != null)
            {
                versionID.ResId = fileMgr.GetInstance().config.resourceVersion;
            }
            else
            {
                versionID.ResId = "0";
            }
            string jsonData = VersionTools.VersionIDToString(versionID);

            // Both write methods fully overwrite the same version.txt, so whichever runs last
            // decides both IDs in the file.
            FileStream fs = new FileStream(configPath + "/version.txt", FileMode.Create);
            Byte[] byteArray = Encoding.ASCII.GetBytes(jsonData);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();
            if (File.Exists(configPath + "/version.txt"))
            {
                Debug.Log("the version create sucess!");
            }
            else
            {
                Debug.LogError("the version create sad!");
            }
        }
        /// <summary>
        /// 对比资源版本
        /// </summary>
        /// <param name="assest"></param>
        public void VersionCheck(VersionAssets assest)
        {
            // Results are stored in fields instead of returned; read them through VersionNewAdd
            // and VersionUpdate after this call.
            g_NewAssestsData = assest;
            CompareVersionAssets();

        }
        /// <summary>
        /// 比较本地资源与新资源之间有哪些不同[修改和增加]
        /// </summary>
        private void CompareVersionAssets()
        {

            // New entries are only searched for when the new list is longer; for 10 new against 8
            // local entries, result is 2, but with 8 against 8, NewlyIncreasedData keeps its value
            // from an earlier check.
            int result = g_NewAssestsData.versionAssetList.Count - assestsData.versionAssetList.Count;
            m_newAssetCount = g_NewAssestsData.versionAssetList.Count;
            if (result > 0)//应该添加资源
            {
                NewlyIncreasedData = NewlyIncreased();
                Debug.Log("newly increased num = " + result);
            }
            // Runs after NewlyIncreased, so entries moved into the added list have already been
            // removed and are not examined again.
            ChangedData = Changed();
        }
        /// <summary>
        /// 新包里面有的，旧包里面实现没有的资源
        /// </summary>
        private List<VersionAsset> NewlyIncreased()
        {
            List<VersionAsset> list = new List<VersionAsset>();
            // Walking backwards lets RemoveAt run safely: removing index 2 of a three-entry list
            // leaves indexes 1 and 0, which are still to be visited, unchanged.
            for (int index = m_newAssetCount - 1; index >= 0; index--)
            {
                if (!VersionTools.IsExit(g_NewAssestsData.versionAssetList[index], assestsData))
                {
                    list.Add(g_NewAssestsData.versionAssetList[index]);
                    //从数据中删除此元素
                    g_NewAssestsData.versionAssetList.RemoveAt(index);
                }

            }
            return list;
        }
        /// <summary>
        /// 更改过得
        /// </summary>
        /// <returns></returns>
        private List<VersionAsset> Changed()
        {
            List<VersionAsset> list = new List<VersionAsset>();
            for (int index = 0; index < g_NewAssestsData.versionAssetList.Count; index++)
            {
                // An entry is collected when VersionTools.IsChange returns false for it against
                // the local list.
                if (!VersionTools.IsChange(g_NewAssestsData.versionAssetList[index], assestsData))
                {
                    list.Add(g_NewAssestsData.versionAssetList[index]);
                }
            }
            return list;
        }
        /// <summary>
        /// 获得更改的资源
        /// </summary>
        /// <returns></returns>
        public List<VersionAsset> VersionUpdate()
        {
            // Returns the list object itself, not a copy; it is empty until the first
            // VersionCheck.
            return ChangedData;
        }
        /// <summary>
        /// 获得增加的资源
        /// </summary>
        /// <returns></returns>
        public List<VersionAsset> VersionNewAdd()
        {
            // Returns the stored list itself, set only by a check in which the new list was longer
            // than the local one.
            return NewlyIncreasedData;
        }

        /// <summary>
        /// 对比版本ID
        /// </summary>
        private void VersionIDCheck()
        {

        }

        /// <summary>
        /// 获得本地版本
        /// </summary>
        /// <returns></returns>
        public string GetLocalId()
        {
            // Gives the ResId from the persistent version.txt and throws if that file is missing.
            return ReadVersionId();
        }

        /// <summary>
        /// 获得资源信息
        /// </summary>
        public VersionAssets AssestsData { get { return assestsData; } }
        #endregion
    }
}
