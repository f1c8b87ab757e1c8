// Stand-in for the Free Parallax asset: moves each element's objects sideways by Speed x its ratio.
using System.Collections.Generic;
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public float Speed;
    public List<FreeParallaxElement> Elements = new();

    void Update()
    {
        foreach (var element in Elements)
            foreach (var g in element.GameObjects)
                g.transform.position += new Vector3(Speed * element.SpeedRatio * Time.deltaTime, 0);
    }
}

public class FreeParallaxElement
{
    public List<GameObject> GameObjects = new();
    public float SpeedRatio;
}
