/*
 * Drives a satellite enemy that activates once below Y 7. It then steps toward the player's column
 * one tile per interval and moves vertically by m_data.HeartBeatTimer * m_data.TileSpeed. It
 * periodically fires a volley of two sideways bullets plus a dropped Mine. It is destroyed on
 * reaching a TILE_SURF_REV tile.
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
	public class Satellite : BoardEnt
	{
		private int xDir = -1;

		private int m_shootTimer = 0;
		private int m_shootDelay = 3;

		private float m_speed = 3.0f;
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 60.0f;
		private float m_moveTimer = 0.0f;
		private float m_distToMove = 0.0f;
		private float m_moveIntervals = 0.5f;
		
		private int m_currAnimFrame = 0;
		private int m_currAnim = 0;
		
		private bool m_activated = false;
		
		private float m_activationHeight = 7.0f;
		
		public Satellite(MPSGameData data, Scene scene)
			: base(data, ObjectType.SATELLITE, scene)
		{
			SetTexture(m_data.SatelliteTextures[0], Director.Instance.CurrentScene);
		}
		
		public override bool Update(float timeStep)
		{
			if (!m_activated && Pos.Y < m_activationHeight)
			{
				m_activated = true;
			}
			if (m_activated)
			{
				// The timer starts at 0, so the first volley fires on the activation frame.
				if (m_shootTimer == 0)
				{
					//fire three shots!
					m_data.SoundManager.PlaySound(MPSSounds.FamiliarShot);
					m_data.SoundManager.PlaySound(MPSSounds.ExplodeBass);
					Mine mine = new Mine(m_data, Director.Instance.CurrentScene);
					new Bullet(m_data, Director.Instance.CurrentScene, Pos + new Vector2(-1.0f, 0.0f), new Vector2(-1.0f, 0.0f), 6.0f);
					new Bullet(m_data, Director.Instance.CurrentScene, Pos + new Vector2(1.0f, 0.0f), new Vector2(1.0f, 0.0f), 6.0f);
					mine.Pos = Pos;
					m_shootTimer = m_shootDelay;
				}
				
				float moveAmt = timeStep * m_speed;
				m_distToMove -= moveAmt;
				// Clamps the step so travel per interval never exceeds the one tile width set
				// below.
				if (m_distToMove <= 0.0f)
				{
					moveAmt += m_distToMove;
					m_distToMove = 0.0f;
				}
				
				Pos += new Vector2(moveAmt * xDir, m_data.HeartBeatTimer * m_data.TileSpeed * timeStep);
				
				m_moveTimer -= timeStep;
				if (m_moveTimer <= 0.0f)
				{
					// Counted in move intervals, not seconds: with m_shootDelay 3 and 0.5-second
					// intervals, later volleys come roughly 1.5 seconds apart.
					m_shootTimer--;
					m_moveTimer = m_moveIntervals;
					m_distToMove = m_data.TileWidth;
					if (Pos.X > m_data.TileWidth * (m_data.Columns / 2 - 0.5f) || Pos.X > m_data.Player.Pos.X)
					{
						xDir = -1;
						m_currAnim = 2;
					}
					// Checked after the left test, so it wins when both hold.
					if (Pos.X < m_data.TileWidth * -(m_data.Columns / 2 - 0.5f) || Pos.X < m_data.Player.Pos.X)
					{
						xDir = 1;
						m_currAnim = 4;
					}
				}
				
				m_animTimer += m_animSpeed * timeStep;
				if (m_animTimer > 1.0f)
				{
					m_animTimer = 0.0f;
					m_currAnimFrame++;
					
					// m_currAnim picks a texture pair: 0 and 1 before any direction is chosen, 2
					// and 3 moving left, 4 and 5 moving right.
					SetTexture(m_data.SatelliteTextures[m_currAnim + m_currAnimFrame % 2], Director.Instance.CurrentScene);
				}
			}
			
			BoardTile coll = m_data.CheckTileCollision(Pos);
			if (coll != null && coll.Type == TileType.TILE_SURF_REV)
			{
				DestroyBoardEnt();
				return false;
			}
			
			return base.Update(timeStep);
		}
	}
}
