/*
 * Removes its own object once it touches the one chosen collider object in 2D.
 */
using UnityEngine;

public class Destoy : MonoBehaviour
{
    public GameObject collider123;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == collider123) {
             Destroy(this.gameObject);
        }
   }
}
