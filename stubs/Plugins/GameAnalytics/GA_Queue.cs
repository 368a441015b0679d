// Stand-in for GameAnalytics' outgoing event queue (GA_Queue), kept in memory: nothing is sent.
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The events waiting to be sent, in the order they were added. There is no server here, so they
/// stay in the queue; Items lets the host or a test read them.
/// </summary>
public static class GA_Queue
{
    /// <summary>
    /// One queued event: its fields (keys from GA_ServerFieldTypes.Fields) and its category.
    /// </summary>
    public class Item
    {
        internal Item(Hashtable parameters, GA_Submit.CategoryType type)
        {
            Parameters = parameters;
            Type = type;
        }

        public Hashtable Parameters { get; private set; }

        public GA_Submit.CategoryType Type { get; private set; }
    }

    private static readonly List<Item> items = new List<Item>();

    /// <summary>
    /// For the host and tests: the queued events, oldest first.
    /// </summary>
    public static IReadOnlyList<Item> Items
    {
        get { return items.AsReadOnly(); }
    }

    public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
    {
        items.Add(new Item(parameters, type));
    }
}
