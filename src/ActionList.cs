using System.Collections.Generic;

/// <summary>
/// The current level's number and the right steps taken in it so far, for error reports.
/// </summary>
public class ActionList
{
    public static ActionList Instance { get; } = new ActionList();

    public string _numberlevel;

    public List<string> _listTrueAction = new List<string>();
}
