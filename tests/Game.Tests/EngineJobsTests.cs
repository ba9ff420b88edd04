using System;
using System.Globalization;
using System.IO;
using Xunit;

// The stand-in engine is one static world, as Unity's is: the game's tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineJobsTests
{
	[Fact]
	public void StartRunsThePreviewSceneWithTheCameraTheClipQueuersAndTheGround()
	{
		var output = new StringWriter();
		int code = Program.Run("preview", new StringReader("wait 0.5\nwait 1\nwait 19\n"), output);

		Assert.Equal(0, code);
		string[] shown = output.ToString().Replace("\r", "").Split('\n');
		// 45 frames, each moving the damping (6) times a frame's time (1/30) of the gap from 60 toward 30.
		double expected = 30 + 30 * Math.Pow(1 - 6.0 / 30, 45);
		Assert.StartsWith("Main Camera: field of view ", shown[7]);
		Assert.Equal(expected, double.Parse(shown[7].Substring(27), CultureInfo.InvariantCulture), 1);
		Assert.Equal("Male: plays default", shown[2]);
		// Placeholder clips last one second, so after 1.5 s each body plays the second clip its script queued.
		Assert.Equal("Male: plays default2DribbleLeft", shown[8]);
		Assert.Equal("Monster: plays shuffleRight", shown[9]);
		Assert.Equal("Diving Monster: plays idle2Default", shown[10]);
		// Each sequence is queued once: after 20.5 s the nineteen, ten and four clips have all played.
		Assert.Equal(new[] { "Male: plays ", "Monster: plays ", "Diving Monster: plays " }, new[] { shown[14], shown[15], shown[16] });
		// 1.5 s at 4.44 * 24 / 3100 a second to the left and 0.04 a second up.
		Assert.Equal("Ground: texture offset " + (-1.5 * 4.44 * 24 / 3100).ToString("F4", CultureInfo.InvariantCulture) + ", 0.0600", shown[11]);
	}

	[Fact]
	public void DeploymentVariationHelperGivesEveryCallerTheSameHelper()
	{
		DeploymentVariationHelper first = DeploymentVariationHelper.Instance;

		Assert.NotNull(first);
		Assert.Same(first, DeploymentVariationHelper.Instance);
	}
}
