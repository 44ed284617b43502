/*
 * Contract for a platform alert backend: set a dismiss callback, show or dismiss an alert, and
 * handle events passed as name and value strings.
 */
using System;

namespace PaperPlaneTools
{
    public interface IAlertPlatformAdapter
    {
        void SetOnDismiss(Action action);
        void Show(Alert alert);
        void Dismiss();
        void HandleEvent(string name, string value);
    }
}
