using System.Collections.Generic;

/// <summary>
/// The games' analytics events (level success and failure, new experience, rank up): each goes to Swrve as
/// the event "category.name" with its value.
/// </summary>
[System.Serializable]
public class EventManager
{
	public static void SendEvent(string eventName, string category, int value)
	{
		SwrveComponent.Instance.NamedEvent(category + "." + eventName, new Dictionary<string, string> { { "value", value.ToString() } });
	}
}
