using System;

namespace SRDebugger.Services
{
    /// <summary>
    /// Callback that is invoked when a bug report is complete
    /// </summary>
    /// <param name="didSucceed">Did the report succeed</param>
    /// <param name="errorMessage">If it failed, this contains the reason for the failure as an English string, otherwise empty string</param>
    public delegate void BugReportCompleteCallback(bool didSucceed, string errorMessage);

    /// <summary>
    /// Callback that is invoked to indicate current progress
    /// </summary>
    /// <param name="progress">A value from 0-1 that indicates the percentage of the bug report that has been completed</param>
    public delegate void BugReportProgressCallback(float progress);

    /// <summary>
    /// Bug Reporting Service
    /// </summary>
    public interface IBugReportService
    {
        /// <summary>
        /// Submit a bug report
        /// </summary>
        /// <param name="report">Report to be submitted</param>
        /// <param name="completeHandler">Delegate invoked after the report has been processed. Can be null</param>
        /// <param name="progressCallback">Delegate invoked to update the progress on the report. Can be null</param>
        void SendBugReport(BugReport report, BugReportCompleteCallback completeHandler, BugReportProgressCallback progressCallback = null);
    }
}
