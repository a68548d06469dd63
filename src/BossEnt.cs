/*
 * Two animated board pieces for the boss stage. The first is a pickup tile: it counts itself on
 * its Boss, and when the player touches it, it removes itself, adds 500 to the score, spawns a
 * short-lived score label and an explosion, and plays a sound. The second is an explosion that can
 * wait out a delay, plays its frame array once, then destroys itself. Both advance frames with a
 * timer that adds speed × timeStep and resets to zero once it reaches 1, so speed is roughly
 * frames per second.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D.Collision;

namespace MagicPlanetSnack
{
	public class EatMeTile : BoardEnt
	{
		private Boss m_boss;
		private float m_animTimer = 0.0f;
		float m_animSpeed = 30.0f;
		int m_currentFrame = 0;

		public EatMeTile(MPSGameData data, Scene scene, Boss boss) : base(data, ObjectType.BACKGROUNDTILE, scene, 1)
		{
			m_boss = boss;
			// Each tile adds one to NumEatMes when created and takes one away when eaten in
			// Update.
			m_boss.NumEatMes += 1;
			SetTexture(m_data.EatMeTextures[m_currentFrame], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
		}

		public override bool Update (float timeStep)
		{
			// With speed 30 and a 1/60 s step, each step adds 0.5, so the frame changes every
			// second update.
			m_animTimer += m_animSpeed * timeStep;
			if(m_animTimer >= 1.0f)
			{
				m_animTimer = 0.0f;
				m_currentFrame++;
				// Wrapping by the texture array's length loops the animation indefinitely.
				m_currentFrame%=m_data.EatMeTextures.GetLength(0);
				SetTexture(m_data.EatMeTextures[m_currentFrame], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			}

			// The collision is tested half a unit above the player's position.
			if(CheckCollision(m_data.Player.Pos + new Vector2(0.0f, 0.5f)))
			{
				m_boss.NumEatMes -= 1;
				TextBoardEnt score = new TextBoardEnt("500", FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
				score.SetDisplayTime(1.0f);
				score.Pos = Pos;
				m_data.Score += 500;

				DestroyBoardEnt();
				
				ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.OrbGetTextures, 30.0f);
				explosion.Pos = Pos;
				
				m_data.SoundManager.PlaySound(MPSSounds.TV, 0.15f);
			}
			
			return base.Update (timeStep);
		}
	}

	public class ExplosionSprite : BoardEnt
	{
		SpriteData[] m_frames;
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 2.0f;
		private int m_currAnimFrame = 0;
		private float m_delay = 0.0f;
		private int m_numFrames = 0;

		public ExplosionSprite(MPSGameData data, Scene scene, SpriteData[] frames, float animSpeed, float delay = 0.0f) : base(data, ObjectType.BOSS, scene, 3)
		{
			SetTexture(data.SpriteSheet, frames[0], scene);
			m_animSpeed = animSpeed;
			m_frames = frames;
			m_numFrames = frames.GetLength(0);
			m_delay = delay;
		}

		public override bool Update (float timeStep)
		{
			// While the delay is positive, frame 0 stays on screen. Any overshoot below zero is
			// not carried into the animation timer.
			if(m_delay > 0.0f)
			{
				m_delay -= timeStep;
				return base.Update (timeStep);
			}
			m_animTimer += m_animSpeed * timeStep;
			// This uses a strict >, unlike the >= in EatMeTile, so a timer that lands exactly on 1
			// waits one more step.
			if(m_animTimer > 1.0f)
			{
				m_animTimer = 0.0f;
				m_currAnimFrame++;
				// Frame 0 is set by the constructor, so the first advance shows frame 1.
				if(m_currAnimFrame >= m_numFrames)
					DestroyBoardEnt();
				else SetTexture(m_frames[m_currAnimFrame], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			}

			return base.Update (timeStep);
		}
	}
}
