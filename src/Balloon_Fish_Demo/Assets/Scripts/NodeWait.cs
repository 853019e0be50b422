using UnityEngine;

/// <summary>
/// Optional marker on a path node. FlyingCreatureBehaviorPath holds at the node for waitTime
/// seconds; nodes without it are passed immediately.
/// </summary>
public class NodeWait : MonoBehaviour
{
    public float waitTime; // How long the balloon fish will wait at this current node
}
