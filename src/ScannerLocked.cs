/*
 * Freezes time while open. Closing resumes time, refreshes GamePlay's machine status and pops the
 * popup, and the store button pushes Store.
 */
using UnityEngine;

public class ScannerLocked : BaseMenu {

    void Start() {
        Time.timeScale = 0;
    }
    public void CloseClicked() {
        Time.timeScale = 1;
        GamePlay.Instance.UpdateMachineStatus();
        MenuManager.Instance.PopMenu();
    }

    public void OpenStore() {
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
}
