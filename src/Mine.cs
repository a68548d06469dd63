/*
 * Drives a mine that sits idle until it falls below Y 5. It then steps half a tile toward the
 * player's column every half second. It bursts when the player comes within 2 units, or when it
 * overlaps a DAMAGE entity, which it also destroys. A burst fires four bullets along the axes and
 * removes the mine.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class Mine : BoardEnt
	{
		private int xDir = -1;

		private float m_animTimer = 0.0f;
		private float m_animSpeed = 2.0f;
		
		private int m_currentFrame = 0;

		private float m_moveTimer = 0.0f;
		private float m_distToMove = 0.0f;
		
		private float m_speed = 5.0f;
		private float m_moveIntervals = 0.5f;
		
		private float m_activationHeight = 5.0f;
		
		private float m_triggerRadius = 2.0f;
		
		private bool m_activated = false;
		
		private float m_bulletSpeed = 6.0f;
		
		public Mine(MPSGameData data, Scene scene)
			: base(data, ObjectType.SATELLITE, scene)
		{
			SetTexture(m_data.MineTextures[m_currentFrame], Director.Instance.CurrentScene);
			m_type = ObjectType.DAMAGE;
		}
		
		public override bool Update(float timeStep)
		{
			// Activation is one-way, so a mine that later rises above this height keeps hunting.
			if (!m_activated && Pos.Y < m_activationHeight)
			{
				m_activated = true;
			}
			
			m_animTimer += m_animSpeed * timeStep;
			if (m_animTimer >= 1.0f)
			{
				m_animTimer = 0.0f;
				m_currentFrame++;
				m_currentFrame %= m_data.MineTextures.GetLength(0);
				SetTexture(m_data.MineTextures[m_currentFrame], Director.Instance.CurrentScene);
			}
			
			if (m_activated)
			{
				float moveAmt = timeStep * m_speed;
				// Clamping against m_distToMove makes each interval's travel total exactly the
				// half tile set below, never more.
				m_distToMove -= moveAmt;
				if (m_distToMove <= 0.0f)
				{
					moveAmt += m_distToMove;
					m_distToMove = 0.0f;
				}
				
				Pos += new Vector2(moveAmt * xDir, 0.0f);
				
				m_moveTimer -= timeStep;
				if (m_moveTimer <= 0.0f)
				{
					m_moveTimer = m_moveIntervals;
					m_distToMove = m_data.TileWidth / 2.0f;
					// The second check runs after the first and wins when both hold; a mine level
					// with the player and inside the board keeps its previous direction.
					if (Pos.X > m_data.TileWidth * (m_data.Columns / 2 - 0.5f) || Pos.X > m_data.Player.Pos.X)
					{
						xDir = -1;
					}
					if (Pos.X < m_data.TileWidth * -(m_data.Columns / 2 - 0.5f) || Pos.X < m_data.Player.Pos.X)
					{
						xDir = 1;
					}
				}
			}
			
			// Squared distances avoid a square root: a player 1.5 units away gives 2.25, under the
			// 4 from a radius of 2.
			if ((Pos - m_data.Player.Pos).LengthSquared() < m_triggerRadius * m_triggerRadius)
			{
				Burst();
			}
			
			BoardEnt coll = m_data.CheckEntCollision(this, Pos);
			if (coll != null && coll.Type == ObjectType.DAMAGE)
			{
				Burst();
				coll.DestroyBoardEnt();
			}
			
			return base.Update(timeStep);
		}
		
		private void Burst()
		{	
			m_data.SoundManager.PlaySound(MPSSounds.ExplodeMid);
			new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(0.0f, -1.0f), m_bulletSpeed);
			new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(-1.0f, 0.0f), m_bulletSpeed);
			new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(1.0f, 0.0f), m_bulletSpeed);
			new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(0.0f, 1.0f), m_bulletSpeed);
			ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.DarkSplodeTextures, 30.0f, 0.0f);
			explosion.Pos = Pos;
			DestroyBoardEnt();
		}
	}
}
