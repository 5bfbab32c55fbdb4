/*
 * Maps the Escape key onto the back button's click event, and loads a scene by name when
 * OnButtonBack is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace privetia
{
    public class CanvasUI : MonoBehaviour
    {
        public Button buttonBack;

        public void OnButtonBack(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                buttonBack.onClick.Invoke();
        }
    }
}
