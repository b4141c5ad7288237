/*
 * Defines one office character's sprite and animation collections through inherited setup members.
 * Settings are reset and assigned, then body and head images are registered by pattern under the
 * "_Sprites" collection. Looping clips are then named and filled from those sprites under the
 * "_Anims" collection. Unlike a hand-built idle sequence, each front, left and right head idle
 * clip here is simply its blink frames over Range(0, 10).
 */
using UnityEngine;

public class GeorgesSopkowski_SpritesDef : tk2dDataDefinition {
/// <summary>
/// Supplies the prefix of both collection names. It contains a space, which is carried into them:
/// the sprite collection becomes this value plus "_Sprites".
/// </summary>
public const string character = "Georges Sopkowski";

/// <summary>
/// Label given to every body sprite's AttachPoint; head sprites receive none.
/// </summary>
public const string part = "Head";

public const string skin = "Default";



/// <summary>
/// Each Clip.Add is followed directly by the Frame.Add that lists its frames, so the two lines must
/// stay together when clips are reordered.
/// </summary>
public override void Define()

{

// Placed ahead of every Settings assignment so the assignments below take effect after the reset.
Reset();

		// Folder names repeat the character value as literals; renaming the constant alone leaves
		// these paths unchanged.
		Settings.InputPath = "Custom Assets/Sprites/Office/Characters/Georges Sopkowski/images";
		Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/Georges Sopkowski";
		Settings.PixelsPerMeter = 1f;
		Settings.PadAmount = 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
	
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = FilterMode.Point;
		Settings.RemoveDuplicates = false;

		SpriteCollection.Add(character + "_Sprites");
		// Lowercase directions form file names, such as "_body_stand_back_idle_*.png" for "back".
		foreach (string direction in new string[] {"back", "front", "left", "right"})
		{
			// Walk frames are listed one by one because 02 and 05 pass 1 as the third AttachPoint
			// argument while the other four pass 0. Idle frames share one wildcard.
			Sprite.Add($"_body_stand_{direction}_idle_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_01.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_02.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_03.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_04.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_05.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_06.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
		}
		// A single pattern registers every sit image, each with 9 as the third AttachPoint
		// argument.
		Sprite.Add($"_body_sit_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 9, 0, 0f);
		// Head sprites use anchor 0, 0 instead of the body anchor 64, 128, and have no attach
		// point.
		Sprite.Add($"_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		AnimationCollection.Add(character + "_Anims");
		// This idle clip loops straight through the front blink frames, with no idle frames
		// inserted between them.
		Clip.Add("Head_Front_Idle", "Loop", 8);
		Frame.Add("_head_front_blink_*").Range(0, 10);
		Clip.Add("Head_Left_Idle", "Loop", 8);
		Frame.Add("_head_left_blink_*").Range(0, 10);
		Clip.Add("Head_Right_Idle", "Loop", 8);
		Frame.Add("_head_right_blink_*").Range(0, 10);
		// With no back blink images, the back idle clip takes back_idle frames over Range(0, 1).
		Clip.Add("Head_Back_Idle", "Loop", 8);
		Frame.Add("_head_back_idle_*").Range(0, 1);
		// Talk clips pair a direction and a mood, e.g. Head_Left_Talk_Happy with
		// "_head_left_talk_happy_*" over Range(0, 10).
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
		Frame.Add("_head_back_talk_normal_*").Range(0, 10);
		Clip.Add("Head_Front_Talk_Happy", "Loop", 8);
		Frame.Add("_head_front_talk_happy_*").Range(0, 10);
		Clip.Add("Head_Left_Talk_Happy", "Loop", 8);
		Frame.Add("_head_left_talk_happy_*").Range(0, 10);
		Clip.Add("Head_Right_Talk_Happy", "Loop", 8);
		Frame.Add("_head_right_talk_happy_*").Range(0, 10);
		Clip.Add("Head_Back_Talk_Happy", "Loop", 8);
		Frame.Add("_head_back_talk_normal_*").Range(0, 10);
		// Sit idle clips use Range(0, 1) and sit work clips use Range(0, 10).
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
		// Stand clips take frames from the sprites registered in the direction loop above.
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
