/*
 * Reloads scene XBall_1 and frees unused assets when the pointer enters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    public void OnMouseEnter()
    {
        SceneManager.LoadScene("XBall_1");
        Resources.UnloadUnusedAssets();
    }

}
