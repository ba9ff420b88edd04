using UnityEngine;

/// <summary>
/// The game's addition to iTween: a lob. MoveLob glides the mover in a straight line to the target
/// over time while its child rises and falls on a parabola that peaks height above the line halfway,
/// then calls onComplete on onCompleteTarget. The running lob is a component on the mover.
/// </summary>
public class iTweenExt : MonoBehaviour
{
    private GameObject _child;
    private Vector3 _from;
    private Vector3 _to;
    private float _height;
    private float _time;
    private float _elapsed;
    private string _onComplete;
    private GameObject _onCompleteTarget;

    public static void MoveLob(GameObject mover, GameObject child, Vector3 target, float height, float time, string onComplete, GameObject onCompleteTarget)
    {
        iTweenExt lob = mover.AddComponent<iTweenExt>();
        lob._child = child;
        lob._from = mover.transform.position;
        lob._to = target;
        lob._height = height;
        lob._time = time;
        lob._onComplete = onComplete;
        lob._onCompleteTarget = onCompleteTarget;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float p = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
        transform.position = Vector3.Lerp(_from, _to, p);
        // 4h·p·(1-p) is 0 at both ends and h at p = 0.5.
        _child.transform.localPosition = new Vector3(0f, 4f * _height * p * (1f - p), 0f);
        if (p < 1f)
        {
            return;
        }
        Destroy(this);
        _onCompleteTarget.SendMessage(_onComplete);
    }
}
