/*
 * Holds game-wide settings in a lazily created singleton shared by the menu, sound and game code.
 * Its constructor reads the current Director scene camera, so the first access to Instance must
 * come after that scene exists.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
	public class MPSSettings
	{
		private bool vertical = false;
		private int debugMode = 0; //0 == no debug, 1 = debug gravity, 2 = debug game modes, 3 == no sound
		private int music = 0;
		private bool thxMode = false;
		private int resolution = 0;
		/// <summary>
		/// This is the scale factor the options screen multiplies a sprite's PixelSize by to get
		/// world units.
		/// </summary>
		private float basePixelSize = 0.02941176f;
		
		private static MPSSettings m_instance = null;
		
		public float BasePixelSize
		{
			get { return basePixelSize; }
			set { basePixelSize = value; }
		}
			
		
		public int Resolution
		{
			get { return resolution; }
		}
		
		public int Music
		{
			get { return music; }
			set { music = value; }
		}
		
		public bool ThxMode
		{
			get { return thxMode; }
			set{ thxMode = value; }
		}
		
		public int DebugMode
		{
			get { return debugMode; }
			set { debugMode = value; }
		}
		
		public bool Vertical
		{
			get { return vertical; }
			set { vertical = value; }
		}
		
		Vector2 m_camXVertical;
		Vector2 m_camXHorizontal;
		public Vector2 CamXVertical
		{
			get { return m_camXVertical; }
			set { m_camXVertical = value; }				
		}
		
		public Vector2 CamXHorizontal
		{
			get { return m_camXHorizontal; }
			set { m_camXHorizontal = value; }				
		}
		
		public static MPSSettings Instance
		{
			get
			{
				if(m_instance == null)
					m_instance = new MPSSettings();
				return m_instance;
			}
		}

		public MPSSettings()
		{	
			// Captures the horizontal view, then sets the view's Y from X scaled by 1/aspect and
			// by 0.59. It records the resulting X as the vertical view and finally restores the
			// horizontal view.
			m_camXHorizontal = Director.Instance.CurrentScene.Camera2D.X();
			Director.Instance.CurrentScene.Camera2D.SetViewY(
				Director.Instance.CurrentScene.Camera2D.X() * 
				(1.0f / Director.Instance.CurrentScene.Camera2D.Aspect) * 
				0.59f, 
				new Vector2(0,0));
			
			m_camXVertical = Director.Instance.CurrentScene.Camera2D.X();
			Director.Instance.CurrentScene.Camera2D.SetViewX(m_camXHorizontal, 
				new Vector2(0,0));
			
			// A screen height of 480 maps to 1 and 800 maps to 2. Any other height leaves 0.
			if(Director.Instance.GL.Context.Screen.Height == 480)
				resolution = 1;
			else if(Director.Instance.GL.Context.Screen.Height == 800)
				resolution = 2;	
		}
	}
}
