/*
 * Moves this object along a fixed loop using world positions: (-25,0,0), then (-25,-34,0), then
 * (0,-34,0), then back to the start, with each leg taking 2 s. Each leg first calls BlinkShowAlpha
 * on the loading page. Each leg names the next method in an oncomplete string. Pressing T starts a
 * run. After the return leg, PointUIGuide ends the chain.
 */
using UnityEngine;
using GameLogical.Guide;
/// <summary>
/// Map effect.
/// 地图动画效果(已废弃)
/// </summary>
public class MapEffect2 : MonoBehaviour {
 
	Camera mainCamera;
	public int mapIndex =0;
	public GameObject bgTexture;
	Vector3 startPos;
	
	// Use this for initialization
	void Start () {

		mainCamera = Camera.main;
		 
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.T))
		{ 
			CameraMOve(true);
		}
		
		
	}
	
	public void CameraMOve(bool isFirstLog)
	{
		gameGlobal.g_LoadingPage.BlinkShowAlpha();
		Vector3 targetDir = Vector3.zero;
		// Saved on each run, and CameraToDown returns here.
		startPos = transform.position;
		targetDir = new Vector3( -25,0 , 0);
		
		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToUp","oncompletetarget",gameObject,"easeType",iTween.EaseType.linear,"time",2f));
	}

	void  CameraToUp()
	{ 
		gameGlobal.g_LoadingPage.BlinkShowAlpha();
		Vector3 targetDir = Vector3.zero;
		targetDir = new Vector3(-25f,-34 , 0);
		
		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToLeft","time",2f,"oncompletetarget",gameObject,"easeType",iTween.EaseType.linear));
	}

	void CameraToLeft()
	{   
		gameGlobal.g_LoadingPage.BlinkShowAlpha();
		Vector3 targetDir = Vector3.zero; 
		targetDir = new Vector3(0, -34, 0);
		
		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToDown","time",2f,"oncompletetarget",gameObject,"easeType",iTween.EaseType.linear));
		
	}
	
	void CameraToDown()
	{  
		gameGlobal.g_LoadingPage.BlinkShowAlpha();
		iTween.MoveTo(gameObject,iTween.Hash("position",startPos,"easeType",iTween.EaseType.linear,"time",2f,"oncomplete","PointUIGuide","oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// If the guide is active, it sends a GuideCheckMessage first. It always hides the loading page
	/// last.
	/// </summary>
	void PointUIGuide()
	{
		if(NewPlayerGuide.isGuide)
		{
			GuideCheckMessage guideCheckMessage = new GuideCheckMessage();
			AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideCheckMessage);
		}

		gameGlobal.g_LoadingPage.hide();
	}
}
