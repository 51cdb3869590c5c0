/*
 * Saves and loads int, float and string arrays in Unity PlayerPrefs by packing each array into one
 * string under the given key. The Set methods join the elements with a separator, and the Get
 * methods split that string again and parse the pieces back. Int and float arrays always use '|'.
 * String arrays use a separator chosen by the caller, or '\n' by default. Each Get method has an
 * overload that builds an array filled with a default value when the key is absent.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerPrefsX : MonoBehaviour
{
    #region INT
    /// <summary>
    /// Empty arrays return false and write nothing. For example, {3,-1,7} is stored as "3|-1|7".
    /// The method returns false if PlayerPrefs.SetString throws.
    /// </summary>
    public static bool SetIntArray(string key, int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // The loop stops one short of the end, so the last element is appended after it without a
        // trailing '|'.
        for(int i = 0;i < intArray.Length-1;i++)
            builder.Append(intArray[i]).Append("|");

        builder.Append(intArray[intArray.Length-1]);


        try {
            PlayerPrefs.SetString(key, builder.ToString());
        }
        catch(Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A missing key gives an empty array. Every piece goes through int.Parse, so any piece that is
    /// not an integer throws instead of being skipped.
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        if(!PlayerPrefs.HasKey(key))
            return new int[0];

        string[] stringArray = PlayerPrefs.GetString(key).Split('|');
        int[] intArray = new int[stringArray.Length];

        for(int i = 0; i < stringArray.Length; i++)
            intArray[i] = int.Parse(stringArray[i]);

        return intArray;
    }

    /// <summary>
    /// The defaults apply only when the key is absent. For example, (key, 0, 3) gives {0,0,0}. A
    /// stored key returns its own values, whatever their count.
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if(!PlayerPrefs.HasKey(key))
        {
            int[] intArray = new int[defaultSize];

            for(int i = 0;i < defaultSize ; i++)
                intArray[i] = defaultValue;

            return intArray;
        }

        return GetIntArray(key);
    }
    #endregion

    #region FLOAT
    /// <summary>
    /// Uses the same "a|b|c" layout as SetIntArray. The floats are written with
    /// StringBuilder.Append's default formatting.
    /// </summary>
    public static bool SetFloatArray(string key, float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for(int i = 0;i < floatArray.Length-1;i++)
            builder.Append(floatArray[i]).Append("|");

        builder.Append(floatArray[floatArray.Length-1]);

        try
        {
            PlayerPrefs.SetString(key, builder.ToString());
        }
        catch(Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each piece is read back with float.Parse. Like GetIntArray, a missing key gives an empty
    /// array.
    /// </summary>
    public static float[] GetFloatArray(string key)
    {
        if(!PlayerPrefs.HasKey(key))
            return new float[0];

        string[] stringArray = PlayerPrefs.GetString(key).Split('|');
        float[] floatArray = new float[stringArray.Length];

        for(int i = 0; i < stringArray.Length; i++)
            floatArray[i] = float.Parse(stringArray[i]);

        return floatArray;
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if(!PlayerPrefs.HasKey(key))
        {
            float[] floatArray = new float[defaultSize];

            for(int i = 0;i < defaultSize ; i++)
                floatArray[i] = defaultValue;

            return floatArray;
        }
        return GetFloatArray(key);
    }
    #endregion

    #region STRING
    /// <summary>
    /// Joins with string.Join. An element that contains the separator is read back as several
    /// elements.
    /// </summary>
    public static bool SetStringArray(string key, string[] stringArray, char separator)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }

        try {
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch(Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// '\n' matches the separator used by the Get overloads that take no separator.
    /// </summary>
    public static bool SetStringArray(string key, string[] stringArray)
    {
        return SetStringArray(key, stringArray, '\n');
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if(!PlayerPrefs.HasKey(key))
            return new string[0];

        return PlayerPrefs.GetString(key).Split(separator);
    }

    public static string[] GetStringArray(string key)
    {
        if(!PlayerPrefs.HasKey(key))
            return new string[0];

        return PlayerPrefs.GetString(key).Split('\n');
    }

    /// <summary>
    /// When the key is absent, it returns defaultSize copies of defaultValue. Otherwise it splits
    /// the stored string on the given separator.
    /// </summary>
    public static string[] GetStringArray(string key, char separator , string defaultValue, int defaultSize)
    {
        if(!PlayerPrefs.HasKey(key))
        {
            string[] stringArray = new string[defaultSize];

            for(int i = 0;i < defaultSize ; i++)
                stringArray[i] = defaultValue;

            return stringArray;
        }

        return PlayerPrefs.GetString(key).Split(separator);
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
    #endregion
}
