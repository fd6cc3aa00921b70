/*
 * Checks a remote version record at startup and refreshes game resources when the server's
 * resource id differs from the local one. Start downloads a JSON object from the configured
 * server, keeps its code and resource ids and paths, and hands the resource path to Launcher.
 * LoadLocalCode and UpdateCode keep a code asset bundle in the streaming assets folder, either
 * copied from the bundled player data or downloaded from codePath, and then load the start bundle
 * and instantiate its root object.
 */
using System;
using System.Collections.Generic;
using System.IO;

using GameResource;
using UnityEngine;
using System.Collections;
using JsonApp;
using MyVersionManager;

public class GameStart : MonoBehaviour
{
    public GameStart()
    {
    }
    
    string newCodeVersion;
    string newResId;

    string codePath; 
    string resPath;

    string localVersion;

    string LOCAL_CODE_PATH;
    string LOCAL_MEMORY_CODE_PATH;
    string LOCAL_RESOURCE_PATH;

    void Awake()
    {
        // This path is used with System.IO calls, so it has no file URL prefix.
        LOCAL_CODE_PATH = Application.streamingAssetsPath + "/Logical";
        LOCAL_MEMORY_CODE_PATH = "file:///" + Application.dataPath + "/Raw/Player";
        LOCAL_RESOURCE_PATH = "file:///" + Application.streamingAssetsPath + "/RescourceConfig.txt";
    }

	/// <summary>
	/// Awake runs before Start, so the local paths are already set.
	/// </summary>
	IEnumerator Start()
	{
        //➯从服务器中获取最新的版本号；
        string url = "http://" + common.fileMgr.GetInstance().config.userServerIP + ":" + common.fileMgr.GetInstance().config.userServerPort + "/IPhone/config/g_IconData";

        WWW www = new WWW(url);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            // On any download error a new copy of this coroutine starts at once and this one ends,
            // so failures retry without a delay.
            StartCoroutine(Start());
            yield break;
        }

        VersionID id = new VersionID(null);    
        id.ResId = VerManager.GetInstance().GetLocalResId();
        id.CodeId = VerManager.GetInstance().g_MyVersionId.CodeId;
        // The reply must be a JSON object with string values for CodeId, ResId, CodePath and
        // ResPath.
        object ob = JsonApp.JsonEx.Deserialize(www.text);
        Dictionary<string, object> dic = ob as Dictionary<string, object>;
        //➯newCodeVersion是一个变量，用来接收远程服务器中代码的版本号；
        newCodeVersion = (string)dic["CodeId"];
        newResId = (string)dic["ResId"];
        codePath = (string)dic["CodePath"];
        resPath = (string)dic["ResPath"];        

        // Only the resource id is compared; the code id is stored but does not affect this
        // decision.
        if (newResId != id.ResId)
        {
            VerManager.GetInstance().ReadConfigFile();
            Launcher.GetInstance().LoadResConfig(resPath);
        }
	}

    /// <summary>
    /// Uses the cached code bundle when it exists; otherwise copies the bundled one into the cache
    /// first.
    /// </summary>
    IEnumerator LoadLocalCode()
    {
        if (!File.Exists(LOCAL_CODE_PATH + ".unity3d"))
        {
            WWW www = new WWW(LOCAL_MEMORY_CODE_PATH + ".unity3d");
            yield return www;

            FileStream file = new FileStream(LOCAL_CODE_PATH + ".unity3d", FileMode.Create);
            file.Write(www.bytes, 0, www.bytes.Length);
            file.Flush();
            file.Close();

            TextAsset txt = www.assetBundle.Load ("Logical", typeof (TextAsset)) as TextAsset;

            www = new WWW("file:///" + Application.dataPath + "/StreamingAssets/Start/start.unity3d");
            yield return www;

            GameObject ob = www.assetBundle.Load("GameMain", typeof(GameObject)) as GameObject;
            GameObject.Instantiate(ob);
        }
        else
        {
            WWW www = new WWW("file:///" + LOCAL_CODE_PATH + ".unity3d");
            yield return www;

            TextAsset txt = www.assetBundle.Load ("Logical", typeof (TextAsset)) as TextAsset;

            www = new WWW("file:///" + Application.dataPath + "/StreamingAssets/Start/start.unity3d");
            yield return www;

            UnityEngine.Object ob = www.assetBundle.Load ("Main Camera", typeof (GameObject));
            GameObject.Instantiate (ob);
        }
    }

    //更新代码；
    //从服务器中下载最新的代码，并且存储到本地；   
    IEnumerator UpdateCode()
    {//➯存储时首先要将本地的旧文件进行删除；

        // The old bundle is deleted before the download, so a failed download leaves no cached
        // code.
        if (File.Exists(LOCAL_CODE_PATH + ".unity3d"))
        {
            File.Delete(LOCAL_CODE_PATH + ".unity3d");
        }

        WWW www = new WWW(codePath);

        yield return www;
        // The file is written and the start bundle loaded only after a download without errors.
        if (string.IsNullOrEmpty(www.error))
            {//已从底层中获取了代码
            File.WriteAllBytes(LOCAL_CODE_PATH + ".unity3d", www.bytes);

            TextAsset txt = www.assetBundle.Load ("Logical", typeof (TextAsset)) as TextAsset;

            www = new WWW("file:///" + Application.dataPath + "/StreamingAssets/Start/start.unity3d");
            yield return www;

            UnityEngine.Object ob = www.assetBundle.Load ("Main Camera", typeof (GameObject));
            GameObject.Instantiate (ob);
        }
	}

	// Update is called once per frame
	void Update () 
    {

	
	}
}
