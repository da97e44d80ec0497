/// <summary>
/// Time span for the Leaderboards API.
/// TIME_SPAN_DAILY: anything that happened within the daily time frame.
/// TIME_SPAN_WEEKLY: anything that happened within the weekly time frame.
/// TIME_SPAN_ALL_TIME: everything ever achieved.
/// <summary>
public enum GPBoardTimeSpan
{
    /// Events within the daily timeframe
    TIME_SPAN_DAILY,

    /// Events within the weekly timeframe
    TIME_SPAN_WEEKLY,

    /// Events from all time
    TIME_SPAN_ALL_TIME
}
