/*
 * Reads a plain-text sprite sheet index, one "name = x y width height" entry per line, into a list
 * of SpriteData, and looks entries up by name. LoadSpriteSheet must run before GetDataForImage,
 * because the list is created there.
 */
using System.Collections.Generic;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace MagicPlanetSnack
{
	public class SpriteSheetLoader
	{
		private List<SpriteData> m_spriteData;
		
		private static int GetInt(FileStream hStream)
		{
			string digits = "";
			char c = (char)hStream.ReadByte();
			
			while (c != ' ' && c != '\n' && c != '\uffff')
			{
				digits += c;
				c = (char)hStream.ReadByte();
			}
			
			return int.Parse(digits);
		}
		
		private static void SkipBytes(FileStream hStream, int bytesToSkip)
		{
			for(int i = 0; i < bytesToSkip; ++i)
				hStream.ReadByte();
		}
		
		/*Example in file:
		mud_rd_4w = 864 0 144 160
  		mud_rd_4w_b = 1008 0 144 160
  		mud_rd_4w_c = 1152 0 144 160
  		mud_rd_4w_d = 0 160 144 160*/
		
		public bool LoadSpriteSheet(string fileName)
		{
			// Each load replaces any earlier entries.
			m_spriteData = new List<SpriteData>();
			
			if(File.Exists(fileName))
			{
   		 		using FileStream hFile = File.OpenRead(fileName);
                if (hFile != null)
       			{
            	    while (hFile.Position != hFile.Length)
            	    {
						string name = "";
						char c = (char)hFile.ReadByte();
						while (c != ' ' && c != '\n' && c != '\uffff')
						{
							name += c;
							c = (char)hFile.ReadByte();
						}
						
						// Skips the "= " after the space that ended the name. For "mud_rd_4w = 864
						// 0 144 160", the name stops at the first space, this call skips "= ", and
						// GetInt then yields 864, 0, 144 and 160, the last one ended by the
						// newline.
						SkipBytes(hFile, 2);
						
						SpriteData data = new SpriteData();
						data.name = name;
						try {
							data.x = GetInt(hFile);
							data.y = GetInt(hFile);
							data.width = GetInt(hFile);
							data.height = GetInt(hFile);
						} catch (System.FormatException) {
							// A blank line or a missing number ends the load; lines read before it stay.
							return false;
						}
						m_spriteData.Add(data);
						
            	    }
       			}
				hFile.Close();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Searches the list in order, so the first entry with that name wins, and an unknown name
		/// gives null.
		/// </summary>
		public SpriteData GetDataForImage(string imgName)
		{
			for(int i = 0; i < m_spriteData.Count; ++i)
			{
				if(m_spriteData[i].name == imgName)
					return m_spriteData[i];
			}
			return null;
		}
		
	}
	
	public class SpriteData
	{
		public string name;
		public int x;
		public int y;
		public int width;
		public int height;
		
		/// <summary>
		/// The name is left null.
		/// </summary>
		public static SpriteData Empty()
		{
			SpriteData d = new SpriteData();
			d.x = 0;
			d.y = 0;
			d.width = 0;
			d.height = 0;
			
			return d;
		}
		
	}
	
	
}
