/*
 * Freezes game time and shows the start panel until the pointer enters, then resumes.
 */
using UnityEngine;

public class Start : MonoBehaviour
{
    public GameObject panelstart;

    private void Awake()
    {
        panelstart.SetActive(true);

        Time.timeScale = 0;
    }

    public void OnMouseEnter()
    {
        Time.timeScale = 1;
        panelstart.SetActive(false);
    }
}
