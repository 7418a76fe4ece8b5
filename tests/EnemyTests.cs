/*
 * Plays enemy encounters in the main scene through the Play base: each test moves the player to
 * fixed spots with Place, advances time with Run or Host.Run, and then checks positions, the
 * enemyDie and playerDie flags, the GameContex counters and the sounds playing. Walkers, the
 * hopper, the flyer and its shots, the kicked shell, contact with a big, small or shielded player,
 * falling and the pipe plant are covered in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each one starts in a freshly loaded main
	/// scene.
	/// </summary>
	public EnemyTests() => ToMain();

	[Fact]
	public void WalkersWaitForTheCameraTurnAtWallsAndLedgesAndAreCulled()
	{
		EnemyController walker = Find<EnemyController>("Walker");
		Run(1f);
		// The walker stays at x 12 until the player is placed at x 7; then it walks left, and
		// later it turns to the right.
		Assert.Equal(12f, walker.transform.position.x, 2);
		Place(7f, -1.75f);
		Run(1f);
		Assert.True(walker.transform.position.x < 11.5f);
		Run(4f);
		Assert.True(walker.normalizedHorizontalSpeed > 0f);
		Run(5f);
		EnemyController onBrick = Find<EnemyController>("EnemyOnBrick");
		Assert.Equal(0f, onBrick.transform.position.x, 0);
		Assert.False(onBrick.enemyDie);
		Place(10f, -0.5f);
		Run(3.7f);
		Assert.True(onBrick.enemyDie);
		Assert.Equal(0f, onBrick.transform.position.x, 0);
	}

	[Fact]
	public void HopperHopsAndFlyerBobsAndShootsLeft()
	{
		EnemyController hopper = Find<EnemyController>("Hopper"), flyer = Find<EnemyController>("Flyer");
		Place(15f, 1f);
		float hop = -9f, low = 9f, high = -9f;
		for (int i = 0; i < 180; i++)
		{
			Host.Run(1);
			hop = System.Math.Max(hop, hopper.transform.position.y);
			low = System.Math.Min(low, flyer.transform.position.y);
			high = System.Math.Max(high, flyer.transform.position.y);
		}
		Assert.True(hop > -1f);
		Assert.True(low < -0.9f && high > -0.1f);
		// First() throws if the flyer fired no shot during the 180 frames above, so this line also
		// checks that it shot.
		BulletEnemy_Controller shot = All<BulletEnemy_Controller>().First();
		Assert.True(Playing(s => s.soundEnemyShoot));
		float x = shot.transform.position.x;
		Host.Run(10);
		Assert.True(shot.transform.position.x < x);
		shot.transform.position = new Vector3(9f, -1.5f);
		Host.Run(2);
		// A destroyed object converts to false, but the stub removes it only at the end of a
		// frame, so at least one frame must run first.
		Assert.False(shot);
		Place(29.5f, -1.75f);
		Run(4f);
		Assert.True(flyer.enemyDie);
		Run(8f);
		Assert.Empty(All<BulletEnemy_Controller>());
	}

	[Fact]
	public void StompKillsByTypeAndTheShellStopsThenIsKickedIntoOthers()
	{
		Place(12f, -0.3f);
		Run(0.5f);
		Assert.True(Find<EnemyController>("Walker").enemyDie);
		Assert.Equal(100, GameContex.numScore);
		Assert.True(Playing(s => s.enemyDie));

		EnemyController shell = Find<EnemyController>("Shell"), hopper = Find<EnemyController>("Hopper");
		Place(shell.transform.position.x - 0.05f, -0.3f);
		Run(0.3f);
		Assert.True(shell.enemyDie);
		// The stomped shell first slows to 6.8, then is kicked to 32 and is no longer counted
		// dead; the score goes from 100 to 400 once the shell has hit the hopper.
		Assert.Equal(6.8f, shell.runSpeed);
		Run(0.5f);
		Assert.Equal(32f, shell.runSpeed);
		Assert.False(shell.enemyDie);
		Run(1.5f);
		Assert.True(hopper.enemyDie);
		Assert.Equal(400, GameContex.numScore);
	}

	[Fact]
	public void ContactShrinksABigPlayerWithAGuardAndKillsASmallOne()
	{
		GameContex.isSupperMario = true;
		Place(10f, -1.75f);
		Run(2.5f);
		Assert.False(GameContex.isSupperMario);
		Assert.True(Player.shieldObj.activeSelf);
		Assert.Equal(Player.transform.position, Player.shieldObj.transform.position);
		Assert.False(Player.playerDie);
		Run(1f);
		Assert.False(Player.shieldObj.activeSelf);
		Run(0.5f);
		Assert.True(Player.playerDie);
		Assert.Equal(5, GameContex.numLifes);
		Run(1.7f);
		Assert.Equal(Layout.Ready, Host.scene);
	}

	[Fact]
	public void TheShieldKillsWhatTouchesThePlayerAndThePlantOrShotHurts()
	{
		GameContex.isShield = true;
		Place(10f, -1.75f);
		Run(2.5f);
		Assert.True(Find<EnemyController>("Walker").enemyDie);
		Assert.False(Player.playerDie);
		GameObject plant = Find("Plant");
		Place(24f, plant.transform.position.y);
		Assert.False(plant);
		Assert.Equal(400, GameContex.numScore);

		GameContex.isShield = false;
		GameContex.isSupperMario = true;
		// The shot is spawned on the player, so that touching it costs a big, unshielded player
		// the big form.
		GameObject shot = (GameObject)Object.Instantiate(Main.bulletEnemy4, Player.transform.position, Quaternion.identity);
		Run(0.1f);
		Assert.False(GameContex.isSupperMario);
	}

	[Fact]
	public void AFallEndsTheLifeAndPastTheLastStartsANewGame()
	{
		Place(21f, -1.75f);
		Run(0.5f);
		Assert.True(Player.playerDie);
		Assert.Equal(5, GameContex.numLifes);
		Assert.True(Playing(s => s.player_Die));
		Run(1.7f);
		Assert.Equal(Layout.Ready, Host.scene);

		GameContex.numLifes = 0; GameContex.curLevel = 3; GameContex.numScore = 70;
		ToMain();
		Place(21f, -1.75f);
		Run(0.5f);
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(0, GameContex.numScore);
		Assert.True(Playing(s => s.gameOver));
	}

	[Fact]
	public void PipePlantRisesAndSinks()
	{
		Transform plant = Find("Plant").transform;
		int frames = 0;
		// Both loops share one frame counter, capped at 600 while rising and 1000 in all, so a
		// plant that never moves ends both loops and fails the check below.
		while (plant.position.y < -0.49f && frames++ < 600)
			Host.Run(1);
		while (plant.position.y > -1.49f && frames++ < 1000)
			Host.Run(1);
		Assert.True(frames < 1000);
	}
}
