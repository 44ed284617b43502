using UnityEngine;

namespace SRDebugger.Services
{
    /// <summary>
    /// Camera Service
    /// </summary>
    public interface IDebugCameraService
    {
        /// <summary>
        /// Retrieves the camera being used to render the debugger
        /// </summary>
        Camera Camera { get; }
    }
}
