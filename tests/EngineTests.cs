/*
 * Checks engine-side scene behaviour: camera shake, screen fades, objects turning to face the
 * camera, and damage that swaps an object for its dead prefab.
 */
using PixelCrushers.DialogueSystem.Examples;
using UnityEngine;
using Xunit;
using static Play;

public class EngineTests
{
    [Fact]
    public void CameraShakeMovesTheCameraAndPutsItBack()
    {
        Start("Cave");
        Transform camera = Camera.main.transform;
        Vector3 origin = camera.position;
        Object.FindObjectOfType<CameraShake>().Shake();
        Wait(0.05f);
        Assert.NotEqual(origin, camera.position);
        // A second Shake during the first must still end with the camera exactly at its starting
        // position.
        Object.FindObjectOfType<CameraShake>().Shake();
        Wait(3);
        Assert.Equal(origin, camera.position);
    }

    [Fact]
    public void FadesShowAtOnceOrEndAfterTheirDuration()
    {
        Start("Cave");
        // FadeIn(0) makes the fade overlay opaque at once. FadeIn(1) then clears it over one
        // second, so alpha is mid-range at 0.5 seconds.
        CanvasManager.instance.FadeIn(0);
        Assert.Equal(1, Alpha("Canvas/Fade"));
        CanvasManager.instance.FadeIn(1);
        Wait(0.5f);
        Assert.InRange(Alpha("Canvas/Fade"), 0.3f, 0.7f);
        Wait(0.6f);
        Assert.Equal(0, Alpha("Canvas/Fade"));
        CanvasManager.instance.FadeOut(1);
        Wait(1.1f);
        Assert.Equal(1, Alpha("Canvas/Fade"));
    }

    [Fact]
    public void AlwaysFaceCameraTurnsToTheCameraUprightOrNot()
    {
        Start("Office");
        Vector3 camera = Camera.main.transform.position;
        Transform bark = Find("Eva/Bark").transform, sprite = Find("Eva/Sprite").transform;
        Assert.True(Vector3.Dot(bark.forward, (camera - bark.position).normalized) > 0.999f);
        // The sprite turns only about the vertical axis: its forward matches the flattened
        // direction to the camera and keeps y at zero.
        Vector3 flat = camera - sprite.position;
        flat.y = 0;
        Assert.True(Vector3.Dot(sprite.forward, flat.normalized) > 0.999f);
        Assert.Equal(0, sprite.forward.y, 3);
    }

    [Fact]
    public void DamageLeavesTheDeadPrefabInPlace()
    {
        Start("Fire");
        Vector3 position = Find("Burning room/Crate").transform.position;
        Do("send \"Burning room/Crate\" Damage 5");
        Assert.Null(Find("Burning room/Crate"));
        // Instantiated prefabs get the "(Clone)" suffix. The ashes must take the crate's position
        // and parent.
        Transform dead = Find("Burning room/Ashes(Clone)").transform;
        Assert.Equal(position, dead.position);
        Assert.Equal("Burning room", dead.parent.name);
    }
}
