using System.Collections.Generic;

/// <summary>
/// 选宠物界面的来源界面：当前选中的宠物和选中的宠物列表
/// </summary>
public interface SelectPetInterface
{
    /// <summary>
    /// Both can be read and set, so the select screen can write its choice back.
    /// </summary>
    GameLogical.GameEnitity.PetBaseInfoDto selectedPet { get; set; }
    List<GameLogical.GameEnitity.PetBaseInfoDto> selectedPets { get; set; }
}
