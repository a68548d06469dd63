/*
 * Plays one background track cut into sections, plus a fixed set of sound effects. Each music zone
 * maps to a start and stop range inside the single mp3, and UpdateBGM, called regularly, keeps the
 * player looping inside the current zone's range. m_bgmPositions remembers where each zone was
 * left, so switching zones resumes each section where it stopped. Hyper music temporarily
 * overrides the zone: StartHyperMusic saves the running zone in m_lastMusicZone, SwitchMusicZone
 * only retargets that saved zone while hyper plays, and StopHyperMusic returns to it. Debug mode 3
 * silences most entry points.
 */
using System.Resources;
using System.Runtime;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using MagicPlanetSnack;

namespace MagicPlanetSnack
{
	public class SoundManager
	{
		
		/// <summary>
		/// Holds the start and stop times, in seconds, of one zone's section within the shared
		/// track.
		/// </summary>
		struct BgmSheetInfo 
		{
			public BgmSheetInfo(double start, double stop)
			{
				this.startTime = start;
				this.stopTime = stop;
			}

			public double startTime;
			public double stopTime;
		}
		
		private Bgm m_bgm;
		private BgmPlayer m_bgmPlayer;
		private Sound[] m_sounds;
		private SoundPlayer[] m_soundPlayers;
		
		private BgmSheetInfo[] m_bgmSheetInfos;
		private double[] m_bgmPositions;
		
		/// <summary>
		/// This is the zone to return to when hyper music ends. The code here never sets it to
		/// Hyper.
		/// </summary>
		private MPSMusicZones m_lastMusicZone = MPSMusicZones.OuterSpace;
		private MPSMusicZones m_currMusicZone = MPSMusicZones.OuterSpace;
		private bool m_restartMusicTriggered = false;
		private float m_restartMusicHeight = 0.0f;
		
		/// <summary>
		/// This flag is true only between StartHyperMusic and StopHyperMusic.
		/// </summary>
		private bool m_hyperMusicPlaying = false;
		private string m_debugString = "";
		public float RestartMusicHeight
		{
			get { return m_restartMusicHeight; }
			set { m_restartMusicHeight = value; }
		}
		
		public bool RestartMusicTriggered
		{
			get { return m_restartMusicTriggered; }
			set { m_restartMusicTriggered = value; }
		}
		
		public void Initialize()
		{
			m_bgm = new Bgm("Application/music/allmusic.mp3");
			
			//setup start and stop of each bgm
			m_bgmSheetInfos = new BgmSheetInfo[(int)MPSMusicZones.NumMusicZones];
			// The array is indexed by zone value, and any zone not assigned here keeps a range of
			// 0 to 0.
			m_bgmSheetInfos[(int)MPSMusicZones.InnerSpace] = new BgmSheetInfo(0.100, 2.240);
			m_bgmSheetInfos[(int)MPSMusicZones.OuterSpace] = new BgmSheetInfo(5.25, 7.050);
			// The Music setting picks the Planet section and is read only here, so a change in
			// the options menu takes effect only when Initialize runs again. A Music value outside
			// 0 to 3 leaves that section as 0 to 0.
			if(MPSSettings.Instance.Music == 0) m_bgmSheetInfos[(int)MPSMusicZones.Planet] = new BgmSheetInfo(33.143, 94.700);
			else if(MPSSettings.Instance.Music == 1) m_bgmSheetInfos[(int)MPSMusicZones.Planet] = new BgmSheetInfo(156.284, 240.278);
			else if(MPSSettings.Instance.Music == 2) m_bgmSheetInfos[(int)MPSMusicZones.Planet] = new BgmSheetInfo(284.273, 348.267);
			else if(MPSSettings.Instance.Music == 3) m_bgmSheetInfos[(int)MPSMusicZones.Planet] = new BgmSheetInfo(412.261, 468.709);
			m_bgmSheetInfos[(int)MPSMusicZones.Hyper] = new BgmSheetInfo(9.600, 21.400);
			
			m_bgmPlayer = m_bgm.CreatePlayer();
			
			m_sounds = new Sound[(int)MPSSounds.NumSounds];
			m_sounds[(int)MPSSounds.AltDeath] = new Sound("Application/sound/alt_death.wav");
			m_sounds[(int)MPSSounds.Death] = new Sound("Application/sound/death.wav");
			m_sounds[(int)MPSSounds.ExplodeBass] = new Sound("Application/sound/explode_bass.wav");
			m_sounds[(int)MPSSounds.ExplodeMid] = new Sound("Application/sound/explode_mid.wav");
			m_sounds[(int)MPSSounds.FamiliarShot] = new Sound("Application/sound/familiar_shot.wav");
			m_sounds[(int)MPSSounds.HyperDown] = new Sound("Application/sound/hyper_down.wav");
			m_sounds[(int)MPSSounds.HyperUp] = new Sound("Application/sound/hyper_up.wav");
			m_sounds[(int)MPSSounds.InnerSpace] = new Sound("Application/sound/inner_space.wav");
			m_sounds[(int)MPSSounds.Invincible] = new Sound("Application/sound/invincible.wav");
			m_sounds[(int)MPSSounds.LavaBurst] = new Sound("Application/sound/lava_burst.wav");
			m_sounds[(int)MPSSounds.LifeUp] = new Sound("Application/sound/life_up.wav");
			m_sounds[(int)MPSSounds.OuterSpace] = new Sound("Application/sound/outer_space.wav");
			m_sounds[(int)MPSSounds.Pause] = new Sound("Application/sound/pause.wav");
			m_sounds[(int)MPSSounds.PlayerEat] = new Sound("Application/sound/player_eat.wav");
			m_sounds[(int)MPSSounds.PlayerOrb] = new Sound("Application/sound/player_orb.wav");
			m_sounds[(int)MPSSounds.StageUp] = new Sound("Application/sound/stage_up.wav");
			m_sounds[(int)MPSSounds.TrollRun] = new Sound("Application/sound/troll_run.wav");
			m_sounds[(int)MPSSounds.TrollWake] = new Sound("Application/sound/troll_wake.wav");
			m_sounds[(int)MPSSounds.TV] = new Sound("Application/sound/tv.wav");
			m_sounds[(int)MPSSounds.WizardBomb] = new Sound("Application/sound/wizard_bomb.wav");
			m_sounds[(int)MPSSounds.WizardDeact] = new Sound("Application/sound/wizard_deact.wav");
			m_sounds[(int)MPSSounds.WizardEat] = new Sound("Application/sound/wizard_eat.wav");
			m_sounds[(int)MPSSounds.FenreTro] = new Sound("Application/sound/fenviriaintro.wav");
			
			// Each zone first plays from the start of its own section.
			m_bgmPositions = new double[(int)MPSMusicZones.NumMusicZones];
			for(int i = 0; i < (int)MPSMusicZones.NumMusicZones; ++i)
				m_bgmPositions[i] = m_bgmSheetInfos[i].startTime;
			
			// There is one player per sound, indexed by the MPSSounds value just as the sounds
			// array is.
			m_soundPlayers = new SoundPlayer[(int)MPSSounds.NumSounds];
			for(int i = 0; i < (int)MPSSounds.NumSounds; ++i)
				m_soundPlayers[i] = m_sounds[i].CreatePlayer();
			
			// In debug mode 3, all assets are still loaded but no music starts.
			if(MPSSettings.Instance.DebugMode == 3)
				return;
				
			// Playback begins in the InnerSpace section, looping between its start and stop times.
			m_currMusicZone = MPSMusicZones.InnerSpace;
			m_lastMusicZone = m_currMusicZone;
			m_bgmPlayer.LoopStart = m_bgmSheetInfos[(int)m_currMusicZone].startTime; 
			m_bgmPlayer.LoopEnd = m_bgmSheetInfos[(int)m_currMusicZone].stopTime;
			m_bgmPlayer.Loop = true;
			m_bgmPlayer.Play();
		}
		
		public SoundManager()
		{
			// Creating a SoundManager loads all assets and, outside debug mode 3, starts the music
			// at once.
			Initialize();
		}
		
		/// <summary>
		/// Without allowOverlap, a sound that is already playing is left alone and not restarted,
		/// unless cutOff is set, which stops it and plays it again.
		/// </summary>
		public void PlaySound(MPSSounds soundToPlay, float volume = 0.15f, bool allowOverlap = false, bool cutOff = false)
		{
			if(MPSSettings.Instance.DebugMode == 3)
				return;
			
			if(!allowOverlap)
			{
				if(m_soundPlayers[(int)soundToPlay].Status == SoundStatus.Playing && !cutOff)
					return;
				if(cutOff)
				{
					if(m_soundPlayers[(int)soundToPlay].Status == SoundStatus.Playing)
						m_soundPlayers[(int)soundToPlay].Stop();
				}
			}
			// Volume is set on the shared player on each call, so the most recent caller's volume
			// applies.
			m_soundPlayers[(int)soundToPlay].Volume = volume;
			m_soundPlayers[(int)soundToPlay].Play();
		}
		
		public void StopSound(MPSSounds soundToStop)
		{
			m_soundPlayers[(int)soundToStop].Stop();
		}
		
		public void StartPlanetMusic()
		{
			if(MPSSettings.Instance.DebugMode == 3)
				return;
				
			// Resumes the current zone from its saved position. Hyper is kept out of
			// m_lastMusicZone so that leaving hyper never returns to hyper.
			if(m_currMusicZone != MPSMusicZones.Hyper)
				m_lastMusicZone = m_currMusicZone;
			m_bgmPlayer.Pause();
			m_bgmPlayer.Time = m_bgmPositions[(int)m_currMusicZone];
			m_bgmPlayer.Play();
		}
		
		public void StopPlanetMusic()
		{
			// Saves the position so that StartPlanetMusic can resume from here.
			m_bgmPositions[(int)m_currMusicZone] = m_bgmPlayer.Time;
			m_bgmPlayer.Stop();
		}
		
		public void StartHyperMusic()
		{
			if(MPSSettings.Instance.DebugMode == 3)
				return;
			m_hyperMusicPlaying = true;
			// The outgoing zone's position is stored before the switch. Hyper always restarts from
			// the start of its section rather than from a saved position.
			m_bgmPositions[(int)m_currMusicZone] = m_bgmPlayer.Time;
			if(m_currMusicZone != MPSMusicZones.Hyper)
				m_lastMusicZone = m_currMusicZone;
			m_currMusicZone = MPSMusicZones.Hyper;
			m_bgmPlayer.Loop = true;
			m_bgmPlayer.Pause();
			m_bgmPlayer.Time = m_bgmSheetInfos[(int)MPSMusicZones.Hyper].startTime;
			m_bgmPlayer.Play();
		}
		
		public void StopHyperMusic()
		{
			if(MPSSettings.Instance.DebugMode == 3)
				return;
			
			m_hyperMusicPlaying = false;
			// The flag is cleared first because SwitchMusicZone only records the zone, without
			// switching, while the flag is set.
			SwitchMusicZone(m_lastMusicZone);
		}
		
		public void UpdateBGM()
		{
			//Always check to see if it's time to restart the music
			//this code also helps music stay in sync in some cases
			
			m_bgmPlayer.LoopStart = m_bgmSheetInfos[(int)m_currMusicZone].startTime; 
			// The loop range is reapplied on every call so that it follows m_currMusicZone after a
			// switch.
			m_bgmPlayer.LoopEnd = m_bgmSheetInfos[(int)m_currMusicZone].stopTime;
			m_bgmPlayer.Loop = true;
			
			// Past the stop time, the overshoot is carried into the start of the section. For
			// OuterSpace (5.25 to 7.05), a time of 7.30 becomes 7.30 - 7.05 + 5.25 = 5.50, and
			// this repeats until the time is below the stop time.
			while(m_bgmPlayer.Time >= (m_bgmSheetInfos[(int)m_currMusicZone].stopTime))
			{
				m_bgmPlayer.Pause();
				
				double timeOffset = m_bgmPlayer.Time - 
					m_bgmSheetInfos[(int)m_currMusicZone].stopTime + 
					m_bgmSheetInfos[(int)m_currMusicZone].startTime;
				
				if(timeOffset < 0.0)
					timeOffset = 0.0;
				m_bgmPlayer.Time = timeOffset;
				
				m_bgmPlayer.Play();
			}
			// A time before the section's start jumps to that start.
			if(m_bgmPlayer.Time < m_bgmSheetInfos[(int)m_currMusicZone].startTime)
			{
				m_bgmPlayer.Pause();
				m_bgmPlayer.Time = m_bgmSheetInfos[(int)m_currMusicZone].startTime;
				m_bgmPlayer.Play();
			}
			
			// This text is only returned by GetDebugString and is never read by playback.
			m_debugString = "Zone: " + m_currMusicZone.ToString() 
				+ " \nTime: " + m_bgmPlayer.Time.ToString();
		}
		
		public string GetDebugString()
		{
			return m_debugString;
		}
		
		public void SwitchMusicZone(MPSMusicZones zone)
		{
			if(MPSSettings.Instance.DebugMode == 3)
				return;
			
			// Switching to the zone already playing does nothing, which also leaves its saved
			// position untouched.
			if(m_currMusicZone == zone)
				return;
			
			// While hyper music plays, the new zone is only remembered, and it takes over when
			// StopHyperMusic runs.
			if(m_hyperMusicPlaying)
			{
				m_lastMusicZone = zone;
				return;
			}
			
			// The outgoing zone's position is saved before m_currMusicZone changes, because that
			// index decides where it is stored.
			m_bgmPositions[(int)m_currMusicZone] = m_bgmPlayer.Time;
			m_currMusicZone = zone;
			
			if(m_hyperMusicPlaying)
				return;
				
			m_bgmPlayer.Loop = true;
			m_bgmPlayer.Pause();
			m_bgmPlayer.Time = m_bgmPositions[(int)m_currMusicZone];
			// A saved position earlier than the section start is moved to the start and written
			// back.
			if(m_bgmPositions[(int)m_currMusicZone] < m_bgmSheetInfos[(int)m_currMusicZone].startTime)
			{
				m_bgmPlayer.Pause();
				m_bgmPlayer.Time = m_bgmPositions[(int)m_currMusicZone] = m_bgmSheetInfos[(int)m_currMusicZone].startTime;
				m_bgmPlayer.Play();
			}
			m_bgmPlayer.Play();
		}
		
		public void ShutDown()
		{
			{
				// Releases the music player and track, then every sound and its player. Nothing
				// here recreates them, so Initialize must run again before any further playback.
				m_bgmPlayer.Stop();
				m_bgmPlayer.Dispose();
				m_bgm.Dispose();
			}
			for(int i = 0; i < m_sounds.Length; ++i)
			{
				m_sounds[i].Dispose();
			}

			for(int i = 0; i < m_soundPlayers.Length; ++i)
			{
				m_soundPlayers[i].Stop();
				m_soundPlayers[i].Dispose();
			}
		}
	}
}
