/*
 * Boots the 2D director with an empty scene, queues the splash state, then loops forever: pump
 * system events, refresh controller data, advance the director and application manager, and render
 * a cleared frame. m_lastTime holds the previous director time, so each update receives the time
 * passed since the last frame.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class AppMain
	{
		public static ApplicationManager appMgr = new ApplicationManager();
		private static double m_lastTime;

		public static void Main (string[] args)
		{
			Director.Initialize(500u, 400u, null);

			Scene scene = new Scene ();

			Director.Instance.RunWithScene (scene, true);

			Director.Instance.Update();

			// ChangeState only queues the splash state; its Initialize runs inside the first
			// appMgr.Update call in the loop.
			appMgr.ChangeState( new MPSSplashScreen() );

			m_lastTime = Director.Instance.DirectorTime;

			while (true) {
				SystemEvents.CheckEvents ();

				ControllerData.Instance.Update();

				Update ();

				Render ();
			}
		}

		public static void Initialize()
		{

		}

		public static void Update ()
		{
			Director.Instance.Update();

			// The step is the difference between director times. For example, times 10.500 and
			// 10.516 give a step of 0.016.
			appMgr.Update((float)(Director.Instance.DirectorTime - m_lastTime));
			m_lastTime = Director.Instance.DirectorTime;
		}

		public static void Render ()
		{
			// Clear the screen
			Director.Instance.GL.Context.SetClearColor (0.0f, 0.0f, 0.0f, 0.0f);
			Director.Instance.GL.Context.Clear ();

			Director.Instance.Render();

			// Present the screen
			Director.Instance.GL.Context.SwapBuffers();

			Director.Instance.PostSwap();
		}
	}
}
