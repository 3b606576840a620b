// Stand-in for PlayerPrefsX, the PlayerPrefs extension script: a colour is kept under its exact key,
// so PlayerPrefs.HasKey(key) finds it, and read back unchanged.
using System.Globalization;
using System.Linq;
using UnityEngine;

public class PlayerPrefsX
{
    public static void SetColor(string key, Color color) =>
        PlayerPrefs.SetString(key, string.Join(";", new[] { color.r, color.g, color.b, color.a }.Select(f => f.ToString("R", CultureInfo.InvariantCulture))));

    public static Color GetColor(string key)
    {
        float[] c = PlayerPrefs.GetString(key).Split(';').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Color(c[0], c[1], c[2], c[3]);
    }
}
