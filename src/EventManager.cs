/*
 * Keeps one combined delegate per event name and invokes it on EmitEvent. The first instance to
 * Awake becomes Instance, and any later copy destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public static EventManager Instance;
    
    private Dictionary<string, Action> events;
    private void Awake()
    {
        events = new Dictionary<string, Action>();
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }
    public void AddEventListener(string name, Action callback)
    {
        // Adding the same callback twice chains it twice, so it then runs twice per emit.
        if (events.ContainsKey(name)) events[name] += callback;
        else events.Add(name, callback);
    }
    public void EmitEvent(string name)
    {
        // Names that were never registered are ignored silently.
        if (events.ContainsKey(name)) events[name]();
    }
}
