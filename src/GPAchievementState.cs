/// <summary>
/// Defines the state of an achievement.
/// STATE_UNLOCKED: The achievement has been unlocked.
/// STATE_REVEALED: The achievement has been revealed, or is an incremental
///                 achievement.
/// STATE_HIDDEN: The achievement is hidden, the requirements are now known.
/// </summary>
public enum GPAchievementState
{
    /// Unlocking an achievement is a one-way switch. Once an achievement is
    /// unlocked, it cannot be made locked again.
    STATE_UNLOCKED,

    /// A revealed achievement is one that should be shown to the player, such
    /// as on a menu of achievements similar to the Achievements popup. Once an
    /// achievement is revealed, it cannot be hidden again; only unlocked.
    STATE_REVEALED,

    /// Hidden achievements are meant to be "secret" - the player does not see
    /// them at all until they are unlocked. They are visible in this state as
    /// to allow you to fetch their descriptions and icons so that you may
    /// display them in a popup. If you have a Hidden achievement that you
    /// would show to the player (such as in a popup when unlocked), then you
    /// should first make it revealed.
    STATE_HIDDEN
}
