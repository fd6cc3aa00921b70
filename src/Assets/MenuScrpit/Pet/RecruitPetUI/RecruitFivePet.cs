/*
 * Plays the reveal of a five-pet recruit. Each ShowPetEffect call adds one icon for the next entry
 * of GameDataCenter's recruitPetList under the "pet" child and tweens it from the origin into a
 * row. It then schedules the next call 0.55 seconds later, so the icons appear one at a time.
 * PlayOverEffet turns on each icon's effect in creation order, tracked by m_effectIndex. Init must
 * run before show, because show uses m_iconList. The Agian button locks the recruit screen's
 * buttons and sends a new five-pet refresh request, and show unlocks them again.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using GameLogical.Building;
using System.Collections.Generic;
using AppUtility;
using MuscClip;
using common;
using Bass2D;

public class RecruitFivePet : MonoBehaviour {

	Vector3 m_from;				//初始位置
	float y;					//宠物移动后的Y轴
	GameObject m_petIcon;		//宠物图标
	List<GameObject> m_iconList;//宠物资源列表
	int m_petCount;				//数量
	int m_effectIndex;			//显示特效位置
	public void show(){
		((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RecruitButton").GetComponent<BoxCollider> ()).enabled=true;
		((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RefreshButton").GetComponent<BoxCollider> ()).enabled=true;
		((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RecruitMoreButton").GetComponent<BoxCollider> ()).enabled=true;
		
		gameObject.SetActive (true);
		m_petCount = 0;
		m_effectIndex = 0;
		if(m_iconList.Count > 0){
			for(int i = 0; i< m_iconList.Count; i++)
			{
				Destroy(m_iconList[i]);
			}

		}
		// DetachChildren unparents the old icons at once, while Destroy only removes them at the
		// end of the frame.
		transform.FindChild ("pet").DetachChildren ();
		m_iconList.Clear ();
		ShowPetEffect ();
	}

	public void hide(){
		gameObject.SetActive (false);
		GameDataCenter.GetInstance ().isRecruitPet = true;
	}

	public void Init(){
		m_iconList = new List<GameObject>();
		m_petIcon = CommonFunction.InistItems (1);
		UIEventListener.Get (transform.FindChild ("Agian").gameObject).onClick+= ButtonClick;
		UIEventListener.Get (transform.FindChild ("EnSure").gameObject).onClick+= ButtonClick;
		m_from=new Vector3(0,0,0);
		y=-119.51f;
	}

	void ButtonClick(GameObject go){
		if (go.name.Equals ("Agian")) {
			//啥也不能玩了玩命召唤
			((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RecruitButton").GetComponent<BoxCollider> ()).enabled=false;
			((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RefreshButton").GetComponent<BoxCollider> ()).enabled=false;
			((BoxCollider)gameGlobal.g_recruitPetUI.transform.FindChild ("LeftBottom/RecruitMoreButton").GetComponent<BoxCollider> ()).enabled=false;
			gameGlobal.g_recruitPetUI.m_type = 1;
			GameDataCenter.GetInstance().isRecruitPet = false;
			RefreashPet re = new RefreashPet();
			re.type = 2;
			re.count = 5;
			main.SendNetMessage(BuildingMessageRegister.PET_REFRESH_PET,re.structToDic());
			MusicClipMgr.GetInstance ().MusicClips (MusicClipMgr.MusicType.GreenSound);
		}else if (go.name.Equals ("EnSure")) {
			MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
		}
		// Runs for either button, so any click closes this panel.
		hide ();
		gameGlobal.ClickEffect(gameObject);
	}

	public void ShowPetEffect(){
		// Agian is locked while an icon is being added, and unlocked once every pet in
		// recruitPetList has been shown.
		if (m_petCount < GameDataCenter.GetInstance ().recruitPetList.Count) {
			//获得的宠物小于5只时点击按钮无效
			((BoxCollider)transform.FindChild ("Agian").GetComponent<BoxCollider> ()).enabled=false;
			PetMoudleData data = fileMgr.GetInstance().GetData(GameDataCenter.GetInstance().recruitPetList[m_petCount].petBaseId,CsvType.CSV_TYPE_PET) as PetMoudleData;
			GameObject obj = NGUITools.AddChild(transform.FindChild("pet").gameObject,m_petIcon);
			obj.name = "CommonPetItem" + m_petCount.ToString();
			GameObject tempEffect = NGUITools.AddChild(obj,gameGlobal.g_recruitPetUI.m_objList["PetIconEffect"] as GameObject);
			tempEffect.name = "Effect";
			tempEffect.transform.FindChild ("creature").GetComponent<Amin_2D_Ex>().sortOrder = 2;	//覆盖边框图片
			tempEffect.SetActive(false);
			CommonFunction.SetPetAttr(obj.transform,data);
			obj.AddComponent<RecruitPetEffect>();
			Animator anim = obj.AddComponent<Animator>() as Animator;
			anim.runtimeAnimatorController = gameGlobal.g_recruitPetUI.m_objList["RecruitPetItem"] as RuntimeAnimatorController;
			TweenPosition trp = obj.AddComponent<TweenPosition>();
			trp.duration = 0.45f;
			trp.from = m_from;
			//一排4个图标的Y轴位置，每隔130距离放置
			trp.to = new Vector3(130 +(m_petCount-3)*130,y,0);
			trp.callWhenFinished = "PlayOverEffet";
			trp.Play(true);
			// Calls PlayOverEffet when the 0.45-second tween ends.
			Invoke("PlayOverEffet",0.45f);
			if(m_petCount<5){
			//最后一个图标只播放下落特效
			if(GameDataCenter.GetInstance().recruitPetList[m_petCount].starLv>=4){
					gameGlobal.g_recruitPetUI.m_PetInfo.Show(2,m_petCount);
				}else if(m_petCount < 4){
					Invoke("ShowPetEffect",0.55f);
				}
			}
			anim.Play("recruitPetItem");
			m_iconList.Add(obj);
			// Incremented after scheduling. The delayed call runs later, so it sees the next
			// index.
			m_petCount++;
		}else{
			((BoxCollider)transform.FindChild ("Agian").GetComponent<BoxCollider> ()).enabled=true;
		}		
	}
	
	void PlayOverEffet(){
		// After the fifth icon has been added, Agian is unlocked again when a tween finishes.
		if(m_petCount == 5){
			((BoxCollider)transform.FindChild ("Agian").GetComponent<BoxCollider> ()).enabled=true;
		}
		m_iconList[m_effectIndex].transform.FindChild("Effect").gameObject.SetActive(true);
		m_iconList[m_effectIndex].transform.FindChild("Effect/creature").GetComponent<Animation>().Play("effect");
		// Effects are switched on in the order icons were added to m_iconList.
		m_effectIndex ++;
	}
}
