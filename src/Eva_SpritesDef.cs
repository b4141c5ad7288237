/*
 * Builds one office character's sprite collection and animation collection through inherited setup
 * members. Settings are reset and filled, body and head images are registered by file-name
 * pattern, then looping clips are defined by name from those sprites. Body sprites carry an attach
 * point labelled by the part constant, while head sprites carry none. The idle head clips are
 * assembled frame by frame so that a held idle frame separates two ranges of blink frames.
 */
using UnityEngine;

public class Eva_SpritesDef : tk2dDataDefinition {
/// <summary>
/// Joined with suffixes to name both collections, as in character plus "_Sprites" and character
/// plus "_Anims". The Settings paths are separate literals, so changing this constant does not move
/// the input or output folders.
/// </summary>
public const string character = "Eva";

/// <summary>
/// Passed as the label in every body sprite's AttachPoint call; head sprites get no attach point.
/// </summary>
public const string part = "Head";

public const string skin = "Default";



/// <summary>
/// Each Frame.Add chain is written directly after the Clip.Add whose frames it lists, so moving a
/// Frame line moves its frames to another clip.
/// </summary>
public override void Define()

{

// Runs before any Settings value is assigned, so every value below is applied after the reset.
Reset();

		// Input is the images subfolder and output is its parent folder. Both are literals and
		// must be edited by hand when this file is copied for another character.
		Settings.InputPath = "Custom Assets/Sprites/Office/Characters/Eva/images";
		Settings.OutputPath = "Custom Assets/Sprites/Office/Characters/Eva";
		Settings.PixelsPerMeter = 1f;
		Settings.PadAmount = 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
	
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = FilterMode.Point;
		Settings.RemoveDuplicates = false;

		SpriteCollection.Add(character + "_Sprites");
		// Directions are lowercase here because they are spliced into file names: "left" gives
		// "_body_stand_left_walk_03.png".
		foreach (string direction in new string[] {"back", "front", "left", "right"})
		{
			// Idle images share one wildcard, but walk frames are listed one by one because frames
			// 02 and 05 pass 1 as the third AttachPoint argument, while 01, 03, 04 and 06 pass 0.
			// Every body sprite uses the custom anchor 64, 128.
			Sprite.Add($"_body_stand_{direction}_idle_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_01.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_02.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_03.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_04.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_05.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 1, 0, 0f);
			Sprite.Add($"_body_stand_{direction}_walk_06.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 0, 0, 0f);
		}
		// One wildcard covers the sit images for all directions. Each passes 9 as the third
		// AttachPoint argument, against the 0 or 1 used by the standing frames.
		Sprite.Add($"_body_sit_*.png").Anchor("Custom", 64, 128).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint(part, 0, 9, 0, 0f);
		// Head sprites are anchored at 0, 0 rather than 64, 128.
		Sprite.Add($"_head_*.png").Anchor("Custom", 0, 0).ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		AnimationCollection.Add(character + "_Anims");
		// "Back" is left out because the back idle clip is built after the loop from its own
		// images. Each name is used capitalized in the clip name and lowercased in frame names:
		// "Left" gives clip "Head_Left_Idle" and frame "_head_left_idle_0".
		foreach (string direction in new string[] {"Front", "Left", "Right"})
		{
			// Every clip in this file passes "Loop" and 8.
			Clip.Add("Head_" + direction + "_Idle", "Loop", 8);
			// The chain repeats idle_0, plays the blink frames in Range(0, 5), repeats idle_0
			// again, then plays Range(6, 10). Adding or removing idle_0 entries lengthens or
			// shortens the still stretch before each blink range.
			Frame.Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_blink_*").Range(0, 5).Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_idle_0").Add("_head_" + direction.ToLower() + "_blink_*").Range(6, 10);
		}
		// The back head has no blink frames, so its idle clip takes back_idle frames over Range(0,
		// 1).
		Clip.Add("Head_Back_Idle", "Loop", 8);
		Frame.Add("_head_back_idle_*").Range(0, 1);
		// Each talk clip follows the pattern Head_<Direction>_Talk_<Mood> and takes frames over
		// Range(0, 10).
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
		// Sit idle clips take Range(0, 1) and sit work clips take Range(0, 10), all drawn from the
		// sprites matched by the single sit wildcard.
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
		// Stand clips draw on the sprites registered in the direction loop, so walk frames keep
		// the alternating AttachPoint values set there.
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
