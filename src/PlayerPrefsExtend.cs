/*
 * SetIntArray writes and saves at once, and GetIntArray always returns exactly size values, so the
 * stored length need not match.
 */
using UnityEngine;

/// <summary>
/// Keeps an int array in PlayerPrefs as one comma-separated string.
/// </summary>
public class PlayerPrefsExtend
{
    public static int[] GetIntArray(string key, int defaultValue, int size)
    {
        int[] values = new int[size];
        string[] stored = PlayerPrefs.GetString(key, "").Split(',');
        for (int i = 0; i < size; i++)
        {
            // Missing or unparsable entries take defaultValue, so stored "4,x" read at size 3
            // gives {4, d, d}.
            if (i >= stored.Length || !int.TryParse(stored[i], out values[i]))
            {
                values[i] = defaultValue;
            }
        }
        return values;
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
        PlayerPrefs.Save();
    }
}
