/*
 * Plays the ending: a sequence of captioned slides over a scrolling star background, with an
 * animated picture in the first slides. Initialize builds slide 0, and each press or touch in
 * Update moves m_currSlide forward by one step. It swaps in new animation frames and captions
 * until the final press hands the carried score to the high score state. The picture animates on a
 * 0.25 s timer that only runs while the slide index is below 3.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
	public class MPSSlideShowState : IAppState
	{
		Entity[,] m_bgEnts;
		TextManager m_textManager;
		
		SpriteData[] m_currAnimation;
		Entity m_pictureEnt;
		
		/// <summary>
		/// Width of one 32-pixel tile in world units; half of it is added to the centred captions
		/// as an offset.
		/// </summary>
		float m_tileWidth;
		
		TextObject[] m_slideTexts;
		
		int m_backgroundRows = 6;
		int m_backgroundColumns = 7;
		
		float m_animationTimer = 0.250f;
		int m_currentFrame = 0;
		
		Random m_random = new Random();
		
		/// <summary>
		/// Slide index: 0 "WAIT!", 1 "(POOF)", 2 "BEST FRIENDS!", 3 three-line text with no
		/// picture, 4 "THE END"; a press on 4 leaves the state.
		/// </summary>
		int m_currSlide = 0;
		int m_score;
		
		public MPSSlideShowState(int score)
		{
			m_score = score;
		}
		
		public void Initialize()
		{
			Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
			
			m_bgEnts = new Entity[m_backgroundRows, m_backgroundColumns];
			m_textManager = new TextManager();
			
			//Set up tile width from the camera's pixel size
            m_tileWidth = Director.Instance.CurrentScene.Camera2D.GetPixelSize() * 32;
			
			for(int rows = 0; rows < m_backgroundRows; rows++)
			{
				for(int cols = 0; cols < m_backgroundColumns; cols++)
				{
					m_bgEnts[rows, cols] = new Entity(MPSAssets.Instance.SpriteSheetTexture, MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("stars"), 1.0f, 1.0f, Director.Instance.CurrentScene, -1);
					// Same centring as the high score background but with seven columns, so column
					// offsets run -3..3 tiles. Positions here scale by the camera's pixel size.
					m_bgEnts[rows, cols].Pos = new Vector2((cols - (m_backgroundColumns - 1.0f)/ 2.0f) * m_bgEnts[rows, cols].PixelSize.X * Director.Instance.CurrentScene.Camera2D.GetPixelSize(), (rows - m_backgroundRows/2) * m_bgEnts[rows, cols].PixelSize.Y * Director.Instance.CurrentScene.Camera2D.GetPixelSize());					
				}
			}
			
			m_currAnimation = new SpriteData[4];
			m_currAnimation[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_0");
			m_currAnimation[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_1");
			m_currAnimation[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_2");
			m_currAnimation[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_3");
			
			// The entity is created without sprite data and then given frame 0 of the first
			// animation.
			m_pictureEnt = new Entity(MPSAssets.Instance.SpriteSheetTexture, null, 1.0f, 1.0f, Director.Instance.CurrentScene, 1);
			m_pictureEnt.SetTexture(MPSAssets.Instance.SpriteSheetTexture, m_currAnimation[0], Director.Instance.CurrentScene);
			
			m_slideTexts = new TextObject[1];
			m_slideTexts[0] = new TextObject("WAIT!", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
			m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth()/2.0f + m_tileWidth/2.0f, -5.0f);
		}
		
		public void Update(float timeStep)
		{
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
			}
			//Animate
			m_animationTimer -= timeStep;
			// Stopping at slide 3 keeps the timer from touching the picture after it is destroyed
			// on the move to slide 3.
			if(m_animationTimer < 0.0f && m_currSlide < 3)
			{
				m_currentFrame++;
				// The frame index carries over when a slide swaps in a different animation; the
				// modulo keeps it valid for the new length. For example, frame 3 of four becomes 4
				// % 3 = 1 in a three-frame set. The new frames appear only at the next timer tick.
				m_currentFrame %= m_currAnimation.Length;
				m_pictureEnt.Destroy();
				m_pictureEnt = new Entity(MPSAssets.Instance.SpriteSheetTexture, null, 1.0f, 1.0f, Director.Instance.CurrentScene, 1);
				m_pictureEnt.SetTexture(MPSAssets.Instance.SpriteSheetTexture, m_currAnimation[m_currentFrame], Director.Instance.CurrentScene);
			
				m_animationTimer = 0.250f;
			}
			
			if (ControllerData.Instance.AnyButtonPressed || ControllerData.Instance.StartKeyPressed || ControllerData.Instance.IsTouched)
			{
				if (m_currSlide == 0)
				{
					m_currAnimation = new SpriteData[4];
					m_currAnimation[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end2_0");
					m_currAnimation[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end2_1");
					m_currAnimation[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end2_2");
					m_currAnimation[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end2_3");

					// The previous captions are destroyed before the array is replaced, so that
					// they leave the scene.
					ClearText();
					
					m_slideTexts = new TextObject[1];
					m_slideTexts[0] = new TextObject("(POOF)", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth()/2.0f + m_tileWidth/2.0f, -5.0f);
					
					m_currSlide++;
				}
				else if (m_currSlide == 1)
				{
					m_currAnimation = new SpriteData[3];
					m_currAnimation[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end3_0");
					m_currAnimation[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end3_1");
					m_currAnimation[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end3_2");

					ClearText();
					
					m_slideTexts = new TextObject[1];
					m_slideTexts[0] = new TextObject("BEST FRIENDS!", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth()/2.0f + m_tileWidth/2.0f, -5.0f);
					
					m_currSlide++;
				}
				else if (m_currSlide == 2)
				{
					// The picture goes away for the text-only slides; the guard on m_currSlide
					// keeps it from being recreated.
					m_pictureEnt.Destroy();
					
					ClearText();
					
					m_slideTexts = new TextObject[3];
					m_slideTexts[0] = new TextObject("AND THEY ATE", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth()/2.0f + m_tileWidth/2.0f, 1.0f);
					
					m_slideTexts[1] = new TextObject("THE ENTIRE", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth()/2.0f + m_tileWidth/2.0f, 0.0f);
					
					m_slideTexts[2] = new TextObject("UNIVERSE.", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[2].Pos = new Vector2(-m_slideTexts[2].GetWidth()/2.0f + m_tileWidth/2.0f, -1.0f);
					
					m_currSlide++;
				}
				else if (m_currSlide == 3)
				{
					ClearText();
					
					m_slideTexts = new TextObject[3];
					m_slideTexts[0] = new TextObject("THE", FontName.large, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					// The large-font "THE END" lines use a bigger horizontal offset (tile width /
					// 1.5) than the other captions.
					m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth()/2.0f + m_tileWidth/1.5f, 1.0f);
					
					m_slideTexts[1] = new TextObject("END", FontName.large, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
					m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth()/2.0f + m_tileWidth/1.5f, -1.0f);
					
					m_currSlide++;
				}
				else if (m_currSlide == 4)
				{
					AppMain.appMgr.ChangeState(new MPSHighScoreState(m_score));
				}
			}
			
			//Background Scroll
			for(int rows = 0; rows < m_backgroundRows; rows++)
			{
				for(int cols = 0; cols < m_backgroundColumns; cols++)
				{
					m_bgEnts[rows, cols].Pos += new Vector2(0, timeStep);
					if(m_bgEnts[rows, cols].Pos.Y > 10)
						m_bgEnts[rows, cols].Pos -= new Vector2(0, m_backgroundRows * m_bgEnts[rows, cols].PixelSize.Y * Director.Instance.CurrentScene.Camera2D.GetPixelSize());
				}
			}
			
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(-MPSSettings.Instance.CamXVertical, Vector2.Zero);
			}
		}
		
		private void ClearText()
		{
			for (int i = 0; i < m_slideTexts.Length; i++)
				m_slideTexts[i].Destroy();
		}
		
		public void Exit()
		{
			Director.Instance.CurrentScene.RemoveAllChildren(true);
		}
	}
}
