/*
 * Reads the "greeting_result_unique_ids" array of a server reply into a list of id strings. The
 * property is assigned only by AfterInitialize and has a private setter, so callers read it but
 * cannot replace it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevGreetingResultUniqueIdsResponse
public class DevGreetingResultUniqueIdsResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string GreetingResultUniqueIds = "greeting_result_unique_ids";
    }

    public DevGreetingResultUniqueIdsResponse() { }

    public List<string> GreetingResultUniqueIds { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        GreetingResultUniqueIds = dictionary.List<string>(ValueKey.GreetingResultUniqueIds);
    }
}
