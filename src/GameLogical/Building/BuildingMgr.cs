/*
 * Singleton that keeps the unlocked buildings in a list, with one entry per id. Unlock and upgrade
 * results both go through SetBuilding, which replaces or appends the entry and pushes it to the
 * building view held in gameGlobal.g_BuildingTower when that view exists. Init pushes every stored
 * entry again, for a view created after the data arrived.
 */
using System.Collections.Generic;

namespace GameLogical.Building
{
    /// <summary>
    /// 建筑管理：保存已解锁的建筑，解锁、升级后更新，并刷新正在显示的建筑界面
    /// </summary>
    public class BuildingMgr : AppUtility.Singleton<BuildingMgr>
    {
        protected List<BuildDto> m_buildList = new List<BuildDto>();

        /// <summary>
        /// 进入主城时，把已有的建筑信息刷到建筑界面上
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < m_buildList.Count; i++)
            {
                RefreshUI(m_buildList[i]);
            }
        }

        public List<BuildDto> GetBuildList()
        {
            // Returns the live list, so callers share it with the manager.
            return m_buildList;
        }

        public BuildDto GetBuilding(int id)
        {
            for (int i = 0; i < m_buildList.Count; i++)
            {
                if (m_buildList[i].id == id)
                {
                    return m_buildList[i];
                }
            }
            // Returns null when no building has that id; the search is linear.
            return null;
        }

        /// <summary>
        /// 新解锁的建筑
        /// </summary>
        public void UnLockBuilding(List<BuildDto> buildList)
        {
            for (int i = 0; i < buildList.Count; i++)
            {
                SetBuilding(buildList[i]);
            }
        }

        /// <summary>
        /// 建筑升级完成
        /// </summary>
        public void UpgradeBuilding(BuildDto build)
        {
            SetBuilding(build);
        }

        protected void SetBuilding(BuildDto build)
        {
            BuildDto old = GetBuilding(build.id);
            if (old != null)
            {
                // Swaps in the new object rather than copying fields, so anyone still holding the
                // old BuildDto keeps its old values.
                m_buildList[m_buildList.IndexOf(old)] = build;
            }
            else
            {
                m_buildList.Add(build);
            }
            RefreshUI(build);
        }

        protected void RefreshUI(BuildDto build)
        {
            // With no building view present, only the stored data is updated.
            if (gameGlobal.g_BuildingTower != null)
            {
                gameGlobal.g_BuildingTower.UpdateBuildDate(build);
            }
        }
    }
}
