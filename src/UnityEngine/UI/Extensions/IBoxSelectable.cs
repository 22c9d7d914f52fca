/*
 * Settable selected and preSelected flags, plus a Transform that any Component already supplies.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public interface IBoxSelectable
    {
        bool selected { get; set; }
        bool preSelected { get;set; }
        Transform transform { get; }
    }
}
