using UnityEngine;

/// <summary>The 006 camera script: a camera whose SmoothFOV eases its field of view from 60 toward 30.</summary>
public class SmoothFovScene : Scene
{
	Camera _camera;

	public override string Name { get { return "smoothfov"; } }

	public override void Build()
	{
		var go = new GameObject("Main Camera");
		_camera = go.AddComponent<Camera>();
		_camera.fieldOfView = 60;
		var smooth = go.AddComponent<SmoothFOV>();
		smooth.cam = _camera;
		smooth.target = 30;
	}

	public override void Show()
	{
		Engine.Print(_camera.name + ": field of view " + _camera.fieldOfView.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
	}
}
