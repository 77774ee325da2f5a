/*
 * Spins a rigidbody with the arrow keys and feeds its spin to a motion-blur material. The Up arrow
 * adds negative x torque and the Down arrow adds positive x torque. The x angular velocity,
 * negated and divided by 100, is clamped to ±0.25, so any spin of 25 rad/s or more saturates
 * _MotionAmount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	private static class Uniforms
	{
		/// <summary>
		/// The property ID is looked up once and reused every frame.
		/// </summary>
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}

	public float acceleration;

    public Renderer motionVectorRenderer;
    private Rigidbody m_Rigidbody;

	// Use this for initialization
	private void Start ()
	{
        m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100.0f;		
	}
	
	// Update is called once per frame
	private void Update ()
	{
        if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0, 0), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.Acceleration);
		}

        // Set Motion Blur motion vector
        var offset = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount,
                Mathf.Clamp(offset, -0.25f, 0.25f));
        }
	}

}
