/*
 * Drives the game through Play's typed commands and through direct writes to the stub's Input and
 * scene state, then asserts on tagged objects, GUI text and the static fields that the game
 * scripts expose. Each test starts a fresh menu or game with Play.Menu or Play.Game, so saved
 * preferences and settings do not carry from one test to the next. Where a test calls Engine.Frame
 * with a short frame, it follows with a second frame so that the two together make 0.02 s, the
 * stub's default Time.deltaTime.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Gives the angle of the transform's right axis in degrees, measured from +z toward +x. A
	/// right axis of (0,0,1) gives 0 and one of (1,0,0) gives 90.
	/// </summary>
	static float Heading(Transform t) { return (float)(Math.Atan2(t.right.x, t.right.z) * 180 / Math.PI); }

	[Fact]
	public void Game_scene_sets_up_score_fonts_and_a_best_score_of_1000_when_none_is_saved()
	{
		Play.Game();
		Assert.Equal("Score 0", setupscene.scoreText.text);
		Assert.Equal(20, setupscene.scoreText.fontSize);
		Assert.Equal(32, setupscene.exitButton.fontSize);
		Assert.Equal(32, GameObject.Find("gameOver").GetComponent<GUIText>().fontSize);
		Assert.Equal(6, Play.Count("target"));
		Assert.Equal(2, Play.Count("enemy"));

		// 999 and 1000 bracket the threshold: with no saved best, the best-score label stays
		// hidden at 999 and shows at 1000.
		setupscene.score = 999;
		setupscene.gameState = 3;
		Play.Do("wait 0.02");
		Assert.False(Play.Shown("high"));
		Play.Game();
		setupscene.score = 1000;
		setupscene.gameState = 3;
		Play.Do("wait 0.02");
		Assert.True(Play.Shown("high"));
		Assert.Equal(1000, PlayerPrefs.GetInt("high", 0));
	}

	[Fact]
	public void Keyboard_fires_along_the_heading_with_a_cooldown_turns_and_drives()
	{
		Play.Game();
		// The second press comes 0.1 s after the first and must not add a rocket, so the cooldown
		// is longer than 0.1 s.
		Play.Do("key space", "wait 0.1", "key space");
		GameObject[] rockets = GameObject.FindGameObjectsWithTag("myRocket");
		Assert.Single(rockets);
		// At heading 0 the right axis is +z, so a rocket fired along the heading moves at 10 units
		// a second along z.
		Assert.Equal(10, rockets[0].GetComponent<Rigidbody>().velocity.z, 3);

		// 11 frames of 4 degrees.
		Play.Do("axis Horizontal 1", "wait 0.2", "axis Horizontal 0");
		Assert.Equal(44, Heading(Play.Player.transform), 1);
		Play.Do("axis Vertical 1", "wait 0.5", "axis Vertical 0");
		// (0,0,-6) is where the player tank starts, so the angle of this difference is the
		// direction of travel, which must match the 44 degree heading.
		Vector3 moved = Play.Player.transform.position - new Vector3(0, 0, -6);
		Assert.True(moved.z > 0.5f);
		Assert.Equal(44, Math.Atan2(moved.x, moved.z) * 180 / Math.PI, 0);

		// A press in a frame too short for a fixed step, as at a high frame rate, fires too.
		int before = Play.Count("myRocket");
		// Sets the key straight on Input rather than through Play.Do, so that the frame length
		// passed to Engine.Frame stays under the test's control.
		Input.keysDown.Add("space");
		Engine.Frame(0.005f);
		Input.keysDown.Clear();
		Assert.Equal(before + 1, Play.Count("myRocket"));
		// Back in step with the fixed steps.
		Engine.Frame(0.015f);
	}

	[Fact]
	public void Rockets_destroy_crates_and_enemies_and_the_last_enemy_clears_the_level()
	{
		Play.Game();
		Play.Do("key space", "wait 0.5");
		Assert.Equal(5, Play.Count("target"));

		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
		{
			// Places the player 3 units on the -z side of each enemy, so that a rocket fired along
			// +z meets it.
			Play.Player.transform.position = enemy.transform.position + new Vector3(0, 0, -3);
			Play.Do("key space", "wait 0.5");
		}
		Assert.Equal(200, setupscene.score);
		Assert.Equal("Score 200", setupscene.scoreText.text);
		Assert.Equal(0, Play.Count("enemy"));
		Assert.True(Play.Shown("levelClear"));
		Assert.Equal("Level  1  done", GameObject.Find("levelClear").GetComponent<GUIText>().text);

		// The two waits bracket the level change: enemies are still gone 2.4 s after the clear and
		// are back for level 2 by 2.6 s.
		Play.Do("wait 2.4");
		Assert.Equal(0, Play.Count("enemy"));
		Play.Do("wait 0.2");
		Assert.Equal(2, settings.gameLevel);
		Assert.Equal(2, Play.Count("enemy"));
		Assert.False(Play.Shown("levelClear"));
	}

	[Fact]
	public void Two_enemy_rockets_fill_the_damage_bar_and_end_the_round()
	{
		Play.Menu();
		// The best score of 50 is saved after the menu has cleared the preferences, so the later
		// score of 100 beats it.
		PlayerPrefs.SetInt("high", 50);
		Play.Do("click Play");
		setupscene.score = 100;
		// A rocket tagged "rocket" starts 3 units from the player's start at z -6 and flies toward
		// it along -z.
		Play.Rocket(new Vector3(0, 0.3f, -3), new Vector3(0, 0, -10), "rocket");
		Play.Until(() => playercontroller.damage > 0);
		Assert.Equal(0.5f, playercontroller.damage);
		Play.Do("wait 0.3");
		Assert.Equal(0.6f, playercontroller.damage, 0.011f);
		playercontroller player = Play.Player.GetComponent<playercontroller>();
		(Rect rect, Texture image, string text) empty = GUI.drawn.Find(d => d.image == player.emptyTex);
		(Rect rect, Texture image, string text) full = GUI.drawn.Find(d => d.image == player.fullTex);
		// The filled bar's width over the empty bar's width must equal the damage, for example 0.6
		// of the empty width.
		Assert.Equal(playercontroller.damage, full.rect.width / empty.rect.width, 0.01f);

		Play.Rocket(new Vector3(0, 0.3f, -3), new Vector3(0, 0, -10), "rocket");
		Play.Until(() => setupscene.gameState == 3);
		Assert.False(Play.Player.GetComponent<Renderer>().enabled);
		Assert.True(Play.Shown("gameOver"));
		Assert.True(Play.Shown("high"));
		Assert.Equal(100, PlayerPrefs.GetInt("high", 0));
		Play.Do("wait 3.9");
		Assert.Null(GameObject.Find("menu"));
		Play.Do("wait 0.2");
		Assert.NotNull(GameObject.Find("menu"));
	}

	[Fact]
	public void Driving_off_the_ground_ends_the_round()
	{
		Play.Game();
		// Puts the tank half a unit inside z -10, and reversing then drives it off the ground.
		Play.Player.transform.position = new Vector3(0, 0, -9.5f);
		Play.Do("axis Vertical -1", "wait 1");
		Assert.True(Play.Player.transform.position.y < -0.5f);
		Play.Do("axis Vertical 0", "wait 2.5");
		Assert.Equal(3, setupscene.gameState);
		Assert.True(Play.Shown("gameOver"));
	}

	[Fact]
	public void Phone_tilt_joystick_and_fire_button_drive_the_tank_by_the_chosen_controls()
	{
		Play.Menu();
		settings.platformVersion = 1;
		settings.controls = 1;
		Play.Do("click Play", "tilt 0.5 -0.5", "wait 1");
		Assert.Equal(90, Heading(Play.Player.transform), 1);
		Assert.True(Play.Player.transform.position.x > 1);
		Assert.False(Play.Player.GetComponent<playercontroller>().joyOuter.enabled);

		settings.controls = 0;
		Play.Do("tilt 0 -0.5");
		// LoadLevel only records the scene name, and the following 0.02 s frame reloads the game
		// with joystick controls.
		Application.LoadLevel("game");
		Play.Do("wait 0.02");
		GUITexture knob = Play.Player.GetComponent<playercontroller>().joyInner;
		Play.Do("touch 140 96", "wait 0.5");
		Assert.Equal(90, Heading(Play.Player.transform), 1);
		Assert.True(Play.Player.transform.position.x > 1);
		// 0.15 plus 44/64/10 is 0.21875, the knob's expected x once the touch has moved it.
		Assert.Equal(0.15f + 44f / 64 / 10, knob.transform.position.x, 3);
		Play.Do("lift");
		Assert.Equal(0.15f, knob.transform.position.x, 3);
		Play.Do("touch 544 96", "lift");
		Assert.Equal(1, Play.Count("myRocket"));
		// A tap in a frame too short for a fixed step fires too.
		Play.Do("wait 0.4");
		Input.touches = new Touch[] { new Touch { position = new Vector2(544, 96), phase = TouchPhase.Began } };
		Engine.Frame(0.005f);
		Input.touches = new Touch[0];
		Assert.Equal(2, Play.Count("myRocket"));
		Engine.Frame(0.015f);

		settings.controls = 2;
		Application.LoadLevel("game");
		Play.Do("wait 0.02");
		// In the menu's cycle, controls 2 is "none", so the joystick and fire-button textures must
		// all be disabled.
		Assert.Empty(Array.FindAll(UnityEngine.Object.FindObjectsOfType<GUITexture>(), t => t.enabled));
	}

	[Fact]
	public void Camera_follows_the_player_by_its_offset_until_game_over()
	{
		Play.Game();
		Play.Do("axis Horizontal 1", "wait 0.2", "axis Horizontal 0", "axis Vertical 1", "wait 0.5");
		Vector3 p = Play.Player.transform.position;
		Vector3 eye = GameObject.Find("Main Camera").transform.position;
		// For example, a player at z -6 puts the camera at z -10 + (5 - 6)/2 = -10.5 and at x
		// equal to a quarter of the player's x.
		Assert.Equal(p.x / 4, eye.x, 3);
		Assert.Equal(8, eye.y, 3);
		Assert.Equal(-10 + (5 + p.z) / 2, eye.z, 3);

		setupscene.gameState = 3;
		Play.Do("wait 0.5");
		// Vertical is still 1, so the tank keeps moving after game over while the camera's x stays
		// where it was.
		Assert.NotEqual(p.x, Play.Player.transform.position.x);
		Assert.Equal(eye.x, GameObject.Find("Main Camera").transform.position.x);
	}
}
