// Stand-in for the handheld SDK's Sce.PlayStation.Core.Graphics: a texture only knows its size,
// read from the PNG header, and the context draws nothing on its 960x544 screen.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Graphics
{
	public class Texture2D : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>
		/// The path is taken from the program's folder, where the build puts Application/. A
		/// missing file throws, as on the device.
		/// </summary>
		public Texture2D(string fileName, bool mipmap)
		{
			byte[] header = new byte[24];
			using (FileStream file = File.OpenRead(Path.Combine(AppContext.BaseDirectory, fileName)))
				file.ReadExactly(header, 0, header.Length);
			// The PNG's IHDR chunk holds width and height as big-endian integers at bytes 16 and 20.
			Width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			Height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
		}

		public void Dispose()
		{
		}
	}

	public struct ScreenSize
	{
		public int Width;
		public int Height;
	}

	public class GraphicsContext
	{
		public ScreenSize Screen { get { return new ScreenSize { Width = 960, Height = 544 }; } }

		public void SetClearColor(float r, float g, float b, float a)
		{
		}

		public void Clear()
		{
		}

		public void SwapBuffers()
		{
		}
	}
}
