// Stand-in for Unity's NavMeshComponents example script LocalNavMeshBuilder, which rebuilds the
// navigation mesh around its object. The engine stand-in's NavMeshAgent walks straight to its
// destination without a mesh, so there is nothing to rebuild.
using UnityEngine;

public class LocalNavMeshBuilder : MonoBehaviour
{
    public void UpdateNavMesh(bool asyncUpdate) { }
}
