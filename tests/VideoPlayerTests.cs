/*
 * Drives the video player through the gallery of a test main window. OpenPlayer selects a clip,
 * presses the play button and returns the gallery's private player field, which is null when
 * playback is refused. Tests then press player buttons and seek by setting the progress slider and
 * calling its private scroll handler. Wait lets playback advance while pumping messages. Codec and
 * thumbnail failures are produced by rewriting the clip with Avi.Write and answering the dialog
 * that follows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.ImageLib;
using ZenneVio.RenmeVex.Utils.Common;
using ZenneVio.RenmeVex.UI;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.Tests
{
    public class VideoPlayerTests
    {
        private static VideoPlayer OpenPlayer(MainWindow w, string video)
        {
            // Starts at the first file and keeps calling SelectAllFiles(false) until the first
            // selected file is the wanted clip.
            w.Viewer.SelectFirstFile();
            while (w.Viewer.GetSelectedFiles()[0].FileName != video)
                w.Viewer.SelectAllFiles(false);
            w.Click("btnPlayVideo");
            // Returns null when a dialog answered No keeps the player from opening.
            return Modal.Field<VideoPlayer>(w.Gallery, "_frmPlayer");
        }

        private static void Wait(int milliseconds)
        {
            // Runs milliseconds/10 rounds of pumping messages and sleeping 10 ms, so Wait(400)
            // gives 40 rounds; anything under 10 ms does nothing.
            for (int i = 0; i < milliseconds / 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void PlayOpensThePlayerWhosePictureAndSliderMove()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                VideoPlayer player = OpenPlayer(w, "a.avi");
                Assert.NotNull(player);
                Assert.True(player.Visible);
                // The player opens at the viewer's top-left corner, in screen coordinates.
                Assert.Equal(w.Viewer.PointToScreen(Point.Empty), player.Location);
                Assert.Equal(PlayState.Playing, player.CurrentPlayState);
                // The gallery's play button stays disabled while a clip plays and is enabled again
                // on pause.
                Assert.False(Modal.Field<BitmapButton>(w.Gallery, "btnPlayVideo").Enabled);
                VideoPlayerC video = Modal.Field<VideoPlayerC>(player, "videoPlayerControl");
                Wait(1000);
                // After one second at least two frames have been shown and the slider has reached
                // 50; the slider counts hundredths of a second.
                Assert.True(Modal.Field<int>(video, "_frameIndex") >= 2);
                Assert.True(Modal.Field<ColorSlider>(player, "colorSliderProgress").Value >= 50);
                player.Close();
            }
        }

        [Fact]
        public void PauseResumeSeekAndStopAtTheEnd()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                VideoPlayer player = OpenPlayer(w, "a.avi");
                VideoPlayerC video = Modal.Field<VideoPlayerC>(player, "videoPlayerControl");
                BitmapButton pausePlay = Modal.Field<BitmapButton>(player, "btnPausePlay");
                ColorSlider slider = Modal.Field<ColorSlider>(player, "colorSliderProgress");

                pausePlay.PerformClick();
                Assert.Equal(PlayState.Pause, player.CurrentPlayState);
                Assert.True(Modal.Field<BitmapButton>(w.Gallery, "btnPlayVideo").Enabled);
                // While paused, the position must not move during 400 ms of message pumping.
                double paused = video.GetDurationCurrent;
                Wait(400);
                Assert.Equal(paused, video.GetDurationCurrent);

                slider.Value = 100;
                // The seek is done by calling the private scroll handler with EndScroll after
                // setting the value. A value of 100 puts the position at 1.0 s, compared to one
                // decimal place.
                Modal.Call(player, "colorSliderProgress_Scroll", slider, new ScrollEventArgs(ScrollEventType.EndScroll, 100));
                Assert.Equal(1.0, video.GetDurationCurrent, 1);

                // The cast applies before the subtraction, so a 2.5 s clip gives 2 - 1 = 1 and a
                // slider value of 100. The 2.5 s wait from there must reach the end.
                int second = (int)video.GetDuration - 1;
                slider.Value = second * 100;
                Modal.Call(player, "colorSliderProgress_Scroll", slider, new ScrollEventArgs(ScrollEventType.EndScroll, slider.Value));
                pausePlay.PerformClick();
                Assert.Equal(PlayState.Playing, player.CurrentPlayState);
                Assert.False(Modal.Field<BitmapButton>(w.Gallery, "btnPlayVideo").Enabled);
                Wait(2500);
                // At the end the player pauses itself, the slider sits at its maximum and the
                // frame index is the last one, for example (int)(2.5 * 4) - 1 = 9.
                Assert.Equal(PlayState.Pause, player.CurrentPlayState);
                Assert.Equal(slider.Maximum, slider.Value);
                Assert.Equal((int)(video.GetDuration * 4) - 1, Modal.Field<int>(video, "_frameIndex"));
                player.Close();
            }
        }

        [Fact]
        public void FitWindowAndOriginalSizeKeepProportions()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                VideoPlayer player = OpenPlayer(w, "a.avi");
                VideoPlayerC video = Modal.Field<VideoPlayerC>(player, "videoPlayerControl");
                BitmapButton full = Modal.Field<BitmapButton>(player, "btnFull");
                // Fit window and original size both keep the 64:48 proportion of the frame.
                Assert.Equal(new Size(64, 48), video.Size);
                full.PerformClick();
                Assert.Equal(new Size(640, 480), video.Size);
                Modal.Field<BitmapButton>(player, "btnSmall").PerformClick();
                Assert.Equal(new Size(64, 48), video.Size);
                player.Close();

                // A clip whose header gives no frame size plays without the size buttons.
                using (FileStream file = new FileStream(Path.Combine(w.Catalogue.Root, "library", "a.avi"), FileMode.Open))
                {
                    file.Position = 64;
                    file.Write(new byte[8], 0, 8);
                }
                // With the frame size zeroed the player still opens, but the fit button is hidden.
                player = OpenPlayer(w, "a.avi");
                Assert.True(player.Visible);
                Assert.False(Modal.Field<BitmapButton>(player, "btnFull").Visible);
                player.Close();
            }
        }

        [Fact]
        public void BackToGalleryClosesAndAnotherCanOpen()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                VideoPlayer player = OpenPlayer(w, "a.avi");
                // Closing disposes the player and clears the gallery field, so the next play
                // creates a new instance.
                Modal.Field<BitmapButton>(player, "btnClose").PerformClick();
                Application.DoEvents();
                Assert.True(player.IsDisposed);
                Assert.Null(Modal.Field<VideoPlayer>(w.Gallery, "_frmPlayer"));
                VideoPlayer again = OpenPlayer(w, "a.avi");
                Assert.NotSame(player, again);
                Assert.True(again.Visible);
                again.Close();
            }
        }

        [Fact]
        public void OtherCodecAndUnreadableThumbnailFrame()
        {
            using (MainWindow w = new MainWindow("a.avi"))
            {
                string library = Path.Combine(w.Catalogue.Root, "library");
                string text = null;
                // Rewriting the clip with another codec makes opening ask a question; answering No
                // leaves no player.
                Avi.Write(Path.Combine(library, "a.avi"), 10, 4, "XVID");
                Modal.Answer<FrmDialog>(d => { text = d.Controls[2].Text; Modal.Click(d, "btnNo"); });
                Assert.Null(OpenPlayer(w, "a.avi"));
                Assert.StartsWith("This video can't be played", text);

                string cut = Avi.Write(Path.Combine(library, "a.avi"), 10, 4, "MJPG", 1);
                // The rewritten file is re-imported with its new checksum, so the catalogue entry
                // matches the file on disk before it is opened again.
                PhotoImporter.ImportFileData(PhotoImporter.ImportDirectoryData(library, false), "a.avi", Checksum.GetChecksum(cut), MediaType.Video, true);
                Modal.Answer<FrmDialog>(d => { text = d.Controls[2].Text; Modal.Click(d, "btnNo"); });
                Assert.Null(OpenPlayer(w, "a.avi"));
                Assert.StartsWith("The video's thumbnail can't be read", text);

                // Answering Yes to the same thumbnail question opens the player anyway.
                Modal.Answer<FrmDialog>(d => Modal.Click(d, "btnYes"));
                VideoPlayer player = OpenPlayer(w, "a.avi");
                Assert.True(player.Visible);
                player.Close();
            }
        }
    }
}
