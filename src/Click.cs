/*
 * Keeps the cookie total that other scripts add to and spend, shows it and the per-click amount
 * each frame, and on each click adds cookies and spawns a prefab copy inside a box.
 */
using UnityEngine;
using UnityEngine.UI;

public class Click : MonoBehaviour
{
    public GameObject Bildprefab;
    public Vector3 center;
    public Vector3 size;
    public Text kpk;
    public Text KakCount;
    public float kaka;
    public float kakaperclick = 1;
    void Update()
    {
        KakCount.text = "Cookies: " + kaka;
        if (kakaperclick == 1) {
            kpk.text = kakaperclick + " cookie/click"; 
        } else {
            kpk.text = kakaperclick + " cookies/click"; 
        }
    }

    public void Clicked() {
        kaka += kakaperclick;

        // Each offset is drawn within half the box size either way, so size.x 4 puts x between
        // center.x-2 and center.x+2.
        Vector3 pos = center + new Vector3(
            Random.Range(-size.x/2,size.x/2),
            Random.Range(-size.y/2,size.y/2),
            Random.Range(-size.z/2,size.z/2)
        );
        Instantiate(Bildprefab, pos, Quaternion.identity);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1,0,0,0.5f);
        Gizmos.DrawCube(center, size);
    }
}
