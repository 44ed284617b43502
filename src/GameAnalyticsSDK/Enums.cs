/*
 * Enums for analytics events: error severity, gender, progression status and resource flow
 * direction, each with Undefined as 0.
 */
namespace GameAnalyticsSDK {
	public enum GAErrorSeverity
	{
		Undefined = 0,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}

	public enum GAGender
	{
		Undefined = 0,
        male,
        female
    }

	public enum GAProgressionStatus
	{
		Undefined = 0,
		/// <summary>
		/// Start, Complete and Fail are pinned to 1–3 explicitly, so their numbers stay fixed if
		/// members are reordered.
		/// </summary>
		Start = 1,
		Complete = 2,
		Fail = 3
	}
    
    public enum GAResourceFlowType
	{
		Undefined = 0,
		Source = 1,
		Sink = 2
	}
}
