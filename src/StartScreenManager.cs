/*
 * Loads the main game scene when the start action fires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreenManager : MonoBehaviour
{
    public void StartAction()
    {
        SceneManager.LoadScene("MainScreen");
    }
}
