/*
 * Serializable holder of a single string field named phase_2.
 */
using System;

[Serializable]
public class GoallevelFiles
{
	public string phase_2;
}
