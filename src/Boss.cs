/*
 * Runs a boss enemy with two helpers and a flickering shield, driven once per frame by Update.
 * While NumEatMes is above zero, touching the boss or its shield calls Player.Splode. Once it
 * reaches zero, the shield is torn down and a touch destroys the boss and both helpers for points.
 * The count is only read here, so whoever assigns NumEatMes decides when the boss becomes edible.
 * BossHelperA and BossHelperB must be assigned before then, because the kill path uses both.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class Boss : BoardEnt
	{
		/// <summary>
		/// Created in the constructor and set to null when the boss loses protection; the null
		/// check in Update makes the teardown run once.
		/// </summary>
		private BoardEnt m_shield;
		private BossHelper m_bossHelperA;
		private BossHelper m_bossHelperB;
		
		public BossHelper BossHelperA
		{
			get { return m_bossHelperA; }
			set { m_bossHelperA = value; }
		}
		public BossHelper BossHelperB
		{
			get { return m_bossHelperB; }
			set { m_bossHelperB = value; }
		}
		
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 2.0f;
		
		private int m_currAnimFrame = 0;
		
		private int m_numEatMes = 0;
		public int NumEatMes
		{
			get { return m_numEatMes; }
			set { m_numEatMes = value; }
		}
		
		private float m_shieldAnimTimer = 0.0f;
		private float m_shieldAnimSpeed = 30.0f;
		
		private int m_shieldCurrAnimFrame = 0;
		
		private BossType m_bossType;
		public BossType BossType
		{
			get { return m_bossType; }
			set { m_bossType = value; }
		}
		
		public Boss(MPSGameData data, Scene scene)
			: base(data, ObjectType.BOSS, scene)
		{
			m_shield = new BoardEnt(data, ObjectType.BOSSSHIELD, scene);
		}
		
		public override bool Update(float timeStep)
		{
			m_animTimer += m_animSpeed * timeStep;
			
			if (m_animTimer > 1.0f)
			{
				m_animTimer = 0.0f;
				m_currAnimFrame++;
				
				// Each boss type owns two consecutive textures, so type 2 alternates between
				// indices 4 and 5; with m_animSpeed 2 the frame flips about every half second.
				SetTexture(m_data.BossTextures[(int)m_bossType * 2 + m_currAnimFrame % 2], Director.Instance.CurrentScene);
			}

			// The player is probed half a unit above its position, the same point used for the
			// shield test below.
			if (CheckPixelCollision(m_data.Player.Pos + new Vector2(0.0f, 0.5f)))
			{
				if (m_numEatMes <= 0)
				{
					m_data.SoundManager.PlaySound(MPSSounds.WizardEat, 0.25f, false);
					m_data.DropWizBombs = false;
					
					DestroyBoardEnt();
					for (int i = 0; i < 4; i++)
					{
						ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.OrbGetTextures, 30.0f, 0.0f);
						// Spread grows with i: the first explosion sits exactly on the boss, the
						// fourth lands up to 0.75 units away on each axis.
						explosion.Pos = Pos + new Vector2(((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f),
						                                  ((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f));
					}
					m_bossHelperA.DestroyBoardEnt();
					for (int i = 0; i < 4; i++)
					{
						ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.OrbGetTextures, 30.0f, 0.0f);
						explosion.Pos = m_bossHelperA.Pos + new Vector2(((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f),
						                                  ((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f));
					}
					m_bossHelperB.DestroyBoardEnt();
					for (int i = 0; i < 4; i++)
					{
						ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.OrbGetTextures, 30.0f, 0.0f);
						explosion.Pos = m_bossHelperB.Pos + new Vector2(((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f),
						                                  ((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f));
					}
					// Each helper is worth 15000 and the boss 30000, so one kill adds 60000, each
					// amount shown at the matching position.
					TextBoardEnt text = new TextBoardEnt("15000", FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
					text.Pos = m_bossHelperA.Pos;
					text.SetDisplayTime(0.5f);
					m_data.Score += 15000;
					text = new TextBoardEnt("15000", FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
					text.Pos = m_bossHelperB.Pos;
					text.SetDisplayTime(0.5f);
					m_data.Score += 15000;
					text = new TextBoardEnt("30000", FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
					text.Pos = Pos;
					text.SetDisplayTime(0.5f);
					m_data.Score += 30000;
				}
				else
				{
					m_data.Player.Splode();
				}
			}
			
			if (m_shield != null)
			{
				// Checked every frame while the shield exists, so teardown happens on the first
				// frame after the count drops to zero, with or without contact.
				if (m_numEatMes <= 0)
				{
					m_data.SoundManager.PlaySound(MPSSounds.WizardDeact);
					m_shield.DestroyBoardEnt();
					m_shield = null;
					for (int i = 0; i < 8; i++)
					{
						ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.DarkSplodeTextures, 30.0f, i * 0.1f);
						// Eight dark explosions scatter up to 2.5 units from the boss on each
						// axis.
						explosion.Pos = Pos + new Vector2(((float)m_data.Rand.NextDouble() - 0.5f) * 5.0f,
						                                  ((float)m_data.Rand.NextDouble() - 0.5f) * 5.0f);
					}
				}
				else
				{
				m_shield.Pos = Pos;
				m_shieldAnimTimer += m_shieldAnimSpeed * timeStep;
				
				if (m_shield.CheckPixelCollision(m_data.Player.Pos + new Vector2(0.0f, 0.5f)))
				{
					m_data.Player.Splode();
				}
				
				if (m_shieldAnimTimer > 1.0f)
				{
					m_shieldAnimTimer = 0.0f;
					m_shieldCurrAnimFrame++;
					// Odd frames blank the shield and even frames step through ShieldTextures, so
					// frame 2 shows index 1 and frame 4 index 2, wrapping at the array length; at
					// speed 30 it changes about every thirtieth of a second.
					if (m_shieldCurrAnimFrame % 2 == 1)
						m_shield.SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene);
					else
						m_shield.SetTexture(m_data.ShieldTextures[(m_shieldCurrAnimFrame / 2) % m_data.ShieldTextures.GetLength(0)], Director.Instance.CurrentScene);
				}
				}
			}
			
			return base.Update(timeStep);
		}
	}
}
