/// <summary>
/// Task states as NpcTalkPopup reads them (TaskConfig's values): COMPLETE, an acceptable task,
/// is accepted at the end of the talk; COMPLETE_MAIN, an accepted talk task, is reported done;
/// LONG_TERM, a task whose reward can be taken, is delivered.
/// </summary>
public class TaskState
{
	public const int COMPLETE = TaskConfig.ACCEPT;
	public const int COMPLETE_MAIN = TaskConfig.ACCEPTED;
	public const int LONG_TERM = TaskConfig.DELIVER;
}
