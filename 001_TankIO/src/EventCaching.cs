/*
 * Byte codes that tell the server how to cache an event. DoNotCache is 0, the enum's default
 * value. Members 1 to 3 are marked Obsolete, so code that uses them gets flagged, but their values
 * stay taken. The slice members start at 0x0A, so 8 and 9 have no member.
 */
#region Using Directives

#endregion

/// <summary>
/// Affects how an event gets buffered and local caching. Not all options can be combined.
/// See remarks!
/// </summary>
/// <remarks>
/// <para><c>MergeCache</c> will aggregate (combine) events in the server,
/// which is great for a situation where you don't want nore need every entry.
/// Aggregation is done based on the EventCode, sender and player.Parameter on each Operation</para>
/// <para><c>ReplaceCache</c> is a variation of MergeCache and replaces
/// a cached event with a new. </para>
/// <para><c>RemoveCache</c> removes the event from the cache. Doing so is rarely needed.</para>
/// <para><c>AddToRoomCache</c> requires a roomCache instance and adds an 
/// event (like a property) to that room-cache.</para>
/// <para><c>AddToRoomCacheGlobal</c> behaves like AddToRoomCache for
/// the cache but also sends the event to players
/// who are in the room currently (there target(s)). So the event is going to the room's cache
/// and to the current players.</para>
/// <para><c>RemoveFromRoomCache</c> removes entries from a roomcache's event cache
/// given other people have to rebuild the state without them. As example: If player's turn would
/// cache it's finish. This way, the event "finish" could be removed from the room's cache.</para>
/// <para><c>RemoveFromRoomCacheForActorsLeft</c> is specifically useful for games where the actor number
/// holds no further meaning (NextActorNr per room only increments). This will remove all cached events of
/// "left" actors. </para>
/// <para>
/// <b>Aggregation, Slices, Property-changes and Caching are quite an advanced feature.</b>
/// They give you a lot of opportunity to control events but without server-side logic, you will rarely
/// need event caching on the server. 
/// </para>
/// </remarks>
public enum EventCaching : byte {
    /// <summary>Default value (not sent). Do not cache event (unless the operation explicitly wants that).</summary>
    DoNotCache = 0,

    /// <summary>Will merge this event's keys with those already cached.</summary>
    [System.Obsolete] MergeCache = 0x1,

    /// <summary>Replaces event cache with this event's values (by this player.Parameter -> same "group").</summary>
    [System.Obsolete] ReplaceCache = 0x2,

    /// <summary>Removes this event (by Event-ID (the event Code) and player.Parameter) from cache. Ignores the event's keys.</summary>
    [System.Obsolete] RemoveCache = 0x3,

    /// <summary>Adds this event to the Event Cache for this Room.</summary>
    AddToRoomCache = 0x4,

    /// <summary>Adds this event to the Event Cache for this Room and sends the event to all current users currently in the room (event target ALL).</summary>
    AddToRoomCacheGlobal = 0x5,

    /// <summary>Removes this event from Event Cache for this Room.</summary>
    RemoveFromRoomCache = 0x6,

    /// <summary>Removes anything from the room cache that was sent by actors who aren't in the room's Actor List (anymore). Passes the cache as "filter" to find matching events to remove.</summary>
    RemoveFromRoomCacheForActorsLeft = 0x7,

    /// <summary>
    /// Slice codes start at 0x0A (10); casting the byte 8 or 9 to this enum gives an unnamed value.
    /// </summary>
    SliceIncreaseIndex = 0x0A,
    SliceSetIndex = 0x0B,
    SlicePurgeIndex = 0x0C,
    /// <summary>
    /// 0x0D (13) is the highest value; any larger byte matches no member.
    /// </summary>
    SlicePurgeUpToIndex = 0x0D
}
