/*
 * Callback implementation that supplies an empty string as the user ID.
 */
using TapjoyUnity.Internal;

namespace TapjoyUnity
{
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}
