/*
 * Pushes the attached Rigidbody forward along its local z axis through key, but only while its
 * speed is under maxVelocity. Impulse mode adds one velocity change of value per key press in
 * Update. Acceleration mode adds value as an acceleration on every physics step the key is held,
 * in FixedUpdate.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour
{
    public Mode mode;
    public float value = 10.0f;
    public float maxVelocity = 50;

    public KeyCode key = KeyCode.N;

    private Rigidbody m_rigidbody;

    public enum Mode { Acceleration, Impulse }

    private void OnEnable()
    {
        // Fetched in OnEnable, so a Rigidbody must be on this object before it is enabled.
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (mode == Mode.Impulse && Input.GetKeyDown(key))
        {
            if (m_rigidbody.velocity.magnitude < maxVelocity)
            {
                m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.VelocityChange);
            }
        }
    }

    private void FixedUpdate()
    {
        if (mode == Mode.Acceleration && Input.GetKey(key))
        {
            if (m_rigidbody.velocity.magnitude < maxVelocity)
            {
                m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);
            }
        }
    }
}
