using System;
using System.Collections.Generic;

namespace DalraTix.AssetManagement
{
    /// <summary>
    /// Allows developers to register and publish events.
    /// The events are classified by their string name, where the 
    /// callback is of type Action<object, object>.
    /// </summary>
    public interface IEventsPublisher
    {
        /// <summary>
        /// Clears all registered callbacks and saves the current callbacks
        /// on a stack.
        /// </summary>
        void Push();

        /// <summary>
        /// Clears the stack.
        /// </summary>
        void Clear();

        /// <summary>
        /// Removes the top callbacks and restores the previous callback list.
        /// </summary>
        /// <returns>The current publisher</returns>
        IEventsPublisher Pop();

        /// <summary>
        /// Adds an event name that can be subscribed to. This only need to be 
        /// performed once per name.
        /// </summary>
        /// <param name="eventName">A case sensitive event name</param>
        void RegisterEvent(string eventName);

        /// <summary>
        /// Returns all the registered event names.
        /// </summary>
        /// <returns>An enumeration of event names</returns>
        IEnumerable<string> GetRegisteredEvents();

        /// <summary>
        /// Subscribes to a registered event. When the event is published, the
        /// callback will be called. Modifying the event name can greatly modify
        /// the behavior of your application, so be sure that it is registered
        /// first.
        /// </summary>
        /// <param name="eventName">An event name previously registered</param>
        /// <param name="callback">A callback function with (object sender, object data) parameters </param>
        void SubscribeToEvent(string eventName, Action<object, object> callback);


        /// <summary>
        /// For generic events, subscribes a method that is called anytime any event is published.
        /// The event name may be required to filter the desired action.
        /// </summary>
        /// <param name="callback">A callback function with (string eventName, object sender, object data) parameters </param>
        void SubscribeToAllEvents(Action<string, object, object> callback);


        /// <summary>
        /// Unsubscribes a previously subscribed callback for a registered event. 
        /// </summary>
        /// <param name="eventName">An event name previously registered</param>
        /// <param name="callback">A callback function previously subscribed with (object sender, object data) parameters </param>
        void UnsubscribeToEvent(string eventName, Action<object, object> callback);

        /// <summary>
        /// Unsubscribes to a previously subscribed callback for all events.
        /// </summary>
        /// <param name="callback">A callback function previously subscribed with (string eventName, ojbect sender, object data) parameters </param>
        void UnsubscribeToAllEvents(Action<string, object, object> callback);

        /// <summary>
        /// Raises an event to all subscribers. To allow dynamic binding, a sender can be provided to
        /// allow routing or filtering. The data may be null.
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        void PublishEvent(string eventName, object sender, object data);
    }

}
