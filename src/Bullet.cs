/*
 * Moves a projectile in a straight line at constant velocity, alternating between two
 * BulletTextures. It is removed when it leaves m_data.Border or enters a TILE_SURF_REV tile.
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
	public class Bullet : BoardEnt
	{
		private Vector2 m_vel;
		
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 60.0f;
		
		private int m_currentFrame = 0;
		
		public Bullet(MPSGameData data, Scene scene, Vector2 position, Vector2 dir, float speed)
			: base(data, ObjectType.SATELLITE, scene)
		{
			SetTexture(m_data.BulletTextures[m_currentFrame % 2], Director.Instance.CurrentScene);
			// Normalizing first makes speed the exact units per second, whatever the length of
			// dir.
			m_vel = dir.Normalize() * speed;
			Pos = position;
			// Built through the SATELLITE constructor path but retyped as DAMAGE, the type that
			// sets off a Mine on contact.
			m_type = ObjectType.DAMAGE;
		}
		
		public override bool Update(float timeStep)
		{
			m_animTimer += timeStep * m_animSpeed;
			
			Pos += m_vel * timeStep;
			
			if (m_animTimer > 1.0f)
			{
				m_animTimer = 0.0f;
				m_currentFrame++;
				SetTexture(m_data.BulletTextures[m_currentFrame % 2], Director.Instance.CurrentScene);
			}
			
			if (Pos.X < m_data.Border.X || Pos.X > m_data.Border.X + m_data.Border.Width ||
			    Pos.Y < m_data.Border.Y || Pos.Y > m_data.Border.Y + m_data.Border.Height)
			{
				DestroyBoardEnt();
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
