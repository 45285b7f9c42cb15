/*
 * Settings and purchase state kept only in memory in static fields, shared by every scene.
 */
using UnityEngine;

// Para almacenar información
public static class VariablesGlobales
{
    public static bool _removeAdsBought = false;
    /// <summary>
    /// The property only wraps the public field, so reads and writes through either give the same
    /// value.
    /// </summary>
    public static bool removeAdsBought
    {
        get { return _removeAdsBought; }
        set { _removeAdsBought = value; }
    }

    public static int qualityMode = -1; // -1 = not yet setted at least once


    //Settings
    public static string language; // EN - ES

    public static bool sound; // 0 - 1
    public static bool music; // 0 - 1
    public static bool blood; // 0 - 1
}
