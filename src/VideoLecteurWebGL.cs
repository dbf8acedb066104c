/*
 * Streams a video from a URL into a RawImage and routes its sound through the attached
 * AudioSource. Start configures the player and begins preparation. When preparation completes,
 * OnVideoReady creates a RenderTexture sized to the video and matches the image's aspect ratio.
 * Playback starts only when a Button on the screen object is clicked after preparation has
 * finished.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

[RequireComponent(typeof(VideoPlayer), typeof(AudioSource))]
public class VideoLecteurWebGL : MonoBehaviour
{
    public RawImage ecran;
    public string urlVideo;
    private VideoPlayer player;
    private AudioSource audioSource;
    private RenderTexture rt;

    void Start()
    {
        player = GetComponent<VideoPlayer>();
        audioSource = GetComponent<AudioSource>();

        player.source = VideoSource.Url;
        player.url = urlVideo;
        player.renderMode = VideoRenderMode.RenderTexture;

        // Force lecture audio dans AudioSource
        player.audioOutputMode = VideoAudioOutputMode.AudioSource;
        // Track 0 must be enabled and bound to the source, or the AudioSource output mode produces
        // no sound.
        player.EnableAudioTrack(0, true);
        player.SetTargetAudioSource(0, audioSource);

        // Subscribed before Prepare so the completion callback cannot be missed.
        player.prepareCompleted += OnVideoReady;
        player.Prepare();

        Button btn = ecran.GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.AddListener(() =>
            {
                if (player.isPrepared)
                {
                    player.Play();
                    audioSource.Play();
                }
            });
        }
    }

    private void OnVideoReady(VideoPlayer vp)
    {
        int videoWidth = (int)vp.width;
        int videoHeight = (int)vp.height;

        Debug.Log($"Vidéo prête : {videoWidth}x{videoHeight}");

        // Texture prévue pour la vidéo
        rt = new RenderTexture(videoWidth, videoHeight, 0);
        vp.targetTexture = rt;
        ecran.texture = rt;

        // Fit le RawImage selon le ratio vidéo
        AspectRatioFitter fitter = ecran.GetComponent<AspectRatioFitter>();
        if (fitter != null)
        {
            // For example, a 1920x1080 video gives an aspect ratio of about 1.78.
            fitter.aspectRatio = (float)videoWidth / videoHeight;
        }
    }

    void OnDestroy()
    {
        // The texture is released with the screen.
        if (rt != null) Destroy(rt);
    }
}
