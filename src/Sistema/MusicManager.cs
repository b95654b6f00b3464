/*
 * Routes game music through MonoGame's static MediaPlayer and the sound-effect volume through
 * SoundEffect.MasterVolume, so both settings are held by those shared players rather than by these
 * classes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Divine_Justice_Zero.Sistema
{
    /// <summary>
    /// Música del joc sobre el MediaPlayer
    /// </summary>
    static class MusicManager
    {
        public static float Volume
        {
            get { return MediaPlayer.Volume; }
            set { MediaPlayer.Volume = value; }
        }

        public static void play(Song song)
        {
            // Set on every call, so each song started here loops until Stop or another play.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(song);
        }

        public static void Stop()
        {
            MediaPlayer.Stop();
        }
    }

    /// <summary>
    /// Volum general dels efectes de so
    /// </summary>
    static class AudioManager
    {
        public static float Volume
        {
            get { return SoundEffect.MasterVolume; }
            set { SoundEffect.MasterVolume = MathHelper.Clamp(value, 0f, 1f); }
        }
    }
}
