using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scripts that stand alone: the 006 camera whose SmoothFOV eases its field of view from 60 toward 30, a male
/// body, a monster and a diving monster that queue their clips (playAllMale, playAllMonster, playDiveMonster), and
/// the ground that animatedGroundTemp scrolls.
/// </summary>
public class PreviewScene : Scene
{
	Camera _camera;
	Animation[] _bodies;
	Renderer _ground;

	public override string Name { get { return "preview"; } }

	public override void Build()
	{
		var go = new GameObject("Main Camera");
		_camera = go.AddComponent<Camera>();
		_camera.fieldOfView = 60;
		var smooth = go.AddComponent<SmoothFOV>();
		smooth.cam = _camera;
		smooth.target = 30;

		_bodies = new[] { Body<playAllMale>("Male"), Body<playAllMonster>("Monster"), Body<playDiveMonster>("Diving Monster") };

		_ground = Add<Renderer>("Ground", null);
		_ground.gameObject.AddComponent<animatedGroundTemp>();
	}

	static Animation Body<T>(string name) where T : Component
	{
		var animation = Add<Animation>(name, null);
		animation.gameObject.AddComponent<T>();
		return animation;
	}

	public override void Show()
	{
		Engine.Print(_camera.name + ": field of view " + _camera.fieldOfView.ToString("F2", CultureInfo.InvariantCulture));
		foreach (Animation body in _bodies)
			Engine.Print(body.name + ": plays " + string.Join(", ", body.Cast<AnimationState>().Where(s => body.IsPlaying(s.name)).Select(s => s.name)));
		Vector2 offset = _ground.materials[0].GetTextureOffset("_MainTex");
		Engine.Print(_ground.name + ": texture offset " + offset.x.ToString("F4", CultureInfo.InvariantCulture) + ", " + offset.y.ToString("F4", CultureInfo.InvariantCulture));
	}
}
