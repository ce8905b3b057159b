/*
 * Numbered action event kinds; values run 1 to 7, then jump to 9.
 */
using UnityEngine;


public enum ActionEventEnum
{
	PlayAudio=1, 
	BladeFlareEnd=2, 
	WeaponSound = 3,
	HitTargetEvent = 4,
	AtkSfx = 5,
	AtkSfxEnd = 6,
	LchSfx = 7,
	RoarSound = 9,
}
