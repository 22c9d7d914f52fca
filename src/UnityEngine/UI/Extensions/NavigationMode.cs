/*
 * Two navigation choices, Auto and Manual; Auto is the default, value zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace UnityEngine.UI.Extensions
{
    public enum NavigationMode
    {
        Auto,
        Manual,
    }
}
