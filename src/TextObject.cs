/*
 * Turns a string into one sprite entity per character, drawn from one of three font tables. Glyphs
 * are laid out left to right, and each newline moves down one unit. Newline positions stay null in
 * the array, and every loop skips them. Setting Pos re-lays all glyphs from the new origin, and
 * Destroy removes the glyphs before the container.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
	public class TextObject : Entity
	{
		private Entity[] m_ents;
		private int m_numEnts;
		private TextManager m_textManager;

		public override Vector2 Pos {
			get {
				return base.Pos;
			}
			set {
				base.Pos = value;
				// Lines are laid out as in the constructor: a newline restarts the column one glyph in
				// and moves down one unit.
				int column = 0, row = 0;
				// The column++ in the loop header also runs after a newline reset, which is what
				// starts each new line at column 1.
				for(int i = 0; i < m_numEnts; i++, column++)
					if(m_ents[i]!=null)
						m_ents[i].Pos = new Vector2(base.Pos.X + column * m_ents[i].PixelSize.X * m_basePixelSize , base.Pos.Y - row);
					else
					{
						column = 0;
						row++;
					}
			}
		}

		/// <summary>
		/// The glyph entities are separate scene objects, so each one is destroyed here before the
		/// container itself.
		/// </summary>
		public override void Destroy ()
		{
			for(int i = 0; i < m_numEnts; i++)
				if(m_ents[i]!=null)
					m_ents[i].Destroy();

			base.Destroy();
		}
		

		public TextObject ( string sentence, FontName font, TextManager textManager, Scene scene, Vector2 pos, int layer) : base ( null, null, 1, 1, scene, layer)
		{
			// Uppercasing means the tables need only uppercase glyphs. The index is the character
			// code minus 32, so 'A' (65) maps to entry 33.
			sentence = sentence.ToUpper();
			m_textManager = textManager;
			m_numEnts = sentence.Length;
			m_ents = new Entity[m_numEnts];
			int column = 0;
			int row = 0;
			for(int i = 0; i < m_numEnts; i++)
			{
				if(sentence[i] == '\n')
				{
					m_ents[i] = null;
					column = 0;
					row++;
				}
				else
				{
					if(font == FontName.small)	m_ents[i] = new Entity(MPSAssets.Instance.SpriteSheetTexture, m_textManager.SmallFontTextures[sentence[i]-32] , 1, 1, scene, layer);
					if(font == FontName.med)		m_ents[i] = new Entity(MPSAssets.Instance.SpriteSheetTexture, m_textManager.MedFontTextures[sentence[i]-32] , 1, 1, scene, layer);
					if(font == FontName.large)		m_ents[i] = new Entity(MPSAssets.Instance.SpriteSheetTexture, m_textManager.LargeFontTextures[sentence[i]-32] , 1, 1, scene, layer);
					// The x offset is column times this glyph's own width, so spacing is even only
					// when glyph widths match.
					m_ents[i].Pos = new Vector2(pos.X + column*m_ents[i].PixelSize.X*m_basePixelSize , pos.Y - row);
				}
				column++;
			}
		}

		public float GetWidth()
		{
			// This sums every glyph on every line, so multi-line text reports the total width, not
			// the widest line.
			float width = 0.0f;
			for(int i = 0; i < m_numEnts; i++)
			{
				if(m_ents[i]!=null)
					width += m_ents[i].PixelSize.X;
			}
			return width * m_basePixelSize;
		}
	}
}
