// Stand-in for the Swrve analytics component (the old API the game calls on Instance). No events
// leave the machine: each one the game gives is printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SwrveComponent : MonoBehaviour
{
    static SwrveComponent only;

    public static SwrveComponent Instance
    {
        get
        {
            if (only == null) only = new GameObject("SwrveComponent").AddComponent<SwrveComponent>();
            return only;
        }
    }

    public void NamedEvent(string name, Dictionary<string, string> payload = null)
    {
        Debug.Log("Swrve event " + name + Describe(payload));
    }

    public void UserUpdate(Dictionary<string, string> attributes)
    {
        Debug.Log("Swrve user update" + Describe(attributes));
    }

    public void CurrencyGiven(string givenCurrency, double amount)
    {
        Debug.Log("Swrve currency given " + amount + " " + givenCurrency);
    }

    static string Describe(Dictionary<string, string> values)
    {
        return values == null ? "" : " " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value).ToArray());
    }
}
