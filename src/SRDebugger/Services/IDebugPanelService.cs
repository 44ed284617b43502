using System;
using UnityEngine;

namespace SRDebugger.Services
{
    /// <summary>
    /// Debug Panel Service
    /// </summary>
    public interface IDebugPanelService
    {
        /// <summary>
        /// Is the debug panel instance loaded?
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Is the debug panel visible?
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets the active tab, or null if not visible
        /// </summary>
        DefaultTabs? ActiveTab { get; }

        /// <summary>
        /// Event invoked whenever the debug panel visibility changes
        /// </summary>
        event Action<IDebugPanelService, bool> VisibilityChanged;

        /// <summary>
        /// Unload the debug panel and associated resources. The debug panel will close if it is currently visible, and cannot be made visible without loading again.
        /// This function should typically only be used to free up resources, or reload the UI. If its just to put away the UI - use the IsVisible property.
        /// Can be called even if the debug panel has not been loaded
        /// </summary>
        void Unload();

        /// <summary>
        /// Open a specific tab
        /// </summary>
        void OpenTab(DefaultTabs tab);
    }
}
