// Written from its callers (TaskCell and TaskCell2 read a task's first sub-task as "childList[0] as ChildTaskVO": type, progress and value). childList holds NodeValue, so it is a NodeValue; TaskProxy still adds plain NodeValue, for which the cast gives null.
/// <summary>
/// One sub-task of a task (kill, collect ...): how far it is (progress) of how much (value).
/// </summary>
public class ChildTaskVO : NodeValue
{
	public ChildTaskVO(int index, int progress, int value = 0) : base(index, progress, value)
	{
	}
}
