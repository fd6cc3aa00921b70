/*
 * Wraps a GameObject so screens can be shown, hidden or moved through one object. show and hide
 * toggle it active, and hide also flashes the loading page. show(CallBack) stores a callback that
 * CallBackAction later fires. PetEatCommon only carries an old and a new pet record.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;

public class UIParent {
	public GameObject	parentObj;
	public GameObject	lastParent;
	public CallBack callBack;

	public UIParent(GameObject parent) {
		parentObj = parent;
	}

	public virtual void SetActive (bool active){
		parentObj.SetActive (active);
	}

	public delegate void CallBack ();

	/// <summary>
	/// 显示
	/// </summary>
	public virtual void show (){
		// On the equip page, the strengthen panel is given this object's transform before it
		// appears.
		if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage == GameLogical.GameDataCenter.ShowPageType.EquipPage) {
			gameGlobal.g_StrengthenEQP.curObj = parentObj.transform;
		}
		parentObj.SetActive (true);
	}
	
	public virtual void hideMove (GameObject go, float height){
		// Sets go's local x to the given value but takes y and z from parentObj, not from go.
		go.transform.localPosition = new Vector3 (height, parentObj.transform.localPosition.y, parentObj.transform.localPosition.z);
	}
	public virtual void hideMoveWide (GameObject go, float width){
		go.transform.localPosition = new Vector3 (width, parentObj.transform.localPosition.y, parentObj.transform.localPosition.z);
	}
	public virtual void show(float height ){
		parentObj.SetActive (true);
	}

	/// <summary>
	/// 显示界面
	/// </summary>
	/// <param name="callback">Callback.</param>
	public virtual void show (CallBack callback){
		parentObj.SetActive (true);
		this.callBack = callback;
	}

	public void CallBackAction() {
		// Invokes the delegate stored by show(CallBack); with none stored, the call throws.
		callBack ();
	}

	/// <summary>
	/// 隐藏
	/// </summary>
	public virtual void hide(){
		gameGlobal.g_LoadingPage.BlinkShow (1f);

		parentObj.SetActive (false);
		lastParent = parentObj;
	}

	private void HideComplete(){
		lastParent.SetActive (false);
		lastParent.transform.localPosition = Vector3.one;
	}
}

public class PetEatCommon
{
    public GameLogical.GameEnitity.PetDto oldpet;
    public GameLogical.GameEnitity.PetDto newpet;
    public PetEatCommon()
    {

    }
}
