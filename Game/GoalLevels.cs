/*
 * Serializable record of a level's time in seconds plus five target and five position integers.
 */
using System;

[Serializable]
public class Goallevels
{
	public int sec;
	public int target1;
	public int target2;
	public int target3;
	public int target4;
	public int target5;
	public int position1;
	public int position2;
	public int position3;
	public int position4;
	public int position5;
}
