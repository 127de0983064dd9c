using UnityEngine;
using UnityEngine.UI;

public class Quit : MonoBehaviour
{
    Button quitButton;
    // Start is called before the first frame update
    void Start()
    {
        quitButton = GetComponent<Button>();
        // The listener is added at runtime. Application.Quit has no effect in the editor.
        quitButton.onClick.AddListener(doExitGame);

    }
    void doExitGame()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
