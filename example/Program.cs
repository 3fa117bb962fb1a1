/*
 * Builds a game-state tree, with Help and Tracking under Root and Cat under Tracking, and an App
 * object that carries the application components and a trackable manager. It also builds a
 * separate Cat image target, activates the three roots and runs one frame. The mediator's enter
 * and leave notifications print each state's full name, and that printout is the program's trace.
 * Each later input line is parsed into one host action, and lines that fit no form are echoed
 * back.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the app's scene, activates it, runs frames and hands it the
/// host's events from standard input, one a line: wait SECONDS, key KEYCODE, click OBJECT,
/// track TARGET STATUS.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Build leaves an object with no parent inactive, so Awake for the components added below
        // waits for the SetActive calls further down.
        GameObject root = Engine.Build("Root", null);
        GameStateMediator mediator = root.AddComponent<GameStateMediator>();
        mediator.OnEnterStateNotify = state => Console.WriteLine("enter " + state.GetFullStateName());
        mediator.OnLeaveStateNotify = state => Console.WriteLine("leave " + state.GetFullStateName());
        root.AddComponent<GameStateUnique>().CanReEnter = true;
        GameObject help = Engine.Build("Help", root);
        help.AddComponent<GameState>();
        help.AddComponent<WaitExitAction>().GameStateNames = new[] { "../Tracking" };
        GameObject tracking = Engine.Build("Tracking", root);
        tracking.AddComponent<GameStateUnique>();
        Engine.Build("Cat", tracking).AddComponent<GameState>();

        GameObject app = Engine.Build("App", null);
        app.AddComponent<ApplicationFrameRate>();
        app.AddComponent<ApplicationLimit>();
        ApplicationHelp applicationHelp = app.AddComponent<ApplicationHelp>();
        applicationHelp.HelpGameStateName = "Help";
        applicationHelp.GameGameStateName = "Tracking";
        applicationHelp.CallHelpButton = Engine.Build("CallHelpButton", app).AddComponent<UIButton>();
        MyTrackableEventManager trackableManager = app.AddComponent<MyTrackableEventManager>();
        trackableManager.IsAutoLost = true;
        trackableManager.IsTracking = true;

        // This Cat is a root of its own, apart from the state object of the same name under
        // Tracking. GameObject.Find returns the one built earlier when both are active, so "click
        // Cat" reaches the state object.
        GameObject imageTarget = Engine.Build("Cat", null);
        imageTarget.AddComponent<TrackableBehaviour>().TrackableName = "Cat";
        imageTarget.AddComponent<MyTrackableEventHandler>();

        root.SetActive(true);
        app.SetActive(true);
        imageTarget.SetActive(true);
        // Start runs only inside a frame, so this first frame starts the active behaviours before
        // any input is read.
        Engine.Frame();

        string line;
        while (Application.hasQuit == false && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            KeyCode key;
            TrackableBehaviour.Status status;
            // A handler is looked up only for three-word lines, and a name that finds none leaves
            // target null, so that track line is reported as unknown.
            MyTrackableEventHandler target = words.Length == 3 ? trackableManager.GetTrackableHandler(words[1]) : null;
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                // At the default 60 frames a second, "wait 1" runs 60 frames, because the small
                // margin in Run stops rounding from adding a 61st.
                Engine.Run(seconds);
            }
            else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
            {
                Engine.Hold(key);
            }
            else if (words.Length == 2 && words[0] == "click")
            {
                // Only an active object gets the tap, as NGUI's camera sends it.
                GameObject clicked = GameObject.Find(words[1]);
                if (clicked != null)
                {
                    clicked.SendMessage("OnClick");
                }
            }
            else if (words.Length == 3 && words[0] == "track" && target != null && Enum.TryParse(words[2], out status))
            {
                target.GetComponent<TrackableBehaviour>().SetStatus(status);
            }
            else
            {
                Console.WriteLine("unknown: " + line);
            }
        }
        // Reaching the end of input without a quit prints nothing more.
        if (Application.hasQuit)
        {
            Console.WriteLine("quit");
        }
    }
}
