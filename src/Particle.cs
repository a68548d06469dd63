/*
 * A short-lived decorative board entity that drifts at a constant velocity and cycles through its
 * particle sprites. Star types (0..6) animate through all seven star frames. Heart types (7 and
 * up) alternate between frames 7 and 8. It destroys itself once its lifetime reaches zero.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace MagicPlanetSnack
{
	public class Particle : BoardEnt
	{
		float m_time;
		float m_xVel;
		float m_yVel;

		float m_animTimer = 0.0f;
		float m_animSpeed = 10.0f;
		int m_currAnimFrame = 0;
		bool m_isHeart;
		
		public Particle(MPSGameData data, Scene scene, SpriteList spriteList, int particleType, float xVel, float yVel, float time) : base(data, ObjectType.DECO, scene, 3)
		{
			SetTexture(data.SpriteSheet, data.ParticleSprites[particleType], spriteList);
			m_xVel = xVel;
			m_yVel = yVel;
			m_time = time;
			
			// The particle type picks the animation family: types below 7 are stars, and the rest
			// are hearts.
			if (particleType < 7)
				m_isHeart = false;
			else
				m_isHeart = true;
			
		}
		
		public override bool Update(float timeStep)
		{
			// When the lifetime is used up, the entity is destroyed, and the base update still
			// runs for that frame.
			if (m_time <= 0)
			{
				DestroyBoardEnt();
				return base.Update(timeStep);
			}
			else if (m_time > 0)
			{
				// With a speed of 10, the timer reaches 1 about every 0.1 s, and then the frame
				// advances.
				m_animTimer += timeStep * m_animSpeed;
				if (m_animTimer >= 1.0f)
				{
					m_animTimer = 0.0f;
					m_currAnimFrame++;
					if (!m_isHeart) //animating a star
						SetTexture(m_data.ParticleSprites[m_currAnimFrame % 7], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
					else if (m_isHeart)
						SetTexture(m_data.ParticleSprites[(m_currAnimFrame % 2) + 7], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
				}

				m_time -= timeStep;
				// Moves by velocity times the frame's time step, so the speed is in world units
				// per second.
				Pos += new Vector2(m_xVel * timeStep, m_yVel * timeStep);
				return base.Update(timeStep);
			}
			else	
				return base.Update(timeStep);
		}
	}
}
