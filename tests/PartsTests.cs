/*
 * Tests the menu options, enemy tank movement and aim, enemy rockets, and the enemy count on every
 * level, each test starting from Play.Menu or Play.Game. The last test plays through all 20 levels
 * and then checks that clearing level 20 brings back level 1.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static enemytank[] Tanks() { return UnityEngine.Object.FindObjectsOfType<enemytank>(); }

	[Fact]
	public void Menu_sets_sound_and_controls_plays_the_chosen_level_and_shows_one_ad_after_game_over()
	{
		Play.Menu();
		Play.Do("click Sound");
		Assert.False(settings.soundOn);
		// From controls 0, each click moves on one option, showing tilt, then none, then joystick,
		// so three clicks return it to 0.
		foreach (string name in new[] { "tilt", "none", "joystick" })
		{
			Play.Do("click Controls");
			Assert.Contains(GUI.drawn, d => d.text == "Controls: " + name);
		}
		Assert.Equal(0, settings.controls);

		settings.gameLevel = 3;
		Play.Do("click Play");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(3, Tanks().Length);

		StringWriter screen = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so that the test can count the lines that start with "ad: ".
		// The original writer is put back before the asserts run.
		Console.SetOut(screen);
		setupscene.gameState = 3;
		Play.Do("wait 4.1", "wait 1");
		Console.SetOut(console);
		Assert.NotNull(GameObject.Find("menu"));
		Assert.Single(screen.ToString().Split('\n'), line => line.StartsWith("ad: "));
		Assert.False(menu.showAd);
	}

	[Fact]
	public void Enemy_tanks_move_by_their_move_type_and_face_the_player()
	{
		// Levels 2, 3 and 4 spawn move types 1 and 4; 4, 2 and 3; 99 and 99.
		for (int level = 2; level <= 4; level++)
		{
			Play.Game(level);
			enemytank[] tanks = Tanks();
			Vector3[] start = Array.ConvertAll(tanks, t => t.transform.position);
			Play.Do("wait 1");
			Vector3 player = Play.Player.transform.position;
			for (int i = 0; i < tanks.Length; i++)
			{
				Vector3 p = tanks[i].transform.position, moved = p - start[i], ahead = tanks[i].transform.right;
				// Each tank's right axis must point at the player, with the two directions
				// compared as angles to three decimal places.
				Assert.Equal(Math.Atan2(player.x - p.x, player.z - p.z), Math.Atan2(ahead.x, ahead.z), 3);
				switch (tanks[i].moveType)
				{
				case 1:
					Assert.True(Math.Abs(moved.x) > 0.5f && moved.z == 0);
					break;
				case 2:
					Assert.True(Math.Abs(moved.z) > 0.5f && moved.x == 0);
					break;
				case 3:
					Assert.True(Math.Abs(moved.x) > 0.1f && Math.Abs(moved.z) > 0.1f && Math.Abs(moved.x) < 1 && Math.Abs(moved.z) < 1);
					break;
				case 4:
					// With precision 1 the distance must round to 1.0, so a move-type-4 tank
					// covers roughly one unit in one second, closing on the player along z.
					Assert.Equal(0.98, Math.Sqrt(moved.x * moved.x + moved.z * moved.z), 1);
					Assert.True(Math.Abs(player.z - p.z) < Math.Abs(player.z - start[i].z));
					break;
				default:
					Assert.Equal(start[i], p);
					break;
				}
			}
		}
	}

	[Fact]
	public void Enemy_rockets_reach_a_still_player_and_stop_at_game_over()
	{
		Play.Game();
		// One tank left, with the player south of it in the open.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		// Removing the second tank leaves a single source of rockets, so the damage timing comes
		// from one tank alone.
		UnityEngine.Object.Destroy(enemies[1]);
		Play.Player.transform.position = enemies[0].transform.position + new Vector3(0, 0, -5);
		Play.Do("wait 2.5");
		Assert.Equal(0, playercontroller.damage);
		Play.Until(() => playercontroller.damage > 0);
		Assert.Equal(0.5f, playercontroller.damage);
		Play.Do("wait 0.3");
		Assert.Equal(0.6f, playercontroller.damage, 0.011f);

		Play.Until(() => setupscene.gameState == 3);
		Play.Do("wait 3");
		Assert.Equal(0, Play.Count("rocket"));
	}

	[Fact]
	public void Every_level_builds_its_enemy_tanks_and_clearing_level_20_brings_level_1()
	{
		for (int level = 1; level <= 20; level++)
		{
			Play.Game(level);
			Assert.Equal(setupscene.tanksToKill, Tanks().Length);
		}
		// Motionless rockets tagged "myRocket" are set just above each level-20 tank to destroy
		// them all at once.
		foreach (enemytank tank in Tanks())
			Play.Rocket(tank.transform.position + new Vector3(0, 0.3f, 0), new Vector3(), "myRocket");
		Play.Do("wait 3.1");
		Assert.Equal(1, settings.gameLevel);
		Assert.Equal(2, Tanks().Length);
	}
}
