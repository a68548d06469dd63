/*
 * A game state that sets the camera view width, creates MPSGameData on Initialize, forwards each
 * update to it, and on Exit clears every scene child before exiting the game data.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;

namespace MagicPlanetSnack
{
	public class MPSState : IAppState
	{
		MPSGameData game;

		public void Initialize()
		{
			Director.Instance.CurrentScene.Camera2D.SetViewX (MPSSettings.Instance.CamXHorizontal, Vector2.Zero);

			game = new MPSGameData ();
		}

		public void Update(float timeStep)
		{
			// In vertical mode the game updates under the horizontal view width. The view is then
			// reset to the negated vertical width.
			if (MPSSettings.Instance.Vertical) {
				Director.Instance.CurrentScene.Camera2D.SetViewX (MPSSettings.Instance.CamXHorizontal, Vector2.Zero);

				game.Update (timeStep);

				Director.Instance.CurrentScene.Camera2D.SetViewX (-MPSSettings.Instance.CamXVertical, Vector2.Zero);
			} else
				game.Update (timeStep);
		}

		public void Exit()
		{
			Director.Instance.CurrentScene.RemoveAllChildren (true);
			game.Exit ();
		}
	}
}
