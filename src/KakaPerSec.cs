/*
 * Adds the summed output of all bought items to the shared cookie total once per second through a
 * coroutine, and shows that per-second rate every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class KakaPerSec : MonoBehaviour
{
    public Text kpsDisplay;
    public Click click;
    public UPSManager[]  items;
    private void Start()
    {
        StartCoroutine(AutoTick());
    }
    private void Update()
    {
        if (GetKakorPerSec() == 1) {
            kpsDisplay.text = GetKakorPerSec() + " cookie/sec";
        } else {
            kpsDisplay.text = GetKakorPerSec() + " cookies/sec"; 
        }
        
    }
    public int GetKakorPerSec()
    {
        int ups = 0; 
        foreach (UPSManager item in items){
            // Each item gives count times tickValue, so 3 items worth 2 each add 6 per second.
            ups += (item.count * item.tickValue);
        }
        return ups;
    }
    public void AutoKakorPerSec()
    {
            click.kaka += GetKakorPerSec();

    }
    IEnumerator AutoTick()
    {
        while (true){
            AutoKakorPerSec();
        yield return new WaitForSeconds(1);

        }
    }
}
