/*
 * Spins its object about the world Z axis at rotorspeed degrees per second. While the static
 * powered flag is set, the speed is multiplied by the power factor, and that flag is shared by
 * every rotor.
 */
using UnityEngine;

public class RotorRotate : MonoBehaviour
{
    public float rotorspeed;
    public float rotorspeedpowerfactor;
    public static bool powered;
    
    private void Start()
    {
    }
    
    private void Update()
    {
        float currentSpeed = this.rotorspeed;
        if (RotorRotate.powered)
            currentSpeed *= this.rotorspeedpowerfactor;
        this.transform.Rotate(Vector3.forward * Time.deltaTime * currentSpeed, Space.World);
    }
}
