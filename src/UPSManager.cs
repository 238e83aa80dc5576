/*
 * Runs one buyable item: each frame it shows its details, tints its panel by whether the shared
 * cookie total covers the cost, and fills a child slider with progress toward it. Buying spends
 * the cost, counts the item, raises the price and spawns a randomly scaled prefab copy, and
 * KakaPerSec sums count times tickValue.
 */
using UnityEngine;
using UnityEngine.UI;
public class UPSManager : MonoBehaviour
{
    public float randomMax;
    public float randomMin;
    private float randomValue;
    public GameObject Bildprefab;
    public Vector3 center;
    public Vector3 size;
    public Text itemInfo;
    public Click click;
    public float cost;
    public int tickValue;
    public int count;
    public string itemName;
    float baseCost;
    public Color affordable;
    public Color standard;
    private Slider _slider;
    private void Start()
    {
        Screen.SetResolution(1280,720,false);
        // The starting cost is kept so each new price grows from it, not from the last rounded
        // price.
        baseCost = cost;
        _slider = GetComponentInChildren<Slider>();
    }
    void Update()
    {
        if (tickValue == 1) {
             itemInfo.text = "  " + itemName + "(" + count + ")" + "\n  Cost: " + cost + "\n  +" + tickValue + " cookie/sec" ;
        } else {
            itemInfo.text = "  " + itemName + "(" + count + ")" + "\n  Cost: " + cost + "\n  +" + tickValue + " cookies/sec" ; 
        }
        if (click.kaka >= cost){
            GetComponent<Image>().color = affordable;
            _slider.value = 0;
        }else
        {
            GetComponent<Image>().color = standard;
            _slider.value = click.kaka / cost * 100;
        }

        
    }
    public void PurchasedItem(){
        randomValue = Random.Range(randomMin, randomMax);
        if (click.kaka >= cost){
            // The scale is set on the referenced prefab before copying, so the new copy takes that
            // random size.
            Bildprefab.transform.localScale = new Vector3(randomValue, randomValue, randomValue);
            click.kaka -= cost;
            count += 1;
            // Price grows 15% per owned item from the base, so base 15 with count 1 gives
            // round(17.25) = 17.
            cost = Mathf.Round(baseCost * Mathf.Pow(1.15f, count));
            Vector3 pos = center + new Vector3(
            Random.Range(-size.x / 2, size.x / 2),
            Random.Range(-size.y / 2, size.y / 2),
            Random.Range(-size.z / 2, size.z / 2));
            Instantiate(Bildprefab, pos, Quaternion.identity);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(center, size);
    }
}
