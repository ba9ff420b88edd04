using UnityEngine;

/// <summary>
/// A crowd of the older kick phase drawn as a strip of frames: it steps its texture through them, and scored set
/// to 1 makes it run fast for cheerTime seconds, a cheer.
/// </summary>
public class AnimatedTextureUV : MonoBehaviour
{
	public int scored;
	public int frames = 4;
	public float framesPerSecond = 4, cheerFramesPerSecond = 16, cheerTime = 2;

	float cheerLeft, frame;

	void Update()
	{
		if (scored == 1)
		{
			scored = 0;
			cheerLeft = cheerTime;
		}
		cheerLeft -= Time.deltaTime;
		frame = (frame + Time.deltaTime * (cheerLeft > 0 ? cheerFramesPerSecond : framesPerSecond)) % frames;
		renderer.material.SetTextureOffset("_MainTex", new Vector2((int)frame / (float)frames, 0));
	}
}
