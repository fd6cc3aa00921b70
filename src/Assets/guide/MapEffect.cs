/*
 * Pans this object in a four-leg loop with iTween: right, up, left, then back to where it started.
 * Each leg is linear with iTween's default duration. Each leg names the next method in an
 * oncomplete string, so renaming one breaks the chain. Leg distances come from camera viewport
 * edges and the Background renderer's bounds. Pressing T starts a run.
 */
using UnityEngine;
using GameLogical.Guide;


/// <summary>
/// Map effect.
/// 地图动画效果
/// </summary>
public class MapEffect : MonoBehaviour {

	public GameObject[] mMaps;
	Camera mainCamera;
	public int mapIndex =0;
	public GameObject bgTexture;
	Vector3 startPos;

	// Use this for initialization
	void Start () {
		if (!bgTexture)
		{
			bgTexture = transform.Find("Background").gameObject;
		} 
		mainCamera = Camera.main;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.T))
		{ 
			CameraMOve(true);
		}
	

	}
	/// <summary>
	/// Camer the move.
	/// </summary>
	/// <param name="isFirstLog">If set to <c>true</c> is first log.</param>
	public void CameraMOve(bool isFirstLog)
	{
		if (!bgTexture)
		{
			bgTexture = transform.Find("Background").gameObject;
		} 
		if (!mainCamera)
		{
			mainCamera = Camera.main;
		} 
		Vector3 targetDir = Vector3.zero;
		//获取视框的右边中央位置
		Vector3 pos1 =  mainCamera.ViewportToWorldPoint(new Vector2(1,0.5f));
		//获取视框的中间位置
		Vector3 center = mainCamera.ViewportToWorldPoint(new Vector2(0.5f,0.5f));


		pos1 =new Vector3(pos1.x,pos1.y,mainCamera.transform.position.z );
		center =new Vector3(center.x,center.y,transform.position.z );
		// Saved at the start of each run, and CameraToDown returns here.
		startPos = transform.position;


		// dir is the gap from this x to the right viewport edge, minus half the background width,
		// minus 80. With x 0, a right edge at 10 and a width of 30, dir is 10 - 15 - 80 = -85.
		// Only the x values are used.
		float dir =((-transform.position.x + pos1.x) - (bgTexture.renderer.bounds.max.x - bgTexture.renderer.bounds.min.x) / 2)-80;

		targetDir = new Vector3(transform.position.x +dir, transform.position.y, transform.position.z);

		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToUp","oncompletetarget",gameObject,"easeType",iTween.EaseType.linear));
	}
	/// <summary>
	/// Cameras to Up.
	/// </summary>
	void  CameraToUp()
	{  
		Vector3 targetDir = Vector3.zero;
		Vector3 pos1 =  mainCamera.ViewportToWorldPoint(new Vector2(0.5f,1f));
		Vector3 center = mainCamera.ViewportToWorldPoint(new Vector2(0.5f,0.5f)); 
		
		
		pos1 =new Vector3(pos1.x,pos1.y,mainCamera.transform.position.z );
		center =new Vector3(center.x,center.y,transform.position.z );  
		// The same measure on the vertical axis, using the top edge, half the background height
		// and an offset of 55.
		float dir =((-transform.position.y + pos1.y) - (bgTexture.renderer.bounds.max.y - bgTexture.renderer.bounds.min.y) / 2)-55;
		targetDir = new Vector3(transform.position.x, transform.position.y +dir, transform.position.z);
		 
		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToLeft","oncompletetarget",gameObject,"easeType",iTween.EaseType.linear));
	}
	/// <summary>
	/// Cameras to lef.
	/// </summary>
	void CameraToLeft()
	{   
		Vector3 targetDir = Vector3.zero;
		Vector3 pos1 =  mainCamera.ViewportToWorldPoint(new Vector2(0f,0.5f));
		Vector3 center = mainCamera.ViewportToWorldPoint(new Vector2(0.5f,0.5f));
		
		

		pos1 =new Vector3(pos1.x,pos1.y,mainCamera.transform.position.z );
		center =new Vector3(center.x,center.y,transform.position.z );
		
		
		// Measured to the left viewport edge, with an offset of +70 instead of -80.
		float dir =((-transform.position.x + pos1.x) - (bgTexture.renderer.bounds.max.x - bgTexture.renderer.bounds.min.x) / 2)+70;
		targetDir = new Vector3(transform.position.x +dir, transform.position.y, transform.position.z);

		iTween.MoveTo(gameObject,iTween.Hash("position",targetDir,"oncomplete","CameraToDown","oncompletetarget",gameObject,"easeType",iTween.EaseType.linear));
		
	}
	/// <summary>
	/// Cameras to down.
	/// </summary> 
	void CameraToDown()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",startPos,"easeType",iTween.EaseType.linear));
	} 
}
