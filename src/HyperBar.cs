/*
 * Draws the hyper meter from the player's HyperCount on each call. The meter is blank at 0 and
 * shows one still frame for each level from 1 to 5. Levels 6 to 9 each loop eight frames, and
 * level 10 loops six. Update is a plain method, not an override, so it runs only when called
 * explicitly.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
	public class HyperBar : Entity
	{
		MPSGameData m_data;
		private int m_currFrame = 0;
		private float m_animTimer = 0.0f;
		private float m_animSpeed = 30.0f;

		public HyperBar (MPSGameData data, Scene scene, int layer) : base(MPSAssets.Instance.SpriteSheetTexture, null, 1.0f, 1.0f, scene, layer)
		{
			m_data = data;
		}

		public void Update(float timeStep)
		{
			if(m_data.Player.HyperCount == 0)
				SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			else if(m_data.Player.HyperCount < 6)
				SetTexture(m_data.HyperTextures[(m_data.Player.HyperCount - 1)%5], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			else if(m_data.Player.HyperCount < 10)
			{
				m_animTimer += m_animSpeed * timeStep;
				if(m_animTimer > 1.0f)
				{
					m_animTimer = 0.0f;
					m_currFrame++;
					m_currFrame%=8;
				}
				// Each animated level has a block of 8 textures after the first five. Level 6 uses
				// 5–12 and level 9 uses 29–36.
				int texIndex = (m_data.Player.HyperCount - 6)*8 + 5 + m_currFrame;
				SetTexture(m_data.HyperTextures[texIndex], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			}
			else 
			{
				m_animTimer += m_animSpeed * timeStep;
				if(m_animTimer > 1.0f)
				{
					m_animTimer = 0.0f;
					m_currFrame++;
				}
				// m_currFrame is shared with the 8-frame branch and may still be 6 or 7 on arrival
				// here. It is therefore wrapped before use rather than only on advance. At level
				// 10, this gives textures 37–42.
				m_currFrame%=6;
				int texIndex = (m_data.Player.HyperCount - 6)*8 + 5 + m_currFrame;
				SetTexture(m_data.HyperTextures[texIndex], Director.Instance.CurrentScene, 2048.0f, 2048.0f);
			}
		}
	}
}
