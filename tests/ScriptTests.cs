/*
 * Tests game scripts that need no scene by hosting each on a new GameObject and, where needed,
 * running one engine frame. One test checks the camera helpers: Euler damping that wraps past 360
 * degrees, and component-wise vector products. The other configures a spawner and inspects the
 * text objects it creates.
 */
using EZCameraShake;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Scripts that need no scene, hosted on a plain GameObject.</summary>
public class ScriptTests : SceneTest
{
    [Fact]
    public void SmoothDampEulerGoesTheShortWayRoundAndMultiplyVectorsIsComponentWise()
    {
        Vector3 velocity = Vector3.zero;
        // The short way from 350 to 10 is plus 20 degrees, so the step lands above 350, possibly
        // past 360, instead of falling toward 10.
        Vector3 step = CameraUtilities.SmoothDampEuler(new Vector3(350, 0, 0), new Vector3(10, 0, 0), ref velocity, 0.1f);
        Assert.InRange(step.x, 350.01f, 370f);
        Assert.True(velocity.x > 0);

        Vector3 v = CameraUtilities.MultiplyVectors(new Vector3(1, 2, 3), new Vector3(4, 5, 6));
        Assert.Equal((4f, 10f, 18f), (v.x, v.y, v.z));
    }

    static Benchmark03 Benchmark(int spawnType, Font font = null)
    {
        var host = new GameObject("Benchmark");
        // The host stays inactive until its fields are set, so activation and the following frame
        // see the configured values.
        host.SetActive(false);
        var benchmark = host.AddComponent<Benchmark03>();
        benchmark.SpawnType = spawnType;
        benchmark.NumberOfNPC = 3;
        benchmark.TheFont = font;
        host.SetActive(true);
        Engine.Frame();
        return benchmark;
    }

    [Fact]
    public void Benchmark03SpawnsYellowCentredAtSignsAsTextMeshProOrAsTextMeshWithTheFont()
    {
        Benchmark(0);
        TextMeshPro[] texts = Object.FindObjectsOfType<TextMeshPro>();
        Assert.Equal(3, texts.Length);
        Assert.All(texts, t => Assert.Equal(("@", 96f, TextAlignmentOptions.Center, new Color32(255, 255, 0, 255)), (t.text, t.fontSize, t.alignment, t.color)));

        var font = new Font();
        Benchmark(1, font);
        TextMesh[] meshes = Object.FindObjectsOfType<TextMesh>();
        Assert.Equal(3, meshes.Length);
        Assert.All(meshes, t => Assert.Equal(("@", 96, TextAnchor.MiddleCenter, new Color32(255, 255, 0, 255), font, font.material),
            (t.text, t.fontSize, t.anchor, t.color, t.font, t.GetComponent<Renderer>().sharedMaterial)));
        // Spawn type 1 adds no TextMeshPro, so only the three from the first call remain.
        Assert.Equal(3, Object.FindObjectsOfType<TextMeshPro>().Length);
    }
}
