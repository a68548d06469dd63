/*
 * Shows the ten-entry high score table over a scrolling star background and lets a new high
 * score's initials be entered. Initialize loads the table from a text file and slots the passed
 * score into it, which sets m_highScoreIndex. It then draws one text row per entry. Each Update
 * redraws the edited row with a blinking cursor, applies up/down/left/right edits to that entry's
 * three letters, and scrolls the stars. Exit sets a settings flag from the final initials and
 * writes the table back before clearing the scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System.IO;

namespace MagicPlanetSnack
{
	public class MPSHighScoreState : IAppState
	{

		/// <summary>
		/// One table row; initials are expected to be three characters, because the load, edit and
		/// save code all assume that width.
		/// </summary>
		private struct Score
		{
			public string initials;
			public int score;
		}

		Score[] m_scores;
		Entity[,] m_bgEnts;
		
		TextManager m_textManager;
		
		int m_score;
		
		TextObject[] m_highScoreText;
		
		int m_backgroundRows = 6;
		int m_backgroundColumns = 8;
		
		int m_numScores = 10;
		/// <summary>
		/// Stays -1 when the score did not beat any stored entry; otherwise it is the row whose
		/// initials are being entered.
		/// </summary>
		int m_highScoreIndex = -1;
		/// <summary>
		/// Cursor over the initials, kept in the range 0..2 by the left/right handling.
		/// </summary>
		int m_charBeingEdited = 0;
		
		bool m_isBlinking = false;
		float m_blinkTime = 0.100f;
		
		string[] m_menuStrings = new string[]{"Screen Mode", "Debug Mode Off", "Back"};
		
		public MPSHighScoreState(int score)
		{
			m_score = score;
		}
		
		public void Initialize()
		{
			Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
			LoadScores();
			
			m_bgEnts = new Entity[m_backgroundRows, m_backgroundColumns];
			m_textManager = new TextManager();
			
			m_highScoreText = new TextObject[m_numScores];
			InitializeHighScoreText();
			
			//Background
			for(int rows = 0; rows < m_backgroundRows; rows++)
			{
				for(int cols = 0; cols < m_backgroundColumns; cols++)
				{
					m_bgEnts[rows, cols] = new Entity(MPSAssets.Instance.SpriteSheetTexture, MPSAssets.Instance.SpriteSheetLoader.GetDataForImage("stars"), 1.0f, 1.0f, Director.Instance.CurrentScene, -1);
					// Centres the 8x6 grid on the origin: columns give offsets (cols - 3.5) tiles,
					// so -3.5..3.5. Rows use integer division 6/2 = 3, giving offsets -3..2 tiles.
					m_bgEnts[rows, cols].Pos = new Vector2((cols - (m_backgroundColumns - 1.0f)/ 2.0f) * m_bgEnts[rows, cols].PixelSize.X * MPSSettings.Instance.BasePixelSize, (rows - m_backgroundRows/2) * m_bgEnts[rows, cols].PixelSize.Y * MPSSettings.Instance.BasePixelSize);					
				}
			}
			
			TextObject title = new TextObject("Magic planet", FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
			title.Pos = new Vector2(-title.GetWidth()/2.0f + 0.5f, 7.0f);

			//Score text
			if (m_score != 0)
			{
				
				TextObject totalScoreText = new TextObject("SCORE: " + m_score, FontName.med, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
				totalScoreText.Pos = new Vector2(-totalScoreText.GetWidth()/2.0f + 0.5f, 5.0f);
			}
			else
			{
				TextObject totalScoreText = new TextObject("SCORE", FontName.large, m_textManager, Director.Instance.CurrentScene, Vector2.Zero, 4);
				totalScoreText.Pos = new Vector2(-totalScoreText.GetWidth()/2.0f + 1.0f, 5.0f);
			}
			
		}
		
		public void Update(float timeStep)
		{
			// When in vertical mode, the view is switched to the horizontal offset for the update
			// and back to the vertical one at the end of Update.
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(MPSSettings.Instance.CamXHorizontal, Vector2.Zero);
			}
			if (m_highScoreIndex != -1)
				UpdateScoreText(timeStep);
			
			// This check runs before the cursor step further down, so a button press only leaves
			// once the cursor already sits on the third letter. For example, with the cursor on
			// letter 1, a press moves it to 2 and a second press exits. With no new entry, any
			// press or touch exits at once.
			if ((ControllerData.Instance.AnyButtonPressed || ControllerData.Instance.IsTouched) && (m_charBeingEdited == 2 || (m_highScoreIndex == -1)))
			{
				AppMain.appMgr.ChangeState(new MPSTitleScreen(true));
			}
			
			if(ControllerData.Instance.DownKeyPressed)
			{
				if (m_highScoreIndex != -1)
				{
					char[] initials = m_scores[m_highScoreIndex].initials.ToCharArray();
					// Letters wrap: stepping below 'A' lands on 'Z', and stepping above 'Z' lands
					// back on 'A'.
					initials[m_charBeingEdited]--;
					if (initials[m_charBeingEdited] < 'A')
						initials[m_charBeingEdited] = 'Z';
					m_scores[m_highScoreIndex].initials = new string(initials);
				}
			}
			if(ControllerData.Instance.UpKeyPressed)
			{
				if (m_highScoreIndex != -1)
				{
					char[] initials = m_scores[m_highScoreIndex].initials.ToCharArray();
					initials[m_charBeingEdited]++;
					if (initials[m_charBeingEdited] > 'Z')
						initials[m_charBeingEdited] = 'A';
					m_scores[m_highScoreIndex].initials = new string(initials);
				}
				
				
			}
			if(ControllerData.Instance.LeftKeyPressed && m_highScoreIndex != -1)
			{
				m_charBeingEdited--;
				
				if (m_charBeingEdited > 2)
					m_charBeingEdited = 2;
				else if (m_charBeingEdited < 0)
					m_charBeingEdited = 0;
				
			}
			// A face button also advances the cursor, so pressing buttons repeatedly walks through
			// the three letters and then exits.
			if((ControllerData.Instance.RightKeyPressed || ControllerData.Instance.AnyButtonPressed) && m_highScoreIndex != -1)
			{
				m_charBeingEdited++;
				
				if (m_charBeingEdited > 2)
					m_charBeingEdited = 2;
				else if (m_charBeingEdited < 0)
					m_charBeingEdited = 0;
			}
			
			for(int rows = 0; rows < m_backgroundRows; rows++)
			{
				for(int cols = 0; cols < m_backgroundColumns; cols++)
				{
					m_bgEnts[rows, cols].Pos += new Vector2(0, timeStep);
					// A tile that rises above y = 10 drops by the whole grid height (six tiles),
					// so the column of stars loops with no gap.
					if(m_bgEnts[rows, cols].Pos.Y > 10)
						m_bgEnts[rows, cols].Pos -= new Vector2(0, m_backgroundRows * m_bgEnts[rows, cols].PixelSize.Y * MPSSettings.Instance.BasePixelSize);
				}
			}
			
			if(MPSSettings.Instance.Vertical)
			{
				Director.Instance.CurrentScene.Camera2D.SetViewX(-MPSSettings.Instance.CamXVertical, Vector2.Zero);
			}
		}
		
		enum MenuObjects
		{
			ScreenMode,
			DebugMode,
			Back,
			numMenuObjects,
		}
		
		private void UpdateMenuOptions()
		{
		}
		
		public void Exit()
		{
			// The entered initials decide the ThxMode flag for later states; any other outcome
			// turns the flag off.
			if (m_highScoreIndex != -1 && m_scores[m_highScoreIndex].initials == "THX")
			{
				MPSSettings.Instance.ThxMode = true;
			}
			else
				MPSSettings.Instance.ThxMode = false;
			
			// Saving runs before the scene is cleared; the table data lives in m_scores, not in
			// the scene.
			SaveScores();
			Director.Instance.CurrentScene.RemoveAllChildren(true);
		}
		
		public void LoadScores()
		{
			
			m_scores = new Score[m_numScores];
			
			string path = "/Documents/highscores.txt";
	
			if(File.Exists(path))
			{
			    FileStream hStream = File.OpenRead(path);
	
				if (hStream != null)
			    {
					int index = 0;
					bool hasChanged = false;
		
			        // Reads records until the stream ends or ten slots are filled. Each record is
			        // three initial bytes followed by decimal digits up to a space or newline.
			        while(hStream.Position != hStream.Length && index < m_numScores)
			        {
						m_scores[index] = new Score();
						
						//Read initials
						string initials = "";
						initials += (char)hStream.ReadByte();
						initials += (char)hStream.ReadByte();
						initials += (char)hStream.ReadByte();
						m_scores[index].initials = initials;
						
						//Read score
						m_scores[index].score = GetInt(hStream);

						
						// Inserts the new score above the first stored score strictly lower than
						// it; a tie does not insert. Example: with stored 500, 300, 100 and a new
						// score of 400, at index 1 the 300 is copied to slot 2 and slot 1 becomes
						// AAA/400.
						if (m_scores[index].score < m_score && !hasChanged)
						{
							hasChanged = true;
							m_highScoreIndex = index;
							
							string defaultInitials = "AAA";
							
							//move the beaten score one down
							if (index < m_numScores - 1)
							{
								m_scores[index + 1].initials = m_scores[index].initials;
								m_scores[index + 1].score = m_scores[index].score;	
							}
							
							m_scores[index].initials = defaultInitials;
							m_scores[index].score = m_score;
							// The extra step makes every later record read land one slot lower, so
							// the copied entry is overwritten by the same values and the last
							// record in the file falls off once ten slots are full. At index 9 the
							// beaten score is simply replaced.
							index+=1;
						}
						
						index+=1;
			        }
					
					
					hStream.Close();
				}
					
			}
			else
			{
				//File isn't there, create and default it
				FileStream hStream = File.OpenWrite(path);
	
				if (hStream != null)
			    {
					hStream.SetLength(0);
					hStream.Close();
					
					hStream = File.OpenWrite(path);
					
					for(int i = 0; i < m_numScores; i++)
					{
						// A default record is "CPC" with score 0, ending in a newline byte (10) so
						// that GetInt stops there.
						string initial = "CPC0";
						for(int j = 0; j < initial.Length; j++)
						{
							hStream.WriteByte((byte)initial[j]);
						}
						
						hStream.WriteByte(10);
					}
					
					hStream.Close();
				}
				
				// Re-enters LoadScores so that the freshly written defaults are read back and the
				// new score is inserted among them.
				LoadScores();
			}
			
		}
		
		/// <summary>
		/// Writes the same format LoadScores reads: initials, then the score's decimal digits, then
		/// a newline, once for each of the ten rows. Nothing is written when the file does not
		/// exist.
		/// </summary>
		public void SaveScores()
		{
			string path = "/Documents/highscores.txt";
			
			if(File.Exists(path))
			{
			    FileStream hStream = File.OpenWrite(path);
	
				if (hStream != null)
			    {
					// The file is truncated and reopened so that a shorter table leaves no
					// trailing bytes from the old contents.
					hStream.SetLength(0);
					hStream.Close();
					hStream = File.OpenWrite(path);
					
					for(int i = 0; i < m_numScores; i++)
					{
						//Write Initials
						for(int j = 0; j < m_scores[i].initials.Length; j++)
						{
							hStream.WriteByte((byte)m_scores[i].initials[j]);
						}
						
						//Write score
						for(int j = 0; j < m_scores[i].score.ToString().Length; j++)
						{
							hStream.WriteByte((byte)m_scores[i].score.ToString()[j]);	
						}
						
						hStream.WriteByte(10);
					}
					
					hStream.Close();
				}
					
			}
		}
		
		/// <summary>
		/// Collects characters up to a space or newline and parses them as an int. When the read
		/// reaches the end of the stream, the last byte read is appended and the loop stops,
		/// because a final record may lack a newline.
		/// </summary>
		private static int GetInt(FileStream hStream)
		{
			string digits = "";
			char value = (char)hStream.ReadByte();
			
			while(value != ' ' && value != '\n' )
			{
				digits = digits + value;
				value = (char)hStream.ReadByte();
				
				//Reached end of the file
				if(hStream.Position == hStream.Length)
				{
					digits = digits + value;
					break;		
				}
			}
			
			return int.Parse(digits);
		}
		
		private static void SkipBytes(FileStream hStream, int bytesToSkip)
		{
			for(int i = 0; i < bytesToSkip; i++)
			   hStream.ReadByte();
		}
		
		private void UpdateScoreText(float timeStep)
		{
			string initialScoreText = "" ;
			
				initialScoreText = m_scores[m_highScoreIndex].initials;
				
				int lengthOfScore = m_scores[m_highScoreIndex].score.ToString().Length;
				// Pads so that scores line up on the right: a score of 400 gets 9 - 3 = 6 spaces,
				// giving "AAA      400".
				for(int i = 0; i < ((9) - lengthOfScore); i++)
					initialScoreText += " ";
				
				initialScoreText += m_scores[m_highScoreIndex].score;
				
				// The blink phase flips every 0.1 s; while it is off, the letter under the cursor
				// is shown as a space.
				m_blinkTime -= timeStep;
				if (m_blinkTime <= 0.0f)
				{
					m_isBlinking = !m_isBlinking;
					m_blinkTime = 0.100f;
				}
				
				if (!m_isBlinking)
				{
					char[] charInitial = initialScoreText.ToCharArray();
					charInitial[m_charBeingEdited] = ' ';
					initialScoreText = new string(charInitial);
				}
			
			// The edited row's text object is destroyed and recreated every frame so that it shows
			// the current letters and blink state.
			m_highScoreText[m_highScoreIndex].Destroy();
			m_highScoreText[m_highScoreIndex] = new TextObject(initialScoreText, FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-4, 3 + m_highScoreIndex * -1), 4);
		}
		
		private void InitializeHighScoreText()
		{
			for(int i = 0; i < m_numScores; i++)
			{
				string initialScoreText = "" ;
				
				initialScoreText = m_scores[i].initials;
				
				int lengthOfScore = m_scores[i].score.ToString().Length;
				for(int j = 0; j < ((9) - lengthOfScore); j++)
					initialScoreText += " ";
				
				initialScoreText += m_scores[i].score;
				
				// Rows are stacked one unit apart, from y = 3 for the top entry down to y = -6 for
				// the tenth.
				m_highScoreText[i] = new TextObject(initialScoreText, FontName.med, m_textManager, Director.Instance.CurrentScene, new Vector2(-4, 3 + i * -1), 4);
			}
			
		}
	}
}
