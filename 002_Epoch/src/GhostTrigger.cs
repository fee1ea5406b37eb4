/*
 * Fades the material on the renderer found under "Kasa" while a collider tagged "Car" stays inside
 * this trigger, setting the shader float "_Alpha" from the car's distance. It puts the value back
 * to 1 when any collider leaves.
 */
using UnityEngine;

public class GhostTrigger : MonoBehaviour
{
    #region Variables
    private float min;
    private MeshRenderer mesh;
    [SerializeField] private float damp = 0.1f;

    private float max = 1f;
    #endregion

    #region Unity Functions
    private void Awake()
    {
        mesh = Custom.SearchHierarchyForBone(transform, "Kasa", true).GetComponent<MeshRenderer>();
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Car")
        {
            float distance = Vector3.Distance(col.transform.position, transform.position);
            // min stays 0 and max is 1, so alpha is distance times damp, clamped to 0..1: a
            // distance of 5 with damp 0.1 gives 0.5, and any distance of 10 or more gives 1.
            float alpha = Mathf.InverseLerp(min, max, Mathf.Abs(distance) * damp);
            mesh.material.SetFloat("_Alpha", alpha);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        mesh.material.SetFloat("_Alpha", 1f);
    }
    #endregion
}
