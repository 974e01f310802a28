using System;
using System.Media;

namespace WeekSchedulerLoader
{
    /// <summary>
    /// Plays the WAV file of a report note. Stop and Close do nothing while no file is open.
    /// </summary>
    public class Player
    {
        private SoundPlayer soundPlayer;

        public void Open(string filePath)
        {
            soundPlayer = new SoundPlayer(filePath);
            soundPlayer.Load();
        }

        /// <summary>
        /// Starts playing on the player's own thread, so the window is not blocked.
        /// </summary>
        public void Play(IntPtr notifyWindow)
        {
            if (soundPlayer != null) soundPlayer.Play();
        }

        public void Stop()
        {
            if (soundPlayer != null) soundPlayer.Stop();
        }

        public void Close()
        {
            if (soundPlayer != null)
            {
                soundPlayer.Dispose();
                soundPlayer = null;
            }
        }
    }
}
