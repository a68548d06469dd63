/*
 * Contract every app state implements: setup, a per-frame Update taking a time step, and teardown.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

using Sce.PlayStation.HighLevel.GameEngine2D;

using Sce.PlayStation.Core.Graphics;

namespace MagicPlanetSnack
{
public interface IAppState
	{
		void Initialize();
		void Update (float timeStep);
		void Exit();
	}
}
