using UnityEngine;
using System.Collections.Generic;

public class Helper : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds value to the key's current amount. A missing key counts as 0 and is inserted with
    /// value.
    /// </summary>
    public static void replaceKey(Dictionary<Attributes, int> dict, Attributes key, int value)
    {
        int oldvalue;
        dict.TryGetValue(key, out oldvalue);
        dict.Remove(key);
        dict.Add(key, oldvalue + value);
    }
}
