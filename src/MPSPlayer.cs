/*
 * Moves the player each frame from Update. Left and right input shift a target column, and the
 * worm slides toward that column's centre at m_playerSpeed; up and down move it directly once the
 * respawn lock expires. Position is then clamped to the board, invincibility effects count down,
 * and the sprite frame advances. Splode respawns the worm at the bottom with three seconds of
 * invincibility and one life fewer, and sets GameOver at zero lives, after which Update does
 * nothing.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	/// <summary>
	/// The player's worm. It steps between tile columns, gathers orbs toward snack mode, and
	/// respawns with a short invincible spell after each hit.
	/// </summary>
	public class MPSPlayer : Entity
	{
		private MPSGameData m_data;
		
		private int m_targetTile;
		private float m_targetX;

		private float m_playerAnimTimer = 0.0f;
		private float m_playerAnimTime = 0.5f;
		private SpriteData[] m_currentAnimation;
		private int m_currPlayerImage = 0;
		
		private float m_playerSpeed = 7.0f;
		
		/// <summary>
		/// Starts at 2 so the first spawn gets the same two-second lock on vertical input as a
		/// respawn.
		/// </summary>
		private float m_respawnTimer = 2.0f;
		
		private int xDir = -1;
		
		private int m_hyperCount = 0;
		public int HyperCount
		{
			get { return m_hyperCount; }
			// Every assignment plays the orb sound, and every assignment of 10 or more triggers
			// snack mode and seven seconds of invincibility, the MakeInvincible default.
			set
			{
				m_hyperCount = value;
				
				m_data.SoundManager.PlaySound(MPSSounds.PlayerOrb, 0.15f, true, true);
				
				if (m_hyperCount >= 10)
				{
					m_data.TriggerSnackMode();
					MakeInvincible();
				}
			}
		}
		
		private bool m_isInvincible = false;
		private float m_invincibilityTimer = 0.0f;
		private BoardEnt m_invincibilitySprite = null;
		private int m_invincibilitySpriteFrame = 0;
		private float m_invincibilitySpriteAnimTimer = 0.0f;
		private float m_invincibilitySpriteAnimSpeed = 30.0f;
		private float m_particleTimer = 0.1f;
		
		public MPSPlayer(Scene scene, int layer, MPSGameData data)
			: base(null, null, 1.0f, 1.0f, scene, layer)
		{
			m_data = data;
			Pos = new Vector2(0.0f, m_data.BottomY);
			m_targetTile = m_data.Rows / 2;
			
			MakeInvincible(3.0f);
			
			SetTexture(data.SpriteSheet, m_spriteData, scene);
			
			m_currentAnimation = m_data.PlayerTextures;
		}
		
		public void Update(float timeStep)
		{
			if (m_data.GameOver) return;
			
			if (ControllerData.Instance.LeftKeyDown) //left arrow
			{
				// Only step to the next tile once the worm has reached or passed the current
				// target, so a held key moves one tile at a time instead of racing ahead.
				if (m_targetX >= Pos.X) m_targetTile--;
				xDir = -1;
				m_currentAnimation = m_data.PlayerTexturesLeft;
				m_playerAnimTime = 0.1f;
				RefreshAnimation();
			}
			else if (ControllerData.Instance.RightKeyDown) //right arrow
			{
				if (m_targetX <= Pos.X) m_targetTile++;
				xDir = 1;
				m_currentAnimation = m_data.PlayerTexturesRight;
				m_playerAnimTime = 0.1f;
				RefreshAnimation();
			}
			else
			{
				xDir = 0;
				m_currentAnimation = m_data.PlayerTextures;
				m_playerAnimTime = 0.5f;
			}
			
			// Exact comparison works because the countdown below snaps the timer to exactly zero.
			if (m_respawnTimer == 0.0f)
			{
				if (ControllerData.Instance.UpKeyDown) //up arrow
				{
					Pos += new Vector2(0.0f, timeStep * m_playerSpeed);
				}
				if (ControllerData.Instance.DownKeyDown) //down arrow
				{
					Pos += new Vector2(0.0f, -timeStep * m_playerSpeed);
				}
			}

			// Centres the target in its column relative to the board middle: with Rows 9 and the
			// starting tile 4, (4.5 - 4.5) * TileWidth puts the target at 0.
			m_targetX = (m_targetTile + 0.5f) * m_data.TileWidth - m_data.Rows / 2.0f * m_data.TileWidth;
			
			float xMove = m_targetX - Pos.X;
			// Direction comes from the remaining distance, not the key held, so the worm keeps
			// sliding after release until it reaches the target.
			xDir = FMath.Sign(xMove);
			float xMoveAmt = m_playerSpeed * timeStep * xDir;
			
			// Clamp the last step so the worm lands on the target instead of overshooting and
			// jittering back and forth.
			if (FMath.Abs(xMove) < FMath.Abs(xMoveAmt))
				xMoveAmt = xMove;
			
			Pos += new Vector2(xMoveAmt, 0.0f);
			
			// During the lock the worm also rises 2 units per second, about 4 units over a full
			// two-second lock.
			if (m_respawnTimer != 0.0f)
			{
				m_respawnTimer -= timeStep;
				if (m_respawnTimer <= 0.0f)
					m_respawnTimer = 0.0f;
				//bounce player back up when respawning
				Pos += new Vector2(0.0f, timeStep * 2.0f);
			}
			
			// Columns / 2 is integer division: with Columns 9 it is 4, so X stays within 3.5 tiles
			// of centre.
			if (Pos.X > m_data.TileWidth * (m_data.Columns / 2 - 0.5f))
				Pos = new Vector2(m_data.TileWidth * (m_data.Columns / 2 - 0.5f), Pos.Y);
			else if (Pos.X < m_data.TileWidth * -(m_data.Columns / 2 - 0.5f))
				Pos = new Vector2(m_data.TileWidth * -(m_data.Columns / 2 - 0.5f), Pos.Y);
			
			// Vertical range stops 4 tiles short of half the row count, so with Rows 20 Y stays
			// within 6 tiles of centre.
			if (Pos.Y > m_data.TileHeight * (m_data.Rows / 2 - 4))
				Pos = new Vector2(Pos.X, m_data.TileHeight * (m_data.Rows / 2 - 4));
			else if (Pos.Y < m_data.TileHeight * -(m_data.Rows / 2 - 4))
				Pos = new Vector2(Pos.X, m_data.TileHeight * -(m_data.Rows / 2 - 4));
			
			if (m_isInvincible) //sparkle sparkle
			{
				m_particleTimer -= timeStep;
				if (m_particleTimer <= 0.0f)
				{
					Entity part = new Particle(m_data, Director.Instance.CurrentScene, m_data.SpriteList,
				                             m_data.Rand.Next() % m_data.ParticleSprites.Length,
				                             ((float)m_data.Rand.NextDouble()) * 10.0f - 5.0f,
				                             ((float)m_data.Rand.NextDouble()) * 5.0f - 2.5f,
					                         0.25f);
					part.Pos = new Vector2(Pos.X + (float)m_data.Rand.NextDouble() - 0.5f, Pos.Y - (float)m_data.Rand.NextDouble());
					m_particleTimer = 0.01f;
				}
				
				m_currentAnimation = m_data.PlayerTexturesInvincible;
				m_playerAnimTime = 0.2f;
				
				if (!m_data.SnackMode) m_data.SoundManager.PlaySound(MPSSounds.Invincible, 0.15f);
				
				// The aura follows the worm; it is created in MakeInvincible, so it exists
				// whenever m_isInvincible is true.
				m_invincibilitySprite.Pos = Pos;
				m_invincibilitySpriteAnimTimer += timeStep * m_invincibilitySpriteAnimSpeed;
				if (m_invincibilitySpriteAnimTimer >= 1.0f)
				{
					m_invincibilitySpriteAnimTimer = 0.0f;
					m_invincibilitySpriteFrame++;
					m_invincibilitySprite.SetTexture(
						m_data.InvincibilityTextures[m_invincibilitySpriteFrame % m_data.InvincibilityTextures.GetLength(0)],
						Director.Instance.CurrentScene);
				}
				
				m_invincibilityTimer -= timeStep;
				if (m_invincibilityTimer <= 0.0f)
				{
					m_invincibilitySprite.DestroyBoardEnt();
					m_isInvincible = false;
				}
			}
			
			// Counts down and advances one frame per expiry, so m_playerAnimTime is seconds per
			// frame.
			m_playerAnimTimer -= timeStep;
			if (m_playerAnimTimer <= 0.0f)
			{
				m_playerAnimTimer = m_playerAnimTime;
				m_currPlayerImage++;
			}
			
			RefreshAnimation();
		}
		
		public void Splode(bool ignoreInvincibility = false)
		{
			// A hit while invincible is ignored unless forced, but the lives check below still
			// runs.
			if (!m_isInvincible || ignoreInvincibility)
			{
				m_data.SoundManager.PlaySound(MPSSounds.ExplodeMid);
				
				for (int i = 0; i < 12; i++)
				{
					ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SplodeTextures, 30.0f, i * 0.1f);
					// Offsets widen with i, from exactly 0.5 above the worm for i 0 to up to 2.75
					// units each way for i 11.
					explosion.Pos = Pos + new Vector2(((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f),
					                                  ((float)m_data.Rand.NextDouble() - 0.5f) * 2.0f * (i * 0.25f) + 0.5f);
				}
				
				Pos = new Vector2(0.0f, m_data.BottomY);
				m_respawnTimer = 2.0f;
				xDir = -1;
				m_targetTile = m_data.Rows / 2;
				
				MakeInvincible(3.0f);
				
				m_data.NumLives--;
			}
			if (m_data.NumLives == 0)
			{
				m_data.GameOver = true;
				// Update returns early once GameOver is set, so this position is never clamped
				// back onto the board.
				Pos = new Vector2(0.0f, -50.0f);
			}
		}
		
		public void MakeInvincible(float invincibilityTime = 7.0f)
		{
			m_isInvincible = true;
			m_invincibilityTimer = invincibilityTime;
			
			// Destroying any previous aura keeps a single one alive when invincibility is renewed
			// early.
			if (m_invincibilitySprite != null)
			{
				m_invincibilitySprite.DestroyBoardEnt();
			}
			
			// Created untextured; Update assigns an InvincibilityTextures frame when its animation
			// timer first reaches 1.
			m_invincibilitySprite = new BoardEnt(m_data, ObjectType.DECO, Director.Instance.CurrentScene, 0);
		}
		
		private void RefreshAnimation()
		{
			// Capping the timer makes a switch from the 0.5-second idle pace to the 0.1-second
			// walk take effect at once; wrapping the index keeps it inside an animation of a
			// different length.
			if (m_playerAnimTimer > m_playerAnimTime) m_playerAnimTimer = m_playerAnimTime;
			m_currPlayerImage %= m_currentAnimation.Length;
			SetTexture(m_currentAnimation[m_currPlayerImage], Director.Instance.CurrentScene);
		}
	}
}
