/*
 * Status, logging-level and gender enums for analytics event recording and user profile data.
 */
namespace Analytics {
	public enum EventRecordStatus {
		Failed,
		Recorded,
		UniqueCountExceeded,
		ParamsCountExceeded,
		LogCountExceeded,
		LoggingDelayed,		
	}

	public enum LogLevel {
		None,
		CriticalOnly,
		Debug,
		All,
	}

	public enum UserGender {
		None,
		Male,
		Female,
	}
}
