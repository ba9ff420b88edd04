using UnityEngine;

/// <summary>
/// The hit box on a mole's child object: a live mole that reaches the player costs the player damage energy,
/// unless the shield is on. The players' own triggers play the hit.
/// </summary>
[System.Serializable]
public class moleHit : MonoBehaviour
{
	public int damage = 10;

	void OnTriggerEnter(Collider other)
	{
		PlayerControllerNew player = other.GetComponent("PlayerControllerNew") as PlayerControllerNew;
		if (player == null || player.shieldOn || !(transform.parent.GetComponent("MoleTrail") as MoleTrail).alive)
			return;
		player.playerEnergy -= damage;
		GameMenuManager.SetHealth(player.playerEnergy, true);
	}
}
