/*
 * Reads playback settings from an XML node and applies them to a video frame. Each Evaluate helper
 * checks attribute names in a fixed priority and falls back to its default: autoplay on, loop on
 * and volume 50; full screen defaults to off. The resulting volume number is then sorted into one
 * of the four AudioVolumeMode levels.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IVideoFrameExtensions
    {
        public static void ApplySettings(this IVideoFrame videoFrame, System.Xml.XmlNode node)
        {
            var autoPlay = EvaluateAutoPlayBool(node, true);
            var loop = EvaluateLoopBool(node, true);
            var volume = EvaluateVolumeInt(node, 50);

            videoFrame.PlayMode = ToVideoPlayModePreset(autoPlay);
            videoFrame.PlayLoopMode = ToPlayLoopMode(loop);
            videoFrame.Volume = ToAudioVolumeMode(volume);
            videoFrame.FullScreenMode = XmlTextKit.VideoHelper.GetVideoFullScreenBool(node, false);
        }

        private static bool EvaluateAutoPlayBool(System.Xml.XmlNode node, bool autoPlay)
        {
            // Autoplay wins over autostart. When neither attribute is present, the default passed
            // in is returned.
            if (XmlTextKit.VideoHelper.HasVideoAutoPlayAttribute(node))
            {
                autoPlay = XmlTextKit.VideoHelper.GetVideoAutoPlayBool(node, autoPlay);
            }
            else if (XmlTextKit.VideoHelper.HasVideoAutoStartAttribute(node))
            {
                autoPlay = XmlTextKit.VideoHelper.GetVideoAutoStartBool(node, autoPlay);
            }

            return autoPlay;
        }

        private static bool EvaluateLoopBool(System.Xml.XmlNode node, bool loop)
        {
            if (XmlTextKit.VideoHelper.HasVideoLoopAttribute(node))
            {
                loop = XmlTextKit.VideoHelper.GetVideoLoopBool(node, loop);
            }
            else if (XmlTextKit.VideoHelper.HasVideoPlayCountAttribute(node))
            {
                var playCount = XmlTextKit.VideoHelper.GetVideoPlayCountInt(node, 1);

                // Without a loop attribute, a play count above 1 turns looping on; a count of 1 or
                // less turns it off.
                loop = playCount > 1;
            }

            return loop;
        }

        private static int EvaluateVolumeInt(System.Xml.XmlNode node, int  volume)
        {
            // Mute is checked before muted, and muted before volume. A mute flag that reads false
            // keeps the default volume and never reads a volume attribute.
            if (XmlTextKit.VideoHelper.HasVideoMuteAttribute(node))
            {
                var mute = XmlTextKit.VideoHelper.GetVideoMuteBool(node, true);

                volume = mute ? 0 : volume;
            }
            else if (XmlTextKit.VideoHelper.HasVideoMutedAttribute(node))
            {
                var muted = XmlTextKit.VideoHelper.GetVideoMutedBool(node, true);

                volume = muted ? 0 : volume;
            }
            else if (XmlTextKit.VideoHelper.HasVideoVolumeAttribute(node))
            {
                volume = XmlTextKit.VideoHelper.GetVideoVolumeInt(node, volume);
            }

            return volume;
        }

        private static VideoPlayModePreset ToVideoPlayModePreset(bool autoPlay)
        {
            return autoPlay ? VideoPlayModePreset.Auto : VideoPlayModePreset.OnClick;
        }

        private static bool ToPlayLoopMode(bool loop = true, int iterations = 1)
        {
            // With the default of one iteration, this simply returns loop.
            return loop || iterations > 1;
        }

        private static AudioVolumeMode ToAudioVolumeMode(int volume)
        {
            // Ranges: 66 and up is Loud, 34 to 65 is Medium, 1 to 33 is Low, and 0 or below is
            // Mute, so the default 50 gives Medium.
            if (volume >= 66)
            {
                return AudioVolumeMode.Loud;
            }
            else if (volume > 0 && volume <= 33)
            {
                return AudioVolumeMode.Low;
            }
            else if (volume > 33 && volume < 66)
            {
                return AudioVolumeMode.Medium;
            }

            return AudioVolumeMode.Mute;
        }
    }
}
