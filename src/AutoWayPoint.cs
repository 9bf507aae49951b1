using UnityEngine;

/// <summary>
/// Marks a point of Aelita's route. AI.curWayPoint holds the one she heads for; its transform is
/// the target.
/// </summary>
[System.Serializable]
public class AutoWayPoint : MonoBehaviour
{
}
