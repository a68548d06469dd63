/*
 * Sleeps and animates in place until the player comes within 2.5 units, then wakes and walks
 * toward the player one tile at a time. m_targetOffset holds what is left of the current step;
 * once both of its components are zero, the next step is chosen from the player's direction. The
 * troll smashes any passive tile it passes over, and it explodes on a damage tile or after a
 * random number of moves.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D.Collision;

namespace MagicPlanetSnack
{
    public class Troll : BoardEnt
    {
        /// <summary>
        /// The timer advances by m_animSpeed per unit of time, so at 2.0 the frame changes roughly
        /// every 0.5 units.
        /// </summary>
        private float m_animTimer = 0.0f;
        private float m_animSpeed = 2.0f;
        private int m_currAnimFrame = 0;

        /// <summary>
        /// The range is stored squared (6.25) so the distance check needs no square root.
        /// </summary>
        private float m_activationRangeSq = 2.5f * 2.5f;

        private bool m_activated = false;
        private bool m_verticalMove = false;
        private float m_speed = 8.0f;
        /// <summary>
        /// Starts at one tile down the Y axis, so the troll's first move after waking is that tile.
        /// </summary>
        private Vector2 m_targetOffset;
        private int m_numMovesMax;
        private int m_numMoves = 0;

        public Troll( MPSGameData data , Scene scene , Vector2 pos ): base( data , ObjectType.TROLL , scene , 1)
        {
            this.Pos = pos;
            // Next() is non-negative, so this gives 0 to 9; multiplied by 3 the limit becomes 0,
            // 3, ..., 27.
            m_numMovesMax = m_data.Rand.Next() % 10;
            m_numMovesMax *= 3;

            m_targetOffset = new Vector2(0.0f, m_data.TileHeight);

            // Clears whatever passive tile sits under the spawn point.
            BoardTile passiveTileHit = m_data.CheckTileCollision(pos);
            if (passiveTileHit != null)
                passiveTileHit.DestroyTile(false,false,true);
        }

        public void Splode()
        {
            m_data.SoundManager.PlaySound(MPSSounds.ExplodeBass, 0.15f, false, false);
            // Explosion i is placed up to i*0.25 units from Pos in each axis, plus 0.5 in Y, and
            // its last argument grows by 0.1 per explosion; for example, i = 7 lands within ±1.75.
            for (int i = 0; i < 8; ++i )
            {
                ExplosionSprite explosion = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SplodeTextures, 30.0f, i*0.1f);
                explosion.Pos = Pos + new Vector2( ( ( (float)m_data.Rand.NextDouble() ) - 0.5f ) * 2 * ( i*0.25f), ( ( (float)m_data.Rand.NextDouble() ) - 0.5f ) * 2 * (i*0.25f) + 0.5f);
            }
            DestroyBoardEnt();
        }

        public override bool Update( float timeStep )
        {
            {
                m_animTimer +=  m_animSpeed * timeStep;

                // The timer resets to zero instead of keeping the overshoot.
                if (m_animTimer > 1.0f)
                {
                    m_animTimer = 0.0f;
                    ++m_currAnimFrame;

                    if (m_activated == false)
                    {
                        // The modulo wraps the frame counter around the length of the sleeping
                        // texture set.
                        SetTexture( m_data.TrollSleepTextures[ m_currAnimFrame % m_data.TrollSleepTextures.GetLength( 0 ) ] , Director.Instance.CurrentScene , 2048 , 2048 );
                    }
                    else
                    {
                        SetTexture( m_data.TrollWakeTextures[ m_currAnimFrame % m_data.TrollWakeTextures.GetLength( 0 ) ] , Director.Instance.CurrentScene , 2048 , 2048 );
                    }

                }
            }
            if( m_activated == false  )
            {
                // Only checked while asleep; once woken, the troll never sleeps again.
                Vector2 delta = m_data.Player.Pos - Pos;
                if (delta.LengthSquared() < m_activationRangeSq)
                {
                    m_data.SoundManager.PlaySound(MPSSounds.TrollWake, 0.15f, false, false);
                    m_activated = true;
                }
            }
            else
            {
                // check for collisions with passive tiles
                BoardTile passiveTileHit = m_data.CheckTileCollision(Pos);
                if (passiveTileHit != null)
                {
                    if (passiveTileHit.Type == TileType.TILE_DAMAGE)
                        Splode();

                    passiveTileHit.DestroyTile(false, false, true);
                }

                // has just hit target
                if ( ( m_targetOffset.X == 0.0f ) && ( m_targetOffset.Y == 0.0f ) )
                {
                    m_data.SoundManager.PlaySound(MPSSounds.TrollRun, 0.15f, false, false);
                    // With a limit of 0, the first arrival gives 0 > 0, which is false; the second
                    // gives 1 > 0 and explodes.
                    if( m_numMoves > m_numMovesMax )
                        Splode();

                    ++m_numMoves;
                    // find delta
                    Vector2 delta = m_data.Player.Pos - Pos;
                    bool vertMove = true;
                    bool horizMove = true;

                    // move horizontal / vert halts
                    if( FMath.Abs( delta.X ) < m_data.TileWidth )
                        horizMove = false;
                    if( FMath.Abs( delta.Y ) < m_data.TileHeight )
                        vertMove = false;

                    // free to move
                    if( horizMove && vertMove )
                    {
                        if( m_verticalMove == true )
                        {
                            if( delta.Y > 0.0f )
                                m_targetOffset.Y += m_data.TileHeight;
                            else
                                m_targetOffset.Y -= m_data.TileHeight;
                        }
                        else
                        {
                            if( delta.X > 0.0f )
                                m_targetOffset.X += m_data.TileWidth;
                            else
                                m_targetOffset.X -= m_data.TileWidth;
                        }

                        // Switching axes produces a staircase path; for example, a delta of (+3,
                        // -2) tiles gives +X, then -Y, then +X.
                        m_verticalMove = !m_verticalMove;
                    }
                    // left / right only
                    else if( horizMove )
                    {
                        if( delta.X > 0.0f )
                            m_targetOffset.X += m_data.TileWidth;
                        else
                            m_targetOffset.X -= m_data.TileWidth;
                    }
                    // up / down only
                    else if( vertMove )
                    {
                        if( delta.Y > 0.0f )
                            m_targetOffset.Y += m_data.TileHeight;
                        else
                            m_targetOffset.Y -= m_data.TileHeight;
                    }

                }
                else
                {
                    float movDistSq = m_targetOffset.LengthSquared();
                    Vector2 normOff = m_targetOffset.Normalize();

                    // At a speed of 8 and a timeStep of 0.1, each update moves 0.8 units; a
                    // remaining offset shorter than that is finished at once, so the troll stops
                    // exactly on the target.
                    if( ( m_speed * timeStep ) * ( m_speed * timeStep ) > movDistSq )
                    {
                        this.Pos += m_targetOffset;
                        m_targetOffset.X = 0.0f;
                        m_targetOffset.Y = 0.0f;
                    }
                    else
                    {
                        Vector2 incr = normOff * m_speed * timeStep;
                        this.Pos += incr;
                        m_targetOffset -= incr;
                    }
                }
            }

            // The base update runs every frame, asleep or awake.
            return base.Update( timeStep );
        }
    }
}
