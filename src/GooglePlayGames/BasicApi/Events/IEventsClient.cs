/*
 * Client contract for Play Games events that fetches all events or one event through status
 * callbacks and increments an event.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events

{

public interface IEventsClient
{
    void FetchAllEvents(DataSource source, Action<ResponseStatus,
        List<IEvent>> callback);

    void FetchEvent(DataSource source, string eventId, Action<ResponseStatus,
        IEvent> callback);
	
    /// <summary>
    /// The uint parameter means the step count cannot be negative.
    /// </summary>
    void IncrementEvent(string eventId, uint stepsToIncrement);
}
}
