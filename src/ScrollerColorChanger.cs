/*
 * Recolours the Scroller's text each frame by its current index; an index with no colour keeps the
 * last colour applied.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScrollerColorChanger : MonoBehaviour
{
    [SerializeField] private Color[] colors;
    Scroller sc;

    void Start()
    {
        sc = GetComponent<Scroller>();
    }

    void Update()
    {
        if(sc.current < colors.Length)
        {
            sc.textObj.color = colors[sc.current];
        }
    }
}
