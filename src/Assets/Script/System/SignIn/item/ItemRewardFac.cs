/*
 * Maps a numeric reward type to a new sign-in reward object: 1 gold, 2 stone, 3 pet and 4 item.
 */
using UnityEngine;


public class ItemRewardFac
{
    public ItemRewardFac()
    {
    }

    public SignInItemReward CreateReward(int type)
    {
        SignInItemReward reward = null;
        // Any other type falls through, so the caller gets null back.
        switch (type)
        {
            case 1:
                reward = new GoldReward();
                break;
            case 2:
                reward = new StoneReward();
                break;
            case 3:
                reward = new PetReward();
                break;
            case 4:
                reward = new ItemReward();
                break;
        }
        return reward;
    }
}
