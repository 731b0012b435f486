/*
 * Awake registers this AudioSync with the event manager for EndARInteractionEvent, and HandleEvent
 * answers that event by calling Init, returning true for every event.
 */
using UnityEngine;
using com.jalvalix.eventManager;

/**
 * <summary>
 * Starts the synchronization when the AR interaction ends
 * </summary>
 */
public class PortadaAudioSync : AudioSync, IEventListener
{

    void Awake()
    {
        EventManager.instance.AddListener(this, "EndARInteractionEvent");
    }

    public bool HandleEvent(IEvent evt)
    {
        switch (evt.GetName())
        {
            case "EndARInteractionEvent":
                Init();
                break;
            default:
                break;
        }

        return true;
    }
}
