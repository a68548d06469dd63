/*
 * Board entities scroll downward each frame and add themselves to the shared BoardEnts list when
 * built. Update moves the entity, marks it dead once it passes BottomY, and, for anything but
 * background tiles, tests overlap with the player and applies per-type effects. Removal takes two
 * steps: DestroyBoardEnt only clears the alive flag, and the next part of Update destroys the
 * sprite and drops it from BoardEnts. Two point tests check against either the tile box or the
 * scaled sprite box.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{   
    //Ent for Entity that shows up on the board
    public class BoardEnt : Entity
    {
        protected MPSGameData m_data;
        protected ObjectType m_type;
        public ObjectType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        private Scene m_scene;
        protected bool m_isAlive = true;

        /// <summary>
        /// Joining m_data.BoardEnts here is undone only by CommitDestruction, so entities stay
        /// listed until Update sees them dead.
        /// </summary>
        public BoardEnt(MPSGameData data, ObjectType type, Scene scene, int layer = 0)
            : base(null, null, 1, 1, data.SpriteList, layer)
        {
            m_scene = scene;
            m_data = data;
            SetTexture(m_data.SpriteSheet, m_spriteData, m_data.SpriteList);
            m_data.BoardEnts.Add(this);
            m_type = type;
        }
        public virtual bool Update(float timeStep)
        {
            // Downward step is HeartBeatTimer × TileSpeed × timeStep, e.g. 1 × 2 × 0.5 moves 1
            // unit.
            Pos += new Vector2(0, -m_data.HeartBeatTimer * m_data.TileSpeed * timeStep);
            if (Pos.Y < m_data.BottomY)
            {
                DestroyBoardEnt();
            }
            if (m_type != ObjectType.BACKGROUNDTILE)
            {
                // Each negated clause rejects the point (player X, player Y + 0.5) lying beyond a
                // half-tile edge; points exactly on an edge count as touching.
                if (!(Pos.Y - m_data.TileHeight / 2 > m_data.Player.Pos.Y + 0.5f) && !(Pos.Y + m_data.TileHeight / 2 < m_data.Player.Pos.Y + 0.5f) && !(Pos.X - m_data.TileWidth / 2 > m_data.Player.Pos.X) && !(Pos.X + m_data.TileWidth / 2 < m_data.Player.Pos.X))
                {
                    if (m_type == ObjectType.SATELLITE || m_type == ObjectType.DAMAGE)
                        m_data.Player.Splode(false);
                    if (m_type == ObjectType.SATELLITE)
                    {
                        Satellite satellite = new Satellite(m_data, m_scene);
                        satellite.Pos = new Vector2(0, 10);
                    }
                    // Boss, boss shield, text and wizbomb survive contact; every other type is
                    // marked for removal.
                    if (m_type != ObjectType.BOSS && m_type != ObjectType.BOSSSHIELD && m_type != ObjectType.TEXT && m_type != ObjectType.WIZBOMB)
                        DestroyBoardEnt();
                    if (m_type == ObjectType.BUILDING)
                    {
                        m_data.SoundManager.PlaySound(MPSSounds.ExplodeMid, .15f, false, false);
                        // Four bursts: the first sits exactly on Pos, and later ones scatter up to
                        // ±i × 0.25 and start i × 0.1 later.
                        for (int i = 0; i < 4; i++)
                        {
                            ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.DarkSplodeTextures, 30, i * .1f);
                            explode.Pos = Pos + new Vector2(((float)m_data.Rand.NextDouble() - .5f) * 2 * (i * .25f), ((float)m_data.Rand.NextDouble() - .5f) * 2 * (i * .25f));
                        }
                    }
                    if (m_type == ObjectType.TROLL)
                    {
                        ((Troll)this).Splode();
                        m_data.Player.Splode(true);
                    }
                }
            }

            // A flag set earlier in this call, by falling or by contact, takes effect here, so the
            // entity is gone and false is returned in the same frame.
            if (!m_isAlive)
            {
                CommitDestruction();
                return false;
            }
            return true;
        }
        public virtual void DestroyBoardEnt()
        {
            m_isAlive = false;
        }
        private void CommitDestruction()
        {
            Destroy();
            m_data.BoardEnts.Remove(this);
        }
        public virtual bool CheckCollision(Vector2 position)
        {
            if (Pos.Y - m_data.TileHeight / 2 > position.Y || Pos.Y + m_data.TileHeight / 2 < position.Y || Pos.X - m_data.TileWidth / 2 > position.X || Pos.X + m_data.TileWidth / 2 < position.X)
                return false;
            return true;
        }
        public virtual bool CheckPixelCollision(Vector2 position)
        {
            // The sprite's PixelSize times m_data.PixelSize gives its world size, and half of that
            // lies on each side of Pos.
            if (Pos.Y - PixelSize.Y / 2 * m_data.PixelSize > position.Y || Pos.Y + PixelSize.Y / 2 * m_data.PixelSize < position.Y || Pos.X - PixelSize.X / 2 * m_data.PixelSize > position.X || Pos.X + PixelSize.X / 2 * m_data.PixelSize < position.X)
                return false;
            return true;
        }
    }
}
