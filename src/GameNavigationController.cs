using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one panel at a time under this object and keeps the states the player went through on a
/// stack. Each panel shown is a fresh copy of its prefab, so its Start runs every time.
/// </summary>
public class GameNavigationController : Singleton<GameNavigationController>
{
    public enum GameState { MainMenu, SlimeMaking, MouldMaking, PlayingScreen }

    /// <summary>
    /// One prefab for each GameState, in the order of the enum.
    /// </summary>
    public GameObject[] panelPrefabs;

    private Stack<GameState> states = new Stack<GameState>();
    private GameObject currentPanel;

    void Start()
    {
        PushPanel(GameState.MainMenu);
    }

    public void PushPanel(GameState state)
    {
        states.Push(state);
        ShowPanel(state);
    }

    public void PopMenuToState(GameState state)
    {
        while (states.Count > 0 && states.Peek() != state)
        {
            states.Pop();
        }
        if (states.Count == 0)
        {
            states.Push(state);
        }
        ShowPanel(state);
    }

    void ShowPanel(GameState state)
    {
        if (currentPanel)
        {
            currentPanel.SetActive(false);
            Destroy(currentPanel);
        }
        currentPanel = Instantiate(panelPrefabs[(int)state], transform);
        currentPanel.SetActive(true);
    }
}
