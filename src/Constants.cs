/*
 * Shared game tuning values, plus a clock giving whole seconds elapsed since local midnight, 1
 * January 2000.
 */
using System;
using UnityEngine;

public static class Constants
{
    public static readonly Vector3 Vector3One = Vector3.one;
    public static long TimeToDoubleCoinsAfterVideo = 14400L;
    public static float DoublerForParkVideo = 1.5f;
	public static long Timestamp
	{
		get
		{
			return (long)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds;
		}
	}
}
