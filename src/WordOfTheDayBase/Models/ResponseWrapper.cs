/*
 * Base response with a Hash; the event variant adds a SpecialEvent list.
 */
using System.Collections.Generic;
using Wotd.Shared;

namespace WordOfTheDayBase.Models;

public class ResponseWrapper
{
    public string Hash { get; set; }
}

public class EventResponseWrapper : ResponseWrapper
{
    public List<SpecialEvent> Events;
}
