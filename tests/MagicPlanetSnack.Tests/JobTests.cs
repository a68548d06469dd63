/*
 * Runs the whole game through lines of input, one line per 60 Hz frame, and checks what each
 * screen does, from the splash through the menus, play, pause, game over, the ending and the
 * music. Each test starts from a state handed to the app manager, or from a started game, then
 * presses buttons or touches the screen. It checks the current state's type, the texts read back
 * from font glyph sprites, named sprites and the game data's fields. Director, scene, settings and
 * the high score file are shared, which is why tests run one at a time.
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
	/// <summary>
	/// One test for each job in shared/JOBS.md, driven by frames of input.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Reads the sprites placed from the fenretro_ani sheet (1024 by 512) and parses the number
		/// after the first nine characters of the name; Single throws unless exactly one such
		/// sprite is on the scene.
		/// </summary>
		static int LogoFrame()
		{
			return Game.Sprites("fenretro_ani", 1024, 512).Select(s => int.Parse(s.Name.Substring(9))).Single();
		}

		[Fact]
		public void Splash_PlaysTheLogoThenCardThenCreditAndEachStageSkips()
		{
			Game.Start(new MPSSplashScreen());
			Game.Frames(58);
			Assert.Equal(14, LogoFrame());

			// Cross skips the rest of the logo; four frames later its sprites are gone and the
			// card is up.
			Game.Press("Cross");
			Game.Frames(4);
			Assert.Empty(Game.Sprites("fenretro_ani", 1024, 512));
			// The card's sprite is found by its quad width, 341 pixels scaled by BasePixelSize,
			// rather than by name on sheet1.
			float cardWidth = 341 * MPSSettings.Instance.BasePixelSize;
			Assert.Contains(Game.Scene.Children.OfType<SpriteUV>(), s => Math.Abs(s.Quad.S.X - cardWidth) < 0.001f);
			Assert.Empty(Game.Texts());

			// A touch at the screen's centre, followed by an empty frame so the touch ends, moves
			// on from the card to the credit.
			Game.Run("Touch 480 272", "");
			Assert.Equal(new[] { "A GAME BY IXVATEC ELRONIA" }, Game.Texts());

			// Start on the credit leaves the splash for the title menu.
			Game.Press("Start");
			Assert.IsType<MPSTitleScreen>(Game.State);
		}

		[Fact]
		public void Title_MarkerMovesAndWrapsAndAButtonPicks()
		{
			Game.Start(new MPSTitleScreen(true));
			// The order in which texts come back is not fixed, so they are sorted; the ">" marks
			// the entry the marker is on.
			Assert.Equal(new[] { ">START", "HIGH SCORES", "MAGIC PLANET", "OPTIONS", "SNACK" }, Game.Texts().OrderBy(t => t));

			Game.Press("Down");
			Assert.Contains(">OPTIONS", Game.Texts());
			// From OPTIONS one Up reaches START and the second wraps to HIGH SCORES, the last of
			// the three entries.
			Game.Press("Up", "Up");
			Assert.Contains(">HIGH SCORES", Game.Texts());
			// A stick Y of 0.8 points down, so it acts as Down and wraps from HIGH SCORES to
			// START.
			Game.Run("Stick 0 0.8", "");
			Assert.Contains(">START", Game.Texts());

			Game.Press("Circle");
			Assert.IsType<MPSState>(Game.State);
		}

		[Fact]
		public void IntroSlides_FollowFourIdleSecondsOnTheTitleAndReturnToIt()
		{
			Game.Start(new MPSTitleScreen(true));
			// Four idle seconds are 240 frames; the loop then waits however many more frames the
			// title takes to switch.
			Game.Frames(240);
			while (!(Game.State is MPSIntroSlides))
				Game.Frames(1);
			Assert.Equal(new[] { "YOU ARE", "A", "WIZARD!" }, Game.Texts());
			Assert.Contains(Game.Sprites(), s => s.Name == "end1_0");
			// Twenty frames later the slide's picture shows its second frame.
			Game.Frames(20);
			Assert.Contains(Game.Sprites(), s => s.Name == "end1_1");

			// Each slide then runs on its own timer, and 240 frames after the DON'T EAT slide the
			// title returns.
			Game.Frames(340);
			Assert.Equal(new[] { "YOUR SPELL", "HAS GONE", "AWRY!" }, Game.Texts());
			Game.Frames(240);
			Assert.Contains("WORM.", Game.Texts());
			Assert.Contains(Game.Sprites(), s => s.Name == "attract_worm_0");
			Game.Frames(240);
			Assert.Contains("EAT:", Game.Texts());
			Game.Frames(360);
			Assert.Contains("DON'T EAT:", Game.Texts());
			Assert.IsType<MPSIntroSlides>(Game.State);
			Game.Frames(240);
			Assert.IsType<MPSTitleScreen>(Game.State);
		}

		[Fact]
		public void Options_TurnTheScreenAndPickTheMusicThenGoBack()
		{
			Game.Start(new MPSTitleScreen(true));
			// Down moves to OPTIONS and Cross opens it, with the marker on the screen mode line.
			Game.Press("Down", "Cross");
			Assert.Equal(new[] { ">HAMBURGER", "BACK", "MAGIC PLANET", "MUSIC 1", "OPTIONS" }, Game.Texts().OrderBy(t => t));

			Game.Press("Cross");
			Assert.True(MPSSettings.Instance.Vertical);
			Assert.Contains(">HOTDOG", Game.Texts());
			// Turning the screen turns the scene's camera, so its X axis takes the vertical
			// setting's value, with the sign of Y reversed.
			Vector2 view = Game.Scene.Camera2D.X();
			Assert.Equal(-MPSSettings.Instance.CamXVertical.Y, view.Y, 3);

			// Turned a quarter, the d-pad's Left is the menu's down.
			Game.Press("Left", "Cross");
			// Music setting 1 is shown as MUSIC 2.
			Assert.Equal(1, MPSSettings.Instance.Music);
			Assert.Contains(">MUSIC 2", Game.Texts());

			Game.Press("Left", "Cross");
			Assert.IsType<MPSTitleScreen>(Game.State);
		}

		[Fact]
		public void HighScores_AreCreatedWithDefaultsShownAndLeftByAnyButton()
		{
			// Deleting the file makes the high score state write ten default rows.
			File.Delete(Game.HighScores);
			Game.Start(new MPSTitleScreen(true));
			Game.Press("Up", "Cross");

			Assert.IsType<MPSHighScoreState>(Game.State);
			Assert.Equal(Enumerable.Repeat("CPC0", 10), File.ReadAllLines(Game.HighScores));
			// On screen each row pads the name before its score.
			Assert.Equal(10, Game.Texts().Count(t => t == "CPC        0"));

			// Square is not a menu button, and it still leaves.
			Game.Press("Square");
			Assert.IsType<MPSTitleScreen>(Game.State);
		}

		[Fact]
		public void Play_ScrollsThroughThePlanetWhileThePlayerMovesAndEats()
		{
			Game.Start(new MPSTitleScreen(true));
			Game.Press("Cross");
			MPSGameData data = Game.Data;
			// The seed is set once the game has started, so the board's random tiles are the same
			// on each run.
			data.Rand = new Random(2);
			Assert.Contains("WORLD 0", Game.Texts());
			Assert.Contains("3", Game.Texts());
			Game.Frames(130);
			Assert.Contains("GET READY!", Game.Texts());
			Assert.Equal(TileType.TILE_SPACE_TO_PURPLE, data.TileToSpawn);

			// Thirty frames of Left move the worm more than one world unit.
			float x = data.Player.Pos.X;
			Game.Frames(30, "Left");
			Assert.True(data.Player.Pos.X < x - 1.0f);
			float y = data.Player.Pos.Y;
			Game.Frames(30, "Up");
			Assert.True(data.Player.Pos.Y > y + 1.0f);

			bool ate = false;
			// Holds Up for up to 900 frames, until the tile at the eating spot is marked as used,
			// which means eaten.
			for (int i = 0; i < 900 && !ate; i++)
			{
				Game.Frames(1, "Up");
				ate = Game.Probe(data) != null && Game.Probe(data).Type == TileType.TILE_USED;
			}
			Assert.True(ate);
			// By then the rows being spawned have turned from sky to crust.
			Assert.Equal(TileType.TILE_CRUST, data.TileToSpawn);
		}

		[Fact]
		public void Pause_StopsTheMusicAndResumesOrQuits()
		{
			MPSGameData data = Game.Play();
			// The sound manager's private player is read so that its status can be checked.
			BgmPlayer music = (BgmPlayer)Game.Field(data.SoundManager, "m_bgmPlayer");

			Game.Press("Start");
			// Pausing stops the music rather than pausing it.
			Assert.Equal(SoundStatus.Stopped, music.Status);
			// One-character texts, such as single digits, are left out.
			Assert.Equal(new[] { ">RESUME", "QUIT", "SNACK BREAK!" }, Game.Texts().Where(t => t.Length > 1).OrderBy(t => t));

			Game.Press("Start");
			Assert.Equal(SoundStatus.Playing, music.Status);
			Assert.DoesNotContain("SNACK BREAK!", Game.Texts());

			Game.Press("Start", "Down");
			Assert.Contains(">QUIT", Game.Texts());
			Game.Press("Cross");
			Assert.IsType<MPSTitleScreen>(Game.State);
		}

		[Fact]
		public void GameOver_LeadsToTheTableWhereInitialsThxTurnOnFaces()
		{
			File.Delete(Game.HighScores);
			MPSGameData data = Game.Play();
			// One orb gives 500 points; with one life left, lava ends the game.
			Game.Eat(data, TileType.TILE_BALL);
			data.NumLives = 1;
			Game.Eat(data, TileType.TILE_DAMAGE);
			Assert.True(data.GameOver);
			Assert.Contains("GAME OVER", Game.Texts());

			Game.Press("Cross");
			Assert.IsType<MPSHighScoreState>(Game.State);
			Assert.Contains("SCORE: 500", Game.Texts());
			// Seven Downs take A back to Z and on to T, Right moves to the second letter, seven
			// Ups take A to H, Cross moves to the third letter, three Downs take A to X, and Cross
			// ends the entry, giving THX.
			Game.Press(Enumerable.Repeat("Down", 7).Append("Right").Concat(Enumerable.Repeat("Up", 7)).Append("Cross")
				.Concat(Enumerable.Repeat("Down", 3)).Append("Cross").ToArray());
			Assert.IsType<MPSTitleScreen>(Game.State);
			// 500 beats every default row of 0, so THX takes the top row and the last row drops.
			Assert.Equal(new[] { "THX500" }.Concat(Enumerable.Repeat("CPC0", 9)), File.ReadAllLines(Game.HighScores));
			Assert.True(MPSSettings.Instance.ThxMode);

			// With ThxMode on, the next game's orbs are drawn with thx sprites.
			Game.Press("Cross");
			data = Game.Data;
			Game.Frames(130);
			Game.Probe(data).RespawnTile(TileType.TILE_BALL);
			Assert.Contains(Game.Sprites(), s => s.Name.StartsWith("thx"));
		}

		[Fact]
		public void Ending_OnTheFinalWorldTheBossExplodesIntoTheSlideShowAndScoreEntry()
		{
			File.Delete(Game.HighScores);
			MPSGameData data = Game.Play(3);
			data.TileSpeed = 22.0f;
			data.Score = 4321;
			// With the planet counter at 4, ending stretch 22 starts a new planet, announced as
			// the final world.
			Game.SetField(data, "m_planetNum", 4);
			Game.StartStretchAfter(data, 22);
			Assert.Contains("FINAL WORLD", Game.Texts());

			// The stretch after 9 brings the boss.
			Game.StartStretchAfter(data, 9);
			Assert.Single(data.BoardEnts.OfType<Boss>());
			// Holds Up for up to 3000 frames, until eating the boss sets the end flag.
			for (int i = 0; i < 3000 && !(bool)Game.Field(data, "m_endTriggered"); i++)
				Game.Frames(1, "Up");
			Assert.True((bool)Game.Field(data, "m_endTriggered"));
			// The game state is still there 110 frames on, and 15 frames later the slide show has
			// taken over.
			Game.Frames(110);
			Assert.IsType<MPSState>(Game.State);
			Game.Frames(15);
			Assert.IsType<MPSSlideShowState>(Game.State);

			Assert.Equal(new[] { "WAIT!" }, Game.Texts());
			// Each Cross moves on one slide; after THE END it leads to score entry with the game's
			// score.
			Game.Press("Cross");
			Assert.Equal(new[] { "(POOF)" }, Game.Texts());
			Game.Press("Cross");
			Assert.Equal(new[] { "BEST FRIENDS!" }, Game.Texts());
			Game.Press("Cross");
			Assert.Equal(new[] { "AND THEY ATE", "THE ENTIRE", "UNIVERSE." }, Game.Texts());
			Game.Press("Cross");
			Assert.Equal(new[] { "THE", "END" }, Game.Texts());
			Game.Press("Cross");
			Assert.IsType<MPSHighScoreState>(Game.State);
			Assert.Contains("SCORE: " + data.Score, Game.Texts());
		}

		[Fact]
		public void Music_FollowsSpaceThePlanetAndSnackMode()
		{
			MPSGameData data = Game.Play();
			Assert.Equal("OuterSpace", Game.Zone(data.SoundManager));

			// Eating a reverse surface tile moves the music from space to the planet.
			Game.Eat(data, TileType.TILE_SURF_REV);
			Assert.Equal("Planet", Game.Zone(data.SoundManager));

			for (int i = 0; i < 10; i++)
				Game.Eat(data, TileType.TILE_BALL);
			Assert.True(data.SnackMode);
			Assert.Equal("Hyper", Game.Zone(data.SoundManager));
			// Pausing and resuming keeps the hyper music.
			Game.Press("Start", "Start");
			Assert.Equal("Hyper", Game.Zone(data.SoundManager));

			// About five seconds after the tenth orb snack mode ends, and the planet music comes
			// back.
			Game.Frames(301);
			Assert.False(data.SnackMode);
			Assert.Equal("Planet", Game.Zone(data.SoundManager));
		}
	}
}
