/*
 * Builds the sprite and animation definitions for the Jefferson Keen office character by
 * overriding Define from tk2dDataDefinition. Define calls Reset, sets import settings and adds the
 * body and head sprites to a sprite collection. It then adds looping clips to an animation
 * collection, each Clip.Add followed by the Frame chain that fills it. The setup matches Mr.
 * Ballantine's except the side and front idle clips, which here play the blink frames directly
 * with no held idle frames.
 */
using System;
using UnityEngine;

public class JeffersonKeen_SpritesDef : tk2dDataDefinition
{
    /// <summary>
    /// Drives the image folder, the output folder and both collection names, e.g. "Jefferson
    /// Keen_Sprites" and "Jefferson Keen_Anims".
    /// </summary>
    public const string character = "Jefferson Keen";
    /// <summary>
    /// Attach point name passed to every body sprite, with head sprites taking none.
    /// </summary>
    public const string part = "Head";
    public const string skin = "Default";

    public override void Define()
    {
        Reset();
        // Input comes from the images subfolder of the character folder, and output goes one level
        // up into the character folder.
        Settings.InputPath = "Custom Assets/Sprites/Office/Characters/" + character + "/images";
        Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/" + character;
        // Import settings: one pixel per meter, one pixel of padding, no trimming, rotation or
        // normals, point filtering, and duplicates not removed.
        Settings.PixelsPerMeter = 1;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = UnityEngine.FilterMode.Point;
        Settings.RemoveDuplicates = false;

        SpriteCollection.Add(character + "_Sprites");

        // For each of the four lowercase directions, one idle wildcard and six named walk frames
        // are added, 28 Add calls in total.
        string[] dirs = { "back", "front", "left", "right" };
        for (int i = 0; i < dirs.Length; i++)
        {
            // All body sprites share the custom anchor (64, 128), take no collider and carry the
            // Head attach point.
            Sprite.Add("_body_stand_" + dirs[i] + "_idle_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_01.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            // On walk_02 and walk_05 the last attach-point argument is 1 rather than 0, so the
            // Head point differs by one on two of the six walk frames.
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_02.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_03.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_04.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_05.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
            Sprite.Add("_body_stand_" + dirs[i] + "_walk_06.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        }
        // stand only up until this point now!
        Sprite.Add("_body_sit_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 9); // sit

        // One wildcard adds every image whose name starts with _head_, anchored at (0, 0) with no
        // attach point, covering all head frames the clips use.
        Sprite.Add("_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        #region Animations
        AnimationCollection.Add(character + "_Anims");

        // Front, left and right idle clips each take blink frames 0 to 10 as a single range; back
        // idle uses its idle frames, with no blink.
        Clip.Add("Head_Front_Idle", "Loop", 8);
        Frame.Add("_head_front_blink_*").Range(0, 10);
        Clip.Add("Head_Left_Idle", "Loop", 8);
        Frame.Add("_head_left_blink_*").Range(0, 10);
        Clip.Add("Head_Right_Idle", "Loop", 8);
        Frame.Add("_head_right_blink_*").Range(0, 10);
        Clip.Add("Head_Back_Idle", "Loop", 8); //no blink
        Frame.Add("_head_back_idle_*").Range(0, 1);

        // Talk clips cover three moods across four directions, each taking frames 0 to 10 of the
        // matching talk images.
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
        // Back-facing angry and happy clips take the normal talk frames, so each mood still has a
        // back clip name.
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

        // Body clips: sit and stand idle take frames 0 to 1, and work and walk take 0 to 10, for
        // every direction.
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

        // Walk clips use the stand walk frames from the loop above, where walk_02 and walk_05
        // carry the shifted Head point.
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
