/*
 * Spawns a scatter-layer prefab under this object's parent, points it at layer 0 of the given loft
 * and flags its loft for rebuilding. Two seconds later it disables both components and destroys
 * this object.
 */
using UnityEngine;

public class LoftInstantiate : MonoBehaviour {
	public GameObject _prefab;
	public MegaShapeLoft _loft;
	private MegaLoftLayerScatter _obj;

	void Awake(){
		_obj = ((GameObject)Instantiate(_prefab,Vector3.zero,Quaternion.Euler(Vector3.zero))).GetComponent<MegaLoftLayerScatter>();
		_obj.transform.parent = this.transform.parent;
		_obj.surfaceLoft = _loft;
		_obj.surfaceLayer = 0;
		_obj.transform.GetComponent<MegaShapeLoft>().rebuild = true;

		Invoke("destroyAll",2);
	}

	void destroyAll(){
		_obj.transform.GetComponent<MegaShapeLoft>().enabled = false;
		_obj.enabled = false;
		Destroy(this.gameObject);
	}

}
