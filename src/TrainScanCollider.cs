using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds the distinct Train components touching this object's box, for use as a station's carriage
/// list.
/// </summary>
public class TrainScanCollider : MonoBehaviour
{
    public List<Train> ScanTrain()
    {
        List<Train> trains = new List<Train>();
        List<Collider> colliders = new List<Collider>();

        BoxCollider collider = GetComponent<BoxCollider>();
        Vector3 pos = collider.transform.TransformPoint(collider.center);
        // OverlapBox takes world half extents, so the box size is scaled and halved; a 4x2x20 box
        // at scale 1 gives 2x1x10.
        Vector3 size = Vector3.Scale(collider.size, collider.transform.lossyScale) / 2;

        ExtDebug.DrawBox(pos, size, collider.transform.rotation, new Color(1, 1, 1));

        colliders = Physics.OverlapBox(pos, size, collider.transform.rotation).ToList();

        foreach (Collider c in colliders)
        {
            Train t = c.GetComponentInParent<Train>();

            // One carriage can have several colliders, so each Train is added only once.
            if (t && !trains.Contains(t))
            {
                trains.Add(t);
            }
        }

        return trains;
    }
}
