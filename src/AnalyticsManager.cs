/*
 * Thin wrappers over Unity Analytics CustomEvent: a static one that takes parameters, plus static
 * and instance versions that send an empty parameter dictionary, the instance one usable where an
 * object reference is needed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour {

    public static void CustomEvent(string name, Dictionary<string, object> parameters)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name, parameters);
    }

    public static void CustomEventSimpleStatic(string name)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name, new Dictionary<string, object>());
    }

    public void SimpleCustomEvent(string name)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name, new Dictionary<string, object>());
    }
}
