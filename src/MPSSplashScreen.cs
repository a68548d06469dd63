/*
 * Runs the opening splash sequence as an app state: a 107-frame sprite animation at 15 frames per
 * second, then a still image slide, then a text slide, then a switch to the title screen.
 * Initialize loads the animation's texture and frame rectangles, builds the entity that shows them
 * and starts the first sound; it must run before Update, which relies on the entity and sound
 * manager it creates. Update counts m_animTimer down by the time step and uses m_currSplash to
 * pick the stage, moving only forward. Any button, the start key or a touch cuts the current stage
 * short. Exit shuts the sound manager down and empties the scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

using Sce.PlayStation.HighLevel.GameEngine2D;

using Sce.PlayStation.Core.Graphics;

namespace MagicPlanetSnack
{
	public class MPSSplashScreen : IAppState
	{
		
		//============
		// constants
		//============
		//----------
		// enums
		//----------
		private enum Splashes
		{
			/// <summary>
			/// Stage order; Update only ever advances from wolf to cass to ixvatec and never goes
			/// back.
			/// </summary>
			wolf,
			cass,
			ixvatec
		}
		
		//=========
		// fields
		//=========
		//----------
		// managers
		//----------
		SoundManager	m_soundManager;
		/// <summary>
		/// Created only when the text slide starts, so it is null during the first two stages.
		/// </summary>
		TextManager		m_textManager;
		
		//------------
		// textures
		//------------
		Texture2D		m_fenretroLogo;

		
		//--------------
		// SpriteLists
		//--------------
		SpriteList	m_currSpriteList	= null;
		
		//-------------
		// Entities
		//-------------
		Entity		m_pictureEnt;
		/// <summary>
		/// Holds the text slide's text; set to null once destroyed, which keeps the destroy and its
		/// sound to a single call.
		/// </summary>
		TextObject	m_textObject;

		//-------------------
		// Images on Sprite
		//-------------------
		SpriteData[] 	m_imageData	= new SpriteData[107];

		//---------------
		// App variables
		//---------------
		float		m_animFPS	= 15.0f;
		/// <summary>
		/// Seconds left before the next step. In the wolf stage it is the time until the next
		/// frame; in the later stages it is the time left on the slide, starting at 8.0.
		/// </summary>
		float		m_animTimer;
		/// <summary>
		/// Index of the frame last shown. It starts at 0 and is incremented before each draw; a
		/// skip writes 9999 so the next increment lands past the end of m_imageData.
		/// </summary>
		int			m_currFrame	= 0;
		/// <summary>
		/// Selects which block of Update runs; the constructor starts it at wolf.
		/// </summary>
		Splashes	m_currSplash;
		
		/// <summary>
		/// Only sets the stage; all loading waits for Initialize.
		/// </summary>
		public MPSSplashScreen()
		{
			//----------------------------
			// SET SPLASH COUNTER TO WOLF
			//----------------------------
			m_currSplash = Splashes.wolf;
		}
		
		/// <summary>
		/// Must be called before Update and Exit, since both use the sound manager and Update uses
		/// the entity created here. The animation timer starts at one frame period, 1/15 of a
		/// second.
		/// </summary>
		public void Initialize()
		{
			//------------------------
			// initialize anim timer
			//------------------------
			m_animTimer		= 1.0f / m_animFPS;
			
			//--------------------------
			// initialize sound manager
			//--------------------------
			m_soundManager	= new SoundManager();
			m_soundManager.StopPlanetMusic();

			//------------------------------
			// load initial art for splash
			//------------------------------
			SpriteSheetLoader ssLoader = new SpriteSheetLoader();

			// One texture backs every animation frame; the sprite list and the entity share it,
			// and Update disposes it when the animation ends.
			m_fenretroLogo = new Texture2D("Application/images/fenretro_ani.png", false);


			// Sprite list built on that texture and added to the current scene; Update passes it
			// in when switching frames.
			m_currSpriteList = new SpriteList(new Sce.PlayStation.HighLevel.GameEngine2D.Base.TextureInfo(m_fenretroLogo));
			Director.Instance.CurrentScene.AddChild(m_currSpriteList);

			// Reads the frame rectangles that GetDataForImage looks up by name below.
			ssLoader.LoadSpriteSheet("../Application/images/fenretro_ani.dat");

			// The lines below fill every slot of m_imageData, 107 frames in all. The frame count
			// here and the array size must stay equal, since Update treats
			// m_imageData.Length as the end of the animation.
			int frame = 0;
			

			// Each named frame goes into the slot matching its number, 00000 through 00106.
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00000");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00001");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00002");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00003");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00004");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00005");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00006");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00007");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00008");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00009");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00010");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00011");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00012");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00013");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00014");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00015");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00016");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00017");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00018");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00019");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00020");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00021");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00022");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00023");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00024");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00025");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00026");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00027");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00028");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00029");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00030");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00031");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00032");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00033");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00034");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00035");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00036");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00037");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00038");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00039");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00040");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00041");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00042");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00043");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00044");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00045");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00046");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00047");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00048");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00049");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00050");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00051");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00052");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00053");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00054");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00055");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00056");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00057");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00058");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00059");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00060");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00061");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00062");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00063");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00064");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00065");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00066");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00067");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00068");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00069");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00070");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00071");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00072");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00073");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00074");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00075");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00076");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00077");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00078");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00079");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00080");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00081");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00082");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00083");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00084");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00085");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00086");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00087");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00088");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00089");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00090");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00091");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00092");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00093");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00094");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00095");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00096");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00097");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00098");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00099");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00100");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00101");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00102");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00103");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00104");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00105");
			frame++;
			m_imageData[frame]   = ssLoader.GetDataForImage("fenretro_00106");
			frame++;

			// Shows frame 57 until the timer first runs out. Update increments m_currFrame before
			// drawing, so the animation then shows indices 1 through 106.
			m_pictureEnt = new Entity(m_fenretroLogo, 
						m_imageData[57],
						3f,
						3f,
                        Director.Instance.CurrentScene,
						-1);

			//-------------------
			// DO SPLASH SCREENS
			//-------------------
			m_soundManager.PlaySound(MPSSounds.FenreTro, .15f, false, false);
		}
		
		/// <summary>
		/// Large steps are clamped: any timeStep above 0.25 is replaced by 0.1, so a 1-second stall
		/// advances the splash by only 0.1 seconds. The stage blocks are separate checks, so a
		/// stage that finishes in this call hands over to the next stage's block in the same call.
		/// </summary>
		public void Update(float timeStep) // in seconds
		{
			//----------------------------
			// make sure timeStep is set
			//----------------------------
			if(timeStep > 0.25f)
				timeStep = 0.1f;
			
			//--------------------------
			// skip through the splash
			//--------------------------
			if(ControllerData.Instance.AnyButtonPressed ||
			   ControllerData.Instance.StartKeyPressed  ||
				ControllerData.Instance.IsTouched)
			{
				// Stops the animation's sound as part of the skip; input in the later stages also
				// reaches this block, where it changes nothing those stages read.
				m_soundManager.StopSound(MPSSounds.FenreTro);
				// Any value at or above 107 works here: the next increment in the wolf loop fails
				// the bounds check and ends the animation, no more than one frame period later.
				m_currFrame = 9999;
			}
			
			//------------------------------
			// decrement the animation time
			//------------------------------
			m_animTimer -= timeStep;
			
			//----------
			// WOLF
			//----------
			while(m_animTimer < 0.0f && m_currSplash == Splashes.wolf)
			{
				//---------------------------
				// reset to the next picture
				//---------------------------
				m_animTimer += 1.0f / m_animFPS;
				// The while loop can advance several frames in one call. With the timer at 0.02
				// and a timeStep of 0.2, it drops to -0.18 and needs three additions of 1/15 to
				// climb back to about 0.02, so three frames advance and only the last one stays
				// visible.
				m_currFrame++;
				
				//---------------------
				// any left to animate
				//---------------------
				if(m_currFrame < m_imageData.Length)
				{
					// Points the entity at the new frame's rectangle on the shared texture.
					m_pictureEnt.SetTexture(
						m_fenretroLogo,
						m_imageData[m_currFrame],
						m_currSpriteList);
				}
				
				//----------------------
				// we're done animating
				//----------------------
				else
				{
					// Runs once, when m_currFrame first passes the last index.
					m_fenretroLogo.Dispose();
					
					// Changing the stage ends the while loop, and the cass block below starts in
					// this same call.
					m_currSplash 	= Splashes.cass;
					m_animTimer 	= 8.0f;

					
					m_soundManager.PlaySound(MPSSounds.LifeUp, 0.15f, false, false);
					

					// The animation entity is replaced by one built with no texture, which gets
					// the still image just below.
					m_pictureEnt.Destroy();
					m_pictureEnt = new Entity(null,
								null,
								1f,
								1f,
                                Director.Instance.CurrentScene,
								0);


					// Source rectangle from the image origin, 341 wide and 485 tall.
					var spritedata = new SpriteData();
					spritedata.x = 0;
					spritedata.y = 0;
					spritedata.width = 341;
					spritedata.height = 485;

					// This texture is created inline and not kept in a field; it is set against
					// the scene rather than the sprite list.
					m_pictureEnt.SetTexture(
						new Texture2D("Application/images/cass.png", false),
						spritedata,
						Director.Instance.CurrentScene);
				}
			}
			
			//----
			// Casserole
			//----
			if(m_currSplash == Splashes.cass)
			{
				// This is the second decrement in this call, so during this stage the timer falls
				// by twice timeStep per call and the 8.0 set on entry runs out after about 4
				// seconds of summed time steps.
				m_animTimer -= timeStep;
				
				//----------------------
				// skip through this one
				//----------------------
				if(ControllerData.Instance.AnyButtonPressed ||
					ControllerData.Instance.StartKeyPressed  ||
					ControllerData.Instance.IsTouched)
				{
					// Stops the slide's sound and zeroes the timer, which triggers the removal
					// below at once; zero is not below 0.0, so the move to the text slide comes on
					// the next call.
					m_soundManager.StopSound(MPSSounds.LifeUp);
					m_animTimer = 0.0f;
				}
				
				// Runs on every call of this stage, so the animation's sound cannot carry over
				// into it.
				m_soundManager.StopSound(MPSSounds.FenreTro);
				
				//-------------------------
				// shrink down to zero
				//-------------------------
				if(m_animTimer < 2.0f)
				{
					// The picture goes once the timer falls under 2.0; the null check keeps the
					// destroy and the ExplodeBass sound to one call, leaving the last stretch of
					// the slide empty.
					if(m_pictureEnt != null)
					{
						m_pictureEnt.Destroy();
						m_pictureEnt = null;
						
						m_soundManager.PlaySound(MPSSounds.ExplodeBass, .15f, false, false);
					}
				}
				
				// Once the timer is negative the text slide is set up, and the ixvatec block below
				// then runs in this same call.
				if(m_animTimer < 0.0f)
				{
					m_animTimer 	= 8.0f;
					m_currSplash 	= Splashes.ixvatec;
					
					//------------------------------
					// set the text on the ixvatec slide
					//------------------------------
					m_textManager	= new TextManager();
					// Created at the origin; its width, read from the created object, sets the
					// final position next.
					m_textObject	= new TextObject("A Game by Ixvatec Elronia",
						FontName.med,
						m_textManager,
                        Director.Instance.CurrentScene,
						new Vector2(0f, 0f),
						0);

					// Centers the text horizontally: x is minus half the width plus 1, so a width
					// of 300 gives -149.
					m_textObject.Pos	= new Vector2(m_textObject.GetWidth() / -2.0f + 1f, 0f);
					
					m_soundManager.PlaySound(MPSSounds.HyperUp, .15f, false, false);
				}
			}
			
			//------
			// Ixvatec
			//------
			if(m_currSplash == Splashes.ixvatec)
			{
				// Same double decrement as in the cass stage, halving the slide's 8.0 in summed
				// time steps.
				m_animTimer -= timeStep;
				
				//----------------------
				// skip through this one
				//----------------------
				if(ControllerData.Instance.AnyButtonPressed ||
					ControllerData.Instance.StartKeyPressed  ||
					ControllerData.Instance.IsTouched)
				{
					// A skip zeroes the timer, removing the text at once and moving to the title
					// screen on the next call.
					m_soundManager.StopSound(MPSSounds.HyperUp);
					m_animTimer = 0.0f;
				}
				
				//-------------------------
				// shrink down to zero
				//-------------------------
				if(m_animTimer < 2.0f)
				{
					// As with the picture, the null check limits the destroy and its sound to the
					// first call under 2.0.
					if(m_textObject != null)
					{
						m_textObject.Destroy();
						m_textObject = null;
						
						m_soundManager.PlaySound(MPSSounds.ExplodeBass, .15f, false, false);
					}
				}
				
				// A negative timer ends the splash by handing control to the title screen state.
				if(m_animTimer < 0.0f)
				{
					AppMain.appMgr.ChangeState(new MPSTitleScreen(true));
				}
			}
		}
		
		/// <summary>
		/// Needs Initialize to have run, since it calls the sound manager created there; it then
		/// clears all children of the current scene, including the sprite list added in Initialize.
		/// </summary>
		public void Exit()
		{
			//-------------------
			// shutdown managers
			//-------------------
			m_soundManager.ShutDown();
			
			//------------------
			// delete data
			//------------------
            Director.Instance.CurrentScene.RemoveAllChildren(true);
		}
	}
}
