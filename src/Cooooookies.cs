using UnityEngine;

public class Cooooookies : MonoBehaviour
{
    public Click click;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Clicked()
    {
        // Each click adds ten billion cookies to the shared counter.
        click.kaka += 10000000000;
    }
}
