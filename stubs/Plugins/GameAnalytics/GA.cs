// Stand-in for GameAnalytics' front (GA): design and business events go into GA_Queue.
using System.Collections;
using UnityEngine;

/// <summary>
/// GameAnalytics: GA.API.Design and GA.API.Business queue events; GA.LogWarning reports a problem
/// in the analytics code.
/// </summary>
public static class GA
{
    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public static class API
    {
        public static class Design
        {
            /// <summary>
            /// Queues a design event named eventName (parts separated by ':').
            /// </summary>
            public static void NewEvent(string eventName)
            {
                Hashtable data = new Hashtable();
                data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.EventID], eventName);
                GA_Queue.AddItem(data, GA_Submit.CategoryType.GA_Event, false);
            }
        }

        public static class Business
        {
            /// <summary>
            /// Queues a business event: eventName, the currency and the amount spent.
            /// </summary>
            public static void NewEvent(string eventName, string currency, int amount)
            {
                Hashtable data = new Hashtable();
                data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.EventID], eventName);
                data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Currency], currency);
                data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Amount], amount);
                GA_Queue.AddItem(data, GA_Submit.CategoryType.GA_Purchase, false);
            }
        }
    }
}
