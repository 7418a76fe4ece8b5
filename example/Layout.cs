/*
 * Lays out, in code, the objects each of the game's three scenes needs, pairing each scene name,
 * decoded through EncryptManager, with the method that builds that scene. Register must run before
 * a scene loads. It also builds a SoundManager whose AudioSource fields are filled by reflection,
 * and registers it as a prefab. The layout methods share the builders Obj, Box, Label and Mover.
 * LayMain wires the player, the pickups and twelve levels, and Course fills each level through
 * Brick and Enemy.
 */
using System.Collections.Generic;
using System.Reflection;
using PriraDor;
using Prime31;
using UnityEngine;

/// <summary>
/// Does the engine's scene files' part: lays out, in code, the fewest blank objects that each scene's
/// scripts need, and registers them under the names that the game loads.
/// </summary>
public static class Layout
{
	/// <summary>
	/// Layers that Box puts objects on. Masks are built as 1 &lt;&lt; layer, so ground, bricks and
	/// walls together give 256 + 512 + 1024 = 1792.
	/// </summary>
	public const int Ground = 8, BrickLayer = 9, Wall = 10, EnemyLayer = 11, PlayerLayer = 12, ItemLayer = 13, HeadLayer = 14;
	public static string Home, Ready, Main;
	/// <summary>Objects that a plain button of the scene shows, by the name the example's show command takes.</summary>
	public static readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

	static string D(string text) => EncryptManager.getInstance().decode(text);

	public static void Register()
	{
		// Once Home holds a name, later calls return here, so the scenes and the sound prefab are
		// not registered twice.
		if (Home != null)
			return;
		Home = D("PCsDVg==");
		Ready = D("JiEPVys=");
		Main = D("OSUHXQ==");
		Host.RegisterScene(Home, LayHome);
		Host.RegisterScene(Ready, LayReady);
		Host.RegisterScene(Main, LayMain);
		// SoundManager gets one child per public AudioSource field, named after that field, and
		// the child's new AudioSource is stored in the field. A field of that type added to
		// SoundManager is therefore filled here with no other change.
		GameObject sound = new GameObject("SoundManager");
		SoundManager manager = sound.AddComponent<SoundManager>();
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioSource))
				f.SetValue(manager, Obj(f.Name, sound).AddComponent<AudioSource>());
		Host.RegisterPrefab(D("JysbXTYlFSoPVDca"), sound);
	}

	public static string SceneLabel => Host.scene == Home ? "Home" : Host.scene == Ready ? "Ready" : Host.scene == Main ? "Main" : "none";

	/// <summary>
	/// Sets the local position (x, y, 0), then the parent, then the active state, so active false
	/// gives an object that starts hidden. Callers such as Enemy and LayMain's shield give a child
	/// the same x and y as its parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds a w by h box and moves the whole object onto the given layer; a null tag keeps the
	/// object's tag. Layer 0, used for the enemy bullet, the pipe mouth and the pole, is in none of
	/// the masks built in this class. The box is returned so callers can set its offset.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, int layer, string tag = null)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		go.layer = layer;
		if (tag != null)
			go.tag = tag;
		return box;
	}

	static UILabel Label(string name, GameObject parent) => Obj(name, parent).AddComponent<UILabel>();

	static CharacterController2D Mover(GameObject go)
	{
		CharacterController2D c = go.AddComponent<CharacterController2D>();
		// Every mover is stopped by ground, bricks and walls (1792), not by enemies, items or
		// heads.
		c.platformMask = 1 << Ground | 1 << BrickLayer | 1 << Wall;
		return c;
	}

	/// <summary>
	/// The exit popup, the setting popup and the show panel start hidden and the hide panel starts
	/// shown; each setting button holds an icon sprite.
	/// </summary>
	static void LayHome()
	{
		GameObject root = Obj("HomeScene");
		HomeScene home = root.AddComponent<HomeScene>();
		home.panelFake_Show = Obj("PanelFakeShow", root, active: false);
		home.panelFake_Hide = Obj("PanelFakeHide", root);
		home.popupExit = Obj("PopupExit", root, active: false);
		root.AddComponent<HomeButton>();
		GameObject setting = Obj("PopupSetting", root, active: false);
		PopupSetting popup = setting.AddComponent<PopupSetting>();
		popup.btn_sound = Obj("ButtonSound", setting);
		Obj("SoundIcon", popup.btn_sound).AddComponent<UISprite>();
		popup.btn_music = Obj("ButtonMusic", setting);
		Obj("MusicIcon", popup.btn_music).AddComponent<UISprite>();
		panels["Setting"] = setting;
		Obj("ShowAdmob").AddComponent<ShowAdmob>();
	}

	static void LayReady()
	{
		GameObject root = Obj("ReadyScene");
		ReadyScene ready = root.AddComponent<ReadyScene>();
		ready.numLifeCenter = Label("LifeCenter", root);
		ready.numLevelCenter = Label("LevelCenter", root);
		ready.numLevelTop = Label("LevelTop", root);
		ready.numScoreTop = Label("ScoreTop", root);
		ready.numCoinTop = Label("CoinTop", root);
		ready.panelFake_Show = Obj("PanelFakeShow", root, active: false);
		ready.panelFake_Hide = Obj("PanelFakeHide", root);
	}

	static void LayMain()
	{
		GameObject root = Obj("MainScene");
		MainScene main = root.AddComponent<MainScene>();
		root.AddComponent<MainButton>();
		GameObject cam = Obj("Camera");
		cam.transform.localPosition = new Vector3(0f, 0f, -10f);
		main.cameraObj = cam.transform;
		main.postLeftCamera = Obj("LeftEdge", cam).transform;
		main.postLeftCamera.localPosition = new Vector3(-5f, -2.8f);
		main.postRightCamera = Obj("RightEdge", cam).transform;
		main.postRightCamera.localPosition = new Vector3(5f, -2.8f);
		main.textScore = Label("Score", root);
		main.textCoin = Label("Coin", root);
		main.TextMap = Label("Level", root);
		main.textTime = Label("Time", root);
		// The masks are: brick layer only, 512; ground, bricks and walls, 1792; enemy bodies and
		// heads, 2048 + 16384 = 18432.
		main.mask_HeadTrigger = 1 << BrickLayer;
		main.mask_DefaultMap = 1 << Ground | 1 << BrickLayer | 1 << Wall;
		main.layerEnemy = 1 << EnemyLayer | 1 << HeadLayer;
		main.Ins_Obj_Parent = Obj("Spawned");

		// Objects passed through Host.Asset are ones the game clones; Brick_Item_Controller, for
		// one, clones spriteCoinAdd_obj and a brick's item with Instantiate.
		main.textCoinAdd_obj = Host.Asset(Obj("ScoreText"));
		main.textCoinAdd_obj.AddComponent<tk2dTextMesh>();
		main.textCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
		main.spriteCoinAdd_obj = Host.Asset(Obj("CoinPop"));
		main.spriteCoinAdd_obj.AddComponent<tk2dSprite>();
		main.spriteCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.coin;
		main.s1Up = Host.Asset(Obj("OneUp"));
		main.effectAnItem = Host.Asset(Obj("ItemEffect"));
		main.effectWinObj = Obj("WinEffect", root, active: false);
		main.bulletEnemy4 = Host.Asset(Obj("EnemyBullet"));
		main.bulletEnemy4.AddComponent<BulletEnemy_Controller>();
		Box(main.bulletEnemy4, 0.2f, 0.1f, true, 0, D("NjECXzccMSoLXis="));

		main.popupPause = Obj("PopupPause", root, active: false);
		main.popupPause.AddComponent<PopupPause>();
		main.popupWin = Obj("PopupWin", root, active: false);
		PopupWin win = main.popupWin.AddComponent<PopupWin>();
		win.btn_Next = Obj("ButtonNext", main.popupWin);
		win.lLevelMax = Obj("LevelMax", main.popupWin, active: false);
		win.effectWin = Obj("EffectWin", main.popupWin);
		main.popupLose = Obj("PopupLose", root, active: false);
		main.popupLose.AddComponent<PopupLose>();
		main.moveButton_Parent = Obj("MoveButtons", root);
		main.btn_PlayerLeft = Obj("Left", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerRight = Obj("Right", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerJump = Obj("Jump", main.moveButton_Parent).AddComponent<ETCButton>();
		// Down starts hidden, and a hidden ETCButton ignores Press, so it does nothing until
		// something shows it.
		main.btn_PlayerDown = Obj("Down", main.moveButton_Parent, active: false).AddComponent<ETCButton>();
		main.btn_PlayerShoot = Obj("Shoot", main.moveButton_Parent).AddComponent<ETCButton>();

		// The player's 0.5-high box centred at y -1.75 has its bottom at -2.0. That is the top of
		// GroundA (centre -2.25, height 0.5), so the player starts on the ground at x -3.
		GameObject player = Obj("Player", null, -3f, -1.75f);
		PlayerController pc = player.AddComponent<PlayerController>();
		Mover(player);
		player.AddComponent<tk2dSpriteAnimator>();
		player.AddComponent<tk2dSprite>();
		Box(player, 0.4f, 0.5f, true, PlayerLayer, "Player");
		// Kinematic, so the physics step leaves the player to the CharacterController2D and does
		// not let it fall.
		player.AddComponent<Rigidbody2D>().isKinematic = true;
		pc.shieldObj = Obj("Shield", player, -3f, -1.75f, active: false);
		pc.shieldObj.AddComponent<ShieldRotate>();
		pc.bullet_Obj = Host.Asset(Obj("PlayerBullet"));
		BulletPlayer_Controller bullet = pc.bullet_Obj.AddComponent<BulletPlayer_Controller>();
		bullet.bulletMask = 1 << EnemyLayer;
		bullet.bulletDoiHuong = 1 << Wall;
		Mover(pc.bullet_Obj);
		Box(pc.bullet_Obj, 0.2f, 0.2f, true, ItemLayer);

		GameObject mushroom = Host.Asset(Obj("Mushroom"));
		mushroom.AddComponent<Item_Nam_Controller>().groundMaskBrick = 1 << Wall;
		Mover(mushroom);
		Box(mushroom, 0.4f, 0.4f, true, ItemLayer, D("OiUDbAIAGyoJRz0="));
		GameObject flower = Host.Asset(Obj("Flower"));
		flower.AddComponent<Item_Hoa_Controller>();
		Box(flower, 0.4f, 0.4f, true, ItemLayer, D("PCsP"));
		GameObject star = Host.Asset(Obj("Star"));
		star.AddComponent<Item_Sao_Controller>().groundMaskBrick = 1 << Wall;
		Mover(star);
		Box(star, 0.4f, 0.4f, true, ItemLayer, D("JyUB"));

		// Slots 0 to 10 become Level1 to Level11. Slot 11 is LevelFake, numbered with
		// GameContex.curLevel as it stands when Main is laid out. Odd numbers get a Doc pipe and
		// even ones Ngang, so Level3 gets Doc and Level4 Ngang.
		GameObject[] levels = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			int number = i < 11 ? i + 1 : GameContex.curLevel;
			levels[i] = Obj(i < 11 ? "Level" + number : "LevelFake", null, active: false);
			Course(levels[i], number, number % 2 == 1 ? TypeMatCong.Doc : TypeMatCong.Ngang, mushroom, flower, star);
		}
		main.level1 = levels[0]; main.level2 = levels[1]; main.level3 = levels[2]; main.level4 = levels[3];
		main.level5 = levels[4]; main.level6 = levels[5]; main.level7 = levels[6]; main.level8 = levels[7];
		main.level9 = levels[8]; main.level10 = levels[9]; main.level11 = levels[10]; main.levelFake = levels[11];
	}

	/// <summary>
	/// A short course: ground with a pit, bricks of each kind (an enemy on the empty one), a wall,
	/// one enemy of each type, a pipe plant, an enterable pipe and the flag pole.
	/// </summary>
	static void Course(GameObject level, int number, TypeMatCong pipeType, GameObject mushroom, GameObject flower, GameObject star)
	{
		// GroundA spans x -6 to 20.5 (7.25 ± 13.25) and GroundB spans 22 to 40 (31 ± 9), which
		// leaves a 1.5-wide pit from 20.5 to 22. Both tops are at y -2.0.
		Box(Obj("GroundA", level, 7.25f, -2.25f), 26.5f, 0.5f, false, Ground);
		Box(Obj("GroundB", level, 31f, -2.25f), 18f, 0.5f, false, Ground);
		Box(Obj("Wall", level, 9f, -1.5f), 0.5f, 1f, false, Wall);
		Box(Obj("EndWall", level, 40f, 0f), 0.5f, 4f, false, Wall);
		Brick(level, "BrickEmpty", 0f, false, null);
		Brick(level, "BrickCoin", 2f, true, null);
		Brick(level, "BrickMushroom", 4f, false, mushroom);
		Brick(level, "BrickFlower", 5.5f, false, flower);
		Brick(level, "BrickStar", 7f, false, star);
		// The brick at x 0 spans y -0.88 to -0.32. This enemy's 0.3-high box, offset -0.05 from y
		// -0.12, has its bottom at -0.32, so it rests on that brick.
		Enemy(level, "EnemyOnBrick", TypeEnemy.Enemy1, 0f, -0.12f);
		Enemy(level, "Walker", TypeEnemy.Enemy1, 12f, -1.8f);
		Enemy(level, "Shell", TypeEnemy.Enemy2, 14f, -1.8f);
		Enemy(level, "Hopper", TypeEnemy.Enemy3, 16f, -1.8f);
		Enemy(level, "Flyer", TypeEnemy.Enemy4, 19f, -0.5f);
		Box(Obj("PlantPipe", level, 24f, -1.5f), 0.8f, 1f, false, Wall);
		GameObject plant = Obj("Plant", level, 24f, -1.5f);
		plant.AddComponent<EnemyHoaController>();
		Box(plant, 0.4f, 0.6f, true, EnemyLayer, D("PCsPcjw8HC0a"));
		Box(Obj("Pipe", level, 27f, -1.5f), 0.8f, 1f, false, Wall);
		GameObject mouth = Obj("PipeMouth", level, 27f, -0.85f);
		MatCongController pipe = mouth.AddComponent<MatCongController>();
		pipe.typeMatCong = pipeType;
		// A pipe leads two levels ahead but never past 11: Level3 leads to 5, and Level10 and
		// Level11 both lead to 11.
		pipe.numLevelNext = System.Math.Min(number + 2, 11);
		Box(mouth, 0.6f, 0.3f, true, 0);
		GameObject pole = Obj("Pole", level, 32f, -0.5f);
		Box(pole, 0.2f, 3f, true, 0, D("NysacD0="));
		Obj(D("OCUtXB4NAiEC") + number, pole, 32f, 0.7f).AddComponent<CotCoControler>();
	}

	/// <summary>
	/// Every brick is a solid 0.56 square at y -0.6 on the brick layer. TriggerHead gives its coin
	/// or item once; a brick with neither is the empty kind that a big player breaks.
	/// </summary>
	static void Brick(GameObject level, string name, float x, bool coin, GameObject item)
	{
		GameObject go = Obj(name, level, x, -0.6f);
		Brick_Item_Controller brick = go.AddComponent<Brick_Item_Controller>();
		brick.isCoin = coin;
		brick.itemObj = item;
		Box(go, 0.56f, 0.56f, false, BrickLayer, D("NjYHUDk="));
	}

	/// <summary>
	/// Every enemy gets the same fixed ranges and masks. Only Enemy4 gets enemyCanDoiHuong false,
	/// and only Enemy2 gets a different decoded tag.
	/// </summary>
	static void Enemy(GameObject level, string name, TypeEnemy type, float x, float y)
	{
		GameObject go = Obj(name, level, x, y);
		EnemyController enemy = go.AddComponent<EnemyController>();
		enemy.typeEnemy = type;
		enemy.enemyCanDoiHuong = type != TypeEnemy.Enemy4;
		enemy.groundMask = 1 << Ground | 1 << BrickLayer;
		enemy.groundMaskBrick = 1 << Wall;
		enemy.posEnemy3FlyMax = 4;
		enemy.posEnemy4Min = -1f;
		enemy.posEnemy4Max = 0f;
		enemy.posEnemyShootMin = -1f;
		enemy.posEnemyShootMax = 0f;
		Mover(go);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<tk2dSprite>();
		Box(go, 0.32f, 0.3f, true, EnemyLayer, D(type == TypeEnemy.Enemy2 ? "MSoLXita" : "MSoLXis=")).offset = new Vector2(0f, -0.05f);
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		// The head is a thin trigger on HeadLayer, 0.4 wide against the 0.32-wide body. It spans
		// y+0.078 to y+0.178, overlapping the body, which reaches y+0.1.
		Box(Obj("Head", go, x, y), 0.4f, 0.1f, true, HeadLayer, D("HCEPVw0NGiEDSg==")).offset = new Vector2(0f, 0.128f);
	}
}
