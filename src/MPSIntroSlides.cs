/*
 * Plays the start-up attract sequence as an app state: a scrolling grid of star tiles, an animated
 * four-frame picture and a series of text slides, ending in the title screen. Initialize builds
 * the background, the picture and the first slide's text. Update then counts down two timers,
 * advances the picture animation and the slide index, scrolls the background and adjusts the
 * camera in vertical mode. Each slide change calls ClearText to destroy the previous texts and
 * images before building the new ones. A button or touch reported by ControllerData jumps straight
 * to the title screen, and Exit clears the scene.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace MagicPlanetSnack
{
    /// <summary>
    /// AppState for intro slides that play when game is fresh turned on
    /// </summary>
    public class MPSIntroSlides : IAppState
    {
        #region Members

        /// <summary>
        /// Background tiles indexed [row, column], filled in Initialize and moved on every Update.
        /// </summary>
        Entity[,] m_bgEnts;
        /// <summary>
        /// Shared by every TextObject the slides create.
        /// </summary>
        TextManager m_textManager;

        //For the picture (wizard) animation
        SpriteData[] m_currAnimation;
        /// <summary>
        /// Counts down to the next picture frame and is reset to 0.25 seconds after each change, so
        /// the four frames cycle once per second.
        /// </summary>
        float m_animationTimer = 0.25f;
        /// <summary>
        /// Index into m_currAnimation, wrapped with modulo so it stays between 0 and 3.
        /// </summary>
        int m_currentFrame = 0;

        //Where we draw our wizard
        Entity m_pictureEnt = null;

        //Where we draw our texts
        TextObject[] m_slideTexts;

        //When to switch slides
        float m_slideTimer = 4.0f;

        //32x32 (divided by pixelsize or scaled)
        float m_tileWidth;

        /// <summary>
        /// Six rows by eight columns of star tiles. The scroll wraps a tile by the full six-row
        /// height, so this count also sets the wrap distance.
        /// </summary>
        int m_backgroundRows = 6;
        int m_backgroundColumns = 8;

        Random m_random = new Random();

        //The slide now showing
        int m_currSlide = 0;

        //Our snack entities
        Entity[] m_images = null;

        #endregion

        #region IAppState Implementations

        /// <summary>
        /// Must run before Update, which uses every array built here without null checks.
        /// </summary>
        public void Initialize()
        {
            // Applies the horizontal view unconditionally, whereas Update switches views only in
            // vertical mode.
            Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);

            m_bgEnts = new Entity[m_backgroundRows, m_backgroundColumns];
            m_textManager = new TextManager();
            // A 32-pixel tile scaled by BasePixelSize, used to shift each centred text line by
            // half a tile.
            m_tileWidth = MPSSettings.Instance.BasePixelSize * 32.0f;

            //Initialize our background
            for (int y = 0; y < m_backgroundRows; y++)
            {
                for (int x = 0; x < m_backgroundColumns; x++)
                {
                    m_bgEnts[y, x] =
                        new Entity(MPSAssets.Instance.SpriteSheetTexture,
                                    MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("stars"),
                                    1.0f, 1.0f, Director.Instance.CurrentScene, -1);

                    // Centres the grid on the origin. With 8 columns, x runs from -3.5 to 3.5 tile
                    // widths; with 6 rows, y runs from -3 to 2 tile heights. Tile size is
                    // PixelSize times BasePixelSize.
                    m_bgEnts[y, x].Pos =
                        new Vector2((x - (m_backgroundColumns - 1) / 2.0f) * m_bgEnts[y, x].PixelSize.X * MPSSettings.Instance.BasePixelSize,
                        (y - (m_backgroundRows / 2.0f)) * m_bgEnts[y, x].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
                }
            }

            // Four frames for the picture, played in order and looped by Update.
            m_currAnimation = new SpriteData[4];
            m_currAnimation[0] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_0");
            m_currAnimation[1] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_1");
            m_currAnimation[2] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_2");
            m_currAnimation[3] = MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("end1_3");

            // Built with no sprite data and then given the first frame through SetTexture; Update
            // repeats this pattern for every later frame.
            m_pictureEnt = new Entity(MPSAssets.Instance.SpriteSheetTexture, null, 1.0f, 1.0f, Director.Instance.CurrentScene, 1);
            m_pictureEnt.SetTexture(MPSAssets.Instance.SpriteSheetTexture, m_currAnimation[0], Director.Instance.CurrentScene);

            m_slideTexts = new TextObject[3];
            m_slideTexts[0] = new TextObject("YOU ARE", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
            // Centres each line on x = m_tileWidth / 2: a text of width w starts at m_tileWidth /
            // 2 - w / 2. The Y values 1, 0 and -1 stack the three lines one unit apart.
            m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth() / 2.0f + m_tileWidth / 2.0f, 1);
            m_slideTexts[1] = new TextObject("A", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
            m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth() / 2.0f + m_tileWidth / 2.0f, 0);
            m_slideTexts[2] = new TextObject("WIZARD!", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
            m_slideTexts[2].Pos = new Vector2(-m_slideTexts[2].GetWidth() / 2.0f + m_tileWidth / 2.0f, -1);
        }

        /// <summary>
        /// Runs the slide sequence. m_currSlide steps 0 to 3, each slide lasting four seconds
        /// except the table slide, which lasts eight. The last step hands over to the title screen.
        /// </summary>
        public void Update(float timeStep)
        {
            // In vertical mode the horizontal view is applied while Update does its work, and the
            // negated vertical value is set at the end. The view left in place between updates is
            // therefore the vertical one.
            if (MPSSettings.Instance.Vertical)
                Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
            
            // Both timers fall by the elapsed seconds and can go below zero; the checks below test
            // for < 0, not <= 0.
            m_slideTimer -= timeStep;
            m_animationTimer -= timeStep;

            //Wizard animation
            if (m_animationTimer < 0 && m_currSlide < 3 && m_pictureEnt != null)
            {
                // Runs on the first three slides; Initialize creates the picture on the first
                // frame.
                m_currentFrame++;
                // With four frames the index runs 1, 2, 3, 0, 1 and so on.
                m_currentFrame %= m_currAnimation.Length;
                // The old picture is destroyed and a new entity built for each frame, so
                // m_pictureEnt always refers to the one most recently created.
                m_pictureEnt.Destroy();
                m_pictureEnt = new Entity(MPSAssets.Instance.SpriteSheetTexture, null, 1.0f, 1.0f, Director.Instance.CurrentScene, 1);
                m_pictureEnt.SetTexture(MPSAssets.Instance.SpriteSheetTexture,
                                        m_currAnimation[m_currentFrame],
                                        Director.Instance.CurrentScene);
                m_animationTimer = 0.25f;
            }

            // Checked on every frame whatever the slide, so the sequence can be skipped at any
            // point. Update carries on to its end after ChangeState returns.
            if (ControllerData.Instance.AnyButtonPressed || ControllerData.Instance.IsTouched)
                AppMain.appMgr.ChangeState(new MPSTitleScreen(true));

            //Next Slide
            if (m_slideTimer < 0)
            {
                // Default four-second length for the next slide. The table slide sets 8 after this
                // line, so this reset has to come before that branch.
                m_slideTimer = 4;

                //First slide switch
                if (m_currSlide == 0)
                {
                    // The previous slide's text must be destroyed before m_slideTexts is replaced,
                    // or the old objects stay in the scene with no reference left to them.
                    ClearText();

                    // Three lines at Y 1, 0 and -1, matching the layout of the first slide.
                    m_slideTexts = new TextObject[3];
                    m_slideTexts[0] = new TextObject("YOUR SPELL", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth() / 2.0f + m_tileWidth / 2.0f, 1);
                    m_slideTexts[1] = new TextObject("HAS GONE", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth() / 2.0f + m_tileWidth / 2.0f, 0);
                    m_slideTexts[2] = new TextObject("AWRY!", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[2].Pos = new Vector2(-m_slideTexts[2].GetWidth() / 2.0f + m_tileWidth / 2.0f, -1f);

                    m_currSlide++;
                }
                else if (m_currSlide == 1)
                {
                    ClearText();

                    // Five texts: four lines at Y 2 down to -1, and a fifth at -5 whose height the
                    // worm image shares.
                    m_slideTexts = new TextObject[5];
                    m_slideTexts[0] = new TextObject("YOU HAVE", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth() / 2.0f + m_tileWidth / 2.0f, 2);
                    m_slideTexts[1] = new TextObject("CHANGED INTO", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth() / 2.0f + m_tileWidth / 2.0f, 1);
                    m_slideTexts[2] = new TextObject("A GIANT", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[2].Pos = new Vector2(-m_slideTexts[2].GetWidth() / 2.0f + m_tileWidth / 2.0f, -0);
                    m_slideTexts[3] = new TextObject("WORM.", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[3].Pos = new Vector2(-m_slideTexts[3].GetWidth() / 2.0f + m_tileWidth / 2.0f, -1);
                    m_slideTexts[4] = new TextObject("(   )", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[4].Pos = new Vector2(-m_slideTexts[4].GetWidth() / 2.0f + m_tileWidth / 2.0f, -5);

                    // m_images stays null until this slide, so ClearText skips images on the first
                    // change and destroys this one on the next.
                    m_images = new Entity[1];
                    m_images[0] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                                MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("attract_worm_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    // Placed at x = 0 with the fifth text's Y, so the image and that text line up
                    // vertically.
                    m_images[0].Pos = new Vector2(0, m_slideTexts[4].Pos.Y);

                    m_currSlide++;
                }
                else if (m_currSlide == 2)
                {
                    // ClearText here also destroys the worm image made on the previous slide
                    // before m_images is replaced.
                    m_slideTimer = 8;
                    ClearText();

                    // Eight images and seventeen texts in two columns. Left entries put images at
                    // x = -2.75 and texts 3 units left of centre; right entries put images at x =
                    // 3.25 and texts 3 units right. The headings at Y 7 and -1 split the entries
                    // above and below them.
                    m_images = new Entity[8];
                    m_slideTexts = new TextObject[17];
                    m_slideTexts[0] = new TextObject("EAT:", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[0].Pos = new Vector2(-m_slideTexts[0].GetWidth() / 2.0f + m_tileWidth / 2.0f, 7);
                    m_slideTexts[1] = new TextObject("DON'T EAT:", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[1].Pos = new Vector2(-m_slideTexts[1].GetWidth() / 2.0f + m_tileWidth / 2.0f, -1);

                    // Each entry has its image, a name line one unit lower and usually a points
                    // line half a unit below the name. Example: image at 5, name at 4, points at
                    // 3.5.
                    m_images[0] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                                MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("crust4_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[0].Pos = new Vector2(-2.75f, 5);
                    m_slideTexts[2] = new TextObject("ORB:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[2].Pos = new Vector2(-m_slideTexts[2].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, 4);
                    m_slideTexts[3] = new TextObject("500 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[3].Pos = new Vector2(-m_slideTexts[3].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, 3.5f);

                    m_images[1] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("tinypretzel"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[1].Pos = new Vector2(-2.75f, 2);
                    m_slideTexts[4] = new TextObject("SNACK:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[4].Pos = new Vector2(-m_slideTexts[4].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, 1);
                    m_slideTexts[5] = new TextObject("1000 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[5].Pos = new Vector2(-m_slideTexts[5].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, 0.5f);

                    m_images[2] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("lava_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[2].Pos = new Vector2(-2.75f, -3.0f);
                    // The only entry with a name line and no points line, so the text indices run
                    // one behind the image count from here on.
                    m_slideTexts[6] = new TextObject("LAVA", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[6].Pos = new Vector2(-m_slideTexts[6].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, -4.0f);

                    m_images[3] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("troll_sleep_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[3].Pos = new Vector2(-2.75f, -6.0f);
                    m_slideTexts[7] = new TextObject("TROLL:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[7].Pos = new Vector2(-m_slideTexts[7].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, -7.0f);
                    m_slideTexts[8] = new TextObject("10000 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[8].Pos = new Vector2(-m_slideTexts[8].GetWidth() / 2.0f + m_tileWidth / 2.0f - 3, -7.5f);

                    m_images[4] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                                MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("glitch_tv_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[4].Pos = new Vector2(3.25f, 5);
                    m_slideTexts[9] = new TextObject("TV:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[9].Pos = new Vector2(-m_slideTexts[9].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, 4);
                    m_slideTexts[10] = new TextObject("500 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[10].Pos = new Vector2(-m_slideTexts[10].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, 3.5f);

                    m_images[5] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("unknown_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[5].Pos = new Vector2(3.25f, 2);
                    m_slideTexts[11] = new TextObject("WIZARD:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[11].Pos = new Vector2(-m_slideTexts[11].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, 1);
                    m_slideTexts[12] = new TextObject("30000 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[12].Pos = new Vector2(-m_slideTexts[12].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, 0.5f);

                    m_images[6] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("cat_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[6].Pos = new Vector2(3.25f, -3.0f);
                    m_slideTexts[13] = new TextObject("FAMILIAR", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[13].Pos = new Vector2(-m_slideTexts[13].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, -4.0f);
                    m_slideTexts[14] = new TextObject("15000 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[14].Pos = new Vector2(-m_slideTexts[14].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, -4.5f);

                    m_images[7] = new Entity(MPSAssets.Instance.SpriteSheetTexture,
                        MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("satellite_0"), 1.0f, 1.0f, Director.Instance.CurrentScene, 2);
                    m_images[7].Pos = new Vector2(3.25f, -6.0f);
                    m_slideTexts[15] = new TextObject("SATELLITE:", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[15].Pos = new Vector2(-m_slideTexts[15].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, -7.0f);
                    m_slideTexts[16] = new TextObject("15000 PTS", FontName.small, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
                    m_slideTexts[16].Pos = new Vector2(-m_slideTexts[16].GetWidth() / 2.0f + m_tileWidth / 2.0f + 3, -7.5f);

                    // Leaves m_currSlide at 3, which also stops the picture animation. ClearText
                    // never touches the picture, so it stays on its last frame through the table
                    // slide.
                    m_currSlide++;
                }
                else if (m_currSlide == 3)
                {
                    // After the table slide m_currSlide is 3, so the next timeout goes to the
                    // title screen instead of adding another slide.
                    AppMain.appMgr.ChangeState(new MPSTitleScreen(true));
                }
            }

            //Update our background
            for (int y = 0; y < m_backgroundRows; y++)
            {
                for (int x = 0; x < m_backgroundColumns; x++)
                {
                    m_bgEnts[y, x].Pos += new Vector2(0, timeStep); //We just move if straight down since doesnt really have any action in it
                    // A tile whose Y passes 10 moves back by the full grid height of six tile
                    // heights, so the column loops without a gap.
                    if (m_bgEnts[y, x].Pos.Y > 10)
                        m_bgEnts[y, x].Pos -=
                            new Vector2(0, m_backgroundRows * m_bgEnts[y, x].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
                }
            }

            if (MPSSettings.Instance.Vertical)
                Director.Instance.CurrentScene.Camera2D.SetViewX(-MPSSettings.Instance.CamXVertical, Vector2.Zero);
        }

        /// <summary>
        /// Destroys every current text object and image. It expects m_slideTexts to be filled with
        /// no null entries; image slots may be null.
        /// </summary>
        void ClearText()
        {
            // Old texts are not nulled here; each caller assigns a new m_slideTexts array right
            // after.
            for (int i = 0; i < m_slideTexts.Length; i++)
                m_slideTexts[i].Destroy();
            // Null on the first slide change, since images appear only from the worm slide on.
            if (m_images != null)
            {
                for (int i = 0; i < m_images.Length; i++)
                    if (m_images[i] != null)
                        m_images[i].Destroy();
            }
        }

        /// <summary>
        /// Clears the whole current scene in one call instead of destroying each field's entity one
        /// by one.
        /// </summary>
        public void Exit()
        {
            Director.Instance.CurrentScene.RemoveAllChildren(true);
        }
        #endregion
    }
}
