/*
 * Builds the sprite and animation definitions for the Mr. Ballantine office character by
 * overriding Define from tk2dDataDefinition. Define runs straight through. It calls Reset, sets
 * the import settings, registers a sprite collection and adds body and head sprites by file
 * pattern. It then registers an animation collection and adds clips, each followed by the frame
 * chain that fills it. Clip names use capitalised direction and state words, while frame names are
 * lowercase file-name stems, so renaming image files means changing the patterns here.
 */
using System;
using UnityEngine;

public class Ballantine_SpritesDef : tk2dDataDefinition
{
    /// <summary>
    /// Feeds the input folder, the output folder and both collection names, so changing it moves
    /// all of them together; for example, the sprite collection becomes "Mr. Ballantine_Sprites".
    /// </summary>
    public const string character = "Mr. Ballantine";
    /// <summary>
    /// Name of the attach point given to every body sprite below; head sprites get no attach point.
    /// </summary>
    public const string part = "Head";
    public const string skin = "Default";

    /// <summary>
    /// Settings are assigned before SpriteCollection.Add, sprites are added after it, and each
    /// Clip.Add comes just before its Frame chain, so new entries should keep that order.
    /// </summary>
    public override void Define()
    {
        Reset();
        // Images are read from the images subfolder of the character folder, and output is written
        // to the character folder itself, e.g. Custom Assets/Sprites/Office/Characters/Mr.
        // Ballantine/images for input.
        Settings.InputPath = "Custom Assets/Sprites/Office/Characters/" + character + "/images";
        Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/" + character;
        // Import settings: one pixel per meter, one pixel of padding, trimming and rotation turned
        // off, no normals generated, point filtering, and duplicate images not removed.
        Settings.PixelsPerMeter = 1;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = UnityEngine.FilterMode.Point;
        Settings.RemoveDuplicates = false;

        SpriteCollection.Add(character + "_Sprites");

        // Lowercase direction words used in body file names; the loop makes 7 Add calls per
        // direction, one idle wildcard and six walk frames, for 28 calls across the four
        // directions.
        string[] dirs = { "back", "front", "left", "right" };
        for (int i = 0; i < dirs.Length; i++)
        {
            // Every body sprite passes the same custom anchor (64, 128) and the ForceNone collider
            // type, so no body frame is given a collider.
            Sprite.Add("_body_stand_" + dirs[i] + "_idle_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_01.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            // walk_02 and walk_05 pass 1 instead of 0 as the last attach-point argument, so the
            // Head point differs by one on those two of the six walk frames.
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_02.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_03.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_04.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_05.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_06.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        }
        // stand only up until this point now!
        Sprite.Add("_body_sit_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 9); // sit

        // Head images get anchor (0, 0) and no attach point; this one wildcard covers every frame
        // name starting with _head_, which includes all the idle, blink and talk frames the clips
        // below use.
        Sprite.Add("_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        #region Animations
        // Clips go into a collection named after the character, e.g. "Mr. Ballantine_Anims"; every
        // clip in this method passes "Loop" and 8.
        AnimationCollection.Add(character + "_Anims");

        // Capitalised direction words for clip names; the loop lowercases each one to build the
        // frame stem, so Left gives clip Head_Left_Idle with frames _head_left_idle_01. Back is
        // left out here and gets its own clip after the loop.
        string[] v_dirs = { "Front", "Left", "Right" };

        for(int i = 0; i < v_dirs.Length; i ++)
        {
            Clip.Add("Head_" + v_dirs[i] + "_Idle", "Loop", 8);
            // Each idle clip is 10 copies of idle_01, blink frames 0 to 5, 13 more copies of
            // idle_01, then blink frames 6 to 10. The held idle frame sets the gap before and
            // between the two blink parts, so changing the copy counts changes that timing.
            Frame.Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_blink_*").Range(0, 5)
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_idle_01")
                .Add("_head_" + v_dirs[i].ToLower() + "_blink_*").Range(6, 10);
        }
        
        Clip.Add("Head_Back_Idle", "Loop", 8); //no blink
        Frame.Add("_head_back_idle_*").Range(0, 1);
        // Talk clips follow for three moods across all four directions, each filled from a single
        // range 0 to 10 of that mood's frames.
        Clip.Add("Head_Front_Talk_Normal", "Loop", 8);
        Frame.Add("_head_front_talk_normal_*").Range(0, 10);
        Clip.Add("Head_Left_Talk_Normal", "Loop", 8);
        Frame.Add("_head_left_talk_normal_*").Range(0, 10);
        Clip.Add("Head_Right_Talk_Normal", "Loop", 8);
        Frame.Add("_head_right_talk_normal_*").Range(0, 10);
        Clip.Add("Head_Back_Talk_Normal", "Loop", 8);
        Frame.Add("_head_back_talk_normal_*").Range(0, 10);

        Clip.Add("Head_Front_Talk_Angry", "Loop", 8);
        Frame.Add("_head_front_talk_angry_*").Range(0, 10);
        Clip.Add("Head_Left_Talk_Angry", "Loop", 8);
        Frame.Add("_head_left_talk_angry_*").Range(0, 10);
        Clip.Add("Head_Right_Talk_Angry", "Loop", 8);
        Frame.Add("_head_right_talk_angry_*").Range(0, 10);
        // The angry and happy back clips reuse the normal talk frames, so a back-facing clip
        // exists under each mood name with the same frames as Head_Back_Talk_Normal.
        Clip.Add("Head_Back_Talk_Angry", "Loop", 8);
        Frame.Add("_head_back_talk_normal_*").Range(0, 10); // back has normal

        Clip.Add("Head_Front_Talk_Happy", "Loop", 8);
        Frame.Add("_head_front_talk_happy_*").Range(0, 10);
        Clip.Add("Head_Left_Talk_Happy", "Loop", 8);
        Frame.Add("_head_left_talk_happy_*").Range(0, 10);
        Clip.Add("Head_Right_Talk_Happy", "Loop", 8);
        Frame.Add("_head_right_talk_happy_*").Range(0, 10);
        Clip.Add("Head_Back_Talk_Happy", "Loop", 8);
        Frame.Add("_head_back_talk_normal_*").Range(0, 10); //back has normal

        // Body clips for sitting and standing: idle clips take frames 0 to 1, and work or walk
        // clips take 0 to 10, for each of the four directions.
        Clip.Add("Body_Sit_Front_Idle", "Loop", 8);
        Frame.Add("_body_sit_front_idle_*").Range(0, 1);
        Clip.Add("Body_Sit_Left_Idle", "Loop", 8);
        Frame.Add("_body_sit_left_idle_*").Range(0, 1);
        Clip.Add("Body_Sit_Right_Idle", "Loop", 8);
        Frame.Add("_body_sit_right_idle_*").Range(0, 1);
        Clip.Add("Body_Sit_Back_Idle", "Loop", 8);
        Frame.Add("_body_sit_back_idle_*").Range(0, 1);

        Clip.Add("Body_Sit_Front_Work", "Loop", 8);
        Frame.Add("_body_sit_front_work_*").Range(0, 10);
        Clip.Add("Body_Sit_Left_Work", "Loop", 8);
        Frame.Add("_body_sit_left_work_*").Range(0, 10);
        Clip.Add("Body_Sit_Right_Work", "Loop", 8);
        Frame.Add("_body_sit_right_work_*").Range(0, 10);
        Clip.Add("Body_Sit_Back_Work", "Loop", 8);
        Frame.Add("_body_sit_back_work_*").Range(0, 10);

        Clip.Add("Body_Stand_Front_Idle", "Loop", 8);
        Frame.Add("_body_stand_front_idle_*").Range(0, 1);
        Clip.Add("Body_Stand_Left_Idle", "Loop", 8);
        Frame.Add("_body_stand_left_idle_*").Range(0, 1);
        Clip.Add("Body_Stand_Right_Idle", "Loop", 8);
        Frame.Add("_body_stand_right_idle_*").Range(0, 1);
        Clip.Add("Body_Stand_Back_Idle", "Loop", 8);
        Frame.Add("_body_stand_back_idle_*").Range(0, 1);

        // Walk clips draw on the stand walk frames added in the loop above, including walk_02 and
        // walk_05 with their shifted Head point.
        Clip.Add("Body_Stand_Front_Walk", "Loop", 8);
        Frame.Add("_body_stand_front_walk_*").Range(0, 10);
        Clip.Add("Body_Stand_Left_Walk", "Loop", 8);
        Frame.Add("_body_stand_left_walk_*").Range(0, 10);
        Clip.Add("Body_Stand_Right_Walk", "Loop", 8);
        Frame.Add("_body_stand_right_walk_*").Range(0, 10);
        Clip.Add("Body_Stand_Back_Walk", "Loop", 8);
        Frame.Add("_body_stand_back_walk_*").Range(0, 10);
        #endregion
    }
}
