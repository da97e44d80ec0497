// Wrap Events for external Handling
public delegate void EventHandlerFunction();
