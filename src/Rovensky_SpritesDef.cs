/*
 * Describes for tk2d how one character's images are packed into an atlas and animated. Define sets
 * the atlas build settings, registers body and head sprites by file-name patterns, then opens an
 * animation collection and declares looping clips. No collection or clip object is passed between
 * calls, so the order of Sprite, Clip and Frame calls carries the structure, and each Frame chain
 * belongs with the Clip.Add just before it.
 */
using System;

public class Rovensky_SpritesDef : tk2dDataDefinition 
{
/// <summary>
/// The part name is used as the attach point name on every body sprite; the head sprites get none.
/// </summary>
public const string character = "Rovensky";
public const string part = "Head";
public const string skin = "Default";

  public Rovensky_SpritesDef() { }

    public override void Define() {
  	
  	
  	Reset();
		Settings.InputPath = "Custom Assets/Sprites/Office/Characters/Rovensky/images";
		Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/Rovensky";
		// With 1 pixel per meter, one world unit spans one texture pixel.
		Settings.PixelsPerMeter = 1.000000f;
		Settings.PadAmount = 1;
		// Trimming, rotation and duplicate removal are all off, so each image keeps its full
		// canvas and orientation, and identical frames still get their own atlas entries.
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		// Point filtering avoids smoothing between texels; atlases may grow to 4096 pixels per
		// side.
		Settings.Filter = UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates = false;
		Settings.MaxAtlasSize = 4096;
    
		SpriteCollection.Add("Rovensky_Sprites");
		
    // Lower-case direction names match the file names. Each direction gets its idle sprites by
    // wildcard plus six walk frames numbered 01 to 06.
    string[] Directories = {"back", "front", "left", "right"};
		for (int i = 0; i < Directories.Length; i++) {
			// All body sprites share a custom anchor at 128, 128, no collider, and an attach point
			// named by part.
			Sprite.Add("_body_stand_" + Directories[i] + "_idle_*.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_01.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
			// Walk frames 02 and 05 differ from the others only in passing 1 rather than 0 as the
			// third AttachPoint argument, so the part's attach point differs on those two frames.
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_02.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 1, 0, 0.000000f);
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_03.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_04.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_05.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 1, 0, 0.000000f);
			Sprite.Add("_body_stand_" + Directories[i] + "_walk_06.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
		}
    
    // These patterns are added once, not per direction: shooting only faces front and the ending
    // pose only faces left.
    Sprite.Add("_body_stand_front_shoot_*.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
		Sprite.Add("_body_stand_left_ending_*.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
		Sprite.Add("_body_sit_*.png").Anchor("Custom", 128, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(Rovensky_SpritesDef.part, 0, 0, 0, 0.000000f);
		// Head sprites are anchored at 0, 0 and carry no attach point of their own.
		Sprite.Add("_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		AnimationCollection.Add("Rovensky_Anims");
		
		// Capitalised names build the clip names, and ToLower turns them into the file-name
		// prefix, so Front gives clip Head_Front_Idle with frames named _head_front_idle_01 and
		// _head_front_blink_*. Back is left out here and gets a simpler clip below.
		string[] Directions = {"Front", "Left", "Right"};
		for (int i = 0; i < Directions.Length; i++) {
			
			Clip.Add("Head_" + Directions[i] + "_Idle", "Loop", 8);
			// The idle loop holds idle_01 for ten frames, plays blink frames from Range(0, 5),
			// holds idle_01 for thirteen more frames, then plays blink frames from Range(6, 10)
			// before looping back.
			Frame.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_blink_*").Range(0, 5)
			
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_idle_01")
			.Add("_head_" + Directions[i].ToLower() + "_blink_*").Range(6, 10);
		}
		
		// The back head has no blink, only the back idle frames from Range(0, 1).
		Clip.Add("Head_Back_Idle", "Loop", 8);
		
		Frame.Add("_head_back_idle_*").Range(0, 1);
		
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
		
		Clip.Add("Head_Back_Talk_Angry", "Loop", 8);
		
		// Head_Back_Talk_Angry takes its frames from the normal back-talk images, as
		// Head_Back_Talk_Happy does below.
		Frame.Add("_head_back_talk_normal_*").Range(0, 10);
		
		Clip.Add("Head_Front_Talk_Happy", "Loop", 8);
		
		Frame.Add("_head_front_talk_happy_*").Range(0, 10);
		
		Clip.Add("Head_Left_Talk_Happy", "Loop", 8);
		
		Frame.Add("_head_left_talk_happy_*").Range(0, 10);
		
		Clip.Add("Head_Right_Talk_Happy", "Loop", 8);
		
		Frame.Add("_head_right_talk_happy_*").Range(0, 10);
		
		Clip.Add("Head_Back_Talk_Happy", "Loop", 8);
		
		Frame.Add("_head_back_talk_normal_*").Range(0, 10);
		
		// Sit and stand idle clips take Range(0, 1), while work and walk clips take Range(0, 10).
		// Each Frame line must stay right after its Clip.Add.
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
		
		Clip.Add("Body_Stand_Front_Walk", "Loop", 8);
		
		Frame.Add("_body_stand_front_walk_*").Range(0, 10);
		
		Clip.Add("Body_Stand_Left_Walk", "Loop", 8);
		
		Frame.Add("_body_stand_left_walk_*").Range(0, 10);
		
		Clip.Add("Body_Stand_Right_Walk", "Loop", 8);
		
		Frame.Add("_body_stand_right_walk_*").Range(0, 10);
		
		Clip.Add("Body_Stand_Back_Walk", "Loop", 8);
		
		Frame.Add("_body_stand_back_walk_*").Range(0, 10);
  }
}
