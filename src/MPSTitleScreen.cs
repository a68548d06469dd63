/*
 * Runs the title screen as an app state: Initialize builds a scrolling star grid, the title sprite
 * and text, a pool of particles that spray off the title letters, and a three-item menu, and it
 * must run before Update because Update reads every one of those entities. Each frame, Update
 * handles touch and up/down/confirm input, counts down an idle timer that switches to the intro
 * slides, scrolls the stars and moves the particles. UpdateMenuOptions rebuilds every menu label
 * whenever the selection changes. Exit stops the sound and clears the scene.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class MPSTitleScreen : IAppState
	{
		/// <summary>
		/// Values match the indices of m_menuStrings and m_menu; numMenuObjects is the item count
		/// (3), used to size m_menu and to wrap the selection.
		/// </summary>
		enum MenuObjects
		{
			Start = 0,
			Options,
			HighScores,
			
			numMenuObjects
		}
		private string[] m_menuStrings = new string[] { "Start", "Options", "High Scores" };
		private int m_backgroundRows = 6;
		private int m_backgroundColumns = 8;
		private Entity[,] m_bgEnts;
		private SoundManager m_soundManager;
		private TextManager m_textManager;
		private TextObject[] m_menu;
		private float m_menuOffsetY = -2.0f;
		private MenuObjects m_currObject = MenuObjects.Start;
		private SpriteData[] m_particleSprites;
		private TextObject m_textMagic_Planet;
		private TextObject m_textSnack;
		private int m_numParticles = 320;
		private MenuParticle[] m_particles;
		private Random m_random = new Random();
		/// <summary>
		/// Seconds left before the intro slides start; only up/down presses put it back to 4.
		/// </summary>
		private float m_slideShowCountDown = 4.0f;
		/// <summary>
		/// A particle whose timeLeft is zero or less is respawned on the next UpdateParticles call.
		/// </summary>
		struct MenuParticle
		{
			public Entity ent;
			public Vector2 vel;
			public float timeLeft;
		}

		/// <summary>
		/// All setup happens in Initialize, not here.
		/// </summary>
		public MPSTitleScreen(bool startMusic = true)
		{
		}

		public void Initialize()
		{
			m_soundManager = new SoundManager();
			m_soundManager.SwitchMusicZone(MPSMusicZones.Planet);
			m_soundManager.StartPlanetMusic();

			m_particleSprites = new SpriteData[9];
			m_particleSprites[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_0");
			m_particleSprites[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_1");
			m_particleSprites[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_2");
			m_particleSprites[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_3");
			m_particleSprites[4] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_4");
			m_particleSprites[5] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_5");
			m_particleSprites[6] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("particle_6");

			Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);

			m_bgEnts = new Entity[m_backgroundRows, m_backgroundColumns];

			m_textManager = new TextManager();

			for (int row = 0; row < m_backgroundRows; row++)
			{
				for (int col = 0; col < m_backgroundColumns; col++)
				{
					m_bgEnts[row, col] = new Entity
					(
						MPSAssets.Instance.SpriteSheetTexture,
						MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("stars"),
						1,1,
						Director.Instance.CurrentScene						
					);
					// Centres the grid on the origin: with 8 columns, (8-1)/2 = 3.5, so columns
					// sit at -3.5 to +3.5 tiles; rows use integer division (6/2 = 3), giving -3 to
					// +2 tiles.
					m_bgEnts[row, col].Pos = new Vector2(
						(col-(m_backgroundColumns-1) / 2.0f)* m_bgEnts[row, col].PixelSize.X * MPSSettings.Instance.BasePixelSize + 0,
						(row - m_backgroundRows / 2)* m_bgEnts[row, col].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
				}
			}
			var title = new Entity(
				MPSAssets.Instance.SpriteSheetTexture,
				null,
				1, 1,
				Director.Instance.CurrentScene,
				(int)MPSSortLayers.GROUND_OBJECTS
			);
			title.SetTexture(MPSAssets.Instance.SpriteSheetTexture, MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("title_0"), Director.Instance.CurrentScene);
			title.Pos = new Vector2(1, 0);
			m_textMagic_Planet = new TextObject(
				"Magic planet",
				FontName.med,
				m_textManager,
				Director.Instance.CurrentScene,
				Vector2.Zero, (int)MPSSortLayers.BACKGROUND_OBJECTS
				);
			// Centres the text horizontally, shifted right by 0.5.
			m_textMagic_Planet.Pos = new Vector2(-m_textMagic_Planet.GetWidth() / 2.0f + 0.5f, 7);
			m_textSnack = new TextObject(
				"SNACK",
				FontName.large,
				m_textManager,
				Director.Instance.CurrentScene,
				Vector2.Zero, (int)MPSSortLayers.BACKGROUND_OBJECTS
				);
			m_textSnack.Pos = new Vector2(-m_textSnack.GetWidth() / 2.0f+ 1, 5);
			m_particles = new MenuParticle[m_numParticles];
			for (int i = 0; i < m_numParticles; i++)
			{
				m_particles[i].ent = new Entity(
				MPSAssets.Instance.SpriteSheetTexture,
				m_particleSprites[i%6],
				1, 1,
				Director.Instance.CurrentScene,
				(int)MPSSortLayers.GROUND_OBJECTS
			);
				// Zero lifetime makes every particle spawn on the first update.
				m_particles[i].timeLeft = 0;
			}
			// The entries stay null until UpdateMenuOptions creates them.
			m_menu = new TextObject[(int)MenuObjects.numMenuObjects];
			UpdateMenuOptions();
		}

		public void Update(float timeStep)
		{
			// Caps a long frame at 0.1 so the scrolling and the timer don't jump; 0.3 becomes 0.1,
			// while 0.2 is kept.
			if (timeStep > 0.25f) timeStep = 0.1f;

			// In vertical mode the horizontal view is set for this update and put back to the
			// vertical view at the end of Update.
			if (MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
			}
			if (ControllerData.Instance.IsTouched)
			{
				// A label is hit when the touch lies between its left edge and left edge plus
				// width, and within 0.5 above or below its Y.
				for (int i = 0; i < m_menu.Length; i++)
				{
					if (
						ControllerData.Instance.TouchCoords.X > m_menu[i].Pos.X &&
						ControllerData.Instance.TouchCoords.X < m_menu[i].Pos.X + m_menu[i].GetWidth()
						&& ControllerData.Instance.TouchCoords.Y < m_menu[i].Pos.Y + (0.5f) &&
						ControllerData.Instance.TouchCoords.Y > m_menu[i].Pos.Y - (0.5f)
						)
					{
						if (i == (int)MenuObjects.Start) AppMain.appMgr.ChangeState(new MPSState());
						else if (i == (int)MenuObjects.Options) AppMain.appMgr.ChangeState(new MPSOptionsState());
						else if (i == (int)MenuObjects.HighScores) AppMain.appMgr.ChangeState(new MPSHighScoreState(0));
					}
				}
			}

			m_soundManager.UpdateBGM();
			// The timer counts down even on a frame that changes state.
			m_slideShowCountDown -= timeStep;
			if(m_slideShowCountDown <0)
				AppMain.appMgr.ChangeState(new MPSIntroSlides());


			if (ControllerData.Instance.DownKeyPressed)
			{
				m_slideShowCountDown = 4.0f;
				// Stepping past HighScores gives numMenuObjects, which wraps to Start.
				m_currObject++;
				if (m_currObject >= MenuObjects.numMenuObjects)
					m_currObject = MenuObjects.Start;
				UpdateMenuOptions();
			}
			if (ControllerData.Instance.UpKeyPressed)
			{
				m_slideShowCountDown = 4.0f;
				// Stepping back from Start gives -1, which wraps to HighScores.
				m_currObject--;
				if (m_currObject < 0)
					m_currObject = MenuObjects.HighScores;
				UpdateMenuOptions();
			}

			// Opens the item that is currently selected.
			if (ControllerData.Instance.AnyButtonPressed || ControllerData.Instance.StartKeyPressed)
			{
				if (m_currObject == MenuObjects.Start)
				{
					AppMain.appMgr.ChangeState(new MPSState());
				}
				else if (m_currObject == MenuObjects.Options)
				{
					AppMain.appMgr.ChangeState(new MPSOptionsState());
				}
				else if (m_currObject == MenuObjects.HighScores)
				{
					AppMain.appMgr.ChangeState(new MPSHighScoreState(0));
				}
			}



			for (int row = 0; row < m_backgroundRows; row++)
			{
				for (int col = 0; col < m_backgroundColumns; col++)
				{
					// Stars rise one unit per second; above Y 10 a tile drops by the whole grid
					// height (rows times tile height), so the loop stays seamless.
					m_bgEnts[row, col].Pos += new Vector2(0, timeStep);
					if (m_bgEnts[row, col].Pos.Y > 10)
						m_bgEnts[row, col].Pos -= new Vector2(0, m_backgroundRows * m_bgEnts[row, col].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
				}
			}

			UpdateParticles(timeStep);
			if (MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(-MPSSettings.Instance.CamXVertical, Vector2.Zero);
			}
		}

		private void UpdateMenuOptions()
		{
			for (int i = 0; i < (int)MenuObjects.numMenuObjects; i++)
			{
				// The old label is destroyed first so the scene never holds two copies.
				if (m_menu[i] != null)
					m_menu[i].Destroy();
				if ((int)m_currObject == i)
					m_menu[i] = new TextObject(
						">" + m_menuStrings[i],
						FontName.med,
						m_textManager,
						Director.Instance.CurrentScene,
						Vector2.Zero, (int)MPSSortLayers.BACKGROUND_OBJECTS
					);
				else
					m_menu[i] = new TextObject(
							m_menuStrings[i],
							FontName.med,
							m_textManager,
							Director.Instance.CurrentScene,
							Vector2.Zero, (int)MPSSortLayers.BACKGROUND_OBJECTS
						);
				// Each item sits one unit below the last, from -2: Start at -2, Options at -3,
				// High Scores at -4. The width includes any ">", so the selected label recentres.
				m_menu[i].Pos = new Vector2(-m_menu[i].GetWidth() / 2.0f + 0.5f, -i + m_menuOffsetY);
			}
		}

		private void UpdateParticles(float timeStep)
		{
			for (int i = 0; i < m_numParticles; i++)
			{
				if(m_particles[i].timeLeft<=0)
				{
					// One in three respawns sit at SNACK on one of 5 evenly spaced points; the
					// rest sit on one of 11 points along Magic planet.
					if(m_random.Next()%3==0)
					{
						// snack
						m_particles[i].ent.Pos = new Vector2(m_textSnack.Pos.X + (m_random.Next()%5)*(m_textSnack.GetWidth()/5), m_textSnack.Pos.Y);
					}
					else
					{
						m_particles[i].ent.Pos = new Vector2(m_textMagic_Planet.Pos.X + (m_random.Next()%11) * (m_textMagic_Planet.GetWidth() / 11), m_textMagic_Planet.Pos.Y);
					}
					// Velocity is per call, not per second: X in (-0.05, 0] and Y in [0, 0.1), so
					// particles drift left and up for up to 0.5 seconds.
					m_particles[i].vel = new Vector2(-(float)m_random.NextDouble()*0.05f, (float)m_random.NextDouble()*0.1f);
					m_particles[i].timeLeft = (float)m_random.NextDouble() * 0.5f;
				}
				// Movement is not scaled by timeStep, so the speed follows the frame rate; only
				// the lifetime uses time.
				m_particles[i].ent.Pos += m_particles[i].vel;
				m_particles[i].timeLeft-=timeStep;
			}
		}

		public void Exit()
		{
			m_soundManager.ShutDown();
			// Removes everything Initialize added to the scene.
			Director.Instance.CurrentScene.RemoveAllChildren(true);
		}
	}
}
