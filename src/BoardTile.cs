/*
 * Runs one cell of a scrolling planet board: it picks the cell's texture and kind, scrolls it down
 * each frame, reacts when the player touches it, and wraps it back to the top when it falls off
 * the bottom. RespawnTile turns a requested layer into a concrete kind, and may roll a lava or
 * ball tile in its place. Update moves the cell, animates lava and ball frames, calls DestroyTile
 * on player contact, and respawns the cell with the shared TileToSpawn when it passes BottomY.
 * DestroyTile consumes the cell, scoring and playing effects by its current kind. Game state such
 * as random numbers, textures, score and counters all lives in the shared MPSGameData.
 */
using System;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack {
    public class BoardTile : Entity {
        /// <summary>
        /// Shared game state that every tile reads and writes, including Rand, the texture arrays,
        /// Score, Player and the respawn counters.
        /// </summary>
        private MPSGameData m_data;

        //Type
        private TileType m_type;
        /// <summary>
        /// The ground layer the tile was rolled from. When a lava or ball tile is rolled in its
        /// place, this keeps the layer, so SetSnackMode can restore it and DestroyTile can decide
        /// on the snack-mode bonus.
        /// </summary>
        private TileType m_baseType;
        public TileType Type {
            get { return m_type; }
            set { m_type = value; }
        }

        //Animation
        private int m_currAnimFrame = 0;
        /// <summary>
        /// First index into BallTextures for the ball animation. Frames run from here to here plus
        /// 3, so a start of 4 cycles through 4, 5, 6 and 7.
        /// </summary>
        private int m_startAnimFrame = 0;
        /// <summary>
        /// Grows by m_currAnimSpeed per second. Each time it passes 1 it resets and the frame
        /// advances, so 30 gives about 30 frame steps a second at most.
        /// </summary>
        private float m_currAnimTimer = 0;
        private float m_currAnimSpeed = 30;

        //Background
        private BoardEnt m_backgroundEnt = null;
 
		/// <summary>
		/// The base Entity is built with a 1 by 1 size on the shared sprite list. Its sprite data
		/// is bound to the sheet before RespawnTile runs, because RespawnTile swaps textures on
		/// that sprite.
		/// </summary>
		public BoardTile(TileType type, MPSGameData data, Scene scene, int layer = 0) : base(null, null, 1.0f, 1.0f, data.SpriteList, layer) {
            m_data = data;
            SetTexture(m_data.SpriteSheet, m_spriteData, m_data.SpriteList);
            RespawnTile(type);
		}

        /// <summary>
        /// Recursive: a ground layer may call itself with TILE_DAMAGE or TILE_BALL and then
        /// overwrite m_baseType with the layer. Both calls reach the snack check at the end. With
        /// replaceBackgroundTile set, a BoardEnt is created one layer below at the same position,
        /// so a used-tile or surface backdrop shows once this cell is eaten.
        /// </summary>
        public void RespawnTile(TileType type, bool replaceBackgroundTile = false) {
            // With DebugMode 1, every request becomes a surface tile, whatever layer was asked
            // for.
            if (MPSSettings.Instance.DebugMode == 1) type = TileType.TILE_SURF;
            m_type = type;
            m_baseType = type;
            // TILE_EMPTY_TO_CORE is treated as core for texture, m_type and rolls. m_baseType
            // still keeps the requested value unless lava or a ball is rolled.
            if (type == TileType.TILE_CORE || type == TileType.TILE_EMPTY_TO_CORE) {
                m_type = TileType.TILE_CORE;
                type = TileType.TILE_CORE;
                // Lava and ball use two separate rolls against the same chance. With
                // CurrLavaChance 0.1, lava comes up 10% of the time, a ball 0.9 × 0.1 = 9%, and a
                // plain core texture 81%.
                if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_DAMAGE);
                    // Set after the recursive call returns, because the inner call sets m_baseType
                    // to TILE_DAMAGE.
                    m_baseType = TileType.TILE_CORE;
                }
                else if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_BALL);
                    m_baseType = TileType.TILE_CORE;
                }
                else SetTexture(m_data.CoreTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                if (replaceBackgroundTile) {
                    // The recursive lava and ball calls use the default false here, so only the
                    // outer call can create this background entity.
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
                // A troll can spawn on any core result, lava and ball rolls included, since this
                // roll comes after the lava and ball choice.
                if (m_data.Rand.NextDouble() < m_data.CurrTrollChance) {
                    new Troll(m_data, Director.Instance.CurrentScene,Pos);
                }
            }
            else if (type == TileType.TILE_CRUST) {
                if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_DAMAGE);
                    m_baseType = TileType.TILE_CRUST;
                }
                else if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_BALL);
                    m_baseType = TileType.TILE_CRUST;
                }
                else SetTexture(m_data.CrustTextures[m_data.Rand.Next()%4], Director.Instance.CurrentScene, 2048, 2048);
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
                if (m_data.Rand.NextDouble() < m_data.CurrTrollChance) {
                    new Troll(m_data, Director.Instance.CurrentScene,Pos);
                }
            }
            else if (type == TileType.TILE_MANTLE) {
                if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_DAMAGE);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_BALL);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else SetTexture(m_data.MantleTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
                if (m_data.Rand.NextDouble() < m_data.CurrTrollChance) {
                    new Troll(m_data, Director.Instance.CurrentScene, Pos);
                }
            }
            else if (type == TileType.TILE_CRUST_TO_MANTLE) {
                if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_DAMAGE);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_BALL);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else {
                    if (m_data.Rand.NextDouble() < 0.5) {
                        SetTexture(m_data.MantleTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                        m_type = TileType.TILE_MANTLE;
                    }
                    else {
                        SetTexture(m_data.CrustTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                        m_type = TileType.TILE_CRUST;
                    }
                }
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
                if (m_data.Rand.NextDouble() < m_data.CurrTrollChance) {
                    new Troll(m_data, Director.Instance.CurrentScene, Pos);
                }
            }
            else if (type == TileType.TILE_CORE_TO_MANTLE) {
                if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_DAMAGE);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else if (m_data.Rand.NextDouble() < m_data.CurrLavaChance) {
                    RespawnTile(TileType.TILE_BALL);
                    m_baseType = TileType.TILE_MANTLE;
                }
                else {
                    if (m_data.Rand.NextDouble() < 0.5) {
                        SetTexture(m_data.MantleTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                        m_type = TileType.TILE_MANTLE;
                    }
                    else {
                        SetTexture(m_data.CoreTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                        m_type = TileType.TILE_CORE;
                    }
                }
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
                if (m_data.Rand.NextDouble() < m_data.CurrTrollChance) {
                    new Troll(m_data, Director.Instance.CurrentScene, Pos);
                }
            }
            else if (type == TileType.TILE_USED) SetTexture(m_data.UsedTileTextures[m_data.Rand.Next() % 4], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_SPACE_TO_PURPLE) SetTexture(m_data.SkyTextures[0], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_PURPLE_TO_SKY) SetTexture(m_data.SkyTextures[1], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_SKY) SetTexture(m_data.SkyTextures[2], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_SKY_TO_PURPLE) SetTexture(m_data.SkyTextures[3], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_PURPLE_TO_SPACE) SetTexture(m_data.SkyTextures[4], Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_EMPTY) SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
            else if (type == TileType.TILE_SURF) {
                // Surface tiles use fixed textures: index 1 in front with index 3 behind. The
                // reversed surface uses 0 and 2.
                SetTexture(m_data.SurfaceTextures[1],Director.Instance.CurrentScene,2048,2048);
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.SurfaceTextures[3], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
            }
            else if (type == TileType.TILE_SURF_REV) {
                SetTexture(m_data.SurfaceTextures[0],Director.Instance.CurrentScene,2048,2048);
                if (replaceBackgroundTile) {
                    m_backgroundEnt = new BoardEnt(m_data, ObjectType.BACKGROUNDTILE, Director.Instance.CurrentScene,-1);
                    m_backgroundEnt.SetTexture(m_data.SurfaceTextures[2], Director.Instance.CurrentScene, 2048, 2048);
                    m_backgroundEnt.Pos = Pos;
                }
            }
            else if (type == TileType.TILE_CITY) SetTexture(m_data.SkyTextures[2],Director.Instance.CurrentScene,2048,2048);
            else if (type == TileType.TILE_CITY_REV) SetTexture(m_data.SkyTextures[2],Director.Instance.CurrentScene,2048,2048);
            else if (type == TileType.TILE_DAMAGE) {
                // The first lava frame is random over the whole LavaTextures array. Update then
                // steps through indexes 0 to 7.
                SetTexture(m_data.LavaTextures[m_data.Rand.Next() % m_data.LavaTextures.GetLength(0)], Director.Instance.CurrentScene, 2048, 2048);
            }
            else if (type == TileType.TILE_BALL) {
                // The ball colour follows the board-wide TileToSpawn, not this tile's base layer.
                // If TileToSpawn matches none of these cases, no texture is set here and
                // m_startAnimFrame keeps its old value.
                if (m_data.TileToSpawn == TileType.TILE_CRUST || m_data.TileToSpawn == TileType.TILE_CRUST_TO_MANTLE) {
                    SetTexture(m_data.BallTextures[0], Director.Instance.CurrentScene, 2048, 2048);
                    m_startAnimFrame = 0;
                }
                else if (m_data.TileToSpawn == TileType.TILE_MANTLE || m_data.TileToSpawn == TileType.TILE_CORE_TO_MANTLE) {
                    SetTexture(m_data.BallTextures[4], Director.Instance.CurrentScene, 2048, 2048);
                    m_startAnimFrame = 4;
                }
                else if (m_data.TileToSpawn == TileType.TILE_CORE) {
                    SetTexture(m_data.BallTextures[8], Director.Instance.CurrentScene, 2048, 2048);
                    m_startAnimFrame = 8;
                }
                // ThxMode replaces the ball with a random face and resets the start frame. Update
                // does not animate balls in this mode, so the face stays fixed.
                if (MPSSettings.Instance.ThxMode) {
                    SetTexture(m_data.ThxFaces[m_data.Rand.Next()%m_data.ThxFaces.GetLength(0)], Director.Instance.CurrentScene, 2048, 2048);
                    m_startAnimFrame = 0;
                }
            }
            // Checked against m_type after all branches, so in snack mode any edible or hazard
            // result, transition rows included, gets a snack texture.
            if (m_data.SnackMode && (m_type == TileType.TILE_CORE || m_type == TileType.TILE_CRUST || m_type == TileType.TILE_MANTLE || m_type == TileType.TILE_CORE_TO_MANTLE || m_type == TileType.TILE_CRUST_TO_MANTLE || m_type == TileType.TILE_BALL || m_type == TileType.TILE_DAMAGE || m_type == TileType.TILE_SURF || m_type == TileType.TILE_SURF_REV)) {
                SetSnackMode(true);
            }
        }

        /// <summary>
        /// Called once per frame with the elapsed seconds. The order matters: scroll first, then
        /// animate, then check contact, then wrap. A tile eaten on the frame it wraps is therefore
        /// destroyed before it respawns.
        /// </summary>
        public void Update(float timeStep) {
            // Scroll speed is HeartBeatTimer × TileSpeed per second, downward. When either value
            // is zero the board stops.
            Pos+=new Vector2(0f,-m_data.HeartBeatTimer*m_data.TileSpeed*timeStep);
            if (m_type == TileType.TILE_DAMAGE || m_type == TileType.TILE_BALL) {
                m_currAnimTimer += m_currAnimSpeed * timeStep;
                if (m_currAnimTimer > 1f) {
                    m_currAnimTimer = 0f;
                    m_currAnimFrame++;
                    // The lava frame index is the frame counter modulo 8, so LavaTextures needs at
                    // least eight entries once animation starts.
                    if (m_type == TileType.TILE_DAMAGE) SetTexture(m_data.LavaTextures[m_currAnimFrame % 8], Director.Instance.CurrentScene, 2048, 2048);
                    else if (m_type == TileType.TILE_BALL && !MPSSettings.Instance.ThxMode) SetTexture(m_data.BallTextures[m_startAnimFrame + m_currAnimFrame % 4], Director.Instance.CurrentScene,2048,2048);
                }
            }
            // DebugMode 2 turns off player contact, so tiles are never eaten on contact.
            if (MPSSettings.Instance.DebugMode == 2) {
            }
            else {
                // The player probe is a box centred 0.5 above the player position, 0.1 wide on
                // each side and zero tall. Any overlap, edges included, eats the tile.
                if (CheckCollision(m_data.Player.Pos + new Vector2(0f, 0.5f), 0.1f, 0f) == true) {
                    DestroyTile(true);
                }
            }
            if (Pos.Y < m_data.BottomY) {
                // Moves the tile up by the full board height (Rows × tile pixel height × base
                // pixel size), so the grid stays seamless as the board scrolls.
                Pos += new Vector2(0, m_data.Rows*m_data.TileHeightPixels*m_basePixelSize);
                // The background flag is passed as true, so ground and surface kinds placed here
                // also get a backdrop entity.
                RespawnTile(m_data.TileToSpawn, true);
                m_data.RespawnCounter += 1;
                // RowsSpawned advances once per full row, each time the counter reaches Columns.
                if (m_data.RespawnCounter == m_data.Columns) {
                    m_data.RespawnCounter = 0;
                    m_data.RowsSpawned += 1;
                }
            }
        }

        /// <summary>
        /// wasPlayer controls scoring, the player's death on lava and ball pickups.
        /// soundAndParticles suppresses effects in most branches, though the plain surface branch
        /// plays them regardless. The consumed tile ends as TILE_USED with an empty texture, while
        /// m_baseType is kept.
        /// </summary>
        public void DestroyTile(bool wasPlayer, bool destroyBackground = false, bool soundAndParticles = true) {
            // The background entity survives a normal eat and is removed only when asked and when
            // one exists.
            if (destroyBackground && m_backgroundEnt != null) m_backgroundEnt.Destroy();
            // The snack-mode bonus uses m_baseType, so a lava or ball rolled over a ground layer
            // still scores 1000. The used-tile test looks at m_type, so eating an already used
            // cell again does not score.
            if (wasPlayer && m_data.SnackMode && m_baseType != TileType.TILE_EMPTY && m_type != TileType.TILE_USED && m_baseType != TileType.TILE_SPACE_TO_PURPLE && m_baseType != TileType.TILE_PURPLE_TO_SKY && m_baseType != TileType.TILE_PURPLE_TO_SPACE && m_baseType != TileType.TILE_SKY && m_baseType != TileType.TILE_SKY_TO_PURPLE && m_baseType != TileType.TILE_CITY && m_baseType != TileType.TILE_CITY_REV) {
                TextBoardEnt text = new TextBoardEnt("1000",FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
                text.Pos = Pos;
                text.SetDisplayTime(0.5f);
                m_data.Score += 1000;
            }
            if (m_type == TileType.TILE_CORE || m_type == TileType.TILE_CRUST || m_type == TileType.TILE_MANTLE || m_type == TileType.TILE_CORE_TO_MANTLE || m_type == TileType.TILE_CRUST_TO_MANTLE) {
                // Only an eaten core tile with effects on can clear the restart-music flag,
                // switching music back to the planet zone.
                if (m_data.SoundManager.RestartMusicTriggered && m_type == TileType.TILE_CORE && soundAndParticles) {
                    m_data.SoundManager.SwitchMusicZone(MPSMusicZones.Planet);
                    m_data.SoundManager.RestartMusicTriggered = false;
                }
                SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
                m_type = TileType.TILE_USED;
                if (m_data.SnackMode && soundAndParticles) {
                    m_data.SoundManager.PlaySound(MPSSounds.PlayerOrb, 0.15f, true, true);
                    ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SparkleTextures, 30f, 0);
                    explode.Pos = Pos;           
                }
                else if (soundAndParticles) {
                    m_data.SoundManager.PlaySound(MPSSounds.PlayerEat, 0.15f);
                    ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SparkleTextures, 30f, 0);
                    explode.Pos = Pos;           
                }
            }
            else if (m_type == TileType.TILE_SURF) {
                SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
                m_type = TileType.TILE_USED;
                ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SparkleTextures, 30f, 0);
                explode.Pos = Pos;
                m_data.SoundManager.PlaySound(MPSSounds.PlayerEat,0.15f);
                // Eating a surface tile switches music to outer space. The reversed surface
                // switches it back to the planet zone only when effects are on.
                m_data.SoundManager.SwitchMusicZone(MPSMusicZones.OuterSpace);
            }
            else if (m_type == TileType.TILE_SURF_REV) {
                SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
                m_type = TileType.TILE_USED;
                if (soundAndParticles) {
                    ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.SparkleTextures, 30f, 0);
                    explode.Pos = Pos;
                    m_data.SoundManager.PlaySound(MPSSounds.PlayerEat,0.15f);
                    m_data.SoundManager.SwitchMusicZone(MPSMusicZones.Planet);
                }
            }
            else if (m_type == TileType.TILE_DAMAGE) {
                if (soundAndParticles) m_data.SoundManager.PlaySound(MPSSounds.LavaBurst,0.15f);
                m_type = TileType.TILE_USED;
                SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
                // Lava kills the player only on player contact. Other callers just clear it.
                if (wasPlayer) m_data.Player.Splode();
            }
            else if (m_type == TileType.TILE_BALL) {
                m_type = TileType.TILE_USED;
                SetTexture(SpriteData.Empty(), Director.Instance.CurrentScene, 2048, 2048);
                if (wasPlayer) {
                    TextBoardEnt text = new TextBoardEnt("500",FontName.small, m_data, ObjectType.TEXT, Director.Instance.CurrentScene, 4);
                    text.SetDisplayTime(1f);
                    text.Pos = Pos;
                    if (soundAndParticles) {
                        ExplosionSprite explode = new ExplosionSprite(m_data, Director.Instance.CurrentScene, m_data.OrbGetTextures, 30f, 0);
                        explode.Pos = Pos;
                    }
                    // HyperCount is capped at 10. Once the cap is reached, extra balls still score
                    // 500.
                    if (m_data.Player.HyperCount < 10) m_data.Player.HyperCount +=1 ;
                    m_data.Score += 500;
                }
            }
        }

        /// <summary>
        /// Point test against this tile's box, using TileWidth and TileHeight centred on Pos. The
        /// comparisons are strict, so a point exactly on an edge counts as inside.
        /// </summary>
        public bool CheckCollision(Vector2 position) {
            if (Pos.Y-m_data.TileHeight/2 > position.Y) return false;
            if (Pos.Y+m_data.TileHeight/2 < position.Y) return false;
            if (Pos.X-m_data.TileWidth/2 > position.X) return false;
            if (Pos.X+m_data.TileWidth/2 < position.X) return false;
            return true;
        }

        /// <summary>
        /// Box overlap test, where the other box is centred on position with the given half sizes.
        /// Touching edges count as a hit, and zero half sizes reduce it to the point test.
        /// </summary>
        public bool CheckCollision(Vector2 position, float halfWidth, float halfHeight) {
            if (Pos.Y-m_data.TileHeight/2 > position.Y+halfHeight) return false;
            if (Pos.Y+m_data.TileHeight/2 < position.Y-halfHeight) return false;
            if (Pos.X-m_data.TileWidth/2 > position.X+halfWidth) return false;
            if (Pos.X+m_data.TileWidth/2 < position.X-halfWidth) return false;
            return true;
        }

        /// <summary>
        /// true shows a random snack texture on edible and hazard kinds and restores m_type to
        /// m_baseType, so a rolled lava tile stops acting as lava. false rerolls the tile from its
        /// current m_type unless it is already used.
        /// </summary>
        public void SetSnackMode(bool isSnack) {
            if (isSnack) {
                if (m_data.SnackMode && (m_type == TileType.TILE_CORE || m_type == TileType.TILE_CRUST || m_type == TileType.TILE_MANTLE || m_type == TileType.TILE_CORE_TO_MANTLE || m_type == TileType.TILE_CRUST_TO_MANTLE || m_type == TileType.TILE_BALL || m_type == TileType.TILE_DAMAGE || m_type == TileType.TILE_SURF || m_type == TileType.TILE_SURF_REV)) {
                    SetTexture(m_data.SnackTextures[m_data.Rand.Next() % m_data.SnackTextures.GetLength(0)],Director.Instance.CurrentScene,2048,2048);
                    // Transition layers keep their transition value in m_baseType, so after this
                    // m_type is that transition kind rather than the concrete layer chosen
                    // earlier.
                    m_type = m_baseType;
                }
            }
            else {
                // Rerolls through RespawnTile, so lava, ball and troll chances are drawn again and
                // a new texture is picked.
                if (m_type != TileType.TILE_USED) RespawnTile(m_type);
            }
        }
    }
}
