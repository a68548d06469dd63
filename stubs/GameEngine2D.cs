// Stand-in for the handheld SDK's Sce.PlayStation.HighLevel.GameEngine2D: the director, scenes and
// sprites keep real state (child lists, quads, a 2D camera and a 60 Hz clock) but draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Director
	{
		public static Director Instance { get; private set; }

		public DirectorGL GL { get; private set; }
		public Scene CurrentScene { get; private set; }
		/// <summary>
		/// Seconds; each Update is one 60 Hz frame, so every run is repeatable.
		/// </summary>
		public double DirectorTime { get; private set; }

		/// <summary>
		/// The device starts an app inside its Application folder, so relative paths such as
		/// "../Application/images" resolve from there.
		/// </summary>
		public static void Initialize(uint spritesCapacity, uint drawHelpersCapacity, GraphicsContext context)
		{
			Instance = new Director();
			Instance.GL = new DirectorGL { Context = context ?? new GraphicsContext() };
			Directory.SetCurrentDirectory(Path.Combine(AppContext.BaseDirectory, "Application"));
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			CurrentScene = scene;
		}

		public void Update()
		{
			DirectorTime += 1.0 / 60.0;
		}

		public void Render()
		{
		}

		public void PostSwap()
		{
		}
	}

	public class DirectorGL
	{
		public GraphicsContext Context;
	}

	public class Node
	{
		public List<Node> Children { get; } = new List<Node>();

		/// <summary>
		/// The order only sets the drawing order, and nothing is drawn.
		/// </summary>
		public void AddChild(Node child, int order = 0)
		{
			Children.Add(child);
		}

		public void RemoveChild(Node child, bool doCleanup)
		{
			Children.Remove(child);
		}

		public void RemoveAllChildren(bool doCleanup)
		{
			Children.Clear();
		}
	}

	public class Scene : Node
	{
		public Camera2D Camera2D { get; } = new Camera2D();
	}

	public class SpriteList : Node
	{
		public SpriteList(TextureInfo textureInfo)
		{
		}
	}

	/// <summary>
	/// A rectangle's corner T and size S.
	/// </summary>
	public struct Quad
	{
		public Vector2 T;
		public Vector2 S;
	}

	public class SpriteUV : Node
	{
		public Vector2 Position;
		public Quad Quad;
		public Quad UV;

		public SpriteUV(TextureInfo textureInfo)
		{
		}

		/// <summary>
		/// Puts the quad's centre on the sprite's position.
		/// </summary>
		public void CenterSprite()
		{
			Quad.T = Quad.S * -0.5f;
		}
	}

	/// <summary>
	/// A view given by its centre and its X half-axis. The Y half-axis is the X one turned a
	/// quarter anticlockwise and divided by the aspect, so a view whose X points up the world
	/// shows world-up at screen-right. The default view is 16 world units tall on the screen.
	/// </summary>
	public class Camera2D
	{
		Vector2 m_center = Vector2.Zero;
		Vector2 m_x = new Vector2(8.0f * 960.0f / 544.0f, 0.0f);

		public float Aspect { get { return 960.0f / 544.0f; } }

		Vector2 Y { get { return new Vector2(-m_x.Y, m_x.X) * (1.0f / Aspect); } }

		public Vector2 X()
		{
			return m_x;
		}

		public void SetViewX(Vector2 x, Vector2 center)
		{
			m_x = x;
			m_center = center;
		}

		public void SetViewY(Vector2 y, Vector2 center)
		{
			m_x = new Vector2(y.Y, -y.X) * Aspect;
			m_center = center;
		}

		/// <summary>
		/// World units per screen pixel.
		/// </summary>
		public float GetPixelSize()
		{
			return (float)Math.Sqrt(m_x.LengthSquared()) * 2.0f / 960.0f;
		}

		/// <summary>
		/// The touch's screen pixel (top-left origin) in world coordinates through this view.
		/// </summary>
		public Vector2 GetTouchPos(int index, bool previous)
		{
			Vector2 pixel = SystemEvents.s_touchPixel;
			return m_center + m_x * (pixel.X / 480.0f - 1.0f) + Y * (1.0f - pixel.Y / 272.0f);
		}
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public class TextureInfo
	{
		Texture2D m_texture;

		public TextureInfo(Texture2D texture)
		{
			m_texture = texture;
		}

		public Vector2 TextureSizef
		{
			get { return m_texture == null ? Vector2.Zero : new Vector2(m_texture.Width, m_texture.Height); }
		}
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Collision
{
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.SceneSystem
{
}
