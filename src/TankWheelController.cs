using UnityEngine;

/// <summary>
/// Turns the road wheels with the tank's speed.
/// </summary>
public class TankWheelController : MonoBehaviour
{
    [SerializeField]
    private Transform[] mWheels = new Transform[0];

    /// <summary>
    /// Degrees per second per unit of speed.
    /// </summary>
    public float rotateRate = 60f;

    /// <summary>
    /// Negative speed turns the wheels backwards.
    /// </summary>
    public void UpdateAnim(float speed)
    {
        float angle = speed * rotateRate * Time.deltaTime;
        foreach (Transform wheel in mWheels)
        {
            if (wheel != null)
            {
                wheel.Rotate(angle, 0f, 0f);
            }
        }
    }
}
