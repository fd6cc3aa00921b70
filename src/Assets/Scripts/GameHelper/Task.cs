/*
 * Keeps the player's accepted and available tasks for the level map and decides which task icon
 * each map point shows. A single Task comes from GetTask, and Init must run before any other
 * method, because it builds the UI helpers and creates every list the other methods read. Accepted
 * tasks are appended one by one through GetAllTaskList, SortData reorders both lists in place, and
 * Update hands the accepted list to the task panel on every call and reopens the current level
 * panel once a level id is set. ShowLevelTaskState looks up task rows in fileMgr to match tasks to
 * a point and switch its seven icon objects, while TaskTypeObject caches seven icon prefabs and
 * their sprite names.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameLogical;
using GameLogical.GameLevel;
using GameMessgeHandle;
using common;

public class Task
{
   /// <summary>
   /// AttackPoint records the entered point id here before the enter message is sent.
   /// </summary>
   public AchTaskTips m_taskTips = new AchTaskTips();

   public bool m_bIsInit;
   public CurLevelTask m_CurLevelTask;
   public DialogBox m_DialogBox;
   public CurSelectTask m_CurSelectTask;
   public GetTaskList m_GetTaskList;
   /// <summary>
   /// Becomes true in Update when both task lists are empty; only Init sets it back to false.
   /// GetIsTask returns it.
   /// </summary>
   private bool m_bIsTask;
   public MopUp m_mopup;

   /// <summary>
   /// Available tasks; ShowLevelTaskState and ComPointConfigTask match them to a point through
   /// their row's taskLevelId.
   /// </summary>
   public List<TaskConfigDto> m_taskConfigList;
   /// <summary>
   /// Accepted tasks, appended by GetAllTaskList and reordered in place by SortData.
   /// </summary>
   public List<TaskDto> m_taskList;
   public List<TaskDto> m_CurLevelTaskList;

   /// <summary>
   /// Scratch list that SortData fills before copying back; Init creates it empty.
   /// </summary>
   public List<TaskConfigDto> m_SortTaskConfigList;
   public List<TaskDto> m_SortTaskList;

   /// <summary>
   /// Last point passed to SetCurLevelTask; Update passes it again to reopen the current level
   /// panel.
   /// </summary>
   public LevelPointDto m_CurPointData;

   public string m_levelName;
   /// <summary>
   /// Any value above zero makes Update reopen the current level panel whenever that panel is
   /// inactive.
   /// </summary>
   public int m_levelId;
   private GameObject m_parent;
   /// <summary>
   /// Set by SetCurTaskid and returned by GetCurTaskid; Init resets it to 0.
   /// </summary>
   private int m_iCurTaskid = 0;

   private static Task task;

   public bool m_bShowflag;
   
   public Task()
   {
   }

   /// <summary>
   /// Creates the instance on the first call and returns that same instance afterwards; it does not
   /// call Init.
   /// </summary>
   public static Task GetTask()
   {
       if (task == null)
       {
           task = new Task();
       }

       return task;
   }

   /// <summary>
   /// Groups accepted tasks as finished first, then unfinished with type 1, type 2 and type 0, and
   /// groups available tasks as taskType 1 then taskType 2. Both groupings go through the sort
   /// lists first and are then written back.
   /// </summary>
   public void SortData()
   { 
       //进行选择进行排序
       int num = 0;

       //已完成主任务
       if (m_taskList.Count != 0)
       {
           // Each finished task is inserted at index 0, so finished tasks end up in reverse order:
           // finished A then B gives B, A. num counts them, so later groups are placed after them.
           for (int i = 0; i < m_taskList.Count; i++)
           {
               if (m_taskList[i].isSuccess == 1)
               {
                   m_SortTaskList.Insert(0, m_taskList[i]);
                   num++;
               }
           }

           // Unfinished tasks are inserted at num, which is their current end position, so each
           // group keeps its original order. Example: finished A, unfinished type 2 C, unfinished
           // type 1 D gives A, D, C.
           for (int i = 0; i < m_taskList.Count; i++)
           {
               if (m_taskList[i].isSuccess == 0 && m_taskList[i].type == 1)
               {
                   m_SortTaskList.Insert(num, m_taskList[i]);
                   num++;
               }
           }

           for (int i = 0; i < m_taskList.Count; i++)
           {
               if (m_taskList[i].isSuccess == 0 && m_taskList[i].type == 2)
               {
                   m_SortTaskList.Insert(num, m_taskList[i]);
                   num++;
               }
           }

           for (int i = 0; i < m_taskList.Count; i++)
           {
               if (m_taskList[i].isSuccess == 0 && m_taskList[i].type == 0)
               {
                   m_SortTaskList.Insert(num, m_taskList[i]);
                   num++;
               }
           }
       }

       // Overwrites m_taskList slot by slot with the first m_taskList.Count sorted entries, so the
       // list object that other code holds stays the same.
       if (m_taskList.Count != 0)
       {
           for (int i = 0; i < m_taskList.Count; i++)
           {
               m_taskList[i] = m_SortTaskList[i];
           }
       }

       //任务配置列表
       if (m_taskConfigList.Count != 0)
       {
           // num restarts at 0. taskType 1 entries are inserted at the front, which reverses their
           // order, and taskType 2 entries are appended after them.
           num = 0;
           for (int i = 0; i < m_taskConfigList.Count; i++)
           {
               if (m_taskConfigList[i].taskType == 1)
               {
                   m_SortTaskConfigList.Insert(0, m_taskConfigList[i]);
                   num++;
               }
           }

           for (int i = 0; i < m_taskConfigList.Count; i++)
           {
               if (m_taskConfigList[i].taskType == 2)
               {
                   m_SortTaskConfigList.Insert(num, m_taskConfigList[i]);
                   num++;
               }
           }
       }

       if (m_taskConfigList.Count != 0)
       {
           for (int i = 0; i < m_taskConfigList.Count; i++)
           {
               m_taskConfigList[i] = m_SortTaskConfigList[i];
           }
       }

   }

   /// <summary>
   /// Must run before any other member, because the lists are created here.
   /// gameGlobal.g_LevelPoints must already hold its object table, because both the TaskTypeObject
   /// constructor and the prefab lookup below read it.
   /// </summary>
   public void Init(GameObject ob)
   {
       // Replaces the shared TaskTypeObject, so it reloads the seven icon prefabs on every Init.
       AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject = new TaskTypeObject();

       m_iCurTaskid = 0;
       m_bIsInit = true;
       m_bIsTask = false;

       // Instantiates the "GetTaskList" prefab as a child of ob and gives it a MopUp component,
       // which starts out hidden.
       GameObject mop = gameGlobal.g_LevelPoints.m_objList["GetTaskList"] as GameObject;
       mop = NGUITools.AddChild(ob, mop);
       // Local position (480, 320, 0) relative to ob.
       mop.transform.localPosition = new Vector3(480, 320, 0);
       m_mopup = mop.AddComponent(typeof(MopUp)) as MopUp;
       m_mopup.Init();
       m_mopup.Hide();

       //初始化当前任务
       m_CurLevelTask = new CurLevelTask(ob);
       // Every UI helper is built against the same parent object ob.
       m_DialogBox = new DialogBox(ob);

       //初始化当前选中任务
       m_CurSelectTask = new CurSelectTask(ob);

       //初始化任务列表
       m_GetTaskList = new GetTaskList(ob);

       //初始化任务配置列表
       m_taskConfigList = new List<TaskConfigDto>();

       //初始化任务列表
       m_taskList = new List<TaskDto>();
       // Init replaces every list with a new empty one, so tasks loaded before a second Init are
       // dropped.
       m_CurLevelTaskList = new List<TaskDto>();

       m_SortTaskConfigList = new List<TaskConfigDto>();
       m_SortTaskList = new List<TaskDto>();

       // Kept as the parent for the task UI.
       m_parent = ob;
   }

   /// <summary>
   /// Does nothing until Init has created m_GetTaskList. The task lists themselves are left intact.
   /// </summary>
   public void ClearData()
   {
       if (m_GetTaskList != null)
       {
           AppUtility.Singleton<GameDataCenter>.GetInstance().taskTypeObject.DestoryGo();
       }

       if (m_GetTaskList != null)
       {
           m_GetTaskList.ClearData();
       }
   }

   //清除所有任务列表
   public void ClearTaskList()
   {
       // Clears only the accepted list; the available and sort lists keep their entries.
       m_taskList.Clear();
   }

   //得到服务器发过来的所有任务
   public void GetAllTaskList(TaskDto task)
   {
       // Appends without checking for duplicates, so a refresh needs ClearTaskList first or tasks
       // will repeat.
       m_taskList.Add(task);
   }

   public void ShowTaskList()
   {
       // Update calls this on every run, so the panel always receives the current accepted list.
       m_GetTaskList.SetGetTaskList(m_taskList);
   }

   //点是否有任务
   public bool ComPointTask(string name,int level)
   {
       TaskMoudleData tasks = null;

       for (int i = 0; i < m_taskList.Count; i++)
       {
           tasks = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_taskList[i].taskConfigId, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           if (m_taskList[i].pointName != null)
           {
               if (m_taskList[i].pointName == name)
               {
                   return true;
               }
           }
           else
           {
               if (m_taskList[i].submitTaskPoint == name)
               {
                   return true;
               }
           }
       }

       return false;
   }

   //点是否有完成的任务
   public bool ComPointFinishTask(int level)
   {
       TaskMoudleData tasks = null;

       for (int i = 0; i < m_taskList.Count; i++)
       {
           tasks = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_taskList[i].taskConfigId, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           if (tasks.ensureTaskLevelId == level && m_taskList[i].isSuccess == 1)
           {
               return true;
           }
       }

       return false;
   }

   /// <summary>
   /// True when an available task's row has taskLevelId equal to level.
   /// </summary>
   public bool ComPointConfigTask(int level)
   {
       TaskMoudleData tasks = null;

       for (int i = 0; i < m_taskConfigList.Count; i++)
       {
           tasks = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_taskConfigList[i].id, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           if (tasks.taskLevelId == level)
           {
               return true;
           }
       }

       return false;
   }
   
   //获取所有任务列表
   public void UpdateAllTaskList()
   {
       //发送更新所有任务消息
      main.SendNetMessage(LevelMessageRegister.TASK_VIEW_ALL_TASK, null);
   }

   /// <summary>
   /// Does nothing while gameGlobal.g_LevelPoints is null.
   /// </summary>
   public void Update()
   {
       if (gameGlobal.g_LevelPoints != null)
       {
           //没有加载到任务时开启可接任务列表
           if (m_taskConfigList.Count == 0 && m_taskList.Count == 0)
           {
               m_bIsTask = true;
           }

           //显示玩家现在准备挑战关卡
           if (m_levelId > 0 && !AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetActive())
           {
               SetCurLevelTask(m_CurPointData);
           }

           ShowTaskList();
       }
   }

   /// <summary>
   /// A null point is ignored. Otherwise the point is stored for Update, and both lists go to the
   /// level panel.
   /// </summary>
   public void SetCurLevelTask(LevelPointDto data)
   {
       if (data != null)
       {
           m_CurPointData = data;
           m_CurLevelTask.SetCurLevelTask(data, m_taskConfigList, m_taskList);
       }
   }

   public void SetCurSelectTask(string sid, int id, string name, ButtonState state)
   {
       m_CurSelectTask.SetCurSelectTask(sid, id, name, state);
   }

   //是否有任务
   public bool GetIsTask()
   {
       return m_bIsTask;
   }
   /// <summary>
   /// An id above zero switches on Update's reopening of the current level panel.
   /// </summary>
   public void SetLevelName(string name, int id)
   {
       m_levelName = name;
       m_levelId = id;
   }

   //显示关卡的任务状态
   public void ShowLevelTaskState(LevelPointDto pointDto,GameObject MainTask,GameObject ExtenTask,GameObject FilTask,GameObject UnFilTask,GameObject NpcTask,GameObject FightIcon,GameObject ExtenFilTask)
   {
       // Default state: every task icon off and FightIcon on. Any case that no branch below
       // handles keeps this state.
       MainTask.SetActive(false);
       ExtenTask.SetActive(false);
       UnFilTask.SetActive(false);
       ExtenFilTask.SetActive(false);
       FilTask.SetActive(false);
       NpcTask.SetActive(false);
       FightIcon.SetActive(true);

       TaskMoudleData TaskData;
       List<TaskDto> taskList = new List<TaskDto>();
       List<TaskConfigDto> taskConfigList = new List<TaskConfigDto>();

       //遍历可接
       for (int i = 0; i < m_taskConfigList.Count; i++)
       {
           // Rows missing from fileMgr are logged and skipped, so that task gives no icon.
           TaskData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_taskConfigList[i].id, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           if (TaskData == null)
           {
               Debug.LogError(m_taskConfigList[i].id + " task is null!!!!");
               continue;
           }

           if (pointDto.id == TaskData.taskLevelId)
           {
               taskConfigList.Add(m_taskConfigList[i]);
           }
       }

       //遍历已接
       for (int i = 0; i < m_taskList.Count; i++)
       {
           // The id used for matching depends on the row. An unfinished enTaskType 5 task uses
           // npcLevel, an unfinished enTaskType 1 task uses taskObId, and every other task,
           // finished ones included, uses ensureTaskLevelId.
           TaskData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_taskList[i].taskConfigId, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           if (TaskData.enTaskType == 5 && m_taskList[i].isSuccess == 0) //NPC对白任务
           {
               if (pointDto.id == TaskData.npcLevel)   //关卡中NPC
               {
                   taskList.Add(m_taskList[i]);
               }
           }
           else if (TaskData.enTaskType == 1 && m_taskList[i].isSuccess == 0) //世界中怪物，或是采集任务类型，（且是还没有完成的）
           {
               if (pointDto.id == TaskData.taskObId)   //为某关卡的任务怪物
               {
                   taskList.Add(m_taskList[i]);
               }
           }
           else
           {
               if (pointDto.id == TaskData.ensureTaskLevelId)   //在某关卡提交任务
               {
                   taskList.Add(m_taskList[i]);
               }
           }
       }

       // At least one task matched this point, so the icon holder, which is MainTask's parent, is
       // shown.
       if (taskConfigList.Count + taskList.Count != 0)
       {
           //显示这个图标
           MainTask.transform.parent.gameObject.SetActive(true);

           //选取一个Task显示他的图标
           TaskMoudleData firstTaskData;

           // An accepted task is preferred. When none matched, the first available task is used.
           if (taskList.Count >= 1)
               firstTaskData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(taskList[0].taskConfigId, CsvType.CSV_TYPE_TASK) as TaskMoudleData;
           else
               firstTaskData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(taskConfigList[0].id , CsvType.CSV_TYPE_TASK) as TaskMoudleData;

           // Runs only when the single match is an accepted NPC task; a single available task
           // falls to the multi-task branch below. An unfinished NPC task shows NpcTask. A
           // finished one shows FilTask when its taskType is 1 and ExtenFilTask when it is 2.
           if (taskList.Count + taskConfigList.Count == 1 && firstTaskData.enTaskType == 5 && taskList.Count != 0)
           {
               if (firstTaskData.enTaskType == 5 && taskList[0].isSuccess ==  0 )
               {
                   MainTask.SetActive(false);
                   ExtenTask.SetActive(false);
                   UnFilTask.SetActive(false);
                   ExtenFilTask.SetActive(false);
                   FilTask.SetActive(false);
                   NpcTask.SetActive(true);
                   FightIcon.SetActive(false);
               }
               else
               {
                   // A finished NPC task whose taskType is neither 1 nor 2 keeps the default
                   // state.
                   if (taskList[0].taskType == 1) //主线
                   {
                       MainTask.SetActive(false);
                       ExtenTask.SetActive(false);
                       UnFilTask.SetActive(false);
                       ExtenFilTask.SetActive(false);
                       FilTask.SetActive(true);
                       NpcTask.SetActive(false);
                       FightIcon.SetActive(false);
                   }
                   else if (taskList[0].taskType == 2)
                   {
                       MainTask.SetActive(false);
                       ExtenTask.SetActive(false);
                       UnFilTask.SetActive(false);
                       ExtenFilTask.SetActive(true);
                       FilTask.SetActive(false);
                       NpcTask.SetActive(false);
                       FightIcon.SetActive(false);
                   }
               }
           }
           else //大于一个任务
           {
               //CONFIG
               if (taskConfigList.Count != 0)
               {
                   // taskType 1 shows MainTask and stops the scan. taskType 2 shows ExtenTask but
                   // the scan goes on, so a later taskType 1 entry still wins.
                   for (int i = 0; i < taskConfigList.Count; i++)
                   {
                       if ( taskConfigList[i].taskType == 1 )
                       {
                           MainTask.SetActive(true);
                           ExtenTask.SetActive(false);
                           UnFilTask.SetActive(false);
                           ExtenFilTask.SetActive(false);
                           FilTask.SetActive(false);
                           NpcTask.SetActive(false);
                           FightIcon.SetActive(false);
                           break;
                       }
                       else if ( taskConfigList[i].taskType == 2 )
                       {
                           MainTask.SetActive(false);
                           ExtenTask.SetActive(true);
                           UnFilTask.SetActive(false);
                           ExtenFilTask.SetActive(false);
                           FilTask.SetActive(false);
                           NpcTask.SetActive(false);
                           FightIcon.SetActive(false);
                       }
                   }
               }

               //TASK
               if (taskList.Count != 0)
               {
                   //如果列表任务至少有一个是已经完成的状态
                   for (int i = 0; i < taskList.Count; i++)
                   {
                       if (taskList[i].isSuccess == 1) //如果为已完成状态
                       {
                           if (taskList[i].type == 2) //同时满足终线状态
                           {
                               //显示终线已完成的图标
                               MainTask.SetActive(false);
                               ExtenTask.SetActive(false);
                               UnFilTask.SetActive(false);
                               ExtenFilTask.SetActive(true);
                               FilTask.SetActive(false);
                               NpcTask.SetActive(false);
                               FightIcon.SetActive(false);
                           }
                           else if (taskList[i].type == 1) //主线已完成的图标
                           {
                               MainTask.SetActive(false);
                               ExtenTask.SetActive(false);
                               UnFilTask.SetActive(false);
                               ExtenFilTask.SetActive(false);
                               FilTask.SetActive(true);
                               NpcTask.SetActive(false);
                               FightIcon.SetActive(false);
                           }
                           else if (taskList[i].type == 0) //正在做的任务完成
                           {
                               // For a finished type 0 task, the row's taskType picks the finished
                               // icon.
                               TaskMoudleData TaskNowMoudle = AppUtility.Singleton<fileMgr>.GetInstance().GetData(taskList[i].taskConfigId, CsvType.CSV_TYPE_TASK) as TaskMoudleData;

                               if (TaskNowMoudle.taskType == 1)
                               {
                                   MainTask.SetActive(false);
                                   ExtenTask.SetActive(false);
                                   UnFilTask.SetActive(false);
                                   ExtenFilTask.SetActive(false);
                                   FilTask.SetActive(true);
                                   NpcTask.SetActive(false);
                                   FightIcon.SetActive(false);
                               }
                               else if (TaskNowMoudle.taskType == 2)
                               {
                                   MainTask.SetActive(false);
                                   ExtenTask.SetActive(false);
                                   UnFilTask.SetActive(false);
                                   ExtenFilTask.SetActive(true);
                                   FilTask.SetActive(false);
                                   NpcTask.SetActive(false);
                                   FightIcon.SetActive(false);

                                   // Any finished taskType 1 task in the matched list turns the
                                   // icon back to FilTask.
                                   for (int j = 0; j < taskList.Count; j++)
                                   {
                                       if (taskList[j].isSuccess == 1 && taskList[j].taskType == 1)
                                       {
                                           MainTask.SetActive(false);
                                           ExtenTask.SetActive(false);
                                           UnFilTask.SetActive(false);
                                           ExtenFilTask.SetActive(false);
                                           FilTask.SetActive(true);
                                           NpcTask.SetActive(false);
                                           FightIcon.SetActive(false);
                                       }
                                   }
                               }
                           }

                           break;
                       }
                       else if (taskList[i].isSuccess == 0)  //如果全部没有完成的话
                       {
                           // An unfinished task shows UnFilTask unless an available task at this
                           // point replaces it with MainTask or ExtenTask by the same rules as the
                           // earlier available scan.
                           MainTask.SetActive(false);
                           ExtenTask.SetActive(false);
                           UnFilTask.SetActive(true);
                           ExtenFilTask.SetActive(false);
                           FilTask.SetActive(false);
                           NpcTask.SetActive(false);
                           FightIcon.SetActive(false);

                           if (taskConfigList.Count != 0)
                           {
                               for (int j = 0; j < taskConfigList.Count; j++)
                               {
                                   if (taskConfigList[j].taskType == 1)
                                   {
                                       MainTask.SetActive(true);
                                       ExtenTask.SetActive(false);
                                       UnFilTask.SetActive(false);
                                       ExtenFilTask.SetActive(false);
                                       FilTask.SetActive(false);
                                       NpcTask.SetActive(false);
                                       FightIcon.SetActive(false);
                                       break;
                                   }
                                   else if (taskConfigList[j].taskType == 2)
                                   {
                                       MainTask.SetActive(false);
                                       ExtenTask.SetActive(true);
                                       UnFilTask.SetActive(false);
                                       ExtenFilTask.SetActive(false);
                                       FilTask.SetActive(false);
                                       NpcTask.SetActive(false);
                                       FightIcon.SetActive(false);
                                   }
                               }
                           }

                           continue;
                       }
                   }
               }
           }
       }
       else
       {
           //隐藏这个图标
           MainTask.transform.parent.gameObject.SetActive(false);

           //此处代表这个地点没任何任务关联
           MainTask.SetActive(false);
           ExtenTask.SetActive(false);
           UnFilTask.SetActive(false);
           ExtenFilTask.SetActive(false);
           FilTask.SetActive(false);
           NpcTask.SetActive(false);
           FightIcon.SetActive(true);

       }

   }

   //传初始状态
   public void InitPointTaskState(GameObject MainTask, GameObject ExtenTask, GameObject FilTask, GameObject UnFilTask, GameObject NpcTask, GameObject FightIcon, GameObject ExtenFilTask)
   {
       // Unlike the default state in ShowLevelTaskState, this also turns FightIcon off, so all
       // seven icons start hidden.
       MainTask.SetActive(false);
       ExtenTask.SetActive(false);
       FilTask.SetActive(false);
       UnFilTask.SetActive(false);
       NpcTask.SetActive(false);
       FightIcon.SetActive(false);
       ExtenFilTask.SetActive(false);
   }

   //设置当前大关卡任务id
   public void SetCurTaskid(int id)
   {
       m_iCurTaskid = id;
   }
   public int GetCurTaskid(int id)
   {
       // Returns the stored id whatever argument is passed.
       return m_iCurTaskid;
   }
   //通过关卡ID获得关卡名字
   public string GetLevelName(int id)
   {
       // Linear search of GameDataCenter.pointsList. It returns the name of the first point with
       // this id, or null when no point matches.
       string name = null;

       foreach (LevelPointDto t in AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList)
       {
           if (t.id == id)
           {
               name = t.name;
               break;
           }
       }

       return name;
   }

   public void AttackPoint()
   {
       PoinEnter dto = new PoinEnter();
       // The id comes from the current level panel rather than from a parameter.
       dto.pointId = AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetLevelId();
       // The id is recorded in the tips before the LEVEL_ENTER message is sent with the dto
       // converted to a dictionary.
       AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskTips.SetCurAtLevelId(dto.pointId);
       main.SendNetMessage(LevelMessageRegister.LEVEL_ENTER, dto.structToDic());
   }
}



/// <summary>
/// Caches seven icon prefabs and their sprite names, so callers can get a task icon by key or by
/// TaskTpye.
/// </summary>
public class TaskTypeObject : AppUtility.BassStruct
{
    GameObject ob1;
    GameObject ob2;
    GameObject ob3;
    GameObject ob4;
    GameObject ob5;
    GameObject ob6;
    GameObject ob7;

    private List<string> m_spriteName = new List<string>();

    public TaskTypeObject()
    {
        // Fields start null, so every lookup runs. gameGlobal.g_LevelPoints must be set, and each
        // of the seven keys must map to an object that has a UISprite.
        if (ob1 == null)
            ob1 = gameGlobal.g_LevelPoints.m_objList["57001"] as GameObject;
        if (ob2 == null)
            ob2 = gameGlobal.g_LevelPoints.m_objList["57002"] as GameObject;
        if (ob3 == null)
            ob3 = gameGlobal.g_LevelPoints.m_objList["57003"] as GameObject;
        if (ob4 == null)
            ob4 = gameGlobal.g_LevelPoints.m_objList["57004"] as GameObject;
        if (ob5 == null)
            ob5 = gameGlobal.g_LevelPoints.m_objList["57005"] as GameObject;
        if (ob6 == null)
            ob6 = gameGlobal.g_LevelPoints.m_objList["57006"] as GameObject;
        if (ob7 == null)
            ob7 = gameGlobal.g_LevelPoints.m_objList["57007"] as GameObject;

        // Sprite names are stored in the same order as ob1 to ob7, which is the index order
        // GetSpriteName relies on.
        m_spriteName.Add(ob1.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob2.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob3.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob4.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob5.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob6.GetComponent<UISprite>().spriteName);
        m_spriteName.Add(ob7.GetComponent<UISprite>().spriteName);
    }


    /// <summary>
    /// Maps the first six keys to ob1 to ob6; any other string returns null.
    /// </summary>
    public GameObject GetTaskTypeObject(string id)
    {
        switch (id)
        {
            case "57001":
                return ob1;
            case "57002":
                return ob2;
            case "57003":
                return ob3;
            case "57004":
                return ob4;
            case "57005":
                return ob5;
            case "57006":
                return ob6;
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps the seven TaskTpye members to ob1 to ob7; any other value returns null.
    /// </summary>
    public GameObject GetTaskTypeObject(TaskTpye type)
    {
        switch (type)
        {
            case TaskTpye.MainTask:
                return ob1;
            case TaskTpye.ExtenTask:
                return ob2;
            case TaskTpye.FilTask:
                return ob3;
            case TaskTpye.ExtenFilTask:
                return ob4;
            case TaskTpye.AttackNpc:
                return ob5;
            case TaskTpye.AttackLevel:
                return ob6;
            case TaskTpye.UnFilTask:
                return ob7;
            default:
                return null;
        }
    }

    /// <summary>
    /// Uses the same member-to-index order as the enum overload of GetTaskTypeObject, indexing the
    /// names cached by the constructor.
    /// </summary>
    public string GetSpriteName(TaskTpye type)
    {
        switch (type)
        {
            case TaskTpye.MainTask:
                return m_spriteName[0];
            case TaskTpye.ExtenTask:
                return m_spriteName[1];
            case TaskTpye.FilTask:
                return m_spriteName[2];
            case TaskTpye.ExtenFilTask:
                return m_spriteName[3];
            case TaskTpye.AttackNpc:
                return m_spriteName[4];
            case TaskTpye.AttackLevel:
                return m_spriteName[5];
            case TaskTpye.UnFilTask:
                return m_spriteName[6];
            default:
                return null;
        }
    }

    public void DestoryGo()
    {

    }
}
