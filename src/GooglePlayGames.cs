#region NEW_STRUCTURE_V1.2.1

/// <summary>
/// Callback used for Achievements
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);
// CEvents are the objects that are constructed on events.
#endregion // NEW_STRUCTURE_V1.2.1
