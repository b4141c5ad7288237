/*
 * Shows one shared string on every child tk2d text mesh and plays the object's Animation
 * component; stop ends the animation and destroys the object, so an instance can't be played
 * again.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class AnimatedTextScript : MonoBehaviour {
    protected Animation anim;//animation of item
    protected tk2dTextMesh[] textMeshes;
	
	public void setText (string aString) {
        if (textMeshes == null)
        {
            // Children are looked up only on the first call, so meshes added later are not
            // updated.
            textMeshes = GetComponentsInChildren<tk2dTextMesh>();
        }
        for (int i = 0; i < textMeshes.Length; i++)
        {
            textMeshes[i].text = aString;
            textMeshes[i].Commit();
        }
    }

    public void Play(string aString)
    {
        setText(aString);
        Play();
    }
    public void Play(){
        gameObject.SetActive(true);
        if (anim != null)
        {
            Debug.Log("Laucnhing anim");
            anim.Play();
        }
    }
    public void stop()
    {
        if (anim != null)
            anim.Stop();
        Destroy(gameObject);
    }
    void Awake()
    {
        anim = GetComponent<Animation>();
    }
}
