namespace SRDebugger.Services
{
    /// <summary>
    /// Delegate that is invoked when the console is updated
    /// </summary>
    /// <param name="console">Console service</param>
    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);
}
