// Stand-in for the handheld SDK's Sce.PlayStation.Core.Audio: nothing is opened or heard, but the
// players keep their state. A music player's time runs on the director's clock while it plays.
using System;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus
	{
		Stopped,
		Playing,
		Paused
	}

	public class Sound : IDisposable
	{
		public Sound(string fileName)
		{
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer();
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// With no file to measure, a sound counts as playing from Play until Stop.
	/// </summary>
	public class SoundPlayer : IDisposable
	{
		public SoundStatus Status { get; private set; }
		public float Volume { get; set; }

		public void Play()
		{
			Status = SoundStatus.Playing;
		}

		public void Stop()
		{
			Status = SoundStatus.Stopped;
		}

		public void Dispose()
		{
			Stop();
		}
	}

	public class Bgm : IDisposable
	{
		public Bgm(string fileName)
		{
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer();
		}

		public void Dispose()
		{
		}
	}

	public class BgmPlayer : IDisposable
	{
		double m_time;
		double m_startedAt;

		public SoundStatus Status { get; private set; }
		public bool Loop { get; set; }
		public double LoopStart { get; set; }
		public double LoopEnd { get; set; }

		static double Now
		{
			get { return Director.Instance == null ? 0.0 : Director.Instance.DirectorTime; }
		}

		/// <summary>
		/// Seconds into the track; it advances with the director's time while playing.
		/// </summary>
		public double Time
		{
			get { return Status == SoundStatus.Playing ? m_time + Now - m_startedAt : m_time; }
			set
			{
				m_time = value;
				m_startedAt = Now;
			}
		}

		public void Play()
		{
			if (Status != SoundStatus.Playing)
				m_startedAt = Now;
			Status = SoundStatus.Playing;
		}

		public void Pause()
		{
			m_time = Time;
			Status = SoundStatus.Paused;
		}

		public void Stop()
		{
			m_time = 0.0;
			Status = SoundStatus.Stopped;
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
