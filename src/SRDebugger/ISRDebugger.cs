using System;
using UnityEngine;

namespace SRDebugger
{
    /// <summary>
    /// Describes the vertical placement of the console UI
    /// </summary>
    public enum ConsoleAlignment
    {
        /// <summary>
        /// Top is 0, so an unset ConsoleAlignment reads as Top.
        /// </summary>
        Top,
        Bottom,
    }

    /// <summary>
    /// Event invoked when debugger visibility changes
    /// </summary>
    /// <param name="isVisible">Is debugger visible after the visibility changed</param>
    public delegate void VisibilityChangedDelegate(bool isVisible);

    /// <summary>
    /// Delegate invoked when a action completes
    /// </summary>
    /// <param name="success">Did the action succeed</param>
    public delegate void ActionCompleteCallback(bool success);

    /// <summary>
    /// Default tabs
    /// </summary>
    public enum DefaultTabs
    {
        /// <summary>
        /// IDebugPanelService.ActiveTab is a nullable DefaultTabs and is null while the panel is
        /// hidden, so no member stands for "none".
        /// </summary>
        SystemInformation,
        Options,
        Console,
        Profiler,
        BugReporter
    }
}
