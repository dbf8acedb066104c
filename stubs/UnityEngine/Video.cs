// Stand-in for the Unity engine: a video player that decodes no frames, only reads the video's size.
using System;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.QuickTime;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;

        public VideoSource source;
        public string url;
        public VideoRenderMode renderMode;
        public VideoAudioOutputMode audioOutputMode;
        public RenderTexture targetTexture;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public uint width { get; private set; }
        public uint height { get; private set; }

        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        /// <summary>Reads the size from the video track's header, then reports ready on the next frame.</summary>
        public void Prepare()
        {
            try
            {
                string path = url != null && url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                QuickTimeTrackHeaderDirectory track = ImageMetadataReader.ReadMetadata(path)
                    .OfType<QuickTimeTrackHeaderDirectory>()
                    .FirstOrDefault(d => d.ContainsTag(QuickTimeTrackHeaderDirectory.TagWidth)
                        && Convert.ToDouble(d.GetObject(QuickTimeTrackHeaderDirectory.TagWidth)) > 0);
                if (track == null) throw new ImageProcessingException("no video track in " + url);
                width = (uint)Convert.ToDouble(track.GetObject(QuickTimeTrackHeaderDirectory.TagWidth));
                height = (uint)Convert.ToDouble(track.GetObject(QuickTimeTrackHeaderDirectory.TagHeight));
            }
            catch (Exception e)
            {
                // On failure this only logs, and prepareCompleted never comes. Unity raises
                // errorReceived instead.
                Debug.Log("VideoPlayer cannot read " + url + ": " + e.Message);
                return;
            }
            Engine.nextFrame.Add(() =>
            {
                if (this == null) return;
                isPrepared = true;
                prepareCompleted?.Invoke(this);
            });
        }

        /// <summary>
        /// Only sets the flag: no frames reach targetTexture and isPlaying never turns false,
        /// unlike Unity.
        /// </summary>
        public void Play() { if (isPrepared) isPlaying = true; }
    }
}
