using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MagicPlanetSnack.Tests
{
	/// <summary>
	/// Drives the program as AppMain.Main joins it: one director and scene, and each frame of
	/// input read by the stand-in and run through the same calls as Main's loop.
	/// </summary>
	static class Game
	{
		static Game()
		{
			Director.Initialize(500u, 400u, null);
			Director.Instance.RunWithScene(new Scene(), true);
			Director.Instance.Update();
		}

		public static Scene Scene { get { return Director.Instance.CurrentScene; } }

		/// <summary>
		/// Hands the app manager a state, as Main does with the splash, on default settings.
		/// </summary>
		public static void Start(IAppState state)
		{
			MPSSettings.Instance.Vertical = false;
			MPSSettings.Instance.Music = 0;
			MPSSettings.Instance.ThxMode = false;
			AppMain.appMgr.ChangeState(state);
			Frames(1);
		}

		/// <summary>
		/// Runs one frame per line of input.
		/// </summary>
		public static void Run(params string[] lines)
		{
			Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
			foreach (string line in lines)
			{
				SystemEvents.CheckEvents();
				ControllerData.Instance.Update();
				AppMain.Update();
				AppMain.Render();
			}
		}

		public static void Frames(int count, string line = "")
		{
			Run(Enumerable.Repeat(line, count).ToArray());
		}

		/// <summary>
		/// Presses and releases each button in turn, one frame each.
		/// </summary>
		public static void Press(params string[] buttons)
		{
			Run(buttons.SelectMany(b => new[] { b, "" }).ToArray());
		}

		public static object Field(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (f != null)
					return f.GetValue(owner);
			}
			throw new MissingFieldException(name);
		}

		public static void SetField(object owner, string name, object value)
		{
			owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
		}

		public const string HighScores = "/Documents/highscores.txt";

		/// <summary>
		/// Starts a game from the title menu with a seeded random source, lets the board scroll in
		/// and the start's grace time and texts run out, then holds the board still so tiles stay
		/// put.
		/// </summary>
		public static MPSGameData Play(int seed = 1)
		{
			Start(new MPSTitleScreen(true));
			Press("Cross");
			MPSGameData data = Data;
			data.Rand = new Random(seed);
			Frames(250);
			data.TileSpeed = 0.0f;
			return data;
		}

		/// <summary>
		/// The tile the player eats: the one half a unit above its position.
		/// </summary>
		public static BoardTile Probe(MPSGameData data)
		{
			return data.CheckTileCollision(data.Player.Pos + new Vector2(0.0f, 0.5f));
		}

		/// <summary>
		/// Puts a tile of the given type where the player eats and runs one frame.
		/// </summary>
		public static void Eat(MPSGameData data, TileType type)
		{
			Probe(data).RespawnTile(type);
			Frames(1);
		}

		/// <summary>
		/// Ends the current stretch at once, so one frame starts the planet's stretch that follows
		/// the given one (after the last, a new planet).
		/// </summary>
		public static void StartStretchAfter(MPSGameData data, int stretch)
		{
			SetField(data, "m_currType", stretch);
			data.RowsSpawned = 999;
			Frames(1);
		}

		public static string Zone(SoundManager sound)
		{
			sound.UpdateBGM();
			return sound.GetDebugString().Split(' ')[1];
		}

		public static double MusicTime(SoundManager sound)
		{
			sound.UpdateBGM();
			return double.Parse(sound.GetDebugString().Split(' ')[3]);
		}

		public static IAppState State { get { return (IAppState)Field(AppMain.appMgr, "m_currState"); } }

		public static MPSGameData Data { get { return (MPSGameData)Field(State, "game"); } }

		/// <summary>
		/// The named sprites on the scene, read back from each sprite's UV rectangle on a sheet.
		/// </summary>
		public static List<(string Name, Vector2 Pos)> Sprites(string sheet = "sheet1", float width = 2048, float height = 2048)
		{
			Dictionary<(int, int, int, int), string> names = new Dictionary<(int, int, int, int), string>();
			foreach (string line in File.ReadAllLines("../Application/images/" + sheet + ".dat"))
			{
				int[] n = line.Split(' ').Skip(2).Select(int.Parse).ToArray();
				names[(n[0], n[1], n[2], n[3])] = line.Split(' ')[0];
			}
			List<(string, Vector2)> found = new List<(string, Vector2)>();
			foreach (SpriteUV sprite in Nodes(Scene).OfType<SpriteUV>())
			{
				int w = (int)Math.Round(sprite.UV.S.X * width) + 1, h = (int)Math.Round(sprite.UV.S.Y * height) + 1;
				int x = (int)Math.Round(sprite.UV.T.X * width - 0.5f), y = (int)Math.Round((1.0f - sprite.UV.T.Y - sprite.UV.S.Y) * height);
				if (names.TryGetValue((x, y, w, h), out string name))
					found.Add((name, sprite.Position));
			}
			return found;
		}

		static IEnumerable<Node> Nodes(Node node)
		{
			return node.Children.SelectMany(c => new[] { c }.Concat(Nodes(c)));
		}

		/// <summary>
		/// The texts on the scene: glyphs of one font on one line, one glyph width apart.
		/// </summary>
		public static List<string> Texts()
		{
			List<string> texts = new List<string>();
			var glyphs = Sprites().Where(s => s.Name.Contains("_font_")).Select(s => (
				Font: s.Name.Substring(0, s.Name.LastIndexOf('_')),
				Char: (char)(32 + int.Parse(s.Name.Substring(s.Name.LastIndexOf('_') + 1))),
				s.Pos));
			foreach (var line in glyphs.GroupBy(g => (g.Font, Math.Round(g.Pos.Y, 2))))
			{
				float step = (line.Key.Font == "small_font" ? 8 : line.Key.Font == "med_font" ? 16 : 32) * MPSSettings.Instance.BasePixelSize;
				string text = "";
				float lastX = float.NaN;
				foreach (var g in line.OrderBy(g => g.Pos.X))
				{
					if (g.Pos.X - lastX > step * 1.5f)
					{
						texts.Add(text);
						text = "";
					}
					text += g.Char;
					lastX = g.Pos.X;
				}
				texts.Add(text);
			}
			return texts;
		}
	}
}
