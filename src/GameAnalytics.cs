/*
 * Sends named events to Amplitude through its shared instance, with overloads that pack up to
 * three key-value pairs into a new dictionary of event properties.
 */
using System.Collections.Generic;

public static class GameAnalytics
{
    public static void Log(string name)
    {
        Amplitude.Instance.logEvent(name);
    }

    public static void Log(string name, string key1, object value1)
    {
        Amplitude.Instance.logEvent(name, new Dictionary<string, object>
        {
            {key1, value1}
        });
    }

    public static void Log(string name, string key1, object value1, string key2, object value2)
    {
        // The collection initializer calls Add, so passing the same key twice throws
        // ArgumentException instead of overwriting.
        Amplitude.Instance.logEvent(name, new Dictionary<string, object>
        {
            {key1, value1},
            {key2, value2}
        });
    }

    public static void Log(string name, string key1, object value1, string key2, object value2, string key3,
        object value3)
    {
        Amplitude.Instance.logEvent(name, new Dictionary<string, object>
        {
            {key1, value1},
            {key2, value2},
            {key3, value3}
        });
    }
}
