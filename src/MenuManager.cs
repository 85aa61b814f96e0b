using UnityEngine;
using System.Collections;

/// <summary>
/// Opens menus from their prefabs, one per GameState, under the canvas; the open menus are kept
/// on the "menus" stack of the NavigationManager.
/// </summary>
public class MenuManager : MonoBehaviour
{
    private static MenuManager instance;

    public GameObject[] menus;
    public Transform canvas;
    public NavigationManager navigationManager = new NavigationManager();

    public static MenuManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<MenuManager>();
            return instance;
        }
    }

    void Awake()
    {
        navigationManager.navigationStacks["menus"] = new Stack();
    }

    /// <summary>
    /// previousState becomes the state of the menu on top. A full screen first closes every open
    /// menu and becomes currentState; a popup opens over the top menu and leaves currentState.
    /// </summary>
    public void PushMenu(GameManager.GameState state)
    {
        Stack menuStack = navigationManager.navigationStacks["menus"];
        if (menuStack.Count > 0)
        {
            GameManager.Instance.previousState = ((BaseMenu)menuStack.Peek()).state;
        }
        if (state <= GameManager.GameState.GamePlay)
        {
            while (menuStack.Count > 0)
            {
                Destroy(((BaseMenu)menuStack.Pop()).gameObject);
            }
            GameManager.Instance.currentState = state;
        }
        BaseMenu menu = Instantiate(menus[(int)state], canvas).GetComponent<BaseMenu>();
        menu.state = state;
        menuStack.Push(menu);
    }

    public void PopMenu()
    {
        Destroy(((BaseMenu)navigationManager.navigationStacks["menus"].Pop()).gameObject);
    }
}
