using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Delivers each event at once to the registered handlers and to every handler component of an
/// active object in the scene, each once; destroyed ones are skipped.
/// </summary>
public class EventSystemCommon : MonoBehaviour
{
    private readonly List<IEventHandler> handlers = new List<IEventHandler>();

    public void Registrate(IEventHandler handler)
    {
        if (!handlers.Contains(handler))
        {
            handlers.Add(handler);
        }
    }

    public void AddEvent(IEvent gameEvent)
    {
        var receivers = handlers.Concat(FindObjectsOfType<MonoBehaviour>().OfType<IEventHandler>()).Distinct().ToList();
        foreach (var handler in receivers)
        {
            if (handler is Object && (Object)handler == null)
            {
                continue;
            }

            handler.EventHandler(gameEvent);
        }
    }
}
