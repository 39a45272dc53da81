/*
 * Keeps game-wide state (player reference, pause flag, chosen slime colour and shape, sound-paused
 * flag) on one object that is kept across scene loads, and pauses play by setting Time.timeScale.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager> 
{
    public Player player;

    public bool isPaused;

    public int slimeColor;
    public int slimeshape;

    public bool isSoundPaused;

    public void PauseGame()
    {
        isPaused = true;
        // A timeScale of 0 freezes scaled time; isPaused records the state for code that checks
        // it.
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        isPaused = false;
        Time.timeScale = 1;
    }

    void Awake()
    {
        // More than one GameManager-tagged object means another instance already exists, so this
        // one is destroyed; otherwise it survives scene loads.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        Singleton<GameManager>.Instance.isSoundPaused = false;
    }

    public void OnDestroy()
    {
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1)
        {
            Singleton<GameManager>.applicationIsQuitting = true;
        }
    }
}
