/*
 * Drives the backpack screen. PackageUI finds its child widgets once and wires button, drag and
 * press handlers. It then redraws the item grid, capacity label and currency labels from the pack
 * data held in the GameDataCenter singleton. PlayerGoodsTypeList is the model behind the screen:
 * Classify sorts the pack's item list by itemconfigId, copies each item's type, quality and name
 * from the item config table, and files items into category lists keyed in goodsDictionary. Server
 * replies for sorting, selling and using items edit that model and then call UpdatePackageGrid, so
 * Classify must have run before any redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using System.Linq;

/// <summary>
/// Screen component for the backpack. It reads and writes pack data through the GameDataCenter
/// singleton rather than keeping its own copy, and builds its widgets lazily the first time show
/// runs.
/// </summary>
public class PackageUI : UIBass {
	private UILabel m_LGold; 
	private UILabel m_LMoney;
	
	/// <summary>
	/// Panel that opened this screen, if any. hide hides it and clears the field, and the return
	/// button shows it again in preference to the main page.
	/// </summary>
	public UIBass sourcePanel;

	private GameObject PackageGrid;
	/// <summary>
	/// Zero-based page of the grid being viewed. Init resets it to 0, and OnPress only moves it by
	/// one within 0 to maxPackageIndex - 1.
	/// </summary>
	public int packageIndex;

	private GridCreater packageGridCreater;
	private GameObject packageItemPrefabs;

	private GoodsTypeButton goodsTypeButton;
	public Transform title;

    //底部菜单
	public PackagePopUP packagePopUPUI;
	public PlayerGoodsTypeList goodsTypeList;
	public GameObject m_Camera;
	public UIDraggableCamera dragCamera;
	private GameObject PopuTip;
	public Int32 ExpandeNum = 10;

	private UILabel packageCapacityLabel;

	#region Getter and Setter
	/// <summary>
	/// Pass-through to the singleton's pack data, so reads and writes here affect every other
	/// reader of GameDataCenter.
	/// </summary>
	public PlayerPackDto playerPackDto{
		get{
			return AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto;
		}
		set{
			AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto = value;
		}
	}

	/// <summary>
	/// Cells on one page of the grid, from the grid creator's row and column counts; it needs Init
	/// to have created packageGridCreater.
	/// </summary>
	public int onePackageItemNUM {
		get {
			return packageGridCreater.kRow * packageGridCreater.kCol;
		}
	}

	/// <summary>
	/// Page count from pack capacity using integer division plus one. With 4 rows by 5 columns (20
	/// per page) and packCount 50, 50 / 20 = 2, giving 3 pages; a packCount of exactly 40 also
	/// gives 3.
	/// </summary>
	public int maxPackageIndex {
		get {
			return playerPackDto.packCount / onePackageItemNUM + 1;
		}
	}

	/// <summary>
	/// 背包是否未满
	/// </summary>
	/// <value><c>true</c> if this instance is full; otherwise, <c>false</c>.</value>
	public bool isFull {
		get {
			return false;
		}
	}
	#endregion

	/// <summary>
	/// Runs the base loading and then shows the screen at once.
	/// </summary>
	public override void LoadObject ()
	{
		base.LoadObject ();
		show();
	}

	/// <summary>
	/// Hides any achievement tip and builds the widgets on first use (PackageGrid is null until
	/// Init). It then reclassifies the pack before redrawing, because UpdatePackageGrid reads
	/// goodsDictionary, which only Classify fills.
	/// </summary>
	public override void show ()
	{
		if (gameGlobal.g_AchieveTips != null) {
			gameGlobal.g_AchieveTips.hide ();
		}
		gameGlobal.g_PackageUI.playerPackDto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto;
		if (PackageGrid == null) {
			Init();
		}
		goodsTypeList.Classify(playerPackDto);

		UpdatePackageGrid ();
	    PopuTip.SetActive(false);
		base.show ();
	    PopuTip.SetActive(true);
	}

	/// <summary>
	/// Unloads the PackageUIPanel entry of the Package bundle and hides the panel that opened this
	/// one. Without a title transform it hides at once. Otherwise it slides the title to local y
	/// 100 over 0.2 seconds, with a "Hide" message to this object on completion, and passes 5000 to
	/// the grid creator's hideMove for the grid's parent.
	/// </summary>
	public override void hide ()
	{
        MGResouce.BundleMgr.Instance.UnloadBundle("Package", "PackageUIPanel");
		if (sourcePanel != null){
			sourcePanel.hide();
		}
		sourcePanel = null;
		if (title == null){
			base.hide ();
			return;
		}
		iTween.MoveTo (title.gameObject, iTween.Hash ("y", 100f, "islocal", true, "time", 0.2f,
			"easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Hide"));
		packageGridCreater.hideMove (PackageGrid.transform.parent.gameObject, 5000);
		base.hide ();
	}

	void Start() {
	}

	/// <summary>
	/// Looks up every widget by fixed child path, so renaming a child in the hierarchy breaks the
	/// lookup here. It must run before UpdatePackageGrid or the paging properties, which need
	/// packageGridCreater and the labels. Handlers are added with +=, so a second call would
	/// register each one twice.
	/// </summary>
	public void Init(){
		// Only when no list exists yet is one built here; the constructor classifies the pack
		// once.
		if (goodsTypeList == null){
			goodsTypeList = new PlayerGoodsTypeList(playerPackDto);
		}
		PackageGrid = transform.FindChild("View/Panel/PackageGrid").gameObject;
		packageItemPrefabs = PackageGrid.transform.FindChild("PackageItem").gameObject;
		packageGridCreater = new GridCreater(PackageGrid, packageItemPrefabs, playerPackDto);

		Transform goodTypeButtons = transform.FindChild ("NGUIPixelFix/GoodTypeButtons");
		goodsTypeButton = new GoodsTypeButton(goodTypeButtons);

		packagePopUPUI = new PackagePopUP (transform.FindChild ("NGUIPixelFix"));

        PopuTip = transform.FindChild("View/Panel/Poptip").gameObject;
		
		packageIndex = 0;

		title = transform.FindChild ("NGUIPixelFix/RightTop");
		
		packageCapacityLabel = transform.FindChild("NGUIPixelFix/PackageCapacity").GetComponent<UILabel>();

		//Init event
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/ArrangeButton").gameObject).onClick += ArrangeButtonClick;
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/ExpandButton").gameObject).onClick += OnExpandButtonClicked;
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/RightTop/goBack").gameObject).onClick += OnReturnButtonClick;
		// Drags on this collider and on the background both add to the drag totals, but only this
		// collider's release turns the total into a page change.
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/DragCollider").gameObject).onDrag += OnDrag;
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/DragCollider").gameObject).onPress += OnPress;
		UIEventListener.Get (transform.FindChild ("NGUIPixelFix/PackageBackground").gameObject).onDrag += OnDrag;
		
		
		m_LGold = transform.FindChild ("NGUIPixelFix/RightTop/Money").GetComponent<UILabel>();
		m_LMoney = transform.FindChild ("NGUIPixelFix/RightTop/Gold").GetComponent<UILabel>();
		m_Camera = transform.FindChild ("View/Camera").gameObject;

		// State 0 makes the first redraw use the list of all items.
		if (goodsTypeButton != null){
			goodsTypeButton.currentPackageState = 0;
			goodsTypeButton.ButtonInit();
		}
	}

	
	#region Button
	/// <summary>
	/// 返回按钮 点击事件
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnReturnButtonClick(GameObject go){
        packagePopUPUI.popUpGameObject.SetActive(false);
		// Returns to the opening panel first. Otherwise BackPage equal to GameMain shows the main
		// page, and any other value calls gLevelPoints.
		if (sourcePanel != null) {
			sourcePanel.show();
		} else if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().BackPage == GameLogical.GameDataCenter.IsMainUI.GameMain) {
			gameGlobal.GameMainShow ();
		} else {
			gameGlobal.gLevelPoints ();
		}
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
		gameGlobal.ClickEffect (go);
	}

	
	/// <summary>
	/// 更新背包的物品格
	/// </summary>
	public void UpdatePackageGrid(){
		// Re-finds the grid object if needed, but packageGridCreater and the labels still come
		// only from Init.
		if (PackageGrid == null) {
			PackageGrid = transform.FindChild ("View/Panel/PackageGrid").gameObject;
		}
		if (goodsTypeButton.currentPackageState == 0) {	
			packageGridCreater.CreatePackList (PackageGrid, PackageGrid.transform.FindChild ("PackageItem").gameObject, goodsTypeList.goodsDictionary [0]);
			
		} else {
			packageGridCreater.CreatePackList (PackageGrid, PackageGrid.transform.FindChild ("PackageItem").gameObject, 
			                                   goodsTypeList.goodsDictionary [goodsTypeButton.currentPackageState + 1]);
		}
			// For example, 37 items in a pack of capacity 50 shows "37/50". The count comes from
			// allGoodsList, not from the category or page on screen.
			packageCapacityLabel.text = goodsTypeList.allGoodsList.Count + "/" + playerPackDto.packCount;
			m_LGold.text = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.gold.ToString();
			m_LMoney.text = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.money.ToString();
	}

	/// <summary>
	/// 整理按钮 点击事件
	/// </summary>
	/// <param name="go">Go.</param>
	private void ArrangeButtonClick(GameObject go){
        packagePopUPUI.popUpGameObject.SetActive(false);
		main.SendNetMessage(GameMessgeHandle.PackageMessageRegister.ITEN_SORT, null);
		gameGlobal.g_tipOneButtom.ShowById(1021);
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect (go);
	}
	/// <summary>
	/// 扩充按钮 点击事件
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnExpandButtonClicked(GameObject go){
        packagePopUPUI.popUpGameObject.SetActive(false);
        packagePopUPUI.PopUpGameObjectAddPa.gameObject.SetActive(true);
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect (go);
	}
	#endregion

	/// <summary>
	/// Hands this screen to ExitToMainPage every frame.
	/// </summary>
	public void Update(){
		gameGlobal.ExitToMainPage (this);
	}

	/// <summary>
	/// 背包拖拽的方法
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="delta">Delta.</param>
	private float dragDistance_x = 0;
	private float dragDistance_y = 0;
	private void OnDrag (GameObject go, Vector2 delta){
		
		dragDistance_x += delta.x;
		dragDistance_y += delta.y;
	}


    //按下松作
	private void OnPress(GameObject go, bool isPress){
		if (!isPress) {
			if (dragDistance_x < -1) {
				if (packageIndex < maxPackageIndex - 1){
					UpdatePackage(1);
				}
			} else if (dragDistance_x > 1) {
				if (packageIndex > 0){
					UpdatePackage(-1);
				}
			}
			dragDistance_x = 0;
		}
    }

	/// <summary>
	/// 背包整理 Server回调
	/// </summary>
	public void OnArrangePackageMessage(){
		goodsTypeList.Classify (playerPackDto);
	}
	
	/// <summary>
	/// 卖物品成功后 Server回调
	/// </summary>
	/// <param name="deleteItemId">Delete item identifier.</param>
	/// <param name="updateItem">Update item.</param>
	public void OnSellItemMessage(string deleteItemId, ItemDto updateItem){
		if (deleteItemId != null) {
			goodsTypeList.Remove (deleteItemId);			
		}
		
		if (updateItem != null) {
			if (updateItem.count == 0 && updateItem.id != null) {
				goodsTypeList.Remove (updateItem.id);			
			} else if (updateItem.id != null) {
				// The replacement goes into allGoodsList only, so the category lists keep the
				// previous object until the next Classify.
				goodsTypeList.allGoodsList[goodsTypeList.FindItem (updateItem.id)] = updateItem;
			}
		}
			
		packagePopUPUI.Hide ();
		
		UpdatePackageGrid ();
	}

	/// <summary>
	/// 使用物品成功后 Server回调
	/// </summary>
	/// <param name="deleteItems">Delete item.</param>
	/// <param name="updateItems">Update item.</param>
	/// <param name="addItems">Add item.</param>
	public void OnUseItemMessage(string deleteItems, List<ItemDto> updateItems, List<ItemDto> addItems){
		packagePopUPUI.Hide ();

		//add item
		int count =	addItems.Count;
		for (int i=0; i<count; i++) {
			// Once Classify has run on the current pack, allGoodsList is the pack's own
			// itemDtoList object. Adding here therefore also changes the pack data, and the later
			// assignment stores that same list.
			goodsTypeList.allGoodsList.Add (addItems [i]);
		}
				
		//update item
		count = updateItems.Count;
		for (int i = 0; i < count; i++) {
			goodsTypeList.allGoodsList[goodsTypeList.FindItem (updateItems[i].id)] = updateItems[i];
		}
		
		//delete item
		if (deleteItems != null) {
			goodsTypeList.Remove (deleteItems);
		}
		playerPackDto.itemDtoList = goodsTypeList.allGoodsList;
		goodsTypeList.Classify (playerPackDto);
		packagePopUPUI.popUpGameObject.parent.SetActive(false);
		UpdatePackageGrid ();
	}

	/// <summary>
	/// 更新背包--更新整个背包列表
	/// </summary>
	/// <param name="packageIndexOffset">Package index offset.</param>
	private void UpdatePackage(int packageIndexOffset){
		packageIndex += packageIndexOffset;
		UpdatePackageGrid ();
		dragDistance_x = 0;
	}


    //显示物品提示：背包
    public void OnTipsClick(GameObject go)
    {

        // The clicked object's name is used as the item id. An unknown name makes GetITemByID log
        // and return null, and the click is then ignored.
        ItemDto item = GetITemByID(go.name);

        if (item == null)
        {
            return;
        }
        // Type codes 1 to 7 pick the tip layout. Weapons (1) pass the whole item and the other
        // types pass only their config id. Any other type skips SetData but still calls show.
        switch (item.type)
        {
            //武器
            case 1:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_WEAPON_PANEL, item);
                break;
            //宠物蛋
            case 2:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, item.itemconfigId);
                break;
            //情报物品
            case 3:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId);
                break;
            //消耗品
            case 4:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId);
                break;
            //塔防消耗品
            case 5:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId);
                break;
            //任务道具
            case 6:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId);
                break;
            //宠物宝石
            case 7:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_STONE_PANEL, item.itemconfigId);
                break;
        }
        gameGlobal.g_tipPanelUI.show();
    }

    //显示物品提示：装备强化
    public void OnTipsClick(ItemDto item)
    {

        if (item == null)
        {
            return;
        }
        // Each SetData call passes the object two levels above the grid. PackageGrid must exist,
        // so Init must have run; unlike the grid-click overload, this one never calls show.
        GameObject PackUIObject = PackageGrid.transform.parent.parent.gameObject;
        // Same mapping as the grid click, plus type 8, which also uses the stone layout; other
        // types do nothing.
        switch (item.type)
        {
            //武器
            case 1:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_WEAPON_PANEL, item, PackUIObject);
                break;
            //宠物蛋
            case 2:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, item.itemconfigId, PackUIObject);
                break;
            //情报物品
            case 3:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId, PackUIObject);
                break;
            //消耗品
            case 4:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId, PackUIObject);
                break;
            //塔防消耗品
            case 5:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId, PackUIObject);
                break;
            //任务道具
            case 6:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, item.itemconfigId, PackUIObject);
                break;
            case 7:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_STONE_PANEL, item.itemconfigId, PackUIObject);
                break;
            case 8:
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_STONE_PANEL, item.itemconfigId, PackUIObject);
                break;
            default:
                break;
        }
    }

	
	/// <summary>
	/// 展示功能菜单 Show,background click
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnDoubleClick(GameObject go){
		// item is null when the name matches no id, and it is still stored as currentItem below.
		ItemDto item = GetITemByID(go.name);

		PopuTip.SetActive (true);

		// Closes any open menu before placing the new one at the clicked object's transform.
		packagePopUPUI.popUpGameObject.SetActive(false);
		packagePopUPUI.Hide ();
		packagePopUPUI.currentItem = item;
		packagePopUPUI.ShowPopUpGameObject (go.transform);
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect (go);
	}

	/// <summary>
	/// Searches the singleton's pack list directly, not goodsTypeList, by exact id in list order.
	/// It returns the first match, or null after logging.
	/// </summary>
	public ItemDto GetITemByID(string id){
		List<ItemDto> packdata = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto.itemDtoList;
		
		for (int i=0; i<packdata.Count; i++) {
			if (id == packdata[i].id) {
				return packdata[i];
			}
		}
		Debug.Log ("no this Item");
		return null;
	}
	/// <summary>
	/// Drops the first three characters and splits the rest on "col". For example, three leading
	/// characters followed by "2col3" give row 2 and col 3. A name without two numeric parts makes
	/// the index or int.Parse throw.
	/// </summary>
	private void GetPosition(string name, out int row, out int col){
		name = name.Remove(0, 3);
		string[] rowAndCol = name.Split (new string[]{"col"}, StringSplitOptions.RemoveEmptyEntries);
		row = int.Parse (rowAndCol [0]);
		col = int.Parse (rowAndCol [1]);
	}
	
}



/// <summary>
/// Category model of the pack. All its lists hold the same ItemDto objects, so a field change on an
/// item shows in every list that holds it.
/// </summary>
public class PlayerGoodsTypeList{
	public List<ItemDto> allGoodsList;
	public List<ItemDto> equipmentList;//装备1 
	public List<ItemDto> materailList;
	public List<ItemDto> consumptionList;//身价1道具4
	
	/// <summary>
	/// Keys read by the grid: 0 all items, 1 materials, 2 consumables, 3 equipment. Lists and
	/// dictionary are replaced on every Classify, so references kept from an earlier call go stale.
	/// </summary>
	public Dictionary<int, List<ItemDto>> goodsDictionary;

	public PlayerGoodsTypeList(PlayerPackDto playerPackDto){
		Classify (playerPackDto);
	}

	/// <summary>
	/// Replaces the category lists, points allGoodsList at the pack's own list and sorts it in
	/// place, then looks each item up in the item config table. Found items get type, quality and
	/// name copied onto them and are filed by type. Items with no config are logged and, like items
	/// whose type matches no branch, stay only in the all-items list.
	/// </summary>
	public void Classify(PlayerPackDto playerPackDto){
		equipmentList = new List<ItemDto>();
		materailList = new List<ItemDto>();
		consumptionList = new List<ItemDto>();


		allGoodsList = playerPackDto.itemDtoList;

		int itemCount = allGoodsList.Count;

		goodsDictionary = new Dictionary<int, List<ItemDto>>();

		//sort
		Sort (allGoodsList);
		//do classify;
		for (int i=0; i<itemCount; i++){
			ItemMoudleData moudleData = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(allGoodsList[i].itemconfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
			if (moudleData != null) {
				allGoodsList[i].type = moudleData.type;
				allGoodsList[i].quality = moudleData.quality;
				allGoodsList[i].itemName = moudleData.name;
				// Weapons and pet eggs go to equipment; collection, gem stone, question and refine
				// stone types go to materials; item and power item types go to consumables.
				// RemovePlayerGoods uses the same mapping, so the two must change together.
				if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_WeaponsID) {
					equipmentList.Add (allGoodsList [i]);
                } else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_PetEgg)
                {
                    equipmentList.Add(allGoodsList[i]);
                }
                else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_CollectionID)
                {
					materailList.Add (allGoodsList [i]);
				} else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_ItemID) {
					consumptionList.Add (allGoodsList [i]);                    
				} else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_PowerItemID) {
					consumptionList.Add (allGoodsList [i]);
                } else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_GemStone)
                {
                    materailList.Add(allGoodsList[i]);
                } else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_QuestionID) {
					materailList.Add (allGoodsList [i]);
				}else if (moudleData.type == (int)ItemMoudleData.ItemSubType.subType_RefineStone)
                {
                    materailList.Add(allGoodsList[i]);
                }
			} else {
				AppUtility.Singleton<common.debug>.GetInstance().Error("Add wrong item id:" + allGoodsList[i].id + ",itemconfigId = " + allGoodsList[i].itemconfigId);
			}
		}
		// Dictionary.Add throws on a repeated key, but the dictionary is new on each call, so
		// these four keys never collide.
		goodsDictionary.Add (0, allGoodsList);
		goodsDictionary.Add (3, equipmentList);
		goodsDictionary.Add (2, consumptionList);
        goodsDictionary.Add(1, materailList);
	}

	/// <summary>
	/// List.Sort is not stable, so items with the same itemconfigId may swap places between calls.
	/// </summary>
	public void Sort(List<ItemDto> listItemDto){
		listItemDto.Sort (Compare);
	}
	/// <summary>
	/// 叠加剩余物品
	/// </summary>
	public void SuperpositionAll(){
		Superposition (allGoodsList);
		
		equipmentList.Clear (); 
		materailList.Clear ();
		consumptionList.Clear ();
	}
	/// <summary>
	/// 叠加相同物品
	/// </summary>
	/// <param name="listItemDto">List item dto.</param>
	public void Superposition(List<ItemDto> listItemDto){
		int itemCount = listItemDto.Count;
		
		int oldType = -1;
		int oldPosition = -1;
		List<int> deleteObj = new List<int>();
		List<int> hadChanged = new List<int>();
		for (int i=0; i<itemCount; i++) {
			if (listItemDto[i].itemconfigId != oldType) {
				oldType = listItemDto[i].itemconfigId;
				oldPosition = i;
			} else {
				// With a cap of 20, counts 8 then 5 give 13 in the first entry and mark the second
				// for removal. Counts 15 then 10 give 20 and 5, and the second entry becomes the
				// stack that later copies fill.
				listItemDto[oldPosition].count+=listItemDto[i].count;
				if (listItemDto[oldPosition].count > GetMaxCount(listItemDto[oldPosition])) {
					//multi gird;
					listItemDto[i].count = listItemDto[oldPosition].count - GetMaxCount(listItemDto[oldPosition]);
					listItemDto[oldPosition].count = GetMaxCount(listItemDto[oldPosition]);
					if (!hadChanged.Contains(oldPosition)){
						hadChanged.Add (oldPosition);
					}
					
					if (!hadChanged.Contains(i)){
						hadChanged.Add (i);
					}
				
					oldPosition = i;
				} else {
					if (!hadChanged.Contains(oldPosition)){
						hadChanged.Add (oldPosition);
					}
					deleteObj.Add (i);
				}
			}
		}
		// Indices in deleteObj rise, and each earlier RemoveAt shifts later items left by one, so
		// the i-th removal subtracts i. For example, marks 2 and 5 remove positions 2 and then 4.
		itemCount = deleteObj.Count;
		for (int i=0; i<itemCount; i++) {
			listItemDto.RemoveAt (deleteObj[i]-i);
		}
	}
	/// <summary>
	/// 获取给物品的最大叠加数
	/// </summary>
	/// <returns>The max count.</returns>
	/// <param name="itemDto">Item dto.</param>
	private int GetMaxCount(ItemDto itemDto){
		// Every item stacks to 20, whatever its data.
		return 20;
	}
	/// <summary>
	/// 比较物品的ConfigId号
	/// </summary>
	/// <returns>The compare.</returns>
	/// <param name="v1">V1.</param>
	/// <param name="v2">V2.</param>
	private int Compare(ItemDto v1, ItemDto v2){
		// Ascending itemconfigId, which groups equal ids together for Superposition.
		return v1.itemconfigId.CompareTo (v2.itemconfigId);
	}

	/// <summary>
	/// 根据物品ID移除物品
	/// </summary>
	/// <param name="id">Id.</param>
	public void Remove(string id){
		// Removes by instance id from the all-items list, then from the item's category list.
		// FindItem gives -1 for an unknown id and the list index then throws, so the id must be
		// present.
		int index = FindItem (id);
		ItemDto itemDto = allGoodsList [index];
		allGoodsList.RemoveAt (index);
		RemovePlayerGoods (itemDto);
	}

	/// <summary>
	/// 从物品所属的分类列表中移除
	/// </summary>
	/// <param name="item">Item.</param>
	public void RemovePlayerGoods(ItemDto item) {
		// Types matching no branch were never filed by Classify and are left alone here.
		if (item.type == (int)ItemMoudleData.ItemSubType.subType_WeaponsID) {
			equipmentList.RemoveAt(GetIndex(equipmentList, item));
        }
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_PetEgg) {
            equipmentList.RemoveAt(GetIndex(equipmentList, item));
		}else if (item.type == (int)ItemMoudleData.ItemSubType.subType_CollectionID) {
			materailList.RemoveAt(GetIndex(materailList, item));
		}
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_ItemID) {
			consumptionList.RemoveAt(GetIndex(consumptionList, item));
		}
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_PowerItemID) {
			consumptionList.RemoveAt(GetIndex(consumptionList, item));
		}
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_QuestionID) {
			materailList.RemoveAt(GetIndex(materailList, item));
		}
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_GemStone) {
			materailList.RemoveAt(GetIndex(materailList, item));
		}
		else if (item.type == (int)ItemMoudleData.ItemSubType.subType_RefineStone) {
			materailList.RemoveAt(GetIndex(materailList, item));
		}
	}

        /// <summary>
    /// 如果找不到的情况下可以用这种方式查找下标
    /// 根据ID号获取下标
    /// </summary>
    /// <returns>The index.</returns>
    /// <param name="itemList">Item list.</param>
    /// <param name="item">Item.</param>
    private int GetIndex(List<ItemDto> itemList, ItemDto item){
        // Linear match by instance id; when nothing matches, the result is 0.
        int index = 0;
          for(int i=0;i<itemList.Count;i++){
            if (item.id.Equals(itemList[i].id)){

                return i;
            }
        }
        return index;
    }


	public void Add(ItemDto itemDto){
		// Only the all-items list changes; the category lists stay as they were until the next
		// Classify.
		allGoodsList.Add (itemDto);
		Sort (allGoodsList);
	}

	/// <summary>
	/// Finds the item.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="id">Identifier.</param>
	public int FindItem(string id) {
		// Index of the first entry with this instance id, or -1.
		for (int i=0; i<allGoodsList.Count; i++) {
			if (allGoodsList[i].id == id) {
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Finds the item death stone.
	/// </summary>
	/// <returns>The item death stone.</returns>
	/// <param name="id">Identifier.</param>
	public ItemDto FindItemDto(int id) {
		// Matches by itemconfigId, not instance id, returning the first such stack in sorted order
		// or null.
		for (int i=0; i<allGoodsList.Count; i++) {
			if (allGoodsList[i].itemconfigId == id) {
				return allGoodsList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 物品使用后, 记录背包的数据
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="newId">New identifier.</param>
	/// <param name="count">Count.</param>
	public void UseItem(string id, string newId, int count) {
		// Rewrites the entry's id and count in place; the id must exist. Category lists see the
		// change because they share the object.
		int index = FindItem (id);
		allGoodsList [index].id = newId;
		allGoodsList [index].count = count;
	}

}
