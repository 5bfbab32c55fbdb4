/*
 * Stores the target scene and sets the animator's "Shad" flag; LoadScene later loads the stored
 * scene when it is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class ShadChangeScene : MonoBehaviour
    {
        public Animator animator;

        private string targetScene;
        public void ChangeScene(string scene)
        {
            targetScene = scene;
            animator.SetBool("Shad", true);
        }

        void LoadScene()
        {
            SceneManager.LoadScene(targetScene);
        }
    }
}
