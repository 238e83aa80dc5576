/*
 * Runs one click upgrade: each frame it shows its details, tints its panel and fills a child
 * slider by progress toward the cost, and buying spends the cost and raises the per-click amount
 * on Click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public Text itemInfo;
    public Click click; 
    public float cost;
    public float count;
    public float clickPower;
    public string itemName;
    float baseCost; 
    public Color standard;
    public Color affordable;
    private Slider _slider;
    void Start()
    {
        baseCost = cost;
        _slider = GetComponentInChildren<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (clickPower == 1) {
            itemInfo.text = "  " + itemName + "(" + count + ")" +  "\n  Cost: " + cost + "\n  +" + clickPower + "  cookie/click";
        } else {
            itemInfo.text = "  " + itemName + "(" + count + ")" +  "\n  Cost: " + cost + "\n  +" + clickPower + "  cookies/click";
        }
        if (click.kaka >= cost) 
        {
            GetComponent<Image>().color = affordable;
            _slider.value = 0;
        }else
        {
            GetComponent<Image>().color = standard;
            // The slider uses a 0 to 100 scale, so 30 cookies toward a cost of 120 gives 25.
            _slider.value = click.kaka / cost * 100;
        }
    }
    public void PurchasedUpgrade()
    {
        if (click.kaka >= cost){
            click.kaka -= cost;
            count += 1;
            click.kakaperclick += clickPower;
            // This uses the same 15% growth from the starting cost as items, so after two upgrades
            // the price is base times 1.3225, rounded.
            cost = Mathf.Round(baseCost * Mathf.Pow(1.15f,count));
        }
    }
}
