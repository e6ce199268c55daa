using UnityEngine;
public class SparkScript : MonoBehaviour {

    [HideInInspector]
    public Transform target;
    void Update()
    {
        //just to attach the spark prefab to the wheel
        if (target) {
            transform.position = target.GetComponent<GameCoreCarWheelScript>().sparkPos;
            transform.rotation = target.GetComponent<GameCoreCarWheelScript>().sparkRot;
        }
    }
}
