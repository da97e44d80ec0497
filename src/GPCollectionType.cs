/// <summary>
/// Collection type for Events and Quests.
/// COLLECTION_PUBLIC: The public variation of data
/// COLLECTION_SOCIAL: Friend variation of data
/// </summary>
public enum GPCollectionType
{
    /// <summary>
    /// We have chosen to fully implement the wrapped API, however for the
    /// default code release we have not implemented quests and events
    /// services. COLLECTION_PUBLIC identifies collection around world wide
    /// data.
    /// <summary>
    COLLECTION_PUBLIC,

    /// <summary>
    /// We have chosen to fully implement the wrapped API, however for the
    /// default code release we have not implemented quests and events
    /// services. COLLECTION_SOCIAL identifies collection around world friend
    /// circle data.
    /// <summary>
    COLLECTION_SOCIAL
}
