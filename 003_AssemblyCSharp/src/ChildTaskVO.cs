// One sub-task of a task (kill, collect ...): the task's NodeValue (index, progress of value, type), which
// TaskCell and TaskCell2 read as the task's first entry of childList.
global using ChildTaskVO = NodeValue;
