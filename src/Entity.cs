/*
 * Wraps one SpriteUV that is attached either to a Scene or to a SpriteList. It maps a SpriteData
 * rectangle of a texture to UV coordinates and to a quad sized by base pixel size times scale. The
 * constructors set position, scale and layer, then call SetTexture. SetTexture detaches any
 * previous sprite, builds and attaches a new one, and finishes in the SpriteData overload that
 * computes the quad and UV. m_scene and m_spriteList are never both set, so Destroy knows which
 * parent to remove the sprite from.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class Entity
	{
		protected float m_basePixelSize = MPSSettings.Instance.BasePixelSize;
		private SpriteUV m_sprite;
		private SpriteList m_spriteList = null;
		private Scene m_scene = null;
		protected SpriteData m_spriteData = null;
		
		private Vector2 m_scale;
		private Vector2 m_pixelSize;
		private Vector2 m_pos;
		private int    m_layer;

		/// <summary>
		/// The getter returns the stored size multiplied by scale, while the setter stores an
		/// unscaled size.
		/// </summary>
		public Vector2 PixelSize {get {return m_pixelSize * m_scale;} set {m_pixelSize = value;}}
		public Vector2 Scale {get {return m_scale;} set {m_scale = value;}}

		public virtual Vector2 Pos 
		{
			get { return m_pos; } 
			set 
			{ 
				m_pos = value;
				// This needs m_sprite to exist; both constructors create it through SetTexture
				// before returning.
				m_sprite.Position = m_pos;
			}
		}

		public Entity (Texture2D tex, SpriteData spriteData, float sizeX, float sizeY, Scene scene, int layer = 0)
		{
			m_pos.X = 0;
			m_pos.Y = 0;

			m_scale.X = sizeX;
			m_scale.Y = sizeY;

			m_layer = layer;

			SetTexture (tex, spriteData, scene);
		}

		public Entity (Texture2D tex, SpriteData spriteData, float sizeX, float sizeY, SpriteList spriteList, int layer = 0)
		{
			m_pos.X = 0;
			m_pos.Y = 0;

			m_scale.X = sizeX;
			m_scale.Y = sizeY;

			m_layer = layer;

			SetTexture (tex, spriteData, spriteList);
		}

		public virtual void Destroy()
		{
			// On the first call from a constructor, both parents are still null, so nothing is
			// removed.
			if (m_scene != null)
				m_scene.RemoveChild (m_sprite, true);
			else
				if (m_spriteList != null)
					m_spriteList.RemoveChild (m_sprite, true);
		}

		public void SetSprite (SpriteData spriteData)
		{
			m_spriteData = spriteData;

			if (m_spriteData != null)
			{
				m_sprite.Quad.T.X = m_spriteData.x;
				m_sprite.Quad.T.Y = m_spriteData.y;
				m_sprite.Quad.S.X = m_spriteData.width * m_basePixelSize * m_scale.X;
				m_sprite.Quad.S.Y = m_spriteData.height * m_basePixelSize * m_scale.Y;
			}
		}

		public void SetTexture (Texture2D tex, SpriteData spriteData, Scene scene)
		{
			Destroy();

			TextureInfo texInfo = new TextureInfo(tex);

			m_spriteData = spriteData;

			m_sprite = new SpriteUV(texInfo);

			if (tex != null)
				m_pixelSize = texInfo.TextureSizef;

			m_sprite.CenterSprite();
			m_sprite.Position = m_pos;

			m_scene = scene;
			m_spriteList = null;

			scene.AddChild (m_sprite, m_layer);

			if (tex != null)
				SetTexture (m_spriteData, scene, tex.Width, tex.Height);
			else
				SetTexture (m_spriteData, scene);
		}

		public void SetTexture (Texture2D tex, SpriteData spriteData, SpriteList spriteList)
		{
			Destroy();

			TextureInfo texInfo = new TextureInfo(tex);

			m_spriteData = spriteData;

			m_sprite = new SpriteUV(texInfo);

			if (tex != null)
				m_pixelSize = texInfo.TextureSizef;
			
			m_sprite.CenterSprite();
			m_sprite.Position = m_pos;

			m_scene = null;
			m_spriteList = spriteList;
			
			spriteList.AddChild (m_sprite, m_layer);

			if (tex != null)
				SetTexture (m_spriteData, null, tex.Width, tex.Height);
			else
				SetTexture (m_spriteData, null);
		}

		public void SetTexture (SpriteData spriteData, Scene scene, float sizeX = 2048.0f, float sizeY = 2048.0f)
		{
			m_spriteData = spriteData;

			// A null SpriteData is replaced by SpriteData.Empty(), so the lines below never
			// dereference null.
			if (m_spriteData == null)
				m_spriteData = SpriteData.Empty();

			m_sprite.Quad.S.X = m_spriteData.width * m_basePixelSize * m_scale.X;
			m_sprite.Quad.S.Y = (m_spriteData.height + 1) * m_basePixelSize * m_scale.Y;
			// With width 33 on a 256-pixel texture, UV.S.X is 32/256 = 0.125. With x 10, UV.T.X is
			// 10.5/256.
			m_sprite.UV.S.X = (m_spriteData.width - 1) / sizeX;
			m_sprite.UV.S.Y = (m_spriteData.height - 1) / sizeY;
			m_sprite.UV.T.X = (m_spriteData.x + 0.5f) / sizeX;
			// V is flipped because SpriteData y counts from the texture top. For y 0, height 17
			// and size 256, T.Y is 1 - 16/256 = 0.9375.
			m_sprite.UV.T.Y = (1.0f - m_spriteData.y / sizeY) - m_sprite.UV.S.Y;

			m_pixelSize.X = m_spriteData.width;
			m_pixelSize.Y = m_spriteData.height;

			m_sprite.CenterSprite();
			m_sprite.Position = m_pos;
		}
	}
}
