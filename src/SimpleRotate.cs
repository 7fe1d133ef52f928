/*
 * Spins the object around its own up axis at speed degrees per second.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour {
    public float speed;

    private void Update() {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }


}
