/*
 * Exercises the player in the Main scene: running and the camera, jumping, brick head bumps, the
 * score and coin counters, power-up items and shooting. The base constructor starts at Home, and
 * the constructor here moves on to Main. Each test drives play with held keys, pressed buttons and
 * timed frames. It then reads the results from GameContex, sound sources, the playing animation
 * clip and live objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
	public PlayerTests() => ToMain();

	static string Run_Clip => D("BCgPSjcaKykHXTs3BjEA");

	[Fact]
	public void RunsByKeysAndButtonsWithTheCameraForwardOnlyAndTheLeftEdgeClamped()
	{
		Key(KeyCode.RightArrow, 1f);
		Assert.True(Player.transform.position.x > -2.5f);
		// Expected clip names are kept encoded and decoded through D before comparing.
		Assert.Equal(Run_Clip, Clip);
		Place(2f, -1.75f);
		Assert.Equal(2f, Main.cameraObj.position.x, 2);
		Main.btn_PlayerLeft.Press();
		Run(1f);
		Main.btn_PlayerLeft.Release();
		Assert.True(Player.transform.localScale.x < 0f);
		Assert.True(Player.transform.position.x < 2f);
		// The camera stays at x 2 while the player moves left, so it follows only forward.
		Assert.Equal(2f, Main.cameraObj.position.x, 2);
		Key(KeyCode.LeftArrow, 5f);
		// Five seconds of holding left from x 2 is expected to stop at -2.9, written as 2 - 5 +
		// 0.1.
		Assert.Equal(2f - 5f + 0.1f, Player.transform.position.x, 2);
		Main.btn_PlayerRight.Press();
		Run(0.5f);
		Assert.True(Player.transform.localScale.x > 0f);
		GameContex.isSupperMario = true;
		Run(0.1f);
		Assert.Equal(D("BCgPSjcaKzcbQyINBhscRjw="), Clip);
	}

	[Fact]
	public void JumpsFromTheGroundThenDoublesOnASecondPressOrBoostsWhenHeld()
	{
		Key(KeyCode.UpArrow, 0.3f);
		Assert.True(Player.transform.position.y > -1f);
		Assert.Equal(D("BCgPSjcaKykHXTs3HjEDQw=="), Clip);
		Run(1.5f);
		Assert.Equal(-1.75f, Player.transform.position.y, 2);

		Silence();
		Main.btn_PlayerJump.Press();
		Run(0.1f);
		Main.btn_PlayerJump.Release();
		// A second press only 0.1 s after the first counts as a double jump, so the big jump sound
		// plays and upward speed is above 6.5.
		Main.btn_PlayerJump.Press();
		Assert.True(Playing(s => s.soundBigJump));
		Assert.True(Player._velocity.y > 6.5f);
		Main.btn_PlayerJump.Release();
		Run(2f);

		Silence();
		Main.btn_PlayerJump.Press();
		Run(0.1f);
		Main.btn_PlayerJump.Release();
		Run(0.25f);
		// Here the second press comes 0.35 s after the first, so no big jump sound is expected.
		Main.btn_PlayerJump.Press();
		Main.btn_PlayerJump.Release();
		Assert.False(Playing(s => s.soundBigJump));
		Run(2f);

		// Holding the button gives no boost at 0.15 s, but by 0.25 s the big jump sound has
		// started.
		Main.btn_PlayerJump.Press();
		Run(0.15f);
		Assert.False(Playing(s => s.soundBigJump));
		Run(0.1f);
		Assert.True(Playing(s => s.soundBigJump));
	}

	[Fact]
	public void HeadBumpGivesTheCoinOnceThenBumps()
	{
		Place(2f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Assert.Equal(1, GameContex.numCoin);
		Assert.True(Playing(s => s.coin));
		Assert.NotNull(Object.FindObjectOfType<Item_Coin_Controller>());
		Run(1f);
		// The second bump on the same brick leaves the coin count at 1, plays not_Trigger_Brick
		// and spawns no coin.
		Key(KeyCode.UpArrow, 0.35f);
		Assert.Equal(1, GameContex.numCoin);
		Assert.True(Playing(s => s.not_Trigger_Brick));
		Assert.Null(Object.FindObjectOfType<Item_Coin_Controller>());
	}

	[Fact]
	public void HeadBumpKillsTheEnemyOnAnEmptyBrickAndABigPlayerBreaksIt()
	{
		Run(0.5f);
		EnemyController enemy = Find<EnemyController>("EnemyOnBrick");
		Place(0f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Assert.True(enemy.enemyDie);
		Assert.Equal(100, GameContex.numScore);
		Assert.NotNull(Find("BrickEmpty"));
		Run(1f);
		GameContex.isSupperMario = true;
		Key(KeyCode.UpArrow, 0.6f);
		Assert.Null(Find("BrickEmpty"));
		Assert.True(Playing(s => s.brickBreak));
	}

	[Fact]
	public void CoinsAndScoreCountWithPaddingAndThirtyCoinsGiveALife()
	{
		Main.InstanceTextScore(200, new Vector3(1f, 0f));
		// The score is padded to six digits, so 200 shows as "000200", and 200 + 99800 = 100000
		// fills all six.
		Assert.Equal("000200", Main.textScore.text);
		Transform text = Object.FindObjectOfType<Item_Coin_Controller>().transform;
		Run(0.3f);
		Assert.True(text.position.y > 0.5f);
		Main.ChangeScore(99800);
		Assert.Equal("100000", Main.textScore.text);
		Main.ChangeCoin(29);
		Assert.Equal(D("DGQ=") + 29, Main.textCoin.text);
		Main.ChangeCoin(1);
		// 29 + 1 = 30 coins adds a life, taking it from 6 to 7, and resets the coin count to 0.
		Assert.Equal(7, GameContex.numLifes);
		Assert.Equal(0, GameContex.numCoin);
		Assert.Equal(D("DGRe") + 0, Main.textCoin.text);
		Assert.True(Playing(s => s.sound1Up));
	}

	[Fact]
	public void MushroomRisesWalksTurnsAndMakesThePlayerBig()
	{
		Place(4f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Item_Nam_Controller mushroom = Object.FindObjectOfType<Item_Nam_Controller>();
		Assert.True(Playing(s => s.itemShow));
		Place(-2f, -1.75f);
		Run(16f);
		Assert.True(mushroom.normalizedHorizontalSpeed < 0f);
		Player.transform.position = new Vector3(0f, -1.75f);
		mushroom.transform.position = new Vector3(0.2f, -0.1f);
		Key(KeyCode.UpArrow, 0.3f);
		Assert.True(mushroom.normalizedHorizontalSpeed > 0f);
		Place(mushroom.transform.position.x, mushroom.transform.position.y);
		Assert.True(GameContex.isSupperMario);
		Assert.Equal(100 + 1000, GameContex.numScore);
		Assert.Null(Object.FindObjectOfType<Item_Nam_Controller>());
	}

	[Fact]
	public void FlowerMakesBigThenGivesShooting()
	{
		Place(5.5f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Run(1.5f);
		Place(5.5f, -0.05f);
		Assert.True(GameContex.isSupperMario);
		Assert.False(GameContex.isShooting);
		Place(5.5f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Run(1.5f);
		Assert.True(Playing(s => s.not_Trigger_Brick));
		// The third bump had just played not_Trigger_Brick. Clearing het_item lets a further bump
		// give a second flower, and that second pickup turns on shooting.
		Find("BrickFlower").GetComponent<Brick_Item_Controller>().het_item = false;
		Key(KeyCode.UpArrow, 0.6f);
		Run(1.5f);
		Place(5.5f, -0.05f);
		Assert.True(GameContex.isShooting);
		Assert.Equal(D("FjECXzccKy0KXzc="), Clip);
	}

	[Fact]
	public void StarBouncesAndShieldsForFifteenSeconds()
	{
		Place(7f, -1.75f);
		Key(KeyCode.UpArrow, 0.6f);
		Item_Sao_Controller star = Object.FindObjectOfType<Item_Sao_Controller>();
		Place(-2f, -1.75f);
		Run(4f);
		float low = 9f, high = -9f;
		// Samples the star's height over 60 frames (one second). A spread above 0.3 shows that it
		// bounces.
		for (int i = 0; i < 60; i++)
		{
			Host.Run(1);
			low = System.Math.Min(low, star.transform.position.y);
			high = System.Math.Max(high, star.transform.position.y);
		}
		Assert.True(high - low > 0.3f);
		Place(star.transform.position.x, star.transform.position.y);
		Assert.True(GameContex.isShield);
		// The shield is still on after 15 s and off by 16.1 s.
		Run(15f);
		Assert.True(GameContex.isShield);
		Run(1.1f);
		Assert.False(GameContex.isShield);
	}

	[Fact]
	public void ShootsInTheFacingDirectionAtMostEveryQuarterSecondAndKills()
	{
		GameContex.isShooting = true;
		Main.btn_PlayerShoot.Press();
		Main.btn_PlayerShoot.Release();
		// Two shots in the same frame give one bullet, because of the quarter-second gap between
		// shots.
		Main.btn_PlayerShoot.Press();
		Main.btn_PlayerShoot.Release();
		Assert.Single(All<BulletPlayer_Controller>());
		Assert.True(Playing(s => s.soundPlayerShoot));
		Run(0.3f);
		Key(KeyCode.LeftArrow, 0.1f);
		Main.btn_PlayerShoot.Press();
		Main.btn_PlayerShoot.Release();
		Assert.Contains(All<BulletPlayer_Controller>(), b => b.normalizedHorizontalSpeed < 0f);
		Run(8f);
		// After 8 s no player bullet is left alive.
		Assert.Empty(All<BulletPlayer_Controller>());

		Place(10.5f, -1.75f);
		EnemyController walker = Find<EnemyController>("Walker");
		Key(KeyCode.RightArrow, 0.05f);
		Main.btn_PlayerShoot.Press();
		Run(1.5f);
		Assert.True(walker.enemyDie);
		// Any thrown exception would show in the host log with this prefix.
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Exception"));
	}
}
