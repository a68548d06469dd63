/*
 * Holds the game's shared sprite sheet: a texture loaded from a PNG and a loader filled from its
 * matching data file. Other states reach both through one lazily created instance and look up
 * sprite data by image name.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace MagicPlanetSnack
{
	public class MPSAssets
	{
		SpriteSheetLoader m_spriteSheetLoader = new SpriteSheetLoader();
		Texture2D m_spriteSheetTexture = new Texture2D("Application/images/sheet1.png", false);

		public SpriteSheetLoader SpriteSheetLoader
		{
			get { return m_spriteSheetLoader; }
			set { m_spriteSheetLoader = value; }
		}

		public Texture2D SpriteSheetTexture
		{
			get { return m_spriteSheetTexture; }
			set { m_spriteSheetTexture = value; }
		}

		public MPSAssets()
		{
			m_spriteSheetLoader.LoadSpriteSheet("../Application/images/sheet1.dat");
		}

		static MPSAssets m_instance = null;
		
		/// <summary>
		/// Singleton instance of MPSAssets
		/// </summary>
		/// <returns>
		/// A <see cref="MPSAssets"/>
		/// </returns>
		public static MPSAssets Instance
		{
			get
			{
				// The first read builds the instance, so the texture and data file load at that
				// moment rather than at startup.
				if (m_instance == null)
					m_instance = new MPSAssets();
				return m_instance;
			}
		}
	}
}
