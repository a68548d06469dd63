/*
 * Checks single rules of the game through the same frame driver: the sprite sheet loader's
 * parsing, the filled frame tables, high score insertion, extra lives, orbs and snack mode, lava,
 * bosses, enemies, touch menus, the pad mapping and where each music zone plays from. Private
 * fields are read and set by reflection to reach a case quickly, such as a stretch, a planet
 * number or the bosses already met. All tests share the director, the scene, the settings and the
 * high score file, so a test that changes a setting puts it back.
 */
using System;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace MagicPlanetSnack.Tests
{
	public class SpriteSheetLoaderTests
	{
		[Fact]
		public void ReadsANameAndFourNumbersALineAndAMissingFileFindsNothing()
		{
			string path = Path.GetTempFileName();
			// Each line is a name, "=" and four numbers: x, y, width and height.
			File.WriteAllText(path, "a = 1 2 3 4\nlong_name = 10 20 300 4000");
			SpriteSheetLoader loader = new SpriteSheetLoader();

			Assert.True(loader.LoadSpriteSheet(path));
			SpriteData data = loader.GetDataForImage("long_name");
			Assert.Equal((10, 20, 300, 4000), (data.x, data.y, data.width, data.height));
			Assert.Equal(4, loader.GetDataForImage("a").height);
			// Lookup needs the exact name; a prefix of one finds nothing.
			Assert.Null(loader.GetDataForImage("long"));

			// A blank line at the end stops the load with false; the lines before it stay.
			File.WriteAllText(path, "a = 1 2 3 4\n\n");
			Assert.False(loader.LoadSpriteSheet(path));
			Assert.Equal(4, loader.GetDataForImage("a").height);

			// A missing file gives false and also empties the entries loaded before.
			Assert.False(loader.LoadSpriteSheet(path + ".missing"));
			Assert.Null(loader.GetDataForImage("a"));
			File.Delete(path);
		}
	}

	public class ApplicationDataTests
	{
		[Fact]
		public void EveryFrameTheGameAndItsFontsLookUpIsOnTheSheet()
		{
			MPSGameData data = Game.Play();
			// Every private SpriteData array on the game data and its text manager must be filled
			// with frames of positive width; the field's name is the failure message.
			foreach (object owner in new object[] { data, data.TextManager })
				foreach (System.Reflection.FieldInfo field in owner.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
					if (field.FieldType == typeof(SpriteData[]))
						Assert.All((SpriteData[])field.GetValue(owner), frame => Assert.True(frame != null && frame.width > 0, field.Name));
		}
	}

	public class HighScoreTests
	{
		/// <summary>
		/// Ten rows in falling order, each made of three letters followed by the score.
		/// </summary>
		static readonly string[] Table = { "AAA900", "BBB800", "CCC700", "DDD600", "EEE500", "FFF400", "GGG300", "HHH200", "III100", "JJJ50" };

		[Fact]
		public void ANewScoreTakesTheRowBelowATieShiftsTheRestAndDropsTheLast()
		{
			File.WriteAllLines(Game.HighScores, Table);
			// 800 ties the second row.
			Game.Start(new MPSHighScoreState(800));

			// A wraps down to Z, Left stays on the first letter, Right and buttons move on, and
			// Z wraps up to A; a button on the third letter leaves.
			Game.Press("Down", "Left", "Down", "Right", "Up", "Cross", "Down", "Up", "Up");
			// The nine presses take the first letter from A to Z to Y and the second from A to B,
			// and take the third from A to Z, back to A and on to B, giving YBB; the state stays
			// until the next button.
			Assert.IsType<MPSHighScoreState>(Game.State);
			Game.Press("Cross");

			Assert.IsType<MPSTitleScreen>(Game.State);
			// YBB800 goes in below BBB800, and JJJ50 drops off the end.
			Assert.Equal(new[] { "AAA900", "BBB800", "YBB800", "CCC700", "DDD600", "EEE500", "FFF400", "GGG300", "HHH200", "III100" },
				File.ReadAllLines(Game.HighScores));
			Assert.False(MPSSettings.Instance.ThxMode);
		}

		[Fact]
		public void AScoreThatBeatsNoRowLeavesTheTableAsItWasOnAnyPress()
		{
			File.WriteAllLines(Game.HighScores, Table);
			// 50 only ties the last row, and a new score goes below a tie, so it would be eleventh
			// and is not kept.
			Game.Start(new MPSHighScoreState(50));
			Assert.Contains("SCORE: 50", Game.Texts());

			// A touch counts as any press.
			Game.Run("Touch 100 100", "");
			Assert.IsType<MPSTitleScreen>(Game.State);
			Assert.Equal(Table, File.ReadAllLines(Game.HighScores));
		}
	}

	public class GameRuleTests
	{
		[Fact]
		public void ALifeIsAddedOnlyPastEachHundredThousand()
		{
			MPSGameData data = Game.Play();
			// Setting Score updates NumLives at once: 100000 is not past the first hundred
			// thousand, 100001 is and gives a fourth life, 200000 is not past the second, and
			// 200500 gives a fifth.
			data.Score = 100000;
			Assert.Equal(3, data.NumLives);
			data.Score = 100001;
			Assert.Equal(4, data.NumLives);
			data.Score = 200000;
			Assert.Equal(4, data.NumLives);
			data.Score = 200500;
			Assert.Equal(5, data.NumLives);
		}

		[Fact]
		public void AnOrbScoresFiveHundredAndFillsTheHyperBar()
		{
			MPSGameData data = Game.Play();
			Game.Eat(data, TileType.TILE_BALL);

			Assert.Equal(500, data.Score);
			Assert.Equal(1, data.Player.HyperCount);
			Assert.Equal(TileType.TILE_USED, Game.Probe(data).Type);
			Assert.Contains("500", Game.Texts());
			// The hyper bar shows one step, and the orb's pickup effect is drawn.
			Assert.Contains(Game.Sprites(), s => s.Name == "hyper1_0");
			Assert.Contains(Game.Sprites(), s => s.Name == "orb_get_0");

			// The score floats up off the still board.
			float y = Game.Sprites().First(s => s.Name == "small_font_21").Pos.Y;
			// Glyph 21 maps to the character 32 + 21, the "5" of the floating "500".
			Game.Frames(10);
			// It rises more than 0.4 units in ten frames while TileSpeed is 0.
			Assert.True(Game.Sprites().First(s => s.Name == "small_font_21").Pos.Y > y + 0.4f);
		}

		[Fact]
		public void TenOrbsStartSnackModeWhereEatenRockGivesAThousandUntilItEnds()
		{
			MPSGameData data = Game.Play();
			for (int i = 0; i < 9; i++)
				Game.Eat(data, TileType.TILE_BALL);
			Assert.False(data.SnackMode);
			Game.Eat(data, TileType.TILE_BALL);
			// The tenth orb starts snack mode and makes the worm invincible.
			Assert.True(data.SnackMode);
			Assert.True((bool)Game.Field(data.Player, "m_isInvincible"));

			Game.Probe(data).RespawnTile(TileType.TILE_MANTLE);
			// Rock eaten in snack mode gives the tiny sprites.
			Assert.Contains(Game.Sprites(), s => s.Name.StartsWith("tiny"));
			Game.Frames(1);
			// Ten orbs at 500 make 5000, and the mantle tile adds 1000.
			Assert.Equal(6000, data.Score);

			// Sky gives nothing, however long the worm stays on it.
			Game.Probe(data).RespawnTile(TileType.TILE_SPACE_TO_PURPLE);
			Game.Frames(3);
			Assert.Equal(6000, data.Score);

			// Three hundred more frames end snack mode, empty the hyper bar and clear the tiny
			// sprites.
			Game.Frames(300);
			Assert.False(data.SnackMode);
			Assert.Equal(0, data.Player.HyperCount);
			Assert.DoesNotContain(Game.Sprites(), s => s.Name.StartsWith("tiny"));
		}

		[Fact]
		public void LavaCostsALifeAndTheRespawnAtTheBottomIsInvincibleForThreeSeconds()
		{
			MPSGameData data = Game.Play();
			Game.Eat(data, TileType.TILE_DAMAGE);
			// One of three lives is lost, and the worm goes back to x 0 at the bottom row.
			Assert.Equal(2, data.NumLives);
			Assert.Equal(new Vector2(0.0f, data.BottomY), data.Player.Pos);

			// Straight after the respawn, Splode costs nothing; after 185 frames, more than three
			// seconds, it costs a life.
			data.Player.Splode();
			Assert.Equal(2, data.NumLives);
			Game.Frames(185);
			data.Player.Splode();
			Assert.Equal(1, data.NumLives);
			Assert.False(data.GameOver);
		}

		[Fact]
		public void TheBossShieldFallsWhenItsTvsAreEatenAndEatingTheBossGivesSixtyThousand()
		{
			MPSGameData data = Game.Play();
			data.TileSpeed = 22.0f;
			Game.StartStretchAfter(data, 9);
			data.TileSpeed = 0.0f;
			// There is one boss, and each EatMeTile on the board is one of its TVs, counted by
			// NumEatMes.
			Boss boss = data.BoardEnts.OfType<Boss>().Single();
			EatMeTile[] tvs = data.BoardEnts.OfType<EatMeTile>().ToArray();
			Assert.Equal(tvs.Length, boss.NumEatMes);
			// The boss stretch plays the InnerSpace music.
			Assert.Equal("InnerSpace", Game.Zone(data.SoundManager));
			Game.Frames(40);

			// While the shield is up, touching the boss costs a life.
			boss.Pos = data.Player.Pos;
			// Touching the shielded boss takes the lives from 3 to 2.
			Game.Frames(1);
			Assert.Equal(2, data.NumLives);
			boss.Pos = new Vector2(0.0f, 6.0f);
			Game.Frames(2);

			// Each TV is put on the eating spot and eaten in one frame, and the shield is checked
			// before each one.
			foreach (EatMeTile tv in tvs)
			{
				Assert.Contains(data.BoardEnts, e => e.Type == ObjectType.BOSSSHIELD);
				tv.Pos = data.Player.Pos + new Vector2(0.0f, 0.5f);
				Game.Frames(1);
			}
			// Each TV gives 500; the shield goes one frame after the last is eaten.
			Assert.Equal(500 * tvs.Length, data.Score);
			Assert.Equal(0, boss.NumEatMes);
			Game.Frames(1);
			Assert.DoesNotContain(data.BoardEnts, e => e.Type == ObjectType.BOSSSHIELD);

			boss.Pos = data.Player.Pos + new Vector2(0.0f, 0.5f);
			Game.Frames(1);
			// Eating the boss gives 60000 and takes it and its helpers off the board.
			Assert.Equal(500 * tvs.Length + 60000, data.Score);
			Assert.DoesNotContain(data.BoardEnts, e => e is Boss || e is BossHelper);
		}

		[Fact]
		public void ABossThatHasBeenMetDoesNotComeAgain()
		{
			MPSGameData data = Game.Play();
			// Of the seventeen flags, all but bosses 3 and 7 are marked as met, so the first boss
			// must be one of those two and the next the other; Last is used since the first may
			// still be on the board.
			bool[] spawned = Enumerable.Repeat(true, 17).ToArray();
			spawned[3] = spawned[7] = false;
			Game.SetField(data, "m_bossesSpawned", spawned);
			data.TileSpeed = 22.0f;
			Game.StartStretchAfter(data, 9);
			BossType first = data.BoardEnts.OfType<Boss>().Single().BossType;
			Game.StartStretchAfter(data, 9);
			Assert.NotEqual(first, data.BoardEnts.OfType<Boss>().Last().BossType);
		}

		[Fact]
		public void ThePauseMenuWrapsBothWaysAndATouchOnResumeGoesOn()
		{
			MPSGameData data = Game.Play();
			// With two entries, Up from RESUME wraps to QUIT and Down wraps back.
			Game.Press("Start", "Up");
			Assert.Contains(">QUIT", Game.Texts());
			Game.Press("Down");
			Assert.Contains(">RESUME", Game.Texts());

			// World (0.5, 0), on the Resume line.
			Game.Run("Touch 497 272", "");
			Assert.DoesNotContain("SNACK BREAK!", Game.Texts());
			// Resuming starts the music again.
			Assert.Equal(SoundStatus.Playing, ((BgmPlayer)Game.Field(data.SoundManager, "m_bgmPlayer")).Status);
			Assert.IsType<MPSState>(Game.State);
		}
	}

	public class EnemyRuleTests
	{
		[Fact]
		public void ASatelliteFiresAMineAndTwoBulletsAMineNearThePlayerBurstsAndABulletCostsALife()
		{
			MPSGameData data = Game.Play();
			// A satellite placed by hand near the top fires a mine and two bullets in its first
			// frame.
			Satellite satellite = new Satellite(data, Game.Scene);
			satellite.Pos = new Vector2(2.0f, 6.5f);
			Game.Frames(1);
			Assert.Single(data.BoardEnts.OfType<Mine>());
			Assert.Equal(2, data.BoardEnts.OfType<Bullet>().Count());

			// Level with the spot the player eats, so the burst's left bullet flies into it.
			Mine mine = new Mine(data, Game.Scene);
			// The mine bursts within a frame, leaves the board and adds bullets, making at least
			// six in all.
			mine.Pos = data.Player.Pos + new Vector2(1.5f, 0.5f);
			Game.Frames(1);
			Assert.DoesNotContain(mine, data.BoardEnts);
			Assert.True(data.BoardEnts.OfType<Bullet>().Count() >= 6);

			// Within thirty frames a bullet hits the worm.
			Game.Frames(30);
			Assert.Equal(2, data.NumLives);
		}

		[Fact]
		public void TrollsComeFromTheSecondPlanetAndOneThatReachesThePlayerCostsALifeThroughInvincibility()
		{
			MPSGameData data = Game.Play();
			// Trolls cannot come on the first planet; the stretch after 22 starts the next planet,
			// where the chance is 0.01.
			Assert.Equal(0.0f, data.CurrTrollChance);
			Game.StartStretchAfter(data, 22);
			Assert.Equal(0.01f, data.CurrTrollChance);

			// The troll starts two tile heights above the eating spot.
			Troll troll = new Troll(data, Game.Scene, data.Player.Pos + new Vector2(0.0f, 0.5f + 2 * data.TileHeight));
			Game.Frames(1);
			Assert.True((bool)Game.Field(troll, "m_activated"));
			// Even with ten seconds of invincibility, the troll costs a life within sixty frames
			// and then leaves the board.
			data.Player.MakeInvincible(10.0f);
			Game.Frames(60);
			Assert.DoesNotContain(troll, data.BoardEnts);
			Assert.Equal(2, data.NumLives);
		}

		[Fact]
		public void WizardBombsFallFromTheCityStretchUntilTheSurfaceAndBlowTilesAway()
		{
			MPSGameData data = Game.Play();
			// The stretch after 3 spawns reverse surface tiles and turns on wizard bombs.
			Game.StartStretchAfter(data, 3);
			Assert.Equal(TileType.TILE_SURF_REV, data.TileToSpawn);
			Assert.True(data.DropWizBombs);

			WizardBomb bomb = null;
			// Waits up to 660 frames, eleven seconds, for the first bomb.
			for (int i = 0; i < 660 && bomb == null; i++)
			{
				Game.Frames(1);
				bomb = data.BoardEnts.OfType<WizardBomb>().FirstOrDefault();
			}
			Assert.NotNull(bomb);
			BoardTile[] tiles = data.CheckTileCollision(bomb.Pos, 1.0f, 1.0f).ToArray();
			// The tiles within a 1 by 1 area round the bomb are made crust, so its blast has tiles
			// to clear.
			foreach (BoardTile tile in tiles)
				tile.RespawnTile(TileType.TILE_CRUST);
			Game.Frames(100);
			Assert.DoesNotContain(bomb, data.BoardEnts);
			Assert.Contains(tiles, t => t.Type == TileType.TILE_USED);

			// The stretch after 16 spawns the surface and stops the bombs.
			Game.StartStretchAfter(data, 16);
			Assert.Equal(TileType.TILE_SURF, data.TileToSpawn);
			Assert.False(data.DropWizBombs);
		}
	}

	public class MenuRuleTests
	{
		[Fact]
		public void TouchingATitleEntryPicksItAndUpOrDownRestartsTheIdleCountdown()
		{
			Game.Start(new MPSTitleScreen(true));
			Game.Frames(200);
			// Down after 200 idle frames starts the countdown again, so 200 more frames, 400 in
			// all, still leave the title up.
			Game.Press("Down");
			Game.Frames(200);
			Assert.IsType<MPSTitleScreen>(Game.State);

			// World (0.5, -3), on the Options line.
			Game.Run("Touch 497 374", "");
			Assert.IsType<MPSOptionsState>(Game.State);
		}

		[Fact]
		public void IntroSlidesReturnToTheTitleAtOnceOnATouchOrAButton()
		{
			// Both a touch and a button end the slides at once, here 300 frames in.
			foreach (string input in new[] { "Touch 10 10", "Triangle" })
			{
				Game.Start(new MPSIntroSlides());
				Game.Frames(300);
				Game.Run(input, "");
				Assert.IsType<MPSTitleScreen>(Game.State);
			}
		}

		[Fact]
		public void TouchingAnOptionActsOnItAlsoOnTheTurnedScreen()
		{
			Game.Start(new MPSOptionsState());
			// World (0.5, -3) is the Music line, (0.5, -2) the screen mode line.
			Game.Run("Touch 497 374", "", "Touch 497 340", "");
			// Each touch is followed by an empty frame, since a touch acts only on the frame it
			// starts; the first moves Music from 0 to 1 and the second turns the screen.
			Assert.Equal(1, MPSSettings.Instance.Music);
			Assert.True(MPSSettings.Instance.Vertical);
			Assert.Contains(">HOTDOG", Game.Texts());

			// On the turned screen world (0.5, -4), the Back line, is near the left edge.
			Game.Run("Touch 250 301", "");
			Assert.IsType<MPSTitleScreen>(Game.State);
		}
	}

	public class ControllerDataTests
	{
		[Fact]
		public void APressCountsOnItsFirstFrameAndTheStickPastAFifthActsAsTheDpad()
		{
			Game.Start(new MPSOptionsState());
			ControllerData pad = ControllerData.Instance;
			// Each Run call is one frame, and the pad's state carries over from the frame before.
			Game.Run("Up");
			Assert.True(pad.UpKeyPressed && pad.UpKeyDown);
			Game.Run("Up");
			Assert.True(!pad.UpKeyPressed && pad.UpKeyDown);
			// Stick Y is negative upward; -0.1 is within a fifth and does nothing, and -0.5 is
			// past it and acts as a press of Up on its first frame only.
			Game.Run("Stick 0 -0.1");
			Assert.False(pad.UpKeyDown);
			Game.Run("Stick 0 -0.5");
			Assert.True(pad.UpKeyPressed);
			Game.Run("Stick 0 -0.5");
			Assert.True(!pad.UpKeyPressed && pad.UpKeyDown);
		}

		[Fact]
		public void OnTheTurnedScreenTheDpadTurnsWithItAndLIsNoButton()
		{
			Game.Start(new MPSOptionsState());
			ControllerData pad = ControllerData.Instance;
			MPSSettings.Instance.Vertical = true;
			// Turned, Right acts as Up, Up as Left, Left as Down and Down as Right.
			Game.Run("Right");
			Assert.True(pad.UpKeyPressed && !pad.RightKeyPressed);
			Game.Run("Up");
			Assert.True(pad.LeftKeyPressed && !pad.UpKeyPressed);
			Game.Run("Left");
			Assert.True(pad.DownKeyPressed);
			Game.Run("Down");
			Assert.True(pad.RightKeyPressed);
			Game.Run("L");
			Assert.False(pad.AnyButtonPressed);
			MPSSettings.Instance.Vertical = false;
			// The empty frame lets go of L, so L on the next frame is a new press.
			Game.Run("", "L");
			Assert.True(pad.AnyButtonPressed);
		}
	}

	public class SoundManagerTests
	{
		static void Seconds(double seconds)
		{
			// Advances only the director's clock, sixty updates a second, which moves the music
			// player's time without running game frames.
			for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
				Director.Instance.Update();
		}

		[Fact]
		public void EachZoneResumesWhereItLeftOffAndWrapsPastItsSectionEnd()
		{
			Game.Start(new MPSOptionsState());
			SoundManager sound = new SoundManager();
			sound.SwitchMusicZone(MPSMusicZones.OuterSpace);
			// OuterSpace starts at 5.25 s, and half a second later Planet starts at 33.143.
			Assert.Equal(5.25, Game.MusicTime(sound), 3);
			Seconds(0.5);
			sound.SwitchMusicZone(MPSMusicZones.Planet);
			Assert.Equal(33.143, Game.MusicTime(sound), 3);
			Seconds(1.0);

			sound.SwitchMusicZone(MPSMusicZones.OuterSpace);
			// OuterSpace resumes at 5.25 + 0.5; after 1.5 s more it would be at 7.25, but it reads
			// 5.45, wrapped back inside its section.
			Assert.Equal(5.75, Game.MusicTime(sound), 3);
			Seconds(1.5);
			Assert.Equal(5.45, Game.MusicTime(sound), 3);
			sound.SwitchMusicZone(MPSMusicZones.Planet);
			// Planet resumes at 33.143 plus the one second it played.
			Assert.Equal(34.143, Game.MusicTime(sound), 3);

			// A zone asked for during hyper music follows when it stops.
			sound.StartHyperMusic();
			// Hyper music starts at 9.6; a zone asked for during it waits until it stops.
			Assert.Equal(9.6, Game.MusicTime(sound), 3);
			sound.SwitchMusicZone(MPSMusicZones.InnerSpace);
			Assert.Equal("Hyper", Game.Zone(sound));
			sound.StartHyperMusic();
			sound.StopHyperMusic();
			Assert.Equal("InnerSpace", Game.Zone(sound));
			// This manager is made beside the game's own, so its players are shut down here.
			sound.ShutDown();
		}

		[Fact]
		public void TheMusicSettingPicksThePlanetSection()
		{
			Game.Start(new MPSOptionsState());
			MPSSettings.Instance.Music = 2;
			SoundManager sound = new SoundManager();
			sound.SwitchMusicZone(MPSMusicZones.Planet);
			Assert.Equal(284.273, Game.MusicTime(sound), 3);
			sound.ShutDown();
			// Settings are shared between tests, so Music goes back to 0.
			MPSSettings.Instance.Music = 0;
		}
	}
}
