using UnityEngine;
using Xunit;

public class MolePhaseTests
{
	static PlayerControllerNew Player { get { return PlayerControllerNew.Instance; } }

	[Fact]
	public void AStruckMoleGoesDownForFiftyAGasMoleTakesItsNeighbourAndAMolePastThePlayerAddsTwenty()
	{
		// At 4 s the gas mole in the middle is up: the tap strikes it, and its gas downs the mole 2 units away.
		Goal.Run("moles", "wait 4\ntap 512 384\nwait 3\n");

		Assert.Equal(1, PlayerControllerNew.finalMolesHit);
		Assert.Equal(3, PlayerControllerNew.moleCount);
		Assert.Equal(50 + 50 + 20, Player.playerScore);
		Assert.Empty(GameObject.FindGameObjectsWithTag("mole_reg"));
	}

	[Fact]
	public void ALiveMoleOrAnAttackBallReachingThePlayerCostsEnergyUnlessTheShieldIsOn()
	{
		string shown = Goal.Run("moles", "wait 7\n");
		Assert.Contains("I Hit a mole!", shown);
		Assert.Equal(90, Player.playerEnergy);

		Player.ApplyShield();
		Engine.Run(3); // the first attack ball comes at 9 s, and costs 12 without the shield
		Assert.Equal(90, Player.playerEnergy);
	}

	[Fact]
	public void AStruckMoleStartsOneKickSoAMoleReachingTheFemalePlayerAfterItKeepsItsHitClip()
	{
		Goal.Run("moles", "");
		GameServer.Account.SignedIn.Gender = Gender.FEMALE;
		// At 4.9 s the mole at x 2 is struck and the 0.4 s kick plays; at 5.6 s the middle mole reaches the player.
		Engine.Run(4.9f);
		Engine.Touch(687, 384, TouchPhase.Began);
		Engine.Step();
		Engine.Touch(687, 384, TouchPhase.Ended);
		Engine.Run(0.85f);

		Assert.True(Player.GetComponent<FemalePlayer>().AvaContainer.FemaleObject.animation.IsPlaying("hit"));
	}

	[Fact]
	public void APointsPickupAddsItsPointsWithItsMessageAndAShieldPickupTurnsTheShieldOn()
	{
		string shown = Goal.Run("moles", "wait 9.5\n");
		Assert.Contains("Bonus Message: BONUS POINTS! +50", shown);
		Assert.False(Player.shieldOn);

		Engine.Run(4);
		Assert.True(Player.shieldOn);
	}

	[Fact]
	public void LeavingTheFieldMarksThePlayerOutOfBounds()
	{
		string shown = Goal.Run("moles", "key left down\nwait 3\n");

		Assert.Contains("Out of bounds!Avatar", shown);
		Assert.Equal(1, Player.outofbounds);
	}

	[Fact]
	public void WhenThePhaseIsDoneItsTotalsAreSetTheScreenFadesAndTheKickPhaseFollows()
	{
		Goal.Run("moles", "wait 23.5\n");
		Assert.Equal(1, Player.loadlevel);
		Assert.Equal(60 + 50 - 50, PlayerControllerNew.finalPlayerScore);
		Assert.Equal(78, PlayerControllerNew.finalPlayerHealth);
		Assert.True(GUI.color.a > 0);

		Engine.Run(2.5f);
		Assert.Equal("kick", Application.loadedLevelName);
		Assert.Equal(78, GameObject.Find("AvatarGoal").GetComponent<GoalPlayerMovement>().playerEnergy);
	}
}
