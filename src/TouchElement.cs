using com.jalvalix.eventManager;

/// <summary>
/// A touchable answer element: touching its GUITexture queues an ElementTouchedEvent with its
/// identifier.
/// </summary>
public class TouchElement : TouchLogicV2
{
	public string identifier;

	public override void OnTouchBegan(UnityEngine.Vector2 pos)
	{
		EventManager.instance.QueueEvent(new ElementTouchedEvent(identifier));
	}
}
