namespace DataPortConsole.Tool
{
    /// <summary>
    /// The time a job has run, counted in the seconds of a timer's ticks and shown as hh:mm:ss.
    /// </summary>
    public class TimerDisplay
    {
        private int m_nSeconds;

        public void Increment()
        {
            m_nSeconds++;
        }

        public override string ToString()
        {
            return string.Format("{0:00}:{1:00}:{2:00}", m_nSeconds / 3600, m_nSeconds / 60 % 60, m_nSeconds % 60);
        }
    }
}
