/*
 * Abstract cloud backend that only declares an availability check.
 */
using UnityEngine;

public abstract class ACloudImpl {


    public abstract bool IsAvailable();

}
