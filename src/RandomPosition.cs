/*
 * Spawns a prefab copy at a random point inside a box when SpawnBild is called, and draws that box
 * in the editor while the object is selected.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour
{
    public GameObject Bildprefab;
    public Vector3 center;
    public Vector3 size;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnBild() {
        Vector3 pos = center + new Vector3(
            Random.Range(-size.x / 2, size.x / 2),
            Random.Range(-size.y / 2, size.y / 2),
            Random.Range(-size.z / 2, size.z / 2)

        );
        Instantiate(Bildprefab, pos, Quaternion.identity);
    }
    void OnDrawGizmosSelected()
    {
        // The box is drawn half-transparent red.
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(center, size);
    }

}
