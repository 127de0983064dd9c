using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen image that fades to black while fade is set and back to clear once it is cleared.
/// </summary>
public class fade_to_black : MonoBehaviour
{
    public bool fade;
    public float fade_speed = 2;

    private Image image;
    private float alpha;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        alpha = Mathf.MoveTowards(alpha, fade ? 1 : 0, fade_speed * Time.deltaTime);
        image.color = new Color(0, 0, 0, alpha);
    }
}
