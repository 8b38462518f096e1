using System;
using System.IO;
using System.Media;
using System.Threading;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// Plays the sound effects Sounds/&lt;id&gt;.wav beside the program when sound is on.
    /// A missing file or sound device is logged.
    /// </summary>
    public static class SfxSound
    {
        private static volatile bool _looping;
        private static readonly object _device = new object();

        public static void Play(string id)
        {
            Start(id, false);
        }

        public static void PlayLooping(string id)
        {
            Start(id, true);
        }

        public static void Stop()
        {
            _looping = false;
        }

        private static void Start(string id, bool loop)
        {
            if (!PCCfgObject.IsSound)
                return;
            // Without a sound device the player's native side can fail hard, so none is opened.
            if (Environment.OSVersion.Platform == PlatformID.Unix && !Directory.Exists("/dev/snd"))
            {
                Trace.Information("SfxSound " + id + ": no sound device");
                return;
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sounds", id + ".wav");
            _looping = loop;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    // One sound at a time: the sound device is opened by one player only.
                    lock (_device)
                    {
                        using (SoundPlayer player = new SoundPlayer(path))
                        {
                            do
                            {
                                player.PlaySync();
                            } while (_looping);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.Error("SfxSound " + id, ex);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
