/*
 * Holds a fixed table of six entries, built once and never changed afterwards, which localized
 * reads on every call.
 */
using System.Collections.Generic;

/// <summary>
/// English texts by key. An unknown key comes back as itself.
/// </summary>
public static class Localizator
{
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "notification_park_money_title", "A new park is waiting" },
		{ "notification_park_money_text", "You have enough coins to open the next park!" },
		{ "in_game_editor", "Build your own track and save it to the park." },
		{ "unable_to_create_node", "The track collides: remove the last piece." },
		{ "good", "Good!" },
		{ "saved", "Saved!" }
	};

	public static string localized(string key)
	{
		string text;
		// TryGetValue makes a missing key fall back to the key string instead of throwing, though
		// a null key still throws ArgumentNullException.
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
