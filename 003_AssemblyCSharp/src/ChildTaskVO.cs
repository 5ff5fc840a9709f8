/// <summary>
/// One sub-task of a task (kill, collect ...): how far it is (progress) of how much (value).
/// TaskCell and TaskCell2 read a task's first sub-task (childList[0]) as one.
/// </summary>
public class ChildTaskVO : NodeValue
{
	public ChildTaskVO(int index, int progress, int value = 0) : base(index, progress, value)
	{
	}
}
