using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A power-up slot on a track segment. Spawn puts the named boost in it ("Td Boost Speed", "Td
/// Boost Time", "Td Boost TimeS", "Td Boost Coin", "Td Boost Points" or "Td Boost Health"; empty
/// for none), and the runner running through the slot collects every boost it holds.
/// </summary>
public class TdPowerupSpawner : MonoBehaviour
{
    private List<string> _boosts;

    public void Spawn(string boost)
    {
        if (boost == string.Empty)
        {
            return;
        }
        // Created here, not in the field, so a segment copied from its prefab gets a list of its own.
        if (_boosts == null)
        {
            _boosts = new List<string>();
        }
        _boosts.Add(boost);
    }

    void OnTriggerEnter(Collider other)
    {
        if (_boosts == null || _boosts.Count == 0 || other.GetComponent<TdRunner>() == null)
        {
            return;
        }
        for (int i = 0; i < _boosts.Count; i++)
        {
            Apply(_boosts[i]);
        }
        _boosts.Clear();
        TdRunner.PlayPickUp(0f);
    }

    /// <summary>
    /// The small time boost ("TimeS") adds 2 seconds and the big one 5.
    /// </summary>
    static void Apply(string boost)
    {
        switch (boost)
        {
            case "Td Boost Speed":
                TdRunner.ApplySpeedBoost();
                break;
            case "Td Boost Time":
                TdRunnerGame.AddTime(5, true);
                break;
            case "Td Boost TimeS":
                TdRunnerGame.AddTime(2, true);
                break;
            case "Td Boost Coin":
                TdRunnerGame.AddCoin(1);
                break;
            case "Td Boost Points":
                TdRunnerGame.AddScore(100, true);
                break;
            case "Td Boost Health":
                TdRunner.AddHealth(10);
                break;
        }
    }
}
