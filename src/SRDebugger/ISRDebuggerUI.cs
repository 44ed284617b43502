/*
 * Declares a callback that receives the RectTransform of a created pinned UI canvas, and holds the
 * debugger version string as a constant.
 */
using UnityEngine;

namespace SRDebugger
{
    public delegate void PinnedUiCanvasCreated(RectTransform canvasTransform);

    public static class VersionInfo
    {
        public const string Version = "1.8.2";
    }
}
