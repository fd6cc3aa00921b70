/*
 * Turns one level node of the map into a view that reflects a level point's data. The constructor
 * looks up the node's child widgets by name and finds up to three road children driven by
 * LoadAppear. It also adds a TaskType container holding six hidden task markers. Update then sets
 * the stars, the lock and fight icons, the name colour, the road look and the task markers from
 * the point data, while UpdateLevelTaskState refreshes only the markers. The static isAppearRoad
 * flag is shared by every item, and the first item whose point matches the last PvE result
 * consumes it to play its road reveal.
 */
using GameLogical;
using GameLevel = GameLogical.GameLevel;
using GameLogical.GameEnitity;
using GameLogical.Guide;
using UnityEngine;

public class LevelItem : UIParent {
	private UISprite Background;
	private UISprite FightIcon;
	private UISprite LockIcon;
	private UILabel LevelName;
	private UnityEngine.GameObject starPrefabs;
	public UnityEngine.GameObject road;
	public UnityEngine.GameObject road2;
	public UnityEngine.GameObject road3;
	private UnityEngine.GameObject background;
	private UnityEngine.GameObject HideObj;
	private UnityEngine.Transform Star;
	private UnityEngine.Transform ShowLevelName;

	private UnityEngine.GameObject m_TaskType;
	private UnityEngine.GameObject m_GOTemp;
	private UnityEngine.GameObject m_MainTask;						//主线任务
	private UnityEngine.GameObject m_ExtenTask;						//支线任务
	private UnityEngine.GameObject m_FilTask;						//过滤任务
	private UnityEngine.GameObject m_UnFilTask;						//非过滤任务
	private UnityEngine.GameObject m_NpcTask;						//生成NPC任务
	private UnityEngine.GameObject m_ExtenFilTask;					//支线并可过滤任务

	private LoadAppear roadSrc1;
	private LoadAppear roadSrc2;
	private LoadAppear roadSrc3;

	/// <summary>
	/// The parent must hold children named ShowLevelName, Background, FightIcon, LockIcon, road,
	/// Hide and Star, plus ShowLevelName/LevelName. If one is missing, FindChild returns null and
	/// the chained call throws NullReferenceException.
	/// </summary>
	public LevelItem(UnityEngine.Transform parent)
		: base(parent.gameObject) {
		ShowLevelName = parent.FindChild("ShowLevelName");
		Background = parent.FindChild("Background").GetComponent<UISprite>();
		FightIcon = parent.FindChild("FightIcon").GetComponent<UISprite>();
		LockIcon = parent.FindChild("LockIcon").GetComponent<UISprite>();
		LevelName = parent.FindChild("ShowLevelName/LevelName").GetComponent<UILabel>();   

		road = parent.FindChild("road").gameObject;

		roadSrc1 = road.GetComponent<LoadAppear>();
		// The child count is read before TaskType is added below, so it counts only the node's own
		// children. Eight children means road and road2, and nine means road, road2 and road3. Any
		// other count leaves roadSrc2 and roadSrc3 null, and every later road call skips null
		// roads.
		if (parent.childCount == 8) {

			road2 = parent.FindChild("road2").gameObject;
			if (road2) { roadSrc2 = road2.GetComponent<LoadAppear>(); }
		}
		else if (parent.childCount == 9) {

			road2 = parent.FindChild("road2").gameObject;
			if (road2) { roadSrc2 = road2.GetComponent<LoadAppear>(); }

			road3 = parent.FindChild("road3").gameObject;
			if (road3) { roadSrc3 = road3.GetComponent<LoadAppear>(); }
		}
		// Init caches each road's segment count, which its ShowRoad and Update loops depend on. It
		// also applies the road's stored open or closed state to its segment sprites.
		if (roadSrc1 != null) { roadSrc1.Init(); }
		if (roadSrc2 != null) { roadSrc2.Init(); }
		if (roadSrc3 != null) { roadSrc3.Init(); }

		HideObj = parent.FindChild("Hide").gameObject;
		background = parent.FindChild("Background").gameObject;
		Star = parent.FindChild("Star");
		for (int i = 0; i < Star.childCount; i++) {
			Star.GetChild(i).GetComponent<UISprite>().spriteName = "UI_xiaotubiao_027";
		}
		// SetStar clones this shared prefab for each star, so the Sprite key must exist in
		// g_LevelPoints before any item is built.
		starPrefabs = gameGlobal.g_LevelPoints.m_objList["Sprite"] as GameObject;
		PetUIComman.Clear(Star);

		// SetPosition must come after Background and LockIcon are found, because it reads one and
		// moves the other.
		SetPosition();
		this.Star.transform.gameObject.SetActive(true);
		ShowLevelName.gameObject.SetActive(true);
		LockIcon.gameObject.SetActive(false);
		FightIcon.gameObject.SetActive(true);

		// The task container sits 20 units above FightIcon, using coordinates truncated to int.
		// For example, FightIcon at (12.7, 30.4) puts TaskType at (12, 50, 0).
		m_GOTemp = gameGlobal.g_LevelPoints.m_objList["TaskType"] as GameObject;
		m_TaskType = NGUITools.AddChild(parent.gameObject, m_GOTemp);
		m_TaskType.name = "TaskType";
		int TempX = (int)this.FightIcon.transform.localPosition.x;
		int TempY = (int)this.FightIcon.transform.localPosition.y;
		m_TaskType.transform.localPosition = new Vector3(TempX, TempY + 20, 0f);
		m_TaskType.SetActive(true);

		// Each marker is a prefab fetched by key from taskTypeObject, placed under TaskType at
		// depth 4 and hidden. The task system later decides which markers to show, in Update and
		// UpdateLevelTaskState.
		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject("57001");
		m_MainTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_MainTask.name = "MainTask";
		m_MainTask.transform.GetComponent<UISprite>().depth = 4;
		m_MainTask.SetActive(false);

		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject("57002");
		m_ExtenTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_ExtenTask.name = "ExtenTask";
		m_ExtenTask.transform.GetComponent<UISprite>().depth = 4;
		m_ExtenTask.SetActive(false);

		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject("57003");
		m_FilTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_FilTask.name = "Filask";
		m_FilTask.transform.GetComponent<UISprite>().depth = 4;
		m_FilTask.SetActive(false);

		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject(TaskTpye.UnFilTask);
		m_UnFilTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_UnFilTask.name = "UnFilask";
		m_UnFilTask.transform.GetComponent<UISprite>().depth = 4;
		m_UnFilTask.SetActive(false);

		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject("57005");	//npc
		m_NpcTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_NpcTask.name = "NPCTask";
		m_NpcTask.transform.GetComponent<UISprite>().depth = 4;
		m_NpcTask.SetActive(false);

		m_GOTemp = AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.GetTaskTypeObject("57004");
		m_ExtenFilTask = NGUITools.AddChild(m_TaskType, m_GOTemp);
		m_ExtenFilTask.name = "UnFilask";
		m_ExtenFilTask.transform.GetComponent<UISprite>().depth = 4;
		m_ExtenFilTask.SetActive(false);

	}

	/// <summary>
	/// Shared by every LevelItem. Update acts only on the value 1, and resets it to -1 in the first
	/// item whose point id matches, so the road reveal plays once.
	/// </summary>
	public static int isAppearRoad = -1;

	/// <summary>
	/// 设置做下方关卡地图节点
	/// </summary>
	/// <param name="isHide">If set to <c>true</c> is hide.</param>
	public void SetHideMap(bool isHide) {
		// Each direct child except the one named like Hide gets active = !isHide, and the Hide
		// child gets active = isHide. The match is by name, and the added TaskType child is
		// toggled too.
		for (int i = 0; i < parentObj.transform.childCount; ++i) {
			if (parentObj.transform.GetChild(i).name != HideObj.transform.name) {
				if (isHide) {
					parentObj.transform.GetChild(i).gameObject.SetActive(false);
				} else {
					parentObj.transform.GetChild(i).gameObject.SetActive(true);

				}
			} else {
				if (isHide) {
					parentObj.transform.GetChild(i).gameObject.SetActive(true);
				} else {
					parentObj.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// MakePixelPerfect resizes Background to its sprite's native size before its height is read.
	/// LockIcon y becomes half of that height by integer division, so a height of 91 gives 45.
	/// </summary>
	private void SetPosition() {
		Background.MakePixelPerfect();
		int height = Background.height;
		LockIcon.transform.localPosition = new Vector3((LockIcon.transform.localPosition.x), height / 2, 0);

	}
	/// <summary>
	/// Ishides the level.
	/// </summary>
	public void isHideLevel() {
		// GetComponentsInChildren returns the root and its active descendants. Everything whose
		// name differs from the root is deactivated, Hide included, and Hide is then turned back
		// on.
		foreach (Transform tempTransfrom in parentObj.GetComponentsInChildren<Transform>()) {
			if (tempTransfrom.name != parentObj.name) {
				tempTransfrom.gameObject.SetActive(false);
			}

		}
		HideObj.SetActive(true);
	}
	/// <summary>
	/// Determines whether this instance is show road the specified isShow.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void IsShowRoad(bool isShow) {
		// LoadAppear stores the requested state but leaves the sprites alone while its reveal is
		// playing, and its Update opens them when playback ends.
		if (isShow) {
			if (roadSrc1) {
				roadSrc1.ShowRoad(true);
			}
			if (roadSrc2) {
				roadSrc2.ShowRoad(true);
			}
			if (roadSrc3) {
				roadSrc3.ShowRoad(true);
			}
		} else {
			if (roadSrc1) {
				roadSrc1.ShowRoad(false);
			}
			if (roadSrc2) {
				roadSrc2.ShowRoad(false);
			}
			if (roadSrc3) {
				roadSrc3.ShowRoad(false);
			}
		}
	}
	/// <summary>
	/// 星星
	/// </summary>
	/// <param name="num">Number.</param>
	private void SetStar(int num) {
		// Rebuilds exactly num stars at 24x24, and MakePixelPerfect runs before the fixed size
		// overrides it. The row shifts left by 12 per star so it stays centred: 1 star gives x
		// -21.04, 2 gives -33.04 and 3 gives -45.04. Any other count keeps the current x but still
		// sets z to -1.1.
		PetUIComman.Clear(Star);
		for (int i = 0; i < num; ++i) {
			GameObject item = NGUITools.AddChild(Star.gameObject, starPrefabs);
			item.GetComponent<UISprite>().spriteName = "UI_xiaotubiao_027";
			item.GetComponent<UISprite>().MakePixelPerfect();
			item.GetComponent<UISprite>().width = 24;
			item.GetComponent<UISprite>().height = 24;


		}
		if (num == 3) {
			this.Star.localPosition = new Vector3(-45.04f, Star.localPosition.y, -1.1f);
		} else if (num == 2) {
			this.Star.localPosition = new Vector3(-33.04f, Star.localPosition.y, -1.1f);
		} else if (num == 1) {
			this.Star.localPosition = new Vector3(-21.04f, Star.localPosition.y, -1.1f);
		}
		// UITable lays out the new star children on its next update.
		Star.GetComponent<UITable>().repositionNow = true;


	}


	/// <summary>
	/// The steps run in order and later ones win. FightIcon.enabled always ends up set by the
	/// starAssess check, and LockIcon can be disabled at several points.
	/// </summary>
	public void Update(GameLevel.LevelPointDto levelPointDto) {
		if (levelPointDto.isHaveAttack == 1) {
			SetStar(levelPointDto.starAssess);
		}
		else {
			SetStar(levelPointDto.starAssess);
		}
		// When isAttack is 1, the name shows unless type is 3. When it is 0, the lock sprite is
		// picked by type and the name is hidden. Other isAttack values skip both branches.
		if (levelPointDto.isAttack == 1) {

			if (levelPointDto.type != 3) {
				ShowLevelName.gameObject.SetActive(true);
				LevelName.text = levelPointDto.name;
				LockIcon.enabled = false;
			}
			else {
				ShowLevelName.gameObject.SetActive(false);
			}
		}
		else if (levelPointDto.isAttack == 0) {
			if (levelPointDto.type == 1) {
				LockIcon.spriteName = "54003";
			}
			else {
				LockIcon.spriteName = "54005";
			}
			FightIcon.enabled = false;
			ShowLevelName.gameObject.SetActive(false);
			LevelName.text = levelPointDto.name;
		}

		// After the step at 297, LockIcon stays enabled only when unlockItemId is not -1, isAttack
		// is at most 0 and type is not 3.
		if (levelPointDto.unlockItemId != -1) {
			if (levelPointDto.isAttack > 0) {
				LockIcon.enabled = false;
			}
		}
		else {
			LockIcon.enabled = false;
		}


		// The point's roads play their reveal only when the flag requests it and this point is the
		// one from the last PvE result.
		if (isAppearRoad == 1 && levelPointDto.id == AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.pointConfigId) {
			if (roadSrc1) {
				roadSrc1.Play();
			}
			if (roadSrc2) {
				roadSrc2.Play();
			}
			if (roadSrc3) {
				roadSrc3.Play();
			}
			isAppearRoad = -1;
		}

		// A star rating above 0 counts as cleared, so the fight icon hides and the roads show
		// open.
		if (levelPointDto.starAssess > 0) {
			FightIcon.enabled = false;
			IsShowRoad(true);
		}
		else {
			FightIcon.enabled = true;
			IsShowRoad(false);
		}

		// With d = point level minus player level, d > 3 gets the red tag, -5 <= d <= 3 gets the
		// second tag and d < -5 gets white, which covers every d. For player level 20, point 24
		// gives d = 4 (red), 15 gives -5 (second tag) and 14 gives -6 (white).
		if (levelPointDto.lv - AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv > 3) {
			LevelName.text = "[ff0000]" + LevelName.text;
		}
		else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv - 5 <= levelPointDto.lv &&
			 levelPointDto.lv <= AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 3) {
			LevelName.text = "[ffc106]" + LevelName.text;
		}
		else if (levelPointDto.lv - AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < -5) {
			LevelName.text = "[ffffff]" + LevelName.text;
		}

		if (levelPointDto.type == 3) {
			LockIcon.enabled = false;
		}

		//停在可攻击的关卡时候检测NPC主支线任务
		if (levelPointDto.isAttack == 1) {
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.ShowLevelTaskState(levelPointDto, m_MainTask, m_ExtenTask, m_FilTask, m_UnFilTask, m_NpcTask, this.FightIcon.gameObject, m_ExtenFilTask);
		}
		else {
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.InitPointTaskState(m_MainTask, m_ExtenTask, m_FilTask, m_UnFilTask, m_NpcTask, this.FightIcon.gameObject, m_ExtenFilTask);
		}
	}

	//更新主支线任务，提供给外部调用
	public void UpdateLevelTaskState(GameLevel.LevelPointDto levelPointDto) {
		//停在可攻击的关卡时候检测NPC主支线任务
		if (levelPointDto.isAttack == 1) {
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.ShowLevelTaskState(levelPointDto, m_MainTask, m_ExtenTask, m_FilTask, m_UnFilTask, m_NpcTask, this.FightIcon.gameObject, m_ExtenFilTask);
		}
		else {
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.InitPointTaskState(m_MainTask, m_ExtenTask, m_FilTask, m_UnFilTask, m_NpcTask, this.FightIcon.gameObject, m_ExtenFilTask);
		}
	}
}
