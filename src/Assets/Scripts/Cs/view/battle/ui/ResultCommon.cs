/*
 * Holds shared result-screen data: result type, entry page, earlier player data, gold and
 * experience values, and UI references.
 */
using UnityEngine;
using GameLogical.GameEnitity;

public class ResultCommon
{
    public bool m_bIsMonsterInvasion = false;

    public ResultType m_type;
    public EnterPage m_enterPage;
    public PlayerDto oldPlayData;
    public int goldPerTime;
    public int expPerTime;
    public int exp;

    public Transform continueText;
    public GameObject blink;
    public Transform failPanel;
    public ResultEffect resultEffect;

}
