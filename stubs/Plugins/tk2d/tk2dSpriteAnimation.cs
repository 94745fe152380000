// Stand-in for 2D Toolkit's animation library (tk2dSpriteAnimation, tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame): a library is a list of named clips; a clip is a list of frames (some
// marked to trigger an event), played at its frames per second, once or in a loop. Libraries are
// art, which is not here: one loaded as a blank placeholder holds no clips, and gives each clip
// that the code asks it for one blank frame that fires its event (a fifth of a second, played
// once), so that what waits on a clip's event or end goes on.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    private readonly Dictionary<string, tk2dSpriteAnimationClip> _placeholderClips = new Dictionary<string, tk2dSpriteAnimationClip>();

    /// <summary>The first clip of that name, or null when the library has none; a blank placeholder's one-frame clip of that name.</summary>
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        foreach (tk2dSpriteAnimationClip clip in clips)
        {
            if (clip.name == name)
                return clip;
        }
        if (clips.Length > 0)
            return null;
        if (!_placeholderClips.TryGetValue(name, out tk2dSpriteAnimationClip placeholder))
        {
            placeholder = new tk2dSpriteAnimationClip
            {
                name = name,
                frames = new[] { new tk2dSpriteAnimationFrame { triggerEvent = true } },
                fps = 5f,
                wrapMode = tk2dSpriteAnimationClip.WrapMode.Once
            };
            _placeholderClips[name] = placeholder;
        }
        return placeholder;
    }
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        Once
    }

    public string name = string.Empty;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public bool triggerEvent;
}
