/*
 * Serializable data holder for one helicopter's level, name and performance stats.
 */
using UnityEngine;
[System.Serializable]
public class HeliProperties
{
	public int  HeliLVNumber;
	public string HeliName;
	public int HeliHorsePower;
	public int HeliTopSpeed;
	public int HeliTurnRate;
}
