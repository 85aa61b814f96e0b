using UnityEngine;

public class LoadingScreen : BaseMenu
{
    // Use this for initialization
    void Start()
    {
        // The int overload excludes the upper bound, so the delay is 5 to 8 whole seconds.
        Invoke("Close", Random.Range(5, 9));
    }

    private void Close()
    {
        // Shopping is pushed first, then TargetScreen.
        MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
