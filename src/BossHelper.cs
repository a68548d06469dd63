/*
 * A boss minion that alternates between the two textures of its type and fires one bullet per
 * reload interval. The shots follow a repeating sweep: down-left, straight down, then down-right.
 * The first shot comes after one second, because the shoot timer starts at 1.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D.Collision;

namespace MagicPlanetSnack
{
	public class BossHelper : BoardEnt
	{
		private BossHelperType m_bossHelperType;
		/// <summary>
		/// The constructor sets no texture. The type only shows once the first animation step
		/// passes, just over half a second in at speed 2.
		/// </summary>
		public BossHelperType BossHelperType{
			get{ return m_bossHelperType; } set{ m_bossHelperType = value; }
		}
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 2.0f;
		private int m_currAnimFrame = 0;

		private float m_shootTimer = 1.0f;
		private float m_reloadTime = 1.0f;
		private int m_currShot = 0;

		public BossHelper (MPSGameData data, Scene scene) : base(data, ObjectType.BOSSHELPER, scene, 1)
		{
		}

		public override bool Update (float timeStep)
		{
			m_animTimer += m_animSpeed * timeStep;
			if(m_animTimer > 1.0f)
			{
				m_animTimer = 0.0f;
				m_currAnimFrame++;
				// Each type owns two consecutive textures. For example, type 3 at frame 5 uses
				// index 3*2 + 5%2 = 7.
				SetTexture(m_data.BossHelperTextures[(int)m_bossHelperType*2 + m_currAnimFrame%2], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			}

			m_shootTimer -= timeStep;
			if(m_shootTimer <= 0.0f)
			{
				m_data.SoundManager.PlaySound(MPSSounds.FamiliarShot, 0.15f);
				// m_currShot cycles 0 → 1 → 2 → 0, picking the x direction −1, 0, then +1.
				if(m_currShot == 0)
				{
					new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(-1.0f, -1.0f), 6);
					m_currShot++;
				}
				else if(m_currShot == 1)
				{
					new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(0.0f, -1.0f), 6);
					m_currShot++;
				}
				else if(m_currShot == 2)
				{
					new Bullet(m_data, Director.Instance.CurrentScene, Pos, new Vector2(1.0f, -1.0f), 6);
					m_currShot = 0;
				}
				// The timer is reset rather than topped up, so any overshoot past zero is dropped.
				m_shootTimer = m_reloadTime;
			}

			return base.Update (timeStep);
		}
	}
}
