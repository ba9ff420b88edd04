/*
 * Two game modes, run and shoot, as a plain enumeration.
 */
using UnityEngine;

public enum TdGameMode
{
	RUN,
	SHOOT
}
