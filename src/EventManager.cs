using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Named events: Pause, UnPause, InGameMenu, FinishLevel, RestartLevel. The listeners belong to the
/// scene's instance, so a scene load drops them.
/// </summary>
public class EventManager : MonoBehaviourSingleton<EventManager>
{
    private Dictionary<string, UnityEvent> events = new Dictionary<string, UnityEvent>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent e;
        if (!Instance.events.TryGetValue(eventName, out e))
        {
            e = new UnityEvent();
            Instance.events.Add(eventName, e);
        }
        e.AddListener(listener);
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        UnityEvent e;
        if (Instance.events.TryGetValue(eventName, out e))
            e.RemoveListener(listener);
    }

    public static void TriggerEvent(string eventName)
    {
        UnityEvent e;
        if (Instance.events.TryGetValue(eventName, out e))
            e.Invoke();
    }
}
