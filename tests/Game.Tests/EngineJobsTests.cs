using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world, as Unity's is: the game's tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineJobsTests
{
	[Fact]
	public void StartRunsTheSmoothFovSceneAndShowsTheFieldOfViewEasingTowardItsTarget()
	{
		var output = new StringWriter();
		int code = Program.Run("smoothfov", new StringReader("wait 1\n"), output);

		Assert.Equal(0, code);
		// 30 frames, each moving a frame's time (1/30) of the gap from 60 toward 30.
		double expected = 30 + 30 * Math.Pow(29.0 / 30, 30);
		string shown = output.ToString().Split('\n')[1].Trim();
		Assert.StartsWith("Main Camera: field of view ", shown);
		Assert.Equal(expected, double.Parse(shown.Substring(27), System.Globalization.CultureInfo.InvariantCulture), 1);
	}

	[Theory]
	[InlineData(typeof(playAllMale), "default", "default2DribbleLeft")]
	[InlineData(typeof(playAllMonster), "shuffleLeft", "shuffleRight")]
	[InlineData(typeof(playDiveMonster), "idle", "idle2Default")]
	public void ClipQueuersPlayTheirClipsInTheOrderQueued(Type script, string first, string second)
	{
		Engine.Reset();
		Animation animation = null;
		Engine.LoadScene(() =>
		{
			var go = new GameObject("Avatar");
			animation = go.AddComponent<Animation>();
			go.AddComponent(script);
		});

		Engine.Step();
		Assert.True(animation.IsPlaying(first));
		Engine.Run(1); // placeholder clips last one second
		Assert.True(animation.IsPlaying(second));
	}

	[Fact]
	public void AnimatedGroundScrollsItsMaterialOffsetWithTime()
	{
		Engine.Reset();
		Renderer renderer = null;
		Engine.LoadScene(() =>
		{
			var go = new GameObject("Ground");
			renderer = go.AddComponent<Renderer>();
			go.AddComponent<animatedGroundTemp>();
		});

		Engine.Run(1);
		Vector2 offset = renderer.materials[0].GetTextureOffset("_MainTex");
		Assert.Equal(-4.44 * 24 / 3100, offset.x, 3);
		Assert.Equal(0.04, offset.y, 3);
	}

	[Fact]
	public void DeploymentVariationHelperGivesEveryCallerTheSameHelper()
	{
		DeploymentVariationHelper first = DeploymentVariationHelper.Instance;

		Assert.NotNull(first);
		Assert.Same(first, DeploymentVariationHelper.Instance);
	}
}
