// Stand-in for the handheld SDK's input: the gamepad and touch screen are the process's standard
// input, one line a frame. A line names the buttons held (Left Up Right Down Square Cross Circle
// Triangle L R Start), optionally "Touch x y" (screen pixels, top-left origin) and "Stick x y"
// (left stick, -1 to 1, y down). An empty line holds nothing; the end of input closes the app.
using System;
using System.Globalization;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		internal static GamePadButtons s_held;
		internal static GamePadButtons s_heldBefore;
		internal static bool s_touching;
		internal static bool s_touchingBefore;
		internal static Vector2 s_touchPixel;
		internal static Vector2 s_stick;

		/// <summary>
		/// Reads one frame of input. At the end of input the process exits with 0, as the device
		/// does when the app is closed.
		/// </summary>
		public static void CheckEvents()
		{
			string line = Console.In.ReadLine();
			if (line == null)
				global::System.Environment.Exit(0);

			s_heldBefore = s_held;
			s_touchingBefore = s_touching;
			s_held = 0;
			s_touching = false;
			s_stick = Vector2.Zero;

			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < words.Length; i++)
			{
				if (words[i] == "Touch" || words[i] == "Stick")
				{
					Vector2 value = new Vector2(float.Parse(words[i + 1], CultureInfo.InvariantCulture),
						float.Parse(words[i + 2], CultureInfo.InvariantCulture));
					if (words[i] == "Touch")
					{
						s_touching = true;
						s_touchPixel = value;
					}
					else
						s_stick = value;
					i += 2;
				}
				else
					s_held |= Enum.Parse<GamePadButtons>(words[i]);
			}
		}
	}
}

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1,
		Up = 2,
		Right = 4,
		Down = 8,
		Square = 16,
		Cross = 32,
		Circle = 64,
		Triangle = 128,
		L = 256,
		R = 512,
		Start = 1024
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public static class Input2
	{
		public struct ButtonState
		{
			public bool Press;
			public bool Down;
		}

		/// <summary>
		/// Press is held on this frame but not on the one before; Down is held.
		/// </summary>
		public class GamePad
		{
			static GamePad s_pad = new GamePad();

			public static GamePad GetData(int index)
			{
				return s_pad;
			}

			static ButtonState Button(GamePadButtons button)
			{
				bool down = (SystemEvents.s_held & button) != 0;
				return new ButtonState { Down = down, Press = down && (SystemEvents.s_heldBefore & button) == 0 };
			}

			public ButtonState Left { get { return Button(GamePadButtons.Left); } }
			public ButtonState Up { get { return Button(GamePadButtons.Up); } }
			public ButtonState Right { get { return Button(GamePadButtons.Right); } }
			public ButtonState Down { get { return Button(GamePadButtons.Down); } }
			public ButtonState Square { get { return Button(GamePadButtons.Square); } }
			public ButtonState Cross { get { return Button(GamePadButtons.Cross); } }
			public ButtonState Circle { get { return Button(GamePadButtons.Circle); } }
			public ButtonState Triangle { get { return Button(GamePadButtons.Triangle); } }
			public ButtonState L { get { return Button(GamePadButtons.L); } }
			public ButtonState R { get { return Button(GamePadButtons.R); } }
			public ButtonState Start { get { return Button(GamePadButtons.Start); } }
			public Vector2 AnalogLeft { get { return SystemEvents.s_stick; } }
		}

		public class Touch
		{
			public bool Press { get { return SystemEvents.s_touching && !SystemEvents.s_touchingBefore; } }
		}

		public static GamePad GamePad0 { get { return GamePad.GetData(0); } }
		public static Touch Touch00 { get; } = new Touch();
	}
}
