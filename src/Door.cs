/*
 * Loads the scene named by nextSceneName when this object's collider is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class Door : MonoBehaviour
    {
        public string nextSceneName;

        void OnMouseDown()
        {
            SceneManager.LoadScene(nextSceneName);
        }
    }
}
