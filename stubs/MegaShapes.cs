// Stand-in for the MegaShapes lofting kit, not the kit itself: the switches the game sets. No mesh is
// built.
using UnityEngine;

public class MegaShapeLoft : MonoBehaviour
{
    public bool rebuild;
}

public class MegaLoftLayerScatter : MonoBehaviour
{
    public MegaShapeLoft surfaceLoft;
    public int surfaceLayer;
}
