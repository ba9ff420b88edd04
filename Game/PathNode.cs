using UnityEngine;

/// <summary>
/// One point of a track segment's path. A segment's path is its PathNode children in hierarchy
/// order (or a preset list of nodes), in world space, whether the segment is shown or not; it ends facing the
/// way its last node faces.
/// </summary>
public class PathNode : MonoBehaviour
{
    public static Vector3[] GetPath(Transform root)
    {
        return GetPath(root.GetComponentsInChildren<PathNode>(true));
    }

    public static Vector3[] GetPath(PathNode[] nodes)
    {
        Vector3[] path = new Vector3[nodes.Length];
        for (int i = 0; i < nodes.Length; i++)
        {
            path[i] = nodes[i].transform.position;
        }
        return path;
    }

    /// <summary>
    /// A root without nodes ends facing its own way.
    /// </summary>
    public static Quaternion GetPathEndRotation(Transform root)
    {
        PathNode[] nodes = root.GetComponentsInChildren<PathNode>(true);
        return nodes.Length == 0 ? root.rotation : nodes[nodes.Length - 1].transform.rotation;
    }

    public static void DrawPath(Transform root)
    {
        Vector3[] path = GetPath(root);
        for (int i = 0; i < path.Length - 1; i++)
        {
            Gizmos.DrawLine(path[i], path[i + 1]);
        }
    }
}
