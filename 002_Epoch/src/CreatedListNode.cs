/*
 * Keeps the item, its index, the extra object and the owning CreateNodeList handed over by
 * SetObject, and returns them through getters.
 */
using UnityEngine;

public class CreatedListNode : MonoBehaviour {

	object createdObject;
	int objectInd;
	GameObject extraObj;
	CreateNodeList parent;

	public void SetObject(int ind, object o, GameObject _extraObj, CreateNodeList _parent) {
		createdObject = o;
		objectInd = ind;
		extraObj = _extraObj;
		parent = _parent;
		// SetObject also activates the first child, so the prefab needs at least one child.
		transform.GetChild(0).gameObject.SetActive(true);
	}

	public object GetObject() {
		return createdObject;
	}

	public int GetObjIndex() {
		return objectInd;
	}

	public GameObject GetExtraObject() {
		return extraObj;
	}

	public CreateNodeList GetParent() {
		return parent;
	}

	void OnDisable() {
		try {
        } catch {
        }

	}
	
}
