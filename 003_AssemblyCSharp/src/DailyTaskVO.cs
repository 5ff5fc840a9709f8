/*
 * Holds one task's server state: progress, target, reward flag and expiry flag.
 */
using Proto;

public class DailyTaskVO
{
    public int id;
    public int curr_value;
    public int value;
    public int has_reward;
    public int is_over;
}
