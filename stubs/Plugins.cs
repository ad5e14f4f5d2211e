// Stand-ins for two device services: the Amplitude analytics SDK (logEvent prints the event
// instead of sending it) and the local notification plug-in (prints what the device would
// schedule or cancel).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Amplitude
{
	public static Amplitude Instance { get; } = new Amplitude();

	public void logEvent(string eventName) => logEvent(eventName, null);

	public void logEvent(string eventName, IDictionary<string, object> properties) =>
		Console.WriteLine("[Amplitude] " + eventName + (properties == null ? "" : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value))));
}

public static class LocalNotification
{
	public enum AndroidSmallIcon
	{
		Info
	}

	public static void SendNotification(int id, long delay, string title, string message, AndroidSmallIcon smallIcon, Texture2D bigIcon, bool sound, bool vibrate) =>
		Console.WriteLine($"[notification] #{id} scheduled in {delay} s: {title} - {message}");

	public static void CancelAllNotifications() => Console.WriteLine("[notification] all cancelled");
}
