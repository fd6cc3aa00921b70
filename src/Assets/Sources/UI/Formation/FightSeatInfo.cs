/*
 * Plain data record pairing a string id with an integer seat number.
 */
using UnityEngine;

public class FightSeatInfo : AppUtility.BassStruct
{
	public string id;
	public int seat;
}
