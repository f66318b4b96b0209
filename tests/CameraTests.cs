using EZCameraShake;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CameraTests
{
    [Fact]
    public void SmoothDampEulerGoesTheShortWayRoundAndMultiplyVectorsIsComponentWise()
    {
        Vector3 velocity = Vector3.zero;
        Vector3 step = CameraUtilities.SmoothDampEuler(new Vector3(350, 0, 0), new Vector3(10, 0, 0), ref velocity, 0.1f);
        Assert.InRange(step.x, 350.01f, 370f);
        Assert.True(velocity.x > 0);

        Vector3 v = CameraUtilities.MultiplyVectors(new Vector3(1, 2, 3), new Vector3(4, 5, 6));
        Assert.Equal((4f, 10f, 18f), (v.x, v.y, v.z));
    }
}
