using UnityEngine;

/// <summary>
/// Shows the Arrow once no objects tagged Obstruction or Enemy are left in the scene.
/// </summary>
public class ClearPathTo_Rooftop : MonoBehaviour
{
    GameObject arrow;

    // Start is called before the first frame update
    void Start()
    {
        // The Arrow must be active at load, or FindWithTag will not find it.
        arrow = GameObject.FindWithTag("Arrow");
        arrow.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //check if there's no obstructions, then enable arrow
        if(arrow.activeSelf == false && GameObject.FindGameObjectsWithTag("Obstruction").Length == 0 && GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            arrow.SetActive(true);
        }
    }
}
