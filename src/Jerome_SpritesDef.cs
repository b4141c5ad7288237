/*
 * Builds the sprite and animation definitions for the Jerome office character by overriding Define
 * from tk2dDataDefinition. Define calls Reset, then sets import settings, fills a sprite
 * collection with body and head sprites, and fills an animation collection with looping clips. In
 * each clip, Clip.Add comes first and the Frame chain after it fills that clip. Its layout matches
 * Jefferson Keen's line for line; only the character name differs.
 */
using System;
using UnityEngine;

public class Jerome_SpritesDef : tk2dDataDefinition
{
    /// <summary>
    /// Used to build the input and output folder paths and the names "Jerome_Sprites" and
    /// "Jerome_Anims".
    /// </summary>
    public const string character = "Jerome";
    /// <summary>
    /// Attach point name given to all body sprites; head sprites get none.
    /// </summary>
    public const string part = "Head";
    public const string skin = "Default";

    public override void Define()
    {
        Reset();
        // Images are read from the images subfolder of the character folder, and output is written
        // to the character folder itself.
        Settings.InputPath = "Custom Assets/Sprites/Office/Characters/" + character + "/images";
        Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/" + character;
        // Import settings: one pixel per meter, padding of one, trimming and rotation disabled, no
        // normals, point filtering, and duplicate images not removed.
        Settings.PixelsPerMeter = 1;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = UnityEngine.FilterMode.Point;
        Settings.RemoveDuplicates = false;

        SpriteCollection.Add(character + "_Sprites");

        // Body file names use these lowercase directions; each pass adds the idle wildcard and
        // walk_01 to walk_06, 28 Add calls for the four directions.
        string[] dirs = { "back", "front", "left", "right" };
        for (int i = 0; i < dirs.Length; i++)
    {
        // Body sprites all use anchor (64, 128), the ForceNone collider type and the Head attach
        // point.
        Sprite.Add("_body_stand_" + dirs[i] + "_idle_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_01.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        // walk_02 and walk_05 pass 1 as the last attach-point argument where the other walk frames
        // pass 0, so the Head point differs by one on those two frames.
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_02.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_03.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_04.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_05.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1);
        Sprite.Add("_body_stand_" + dirs[i] + "_walk_06.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0);
    }
    // stand only up until this point now!
    Sprite.Add("_body_sit_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 9); // sit

        // Head images are added by one wildcard over names starting with _head_, at anchor (0, 0)
        // and without an attach point.
        Sprite.Add("_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        #region Animations
        AnimationCollection.Add(character + "_Anims");

        // Side and front idle clips are the blink frames 0 to 10 in one range; the back idle clip
        // takes idle frames 0 to 1.
        Clip.Add("Head_Front_Idle", "Loop", 8);
        Frame.Add("_head_front_blink_*").Range(0, 10);
        Clip.Add("Head_Left_Idle", "Loop", 8);
        Frame.Add("_head_left_blink_*").Range(0, 10);
        Clip.Add("Head_Right_Idle", "Loop", 8);
        Frame.Add("_head_right_blink_*").Range(0, 10);
        Clip.Add("Head_Back_Idle", "Loop", 8); //no blink
        Frame.Add("_head_back_idle_*").Range(0, 1);

        // Talk clips for the normal, angry and happy moods each take frames 0 to 10 per direction.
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
        // For the back direction, angry and happy point at the normal talk frames, so every mood
        // name still has a back clip.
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

        // Body clips take frames 0 to 1 for sit and stand idle, and 0 to 10 for work and walk.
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

        // Walk clips play the stand walk frames added in the loop, including the two frames whose
        // Head point is shifted by one.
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
