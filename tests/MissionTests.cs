/*
 * Tests play mission scene 3 after its first frame. Enemies, the player and pickups are placed
 * with "move" commands to put them in or out of range. The results are read from
 * GameMaster.healthR.width, which is 200 at full health, from Weapon.ammo, from animator bools,
 * from drawn text and from PlayerPrefs unlock keys. The shared KillBoth sequence gives two shots
 * to each of the two enemies and then waits until both are removed. Victory is then reached by
 * moving the player to z -9.5.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
	/// <summary>
	/// Both helpers search by name on each access, so after a restart they return the new scene's
	/// components.
	/// </summary>
	static GameMaster Master => Get<GameMaster>("GameMaster");
	static Weapon Gun => Get<Weapon>("Player");

	/// <summary>Mission 1 after its first frame.</summary>
	static void Mission()
	{
		// Loading scene 3 and running one frame draws the HUD that the assertions read.
		Start(3);
		Do("frames 1");
	}

	/// <summary>Two shots on the enemy ahead, a turn to the right, two on enemy2, and both are removed.</summary>
	static readonly string[] KillBoth = { "hold Fire1", "wait 0.3", "release Fire1", "axis Mouse X 45", "frames 1",
		"hold Fire1", "wait 0.3", "release Fire1", "wait 4.3" };

	[Fact]
	public void Hud_ShowsHealthTargetsAndAmmo_AndTurnsRedWhenLow()
	{
		Mission();
		Assert.True(Shows(" 恐怖分子 0/2"));
		Assert.True(Shows("子弹:80"));
		Assert.Contains(Engine.Drawn, d => d.Text == "healthText" && d.Rect.width == 200);
		// A width of 15 counts as low health: after one frame the image's green channel drops
		// below 1, tinting it red.
		Master.healthR.width = 15;
		Do("frames 1");
		Assert.True(Get<Image>("Image").color.g < 1);
	}

	[Fact]
	public void Shooting_TwoHitsKillTheEnemy_WhichIsRemovedLater()
	{
		Mission();
		// Holding fire for 0.3 s fires two shots, so ammo falls from 80 to 78, and two hits set
		// Die on the enemy.
		Do("hold Fire1", "wait 0.3", "release Fire1");
		Assert.Equal(78, Gun.ammo);
		Assert.True(Get<Animator>("enemy").GetBool("Die"));
		// The crosshair sits at the hit distance, compared to three decimal places.
		Assert.Equal(7.3f, GameObject.Find("Crosshair").transform.position.z, 3);
		// The dead enemy stays for 4 s and is gone by 4.3 s, after which the HUD counts one kill.
		Do("wait 4");
		Assert.NotNull(GameObject.Find("enemy"));
		Do("wait 0.3", "frames 1");
		Assert.Null(GameObject.Find("enemy"));
		Assert.True(Shows(" 恐怖分子 1/2"));
		// Fire is released while the game is paused. Once it resumes, Shoot must be cleared rather
		// than left stuck on.
		Do("hold Fire1", "key P", "frames 1", "release Fire1", "frames 1");
		Tap("游戏继续");
		Do("frames 1");
		Assert.False(Get<Animator>("Player").GetBool("Shoot"));
	}

	[Fact]
	public void Aiming_MouseXTurnsTheShot_MouseYMovesTheAimWithinFive()
	{
		Mission();
		// A mouse X of 45 turns toward enemy2, and 0.1 s of fire lands a single shot there.
		Do("axis Mouse X 45", "frames 1", "hold Fire1", "wait 0.1", "release Fire1");
		Assert.Equal(1, Get<enemy2>("enemy2").BulletCount);
		Assert.Equal(0, Get<enemy>("enemy").BulletCount);
		// The aim target's height is clamped to ±5, however far the mouse moves.
		Do("axis Mouse Y 100", "frames 1");
		Assert.Equal(5, GameObject.Find("AimTarget").transform.position.y);
		Do("axis Mouse Y -100", "frames 1");
		Assert.Equal(-5, GameObject.Find("AimTarget").transform.position.y);
	}

	[Fact]
	public void Enemy1_FiresWithinTenForSix_ResumesAfterAHit_BacksOffWithinSix()
	{
		Mission();
		// With enemy2 moved far away, one second of fire from the first enemy takes health from
		// 200 to 194.
		Do("move enemy2 100 0 100", "wait 1");
		Assert.Equal(194, Master.healthR.width);
		Do("hold Fire1", "frames 1", "release Fire1");
		Assert.Equal(1, Get<enemy>("enemy").BulletCount);
		Assert.True(Get<enemy>("enemy").firing);
		// Moving closer makes the enemy back off. Moving to z -7 takes the player out of firing
		// range, so the enemy chases instead of firing.
		Do("move Player 0 0 3", "frames 1");
		Assert.True(Get<Animator>("enemy").GetBool("Back"));
		Do("move Player 0 0 -7", "frames 1");
		Assert.False(Get<Animator>("enemy").GetBool("Fire"));
		Assert.True(Get<Animator>("enemy").GetBool("Chase"));
	}

	[Fact]
	public void Enemy2_DistanceBands_HitsForFour()
	{
		Mission();
		var anim = Get<Animator>("enemy2");
		var e = Get<enemy2>("enemy2");
		// With the other enemy far off and the player at x -4, enemy2 runs toward the target
		// without hitting in the first second.
		Do("move enemy 100 0 100", "move Player -4 0 0", "wait 1");
		Assert.True(anim.GetBool("RunToTarget"));
		Assert.Equal(200, Master.healthR.width);
		// At this spot one hit lands within 0.5 s: 200 minus 4 gives 196.
		Do("move enemy2 13 0 3", "wait 0.5");
		Assert.Equal(196, Master.healthR.width);
		// Far away, every behaviour flag is off. Nearer, the enemy chases and fires, and nearer
		// still it backs off.
		Do("move Player -10 0 0", "frames 1");
		Assert.False(e.firing || anim.GetBool("Shoot") || anim.GetBool("Chase") || anim.GetBool("RunToTarget"));
		Do("move Player 3 0 3", "frames 1");
		Assert.True(e.firing && anim.GetBool("Chase"));
		Do("move Player 10 0 3", "frames 1");
		Assert.True(anim.GetBool("Back"));
		Assert.False(anim.GetBool("Chase"));
	}

	[Fact]
	public void Defeat_FreezesTheMission_RetryReloadsIt_MenuLeavesIt()
	{
		Mission();
		// Twenty idle seconds of enemy fire end in defeat, which stops time and disables the
		// weapon and touch input.
		Do("wait 20");
		Assert.True(Shows("游戏失败"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Gun.enabled);
		Assert.False(Get<TouchController>("CF-FPP").enabled);
		// Retrying reloads scene 3 with full health and time running again.
		Tap("重来");
		Do("frames 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(200, Master.healthR.width);
		Assert.Equal(1, Time.timeScale);
		Do("wait 20");
		Tap("菜单");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PickUps_RefillHealthAndAddAmmo_ThenGo()
	{
		Mission();
		// After a second of enemy fire, health is below full, and the health pickup refills it to
		// 200.
		Do("wait 1", "move Player -4 0 -8", "frames 1");
		Tap("PickUpHealthText");
		Assert.Equal(200, Master.healthR.width);
		Do("move Player -8 0 -4", "frames 1");
		// The ammo pickup adds 20: 80 becomes 100.
		Tap("PickUpAmmoText");
		Assert.Equal(100, Gun.ammo);
		// About 0.3 s after being used, both pickups and the arrow are destroyed.
		Do("wait 0.3");
		Assert.Null(GameObject.Find("Pickup_Health"));
		Assert.Null(GameObject.Find("arrow"));
		Assert.Null(GameObject.Find("Ammo_Sniper"));
	}

	[Fact]
	public void PickUps_ButtonShowsOnlyInReach()
	{
		Mission();
		Assert.False(Shows("PickUpAmmoText"));
		Do("move Player -8 0 -4", "frames 1");
		Assert.True(Shows("PickUpAmmoText"));
		Do("move Player 0 0 0", "frames 1");
		Assert.False(Shows("PickUpAmmoText"));
		// Walking into reach and out again adds no ammo.
		Assert.Equal(80, Gun.ammo);
	}

	[Fact]
	public void Pause_ResumeRestartAndMenu()
	{
		Mission();
		Do("key P", "frames 1");
		Assert.True(Shows("游戏暂停"));
		Assert.Equal(0, Time.timeScale);
		Tap("游戏继续");
		Do("frames 1");
		Assert.True(Shows("子弹:80"));
		Assert.Equal(1, Time.timeScale);
		// Restarting reloads the scene, so a different GameMaster object exists afterwards.
		var before = GameObject.Find("GameMaster");
		Do("key P", "frames 1");
		Tap("重新开始");
		Assert.NotSame(before, GameObject.Find("GameMaster"));
		Do("frames 1", "key P", "frames 1");
		Tap("菜单栏");
		Assert.Equal(1, Application.loadedLevel);
		// Leaving for the menu from a pause restores the time scale to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Quit_CancelResumes_ConfirmQuits()
	{
		Mission();
		Do("key Escape", "frames 1");
		Assert.True(Shows("确定退出游戏 ?"));
		Tap("取消");
		Do("frames 1");
		Assert.True(Shows("子弹:80"));
		Assert.Equal(1, Time.timeScale);
		Do("key Escape", "frames 1");
		Tap("确定");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void Victory_AfterEveryKillAndTheCar_UnlocksMission2_ShowsOneAd()
	{
		Mission();
		Do(KillBoth);
		// Five frames after reaching the car, the victory screen is up, L2 is saved, and exactly
		// one interstitial has been printed.
		var output = Printed("move Player 0 0 -9.5", "frames 5");
		Assert.True(Shows("游戏胜利"));
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
		Assert.Single(Regex.Matches(output, "interstitial default shown"));
		Tap("下一关");
		Assert.Equal(4, Application.loadedLevel);
		// Winning scene 6 the same way saves the key L5.
		Start(6);
		Do(KillBoth);
		Do("move Player 0 0 -9.5", "frames 2");
		Assert.Equal(1, PlayerPrefs.GetInt("L5"));
	}

	[Fact]
	public void Victory_NeedsBothTheCarAndEveryKill()
	{
		Mission();
		// Reaching the car alone sets CarIsGot but does not win.
		Do("move Player 0 0 -9.5", "frames 2");
		Assert.True(Gun.CarIsGot);
		Assert.False(Shows("游戏胜利"));
		Mission();
		Do(KillBoth);
		Assert.True(Shows(" 恐怖分子 2/2"));
		// Killing both enemies without the car leaves L2 unset, so GetInt returns its default of
		// 0.
		Assert.Equal(0, PlayerPrefs.GetInt("L2"));
	}

	[Fact]
	public void Reload_OnlyWithAnEmptyGun_OnlyOnce()
	{
		Mission();
		// Reload does nothing while ammo remains.
		Do("key R", "frames 1");
		Assert.Equal(80, Gun.ammo);
		// Ten seconds of fire empties all 80 rounds, after which reload gives 20.
		Do("hold Fire1", "wait 10", "release Fire1");
		Assert.Equal(0, Gun.ammo);
		Do("key R", "frames 1");
		Assert.Equal(20, Gun.ammo);
		// Once those 20 are spent, a second reload adds nothing.
		Do("hold Fire1", "wait 2.5", "release Fire1", "key R", "frames 1");
		Assert.Equal(0, Gun.ammo);
	}

	[Fact]
	public void Grenade_ThrowIsRaisedThenClearedByItsEvent()
	{
		Mission();
		// The captured output shows GranadeThrow set and then cleared within these commands.
		var output = Printed("hold G", "frames 1", "release G");
		Assert.Contains("Player: GranadeThrow = True", output);
		Assert.Contains("Player: GranadeThrow = False", output);
	}

	[Fact]
	public void EnemyGunAudio_MutedWhilePaused()
	{
		Mission();
		var gun = Get<AudioSource>("enemy");
		// Two paused frames are run before checking that the enemy's gun audio is muted.
		Do("key P", "frames 2");
		Assert.True(gun.mute);
		Tap("游戏继续");
		Do("frames 1");
		Assert.False(gun.mute);
	}

	[Fact]
	public void SceneParts_FindTheWeapons()
	{
		Mission();
		var change = Get<WeaponChange>("Player");
		// Assert.Same checks that each weapon field refers to the scene object found by name.
		Assert.Same(GameObject.Find("MP5"), change.MP5);
		Assert.Same(GameObject.Find("AK47"), change.AK47);
		Assert.Same(GameObject.Find("Sniper"), change.Sniper);
	}
}
