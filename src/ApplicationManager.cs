/*
 * Holds one current state and at most one pending state. ChangeState only records the pending one.
 * Update runs the current state's step before committing the switch, so a state that requests a
 * change still finishes its own update first.
 */
namespace MagicPlanetSnack
{
    public class ApplicationManager
    {
        public ApplicationManager()
        {
        }

        public void Update(float timeStep)
        {
			if (m_currState != null)
			{
				m_currState.Update(timeStep);
			}

			if (m_nextState != null)
			{
				CommitChange();
			}
        }

		public void ChangeState(IAppState newState)
		{
			m_nextState = newState;
		}

		private void CommitChange()
		{
			// The old state's Exit runs before the new state's Initialize.
			if (m_currState != null)
			{
				// destroy all assets
				m_currState.Exit();

				m_currState = m_nextState;
				m_currState.Initialize();

				m_nextState = null;
			}
			else
			{
				m_currState = m_nextState;
				m_currState.Initialize();

				m_nextState = null;
			}
		}

		public void Exit()
		{
			if (m_currState != null)
				m_currState.Exit();
		}

		#region members

		IAppState m_currState = null;
		IAppState m_nextState = null;

		#endregion
    }
}
