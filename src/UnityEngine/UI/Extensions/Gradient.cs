/*
 * Gradient options: Global or Local mode and four directions; defaults are Global and Vertical.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UnityEngine.UI.Extensions
{
    public enum GradientMode
    {
        Global,
        Local
    }

    public enum GradientDir
    {
        Vertical,
        Horizontal,
        DiagonalLeftToRight,
        DiagonalRightToLeft
    }
}
