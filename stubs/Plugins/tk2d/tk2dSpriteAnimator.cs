// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays a clip of its library (the frames' art is
// not here, so the object's sprite keeps what the game sets). Each Update advances the clip by
// Time.deltaTime at the clip's frames per second, moves to each frame in turn (CurrentFrame), calls
// AnimationEventTriggered for a frame marked to trigger an event, and, when a clip played once has
// reached its last frame, stops and calls AnimationCompleted.
//
// Libraries are art, which is not here (a blank placeholder library gives a one-frame clip for
// each name, see tk2dSpriteAnimation), yet much of the code goes on only when a clip it started
// has ended. So: GetClipByName answers only what the library gives (null for a missing clip, or
// with no library), and Play with a clip object that is null does nothing,
// as 2D Toolkit does; but Play by a name the library lacks, or Play() with no clip to play, plays
// a stand-in clip of that name with no frames, played once: it ends at the animator's next Update,
// firing AnimationCompleted, and triggers no events.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] private tk2dSpriteAnimation library;
    [SerializeField] private int defaultClipId;
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    private tk2dSpriteAnimationClip currentClip;
    private bool playing;
    private float clipFps;
    /// <summary>Frames played since the clip started, counting from its first frame; a loop counts on past its end.</summary>
    private float clipTime;
    /// <summary>The last frame (counted as clipTime is) whose event has had its turn.</summary>
    private int lastFrameReached;
    private int currentFrame;

    public tk2dSpriteAnimation Library
    {
        get { return library; }
        set { library = value; }
    }

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return currentClip; }
    }

    public int CurrentFrame
    {
        get { return currentFrame; }
    }

    public bool Playing
    {
        get { return playing; }
    }

    /// <summary>The frames per second at which the current clip plays; setting it changes the pace of this playing only.</summary>
    public float ClipFps
    {
        get { return clipFps; }
        set { clipFps = value; }
    }

    public tk2dBaseSprite Sprite
    {
        get { return GetComponent<tk2dBaseSprite>(); }
    }

    public bool IsPlaying(string name)
    {
        return playing && currentClip != null && currentClip.name == name;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return library != null ? library.GetClipByName(name) : null;
    }

    /// <summary>The index in the library of the clip that plays when no other is named.</summary>
    public int DefaultClipId
    {
        get { return defaultClipId; }
        set { defaultClipId = value; }
    }

    /// <summary>The index in the library of the first clip of that name, or -1 when it has none.</summary>
    public int GetClipIdByName(string name)
    {
        if (library == null)
            return -1;
        for (int i = 0; i < library.clips.Length; i++)
        {
            if (library.clips[i].name == name)
                return i;
        }
        return -1;
    }

    private tk2dSpriteAnimationClip DefaultClip
    {
        get
        {
            if (library == null || defaultClipId < 0 || defaultClipId >= library.clips.Length)
                return null;
            return library.clips[defaultClipId];
        }
    }

    private static tk2dSpriteAnimationClip StandIn(string name)
    {
        return new tk2dSpriteAnimationClip { name = name, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
    }

    /// <summary>Plays the current clip, else the library's default clip, else a stand-in with no name.</summary>
    public void Play()
    {
        Play(currentClip ?? DefaultClip ?? StandIn(string.Empty));
    }

    public void Play(string name)
    {
        Play(GetClipByName(name) ?? (IsPlaying(name) ? currentClip : StandIn(name)));
    }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        PlayFrom(clip, 0);
    }

    /// <summary>Plays the current clip (else the default clip, else a stand-in) from that frame.</summary>
    public void PlayFromFrame(int frame)
    {
        PlayFrom(currentClip ?? DefaultClip ?? StandIn(string.Empty), frame);
    }

    /// <summary>Starts the clip at the frame; the clip that is already playing goes on as it was.</summary>
    private void PlayFrom(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip == null)
            return;
        if (playing && clip == currentClip && frame == 0)
            return;
        currentClip = clip;
        clipFps = clip.fps;
        playing = true;
        int count = clip.frames.Length;
        int start = count > 0 ? Mathf.Clamp(frame, 0, count - 1) : 0;
        clipTime = start;
        lastFrameReached = start - 1;
        currentFrame = start;
    }

    public void Stop()
    {
        playing = false;
    }

    public void StopAndResetFrame()
    {
        playing = false;
        currentFrame = 0;
    }

    /// <summary>Moves the current clip to that frame without starting or stopping it.</summary>
    public void SetFrame(int frame)
    {
        int count = currentClip != null ? currentClip.frames.Length : 0;
        int shown = count > 0 ? Mathf.Clamp(frame, 0, count - 1) : frame;
        clipTime = shown;
        lastFrameReached = shown;
        currentFrame = shown;
    }

    private void Start()
    {
        if (playAutomatically)
            Play();
    }

    private void Update()
    {
        if (!playing || currentClip == null)
            return;
        tk2dSpriteAnimationClip clip = currentClip;
        int count = clip.frames.Length;
        bool once = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;
        if (count == 0)
        {
            if (once)
                Complete(clip);
            return;
        }
        clipTime += Time.deltaTime * clipFps;
        int reached = (int)clipTime;
        if (once && reached >= count)
            reached = count - 1;
        while (lastFrameReached < reached)
        {
            lastFrameReached++;
            int frame = once ? lastFrameReached : lastFrameReached % count;
            currentFrame = frame;
            if (clip.frames[frame].triggerEvent)
                AnimationEventTriggered?.Invoke(this, clip, frame);
            if (!playing || currentClip != clip)
                return;
        }
        if (once && clipTime >= count)
            Complete(clip);
    }

    private void Complete(tk2dSpriteAnimationClip clip)
    {
        playing = false;
        AnimationCompleted?.Invoke(this, clip);
    }
}
