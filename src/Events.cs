using com.jalvalix.eventManager;

/// <summary>
/// Base of the game's events: each is named by its class name, as the listeners' switches read it.
/// </summary>
public abstract class GameEvent : IEvent
{
	private readonly object _data;

	protected GameEvent(object data)
	{
		_data = data;
	}

	public string GetName()
	{
		return GetType().Name;
	}

	public object GetData()
	{
		return _data;
	}
}

public class ImageTouchedEvent : GameEvent
{
	public ImageTouchedEvent(ImageButton button) : base(button) {}
}

public class ImageSelectedEvent : GameEvent
{
	public ImageSelectedEvent(string identifier) : base(identifier) {}
}

public class ElementTouchedEvent : GameEvent
{
	public ElementTouchedEvent(string identifier) : base(identifier) {}
}

public class EndInteractionEvent : GameEvent
{
	public EndInteractionEvent(string interaction) : base(interaction) {}
}

public class EndARInteractionEvent : GameEvent
{
	public EndARInteractionEvent() : base(null) {}
}
