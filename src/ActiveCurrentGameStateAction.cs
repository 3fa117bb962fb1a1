/// <summary>
/// Enters the managing game state once at Start, if one is assigned.
/// </summary>
public class ActiveCurrentGameStateAction : GameStateAction
{

	void Start () 
	{
        if (Manager != null)
        {
            Manager.Enter();
        }
	}

}
