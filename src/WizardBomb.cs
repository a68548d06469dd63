/*
 * A wizard bomb stays fixed where it was created, waits one second, then sends four fragments
 * outward for half a second, destroying board tiles under each fragment. The constructor starts
 * the sound and the explosion sprite. Update runs the timers and, when the blast ends, removes the
 * fragments and then the bomb itself.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
	public class WizardBomb : BoardEnt
	{
		
		ExplosionSprite m_explosionSprite;
		BoardEnt[] m_explodyBits;
		Vector2 m_explosionPos;
		private bool m_exploded = false;
		private float m_explosionTimer = 1.0f;
		private float m_explosionLifeTime = 0.5f;
		private float m_checkTime = 0.05f;
		
		
		public WizardBomb(MPSGameData data, Vector2 pos)
			:base(data, ObjectType.WIZBOMB, Director.Instance.CurrentScene, 1)
		{
			m_explosionPos = pos;
			m_data = data;
			m_data.SoundManager.PlaySound(MPSSounds.WizardBomb);
			m_explosionSprite = new ExplosionSprite(
				data, 
				Director.Instance.CurrentScene, 
				m_data.WizBombTextures, 
				20.0f);
			
			m_explosionSprite.Pos = pos;
			
			m_explodyBits = new BoardEnt[4];
			for(int i = 0; i < 4; ++i)
			{
				m_explodyBits[i] = new BoardEnt(data, ObjectType.WIZBOMB, Director.Instance.CurrentScene, 1);
				m_explodyBits[i].Pos = pos;
			}
		}
		
		override public bool Update(float timeStep)
		{
			
			// Pins the bomb and its sprite to the spawn position on every frame.
			m_explosionSprite.Pos = Pos = m_explosionPos;
			
			m_explosionTimer -= timeStep;
			if(m_explosionTimer <= 0.0f)
			{
				// On the first exploding frame, the fragments are put back at the centre.
				if(!m_exploded)
				{
					for(int i = 0; i < 4; ++i)
					{
						m_explodyBits[i].Pos = m_explosionPos;
					}
				}
				m_exploded = true;
				m_explosionLifeTime -= timeStep;
				if(m_explosionLifeTime <= 0.0f)
				{
					for(int i = 0; i < 4; ++i)
					{
						m_explodyBits[i].DestroyBoardEnt();
					}
					DestroyBoardEnt();
				}
				else
				{
					// Per second, fragment 0 moves +6 in Y and fragment 1 moves -4 in Y. Fragments
					// 2 and 3 move 6 sideways in opposite directions, each with +2 in Y. Over 0.5
					// s, fragment 0 covers 3 units.
					m_explodyBits[0].Pos+= new Vector2(0.0f, timeStep*6.0f);
					m_explodyBits[1].Pos+= new Vector2(0.0f, -timeStep*4.0f);
					m_explodyBits[2].Pos+= new Vector2(timeStep*6.0f, timeStep*2.0f);
					m_explodyBits[3].Pos+= new Vector2(-timeStep*6.0f, timeStep*2.0f);
					
					// In debug mode 2, the fragments fly without breaking tiles.
					if(MPSSettings.Instance.DebugMode == 2)
						return false;
					
					// Tile checks are throttled. The counter starts at 0.05, and a check runs only
					// on the frame it drops below zero, after which it resets. Other frames return
					// false without calling base.Update.
					m_checkTime -= timeStep;
					if(m_checkTime < 0.0)
						m_checkTime = 0.05f;
					else return false;
					
					// Each fragment tests a 0.1 by 0.1 area at its position and destroys every
					// tile it finds there.
					System.Collections.Generic.List<BoardTile> boardTiles = m_data.CheckTileCollision(m_explodyBits[0].Pos, 0.1f, 0.1f);
					foreach(BoardTile tile in boardTiles)
					{
						tile.DestroyTile(false, false, true);
					}
					
					boardTiles = m_data.CheckTileCollision(m_explodyBits[1].Pos, 0.1f, 0.1f);
					foreach(BoardTile tile in boardTiles)
					{
						tile.DestroyTile(false, false, true);
					}
					
					boardTiles = m_data.CheckTileCollision(m_explodyBits[2].Pos, 0.1f, 0.1f);
					foreach(BoardTile tile in boardTiles)
					{
						tile.DestroyTile(false, false, true);
					}
					
					boardTiles = m_data.CheckTileCollision(m_explodyBits[3].Pos, 0.1f, 0.1f);
					foreach(BoardTile tile in boardTiles)
					{
						tile.DestroyTile(false, false, true);
					}
				}
			}
			
			return base.Update(timeStep);
		}
	}
	

}
