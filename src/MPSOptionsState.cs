/*
 * Runs the options screen. Initialize builds a scrolling grid of star tiles, a title and a
 * three-entry menu. Update moves the cursor with the up and down keys, applies touches or button
 * presses to the shared MPSSettings, and scrolls the stars each frame. Menu text is kept in
 * m_menuStrings and turned into TextObjects by UpdateMenuOptions, which destroys and rebuilds
 * every entry, so a changed label only shows after that call. Choosing Back hands control to the
 * title screen, and Exit clears the whole scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace MagicPlanetSnack
{
	public class MPSOptionsState : IAppState
	{
		/// <summary>
		/// The values double as indexes into m_menu and m_menuStrings and as the row number in the
		/// menu layout. numMenuObjects must stay last and equal the number of entries.
		/// </summary>
		private enum MenuObjects
		{
			ScreenMode = 0,
			Music = 1,
			Back = 2,
			
			numMenuObjects = 3
		};
		
		private Entity[,] m_bgEnts;
		private TextManager m_textManager;
		private TextObject[] m_menu;
		/// <summary>
		/// These are the labels without the cursor mark. The ScreenMode and Music entries are
		/// rewritten from the settings before they are shown.
		/// </summary>
		private string[] m_menuStrings = {"Hamburger", "Music ",  "Back"};
		private int m_backgroundRows = 6, m_backgroundColumns = 8;
		private float m_menuOffsetY = -2.0f;
		private MenuObjects m_currObject = MenuObjects.ScreenMode;
		
		public MPSOptionsState()
		{
		}
		
		public void Initialize()
		{
			Director.Instance.CurrentScene.Camera2D.SetViewX(
				MPSSettings.Instance.CamXHorizontal, new Vector2(0,0));
			
			// The tiles are centred on the origin. With 8 columns, (j - 3.5) gives column offsets
			// from -3.5 to 3.5 tile widths. With 6 rows, the integer i - 3 gives row offsets from
			// -3 to 2 tile heights.
			m_bgEnts = new Entity[m_backgroundRows,m_backgroundColumns];
			m_textManager = new TextManager();
			
			for(int i = 0; i < m_backgroundRows; ++i)
			{
				for(int j = 0; j < m_backgroundColumns; ++j)
				{
					m_bgEnts[i, j] = new Entity(
						MPSAssets.Instance.SpriteSheetTexture, 
						MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("stars"),
						1.0f, 1.0f, Director.Instance.CurrentScene, -1);             
					m_bgEnts[i,j].Pos = new Vector2(
						(j - ((m_backgroundColumns-1)/2.0f)) * 
						m_bgEnts[i,j].PixelSize.X * MPSSettings.Instance.BasePixelSize, 
						(i - m_backgroundRows/2) * 
						m_bgEnts[i,j].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
				}
			}
			
			TextObject title = new TextObject("Magic planet", FontName.med, m_textManager,
				Director.Instance.CurrentScene, Vector2.Zero, MPSFontSize.x4);
			title.Pos = new Vector2(-(title.GetWidth()/2.0f)+0.5f, 7.0f);
			
			TextObject subtitle = new TextObject("OPTIONS", FontName.med, m_textManager,
				Director.Instance.CurrentScene,	Vector2.Zero, MPSFontSize.x4);
			subtitle.Pos = new Vector2(-(subtitle.GetWidth()/2.0f)+0.5f, 5.0f);
			
			// Entries start as null, and UpdateMenuOptions checks for that before destroying an
			// old entry.
			m_menu = new TextObject[(int)MenuObjects.numMenuObjects];
			
			// Music is stored as 0 to 3 but shown as 1 to 4.
			m_menuStrings[(int)MenuObjects.Music] = "Music " + (MPSSettings.Instance.Music+1).ToString();
			if(MPSSettings.Instance.Vertical)
				m_menuStrings[(int)MenuObjects.ScreenMode] = "Hotdog";
			
			UpdateMenuOptions();
				
		}
		
		public void Update(float timeStep)
		{
			
			// In vertical mode, the horizontal view is applied for the body of the frame and the
			// vertical view is set again at the end.
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(
					MPSSettings.Instance.CamXHorizontal, new Vector2(0,0));
			}
			
			if(ControllerData.Instance.DownKeyPressed)
			{
				// Moving down from Back wraps to ScreenMode. Moving up from ScreenMode gives -1,
				// which wraps to Back.
				m_currObject++;
				if(m_currObject >= MenuObjects.numMenuObjects)
					m_currObject = MenuObjects.ScreenMode;
				UpdateMenuOptions();
			}
			if(ControllerData.Instance.UpKeyPressed)
			{
				m_currObject--;
				if(m_currObject < 0)
					m_currObject = MenuObjects.Back;
				UpdateMenuOptions();
			}
			
			if(ControllerData.Instance.IsTouched)
			{
				for(int i = 0; i < m_menu.Length; ++i)
				{
					// A touch hits an entry when it lies between the entry's left edge and that
					// edge plus its width, and within 0.5 of the entry's Y. Entries sit at Y -2,
					// -3 and -4, so their bands do not overlap.
					if(ControllerData.Instance.TouchCoords.X > 
						m_menu[i].Pos.X &&
						ControllerData.Instance.TouchCoords.X < 
						m_menu[i].Pos.X + m_menu[i].GetWidth() &&
						ControllerData.Instance.TouchCoords.Y <
						m_menu[i].Pos.Y  + (0.5f) &&
						ControllerData.Instance.TouchCoords.Y >
						m_menu[i].Pos.Y  - (0.5f))
					{
						if(i == (int)MenuObjects.Music)
						{
							// Cycles through 0, 1, 2 and 3, then back to 0.
							MPSSettings.Instance.Music+= 1;
							if(MPSSettings.Instance.Music > 3)
							{
								MPSSettings.Instance.Music = 0;
							}
							m_menuStrings[(int)MenuObjects.Music] = "Music " + (MPSSettings.Instance.Music+1).ToString();
							UpdateMenuOptions();
						}
						else if(i== (int)MenuObjects.ScreenMode)
						{
							MPSSettings.Instance.Vertical = 
								!MPSSettings.Instance.Vertical;
							if(MPSSettings.Instance.Vertical)
								m_menuStrings[(int)MenuObjects.ScreenMode] = "Hotdog";
							else m_menuStrings[(int)MenuObjects.ScreenMode] = "Hamburger";					
							UpdateMenuOptions();
						}
						else if(i == (int)MenuObjects.Back)
						{
							// The touch loop and the button check below still run for the rest of
							// this frame.
							AppMain.appMgr.ChangeState(
								new MPSTitleScreen(false));
						}
					}
				}
			}
			
			// Any button acts on the entry under the cursor, the same way a touch acts on the
			// entry that was touched.
			if(ControllerData.Instance.AnyButtonPressed)
			{
				if(m_currObject == MenuObjects.Back)
					AppMain.appMgr.ChangeState(new MPSTitleScreen(false));
				else if(m_currObject == MenuObjects.ScreenMode)
				{
					MPSSettings.Instance.Vertical = !MPSSettings.Instance.Vertical;
					if(MPSSettings.Instance.Vertical)
						m_menuStrings[(int)MenuObjects.ScreenMode] = "Hotdog";
					else m_menuStrings[(int)MenuObjects.ScreenMode] = "Hamburger";
					UpdateMenuOptions();
				}
				else if(m_currObject == MenuObjects.Music)
				{
					MPSSettings.Instance.Music+= 1;
					if(MPSSettings.Instance.Music > 3)
					{
						MPSSettings.Instance.Music = 0;
					}
					m_menuStrings[(int)MenuObjects.Music] = "Music " + (MPSSettings.Instance.Music+1).ToString();
					UpdateMenuOptions();
				}
			}
			
			for(int i = 0; i < m_backgroundRows; ++i)
			{
				for(int j = 0; j < m_backgroundColumns; ++j)
				{
					//increase background star movement
					m_bgEnts[i,j].Pos = m_bgEnts[i,j].Pos + 
						new Vector2(0.0f, timeStep);  
						
					// Rows move in positive Y at one unit per second. Once a row passes Y 10, it
					// jumps back by the grid's full height of 6 tile heights.
					if(m_bgEnts[i,j].Pos.Y > 10.0f)
						m_bgEnts[i,j].Pos -= 
							new Vector2(0.0f, m_backgroundRows *
							m_bgEnts[i,j].PixelSize.Y *
							MPSSettings.Instance.BasePixelSize);
				}
			}
			
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(
					-MPSSettings.Instance.CamXVertical, new Vector2(0,0));
			}
		}
		
		private void UpdateMenuOptions()
		{
			for(int i = 0; i < (int)MenuObjects.numMenuObjects; ++i)
			{
				if(m_menu[i] != null)
					m_menu[i].Destroy();
				
				// The selected entry gets a leading ">" and is centred using its own width, so the
				// cursor mark shifts that line's text.
				if((int)m_currObject == i)
					m_menu[i] = new TextObject(">" + m_menuStrings[i], FontName.med,
						m_textManager, Director.Instance.CurrentScene, Vector2.Zero, MPSFontSize.x4);
				else m_menu[i] = new TextObject(m_menuStrings[i], FontName.med,
						m_textManager, Director.Instance.CurrentScene, Vector2.Zero, MPSFontSize.x4);
				m_menu[i].Pos = new Vector2(-(m_menu[i].GetWidth() / 2.0f) + 0.5f, -i + m_menuOffsetY);
			}
			
			// Rebuilds the Music label from the current setting, ready for the next rebuild.
			m_menuStrings[(int)MenuObjects.Music] =
				"Music " + (MPSSettings.Instance.Music+1).ToString();
		}
		
		public void Exit()
		{
			// Removes every child of the current scene, which includes the stars, title and menu
			// created in Initialize.
			Director.Instance.CurrentScene.RemoveAllChildren(true);
		}
	}
}
