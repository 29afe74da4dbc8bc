/*
 * Serializable data holder for one mission's difficulty, text and three rewards.
 */
using UnityEngine;
[System.Serializable]
public class MissionDetails
{
	public int DifficultyLevel;
	public string Mission;
	public string Objectives;
	public int Rewards1;
	public int Rewards2;
	public int Rewards3;

}
