/*
 * Common shape for bag item popups: refresh from an item, show or hide.
 */
namespace UI
{
    /// <summary>
    /// 背包里点物品后出现的各种弹窗
    /// </summary>
    public interface PackagePopUpInterFace
    {
        void Update(GameLogical.ItemDto itemDto);
        void SetActive(bool active);
    }
}
