/*
 * Picks the first state at launch from a launch counter kept in PlayerPrefs. The first launch goes
 * to the help state with the help button hidden, and later launches go to the game state with the
 * button shown. Clicking the button hides it and returns to the help state.
 */
using UnityEngine;

public class ApplicationHelp : MonoBehaviour {

    public string HelpGameStateName;
    public string GameGameStateName;
    public UIButton CallHelpButton;

	void Start () {

        if (PlayerPrefs.HasKey("OpenedAppCount") == true) {
            int count = PlayerPrefs.GetInt("OpenedAppCount");
            Debug.Log("OpenedAppCount:" + count.ToString());
            PlayerPrefs.SetInt("OpenedAppCount",++count);
            CallHelpButton.gameObject.SetActive(true);
            UnitySingleton<GameStateMediator>.Instance.Root.ChangeState(GameGameStateName);
        }
        else {
            Debug.Log("First Opened App.");
            PlayerPrefs.SetInt("OpenedAppCount", 1);
            CallHelpButton.gameObject.SetActive(false);
            UnitySingleton<GameStateMediator>.Instance.Root.ChangeState(HelpGameStateName);
        }

        EventDelegate.Set(CallHelpButton.onClick, CallHelp);
    }

    void CallHelp() {
        CallHelpButton.gameObject.SetActive(false);
        UnitySingleton<GameStateMediator>.Instance.Root.ChangeState(HelpGameStateName);
    }

}
