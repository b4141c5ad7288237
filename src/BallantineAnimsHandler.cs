/*
 * Drives the ending scene from frame events and clip completions of the tk2d sprite animator on
 * the same object. Frame event values pick a gunshot flash, a hammer click sound or the end
 * sequence, which closes the secret doors, darkens ambient light and leaves cinematic mode. Clip
 * completions either turn Ballantine toward the player or set his ending idle, then start the next
 * final conversation and cancel any active one. The handlers are attached only in Start, so events
 * raised before then are not handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallantineAnimsHandler : MonoBehaviour {
    private const float c_timeFade = 0.5f;

    private tk2dSpriteAnimator m_animator;

    void Start()
    {
        m_animator = GetComponent<tk2dSpriteAnimator>();
        m_animator.AnimationEventTriggered += AnimationEventHandler;
        m_animator.AnimationCompleted += AnimationCompletedHandler;
    }

    private void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        int eventInt = clip.GetFrame(frameNum).eventInt;
        switch (eventInt)
        {
            // Start of the gunshot
            case 55:
                SoundManager.instance.stop("Final2");
                SoundManager.instance.play("Gunshotsimple");
                FindObjectOfType<CameraShake>().Shake();
                CanvasManager.instance.SetFadeColor(Color.white);
                // FadeIn(0) shows the white overlay at full alpha at once. FadeIn(0.25), which is
                // half of c_timeFade, then fades it from 1 back to 0, giving a short white flash.
                CanvasManager.instance.FadeIn(0f);
                CanvasManager.instance.FadeIn(c_timeFade / 2f);
                break;
            // Sound of the hammer
            case 66:
                SoundManager.instance.play("Gunclick");
                break;
            // Fadeout of the level at the end
            case 77:
                SoundManager.instance.play("ElevatorDing");
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Idle");
                // The ending idle is stored as the state to return to after a conversation, as
                // well as being applied now.
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().bodystateBeforeConversation = "EndingIdle";
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetBodyState("EndingIdle");
                FindObjectOfType<SecretDoors>().Close();
                StartCoroutine(cr_fadeGeneralLight());
                GameObject.Find("Secret Doors/Wall 49").GetComponent<UsableCustom>().customConversationName = "Secret Doors Final";
                GameObject.Find("Secret Doors/Wall 48").GetComponent<UsableCustom>().customConversationName = "Secret Doors Final";
                FindObjectOfType<CustomSelector>().m_active = true;
                // The delay is passed as a string and parsed, so "0" leaves cinematic mode with no
                // delay.
                CanvasManager.instance.ExitCinematicMode("0");
                break;
        }
    }
    
    private void AnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        switch(clip.name)
        {
            // The player must now look at Ballantine
            case "Body_Stand_Right_Ending":
                Transform ballantineTransform = GameObject.Find("Mr. Ballantine").transform;
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Idle");
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().PlayHeadAnimation("Head_Front_Idle");
                // Adds 90 degrees around the world up axis to Ballantine's current Euler rotation,
                // so a repeated completion would turn him again.
                ballantineTransform.rotation = Quaternion.Euler(ballantineTransform.rotation.eulerAngles + 90f * Vector3.up);
                FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = true;
                DialogSystemTools.StartConversationAndCancelActive("Rhea_Final_Ballantine_2");
                break;
            // The gunshot is finished, Ballantine has his last line
            case "Body_Stand_Front_Shoot":
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Idle");
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().bodystateBeforeConversation = "EndingIdle";
                GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetBodyState("EndingIdle");
                DialogSystemTools.StartConversationAndCancelActive("Rhea_Final_Ballantine_3");
                break;
        }
    }

    /// <summary>
    /// Lerps ambient light from its current color toward black over c_timeFade (0.5 s) of scaled
    /// time; at 0.25 s the color is halfway. The loop stops once the elapsed time reaches
    /// c_timeFade, leaving whatever value was set in the final frame.
    /// </summary>
    private IEnumerator cr_fadeGeneralLight()
    {
        float startTime = Time.time;
        Color defaultLight = RenderSettings.ambientLight;
        while (Time.time - startTime < c_timeFade)
        {
            RenderSettings.ambientLight = Color.Lerp(defaultLight, Color.black, (Time.time - startTime) / c_timeFade);
            yield return new WaitForEndOfFrame();
        }
    }
}
