/*
 * Replaces this placeholder with a copy of the Resources prefab at "Builder/" plus its own name,
 * matching its parent, scale, rotation and position, then removes the placeholder.
 */
using UnityEngine;

public class BuildPrefab : MonoBehaviour {

    void Awake() {
        Build();
        Destroy(this.gameObject);
    }

    void Build() {
        GameObject prefabBuilt = Instantiate(Resources.Load("Builder/" + this.gameObject.name)) as GameObject;
        prefabBuilt.name = prefabBuilt.name.Replace("(Clone)",string.Empty);

        prefabBuilt.transform.parent = this.transform.parent;
        prefabBuilt.transform.localScale = this.transform.localScale;
        prefabBuilt.transform.rotation = this.transform.rotation;
        prefabBuilt.transform.position = this.transform.position;
    }

    public void LaunchAwake() {
        Build();
		// DestroyImmediate removes the placeholder at once, which also works outside play mode.
		DestroyImmediate(this.gameObject);
    }
}
