/*
 * Debug overlay that, on every OnGUI call, counts all loaded objects by runtime type name and
 * lists the counts as text areas, with the largest first.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        // Object resolves to UnityEngine.Object here, and this full scan repeats on each OnGUI
        // call, which can happen several times per frame.
        var allObjects = FindObjectsOfType(typeof(Object));
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        foreach (var obj in allObjects)
        {
            var typeName = obj.GetType().ToString();
            if (dictionary.ContainsKey(typeName))
            {
                dictionary[typeName] = dictionary[typeName] + 1;
            }
            else
            {
                dictionary[typeName] = 1;
            }
        }

        var list = new List<KeyValuePair<string, int>>(dictionary);
        list.Sort(delegate (KeyValuePair<string, int> firstPair, KeyValuePair<string, int> nextPair)
        {
            // The arguments are swapped compared with an ascending sort, so higher counts come
            // first, and a count of 12 is listed before 3.
            return nextPair.Value.CompareTo(firstPair.Value);
        }
        );
        foreach (KeyValuePair<string, int> pair in list)
        {
            GUILayout.TextArea(pair.Key + ": " + pair.Value);
        }
    }
}
