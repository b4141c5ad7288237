/*
 * Any collider entering the trigger freezes the player's movement and look, and fades the screen
 * overlay and all sounds out over 2 s. After 4 s it loads the "Fire Final" scene.
 */
using UnityEngine;
using System.Collections;

public class CaveTrigger : MonoBehaviour
{
    void OnTriggerEnter()
    {
        FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = true;
        FindObjectOfType<FPSController>().m_PreventPlayerFromLooking = true;
        StartCoroutine(cr_launchGame());
    }

    private IEnumerator cr_launchGame()
    {
        CanvasManager.instance.FadeOut(2f);
        SoundManager.instance.fadeAll(2f, false);
        GameObject.Find("Ambiance").GetComponent<SoundManager>().fadeAll(2f, false);
        yield return new WaitForSeconds(4f);
        Application.LoadLevel("Fire Final");
    }
}
