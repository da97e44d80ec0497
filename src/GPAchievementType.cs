/// <summary>
/// Defines the type of achievement.
/// </summary>
public enum GPAchievementType
{
    /// An unlockable achievement
    TYPE_STANDARD,

    /// Allows you to increment events to unlock it.
    TYPE_INCREMENTAL
}
