// Stand-in for 2D Toolkit: tk2dDataDefinition records what a definition declares (settings, sprite
// collections, clips and their frames) and gives the clip library that a tk2dSpriteAnimator plays;
// the animator steps frames at the clip's fps and raises frame events and completions. No art here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class tk2dSpriteCollection
{
    public enum NormalGenerationMode { None }
}

public class tk2dSpriteCollectionDefinition
{
    public enum ColliderType { ForceNone }
}

public class tk2dSpriteAnimationFrame
{
    public string spriteName;
    public bool triggerEvent;
    public int eventInt;
}

public class tk2dSpriteAnimationClip
{
    /// <summary>
    /// Only Loop and Once exist here, so the Enum.Parse in ClipList.Add throws on any other name,
    /// whereas 2D Toolkit's enum also has LoopSection, PingPong, RandomFrame, RandomLoop and
    /// Single.
    /// </summary>
    public enum WrapMode { Loop, Once }
    public string name;
    public float fps;
    public WrapMode wrapMode;
    public List<tk2dSpriteAnimationFrame> frames = new List<tk2dSpriteAnimationFrame>();
    public tk2dSpriteAnimationFrame GetFrame(int i) { return frames[i]; }
}

public abstract class tk2dDataDefinition
{
    public class SettingsData
    {
        public string InputPath, OutputPath;
        public float PixelsPerMeter;
        public int PadAmount, MaxAtlasSize;
        public bool DisableTrimming, DisableRotation, RemoveDuplicates;
        public tk2dSpriteCollection.NormalGenerationMode NormalGenerationMode;
        public FilterMode Filter;
    }

    public class SpriteData
    {
        public string pattern, anchor;
        public int anchorX, anchorY;
        public tk2dSpriteCollectionDefinition.ColliderType colliderType;
        public List<string> attachPoints = new List<string>();

        public SpriteData Anchor(string kind, int x, int y) { anchor = kind; anchorX = x; anchorY = y; return this; }
        public SpriteData ColliderType(tk2dSpriteCollectionDefinition.ColliderType type) { colliderType = type; return this; }
        public SpriteData AttachPoint(string name, int x, int y) { return AttachPoint(name, x, y, 0, 0f); }

        public SpriteData AttachPoint(string name, int x, int y, int z, float angle)
        {
            attachPoints.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1},{2},{3} {4}", name, x, y, z, angle));
            return this;
        }
    }

    public class NamedList<T> : List<T> where T : class
    {
        private readonly Func<string, T> m_make;
        public NamedList(Func<string, T> make) { m_make = make; }
        public T Add(string name) { T item = m_make(name); base.Add(item); return item; }
    }

    public class ClipList : List<tk2dSpriteAnimationClip>
    {
        public tk2dSpriteAnimationClip Add(string name, string wrapMode, float fps)
        {
            var clip = new tk2dSpriteAnimationClip { name = name, fps = fps, wrapMode = (tk2dSpriteAnimationClip.WrapMode)Enum.Parse(typeof(tk2dSpriteAnimationClip.WrapMode), wrapMode) };
            Add(clip);
            return clip;
        }
    }

    /// <summary>Frames of the clip added last; a '*' pattern expands through Range.</summary>
    public class FrameBuilder
    {
        private readonly tk2dDataDefinition m_owner;
        private string m_last;
        internal FrameBuilder(tk2dDataDefinition owner) { m_owner = owner; }

        private List<tk2dSpriteAnimationFrame> Frames { get { return m_owner.Clip.Last().frames; } }

        public FrameBuilder Add(string pattern)
        {
            m_last = pattern;
            if (!pattern.Contains("*")) Frames.Add(new tk2dSpriteAnimationFrame { spriteName = pattern });
            return this;
        }

        public FrameBuilder Range(int first, int last)
        {
            string folder = m_owner.Settings.InputPath;
            for (int i = first; i <= last; i++)
            {
                string sprite = m_last.Replace("*", i.ToString("00"));
                if (folder == null || !Directory.Exists(folder) || File.Exists(Path.Combine(folder, sprite + ".png")))
                    Frames.Add(new tk2dSpriteAnimationFrame { spriteName = sprite });
            }
            return this;
        }
    }

    public class FrameList
    {
        private readonly tk2dDataDefinition m_owner;
        internal FrameList(tk2dDataDefinition owner) { m_owner = owner; }
        public FrameBuilder Add(string pattern) { return new FrameBuilder(m_owner).Add(pattern); }
    }

    public SettingsData Settings = new SettingsData();
    public NamedList<string> SpriteCollection = new NamedList<string>(n => n);
    public NamedList<SpriteData> Sprite = new NamedList<SpriteData>(n => new SpriteData { pattern = n });
    public NamedList<string> AnimationCollection = new NamedList<string>(n => n);
    public ClipList Clip = new ClipList();
    public FrameList Frame;

    protected tk2dDataDefinition() { Frame = new FrameList(this); }

    public abstract void Define();

    public void Reset()
    {
        Settings = new SettingsData();
        SpriteCollection.Clear(); Sprite.Clear(); AnimationCollection.Clear(); Clip.Clear();
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>
    /// Library is a plain list of clips here, while 2D Toolkit's animator takes its clips from a
    /// tk2dSpriteAnimation asset.
    /// </summary>
    public List<tk2dSpriteAnimationClip> Library = new List<tk2dSpriteAnimationClip>();
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public int CurrentFrame { get; private set; }
    private float m_elapsed;

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = Library.FirstOrDefault(c => c.name == name);
        if (clip == null) { Debug.LogWarning("tk2dSpriteAnimator on " + this.name + ": no clip " + name); return; }
        if (clip == CurrentClip) return;
        CurrentClip = clip;
        m_elapsed = 0;
        CurrentFrame = -1;
        Advance();
    }

    public void Stop() { CurrentClip = null; }

    private void Update()
    {
        if (CurrentClip == null) return;
        m_elapsed += Time.deltaTime;
        Advance();
    }

    /// <summary>
    /// Advance only moves CurrentFrame and raises events, so no sprite ever changes, whereas 2D
    /// Toolkit's animator switches the attached sprite to each frame's sprite.
    /// </summary>
    private void Advance()
    {
        tk2dSpriteAnimationClip clip = CurrentClip;
        int target = Mathf.FloorToInt(m_elapsed * clip.fps);
        while (CurrentFrame < target && CurrentClip == clip && clip.frames.Count > 0)
        {
            int next = CurrentFrame + 1;
            if (next >= clip.frames.Count)
            {
                if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
                {
                    CurrentClip = null;
                    if (AnimationCompleted != null) AnimationCompleted(this, clip);
                    return;
                }
                m_elapsed -= clip.frames.Count / clip.fps;
                target -= clip.frames.Count;
                next = 0;
            }
            CurrentFrame = next;
            if (clip.frames[next].triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, next);
        }
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    /// <summary>The text shown since the last Commit.</summary>
    public string committedText { get; private set; }
    public void Commit() { committedText = text; }
}
