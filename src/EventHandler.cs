/// <summary>
/// A listener of EventAgregator that takes no payload.
/// </summary>
public delegate void EventHandler();
